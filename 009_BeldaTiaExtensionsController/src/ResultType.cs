/// <summary>
/// Scan outcomes, from ScanOk through ScanningErrorOccured, numbered zero to five.
/// </summary>
public enum ResultType
{
    ScanOk = 0,
    Infected = 1,
    Suspected = 2,
    PasswordProtected = 3,
    Corrupted = 4,
    ScanningErrorOccured = 5,
}
