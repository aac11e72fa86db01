/// <summary>
/// Ordered loading stages from notStarted to fullyOperational, plus initializationFailed.
/// </summary>
public enum CategorizationLoadingReporting
{
    notStarted = 0,
    initializing = 1,
    loadingLightDb = 2,
    finishedLoadingLightDb = 3,
    loadingStandardDb = 4,
    fullyOperational = 5,
    initializationFailed = 6,
}
