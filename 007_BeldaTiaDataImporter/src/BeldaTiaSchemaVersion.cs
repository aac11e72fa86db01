namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Defines the version of the BeldaTia database.
    /// </summary>
    public enum BeldaTiaSchemaVersion
    {
        /// <summary>
        /// Not available, database is not installed.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// Values are stored in the database and compared by the updater, so existing numbers must
        /// not change. Each upgrade step moves the schema up by one value.
        /// </summary>
        BeldaTia2012 = 3,
        BeldaTia2012SR1 = 4,
        BeldaTia2012R2 = 5,
        BeldaTia2012R2SR = 6,
        BeldaTia2013 = 7
    }
}
