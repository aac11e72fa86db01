using System;
using System.Diagnostics;

namespace BeldaTia.Common
{
    /// <summary>
    /// Traces an activity: on creation the correlation manager moves to a new (or the given)
    /// activity id with a transfer and a Start event; on disposal a Stop event is traced and the
    /// previous activity id is restored with a transfer back.
    /// </summary>
    public class ActivityTracerScope : IDisposable
    {
        private readonly TraceSource traceSource;
        private readonly string activityName;
        private readonly Guid previousActivityId;
        private bool disposed;

        public ActivityTracerScope(TraceSource traceSource, string activityName)
            : this(traceSource, activityName, Guid.NewGuid())
        {
        }

        public ActivityTracerScope(TraceSource traceSource, string activityName, Guid activityId)
        {
            this.traceSource = traceSource;
            this.activityName = activityName;
            previousActivityId = Trace.CorrelationManager.ActivityId;

            if (previousActivityId != activityId)
            {
                traceSource.TraceTransfer(0, "Transferring to new activity...", activityId);
                Trace.CorrelationManager.ActivityId = activityId;
            }

            traceSource.TraceEvent(TraceEventType.Start, 0, activityName);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            traceSource.TraceEvent(TraceEventType.Stop, 0, activityName);

            if (previousActivityId != Trace.CorrelationManager.ActivityId)
            {
                traceSource.TraceTransfer(0, "Transferring back to old activity...", previousActivityId);
                Trace.CorrelationManager.ActivityId = previousActivityId;
            }
        }
    }
}
