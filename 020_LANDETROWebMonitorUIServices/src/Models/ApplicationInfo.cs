/*
 * Plain enums for database kind and database check result. This DatabaseType has Embeded and
 * SQLServer, unlike the GeneralSettings one.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public enum DatabaseType
    {
        Embeded = 0,
        SQLServer = 1,
    }

    public enum DatabaseVerificationStatus
    {
        Valid = 0,
        OutOfDate = 1,
        NotPresent = 2,
        ServerUnreachable = 3,
        InvalidDatabase = 4
    }   
}
