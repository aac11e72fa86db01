namespace BeldaTia.Dal.QueryBuilder
{
    using FirebirdSql.Data.FirebirdClient;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Contract for adding table joins that a column or time range requires.
    /// </summary>
    public interface IJoiningBehavior
    {
        /// <summary>
        /// Metoda informuje czy dany klauzula moze przyjac join tabel czy tez nie 
        /// </summary>
        bool IsJoinedAllowed();

        /// <summary>
        /// Metoda dodaje potrzebne informacje do obiektu zapytania w przypadku konieczności połączenia dwóch tabel w zależności od 
        /// źródła kolumny lub przedziału czasowego np. o konieczny join tabeli min_18 lub min_15
        /// </summary>
        void AddJoin(Select select);

    }
}
