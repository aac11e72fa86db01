/// <summary>
/// Engine loading outcomes: in progress, running, stopped, or exception occurred.
/// </summary>
public enum LoadingStatus
{
    LoadingInProgress = 0,
    Running = 1,
    Stopped = 2,
    ExceptionOccurred = 3,
}
