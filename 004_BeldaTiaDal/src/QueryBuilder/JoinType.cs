namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Type of SQL joining operation between two tables.
    /// </summary>
    public enum JoinType
    {
        Inner,
        /// <summary>
        /// Outer joins come in plain, left and right forms.
        /// </summary>
        Outer,
        LeftOuter,
        RightOuter
    }
}
