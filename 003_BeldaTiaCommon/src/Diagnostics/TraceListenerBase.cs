using System;
using System.Diagnostics;
using System.Globalization;

namespace BeldaTia.Common.Diagnostics
{
    /// <summary>
    /// Basic trace listener used for writing down the log files.
    /// </summary>
    public abstract class TraceListenerBase : TraceListener
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceListenerBase"/> class.
        /// </summary>
        protected TraceListenerBase() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceListenerBase"/> class with the specified name.
        /// </summary>
        /// <param name="name"></param>
        protected TraceListenerBase(string name) : base(name) { }

        #endregion

        #region Public Overriden Methods

        /// <summary>
        /// Writes to the trace listener.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public override void Write(string message)
        {
            // With no filter set, every message is written; otherwise the filter decides, treating
            // Write as a Verbose event.
            if (this.Filter == null || this.Filter.ShouldTrace(null, null, TraceEventType.Verbose, 0, message, null, null, null))
            {
                // Write and WriteLine produce the same output, since each record the subclass
                // writes already ends in its own line break.
                this.WriteTrace(null, null, TraceEventType.Verbose, 0, message, null, null);
            }
        }

        /// <summary>
        /// Writes to the trace listener
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            // WriteLine is handled as a Verbose event exactly like Write, with no source or event
            // cache.
            if (this.Filter == null || this.Filter.ShouldTrace(null, null, TraceEventType.Verbose, 0, message, null, null, null))
            {
                this.WriteTrace(null, null, TraceEventType.Verbose, 0, message, null, null);
            }
        }

        /// <summary>
        /// Writes trace infromation, a data object and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public sealed override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // The single object is passed to the filter as the data argument, not as the data
            // array.
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
            {
                // The single object is wrapped in a one-element array so WriteTrace always
                // receives data as an array.
                this.WriteTrace(eventCache, source, eventType, id, null, null, new[] { data });
            }
        }

        /// <summary>
        /// Writes trace information, an array of data objects and event information to the listener-specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public sealed override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            // These overrides are sealed, so every trace path goes through the filter check and
            // then WriteTrace.
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, eventType, id, null, null, null, data))
            {
                this.WriteTrace(eventCache, source, eventType, id, null, null, data);
            }
        }

        /// <summary>
        /// Writes trace information, a message, and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="message"></param>
        public sealed override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
            {
                this.WriteTrace(eventCache, source, eventType, id, message, null, null);
            }
        }

        /// <summary>
        /// Writes trace information, a formatted array of objects and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public sealed override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The unformatted format string and args go to the filter, so it sees the call before
            // any formatting.
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
            {
                // A null args array means the format string is written as the message text
                // unchanged.
                if (args == null)
                {
                    //no formatting required
                    this.WriteTrace(eventCache, source, eventType, id, format, null, null);
                }
                else
                {
                    // If formatting throws, for example on a placeholder index beyond args, the
                    // event is still written with an empty message.
                    string message = "";
                    try
                    {
                        // Invariant culture keeps numbers and dates in log records the same
                        // whatever the machine's locale.
                        message = string.Format(CultureInfo.InvariantCulture, format, args);
                    }
                    catch(Exception) {}

                    this.WriteTrace(eventCache, source, eventType, id, message, null, null);
                }
            }
        }

        /// <summary>
        /// Writes trace information, a message, a related activity identity and event information to the listener-specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="id"></param>
        /// <param name="message"></param>
        /// <param name="relatedActivityId"></param>
        public sealed override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            // Transfers are always filtered and written as TraceEventType.Transfer, carrying the
            // related activity id.
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, TraceEventType.Transfer, id, message, null, null, null))
            {
                this.WriteTrace(eventCache, source, TraceEventType.Transfer, id, message, relatedActivityId, null);
            }
        }
        #endregion

        /// <summary>
        /// Writes trace information, an array of data objects and event information to the listener-specific output.
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="message"></param>
        /// <param name="relatedActivityId"></param>
        /// <param name="data"></param>
        protected abstract void WriteTrace(TraceEventCache eventCache,
                                           string source,
                                           TraceEventType eventType,
                                           int id,
                                           string message,
                                           Guid? relatedActivityId,
                                           object[] data);
    }
}
