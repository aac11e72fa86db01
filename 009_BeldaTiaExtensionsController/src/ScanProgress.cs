/// <summary>
/// Scan states: not available, in progress, or complete.
/// </summary>
public enum ScanProgress
{
    ScanNotAvailable = 0,
    InProgress = 1,
    ScanComplete = 2,
}
