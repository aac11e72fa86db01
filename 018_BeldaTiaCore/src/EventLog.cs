namespace BeldaTia.Core
{
    /// <summary>
    /// Event identifiers of the trace events written by this assembly
    /// </summary>
    internal static class EventLog
    {
        public enum EventsIDs
        {
            InternalEvent
        }
    }
}
