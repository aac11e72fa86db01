using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Permissions;

namespace BeldaTia.Common.Diagnostics
{
    public class EventLogTraceListenerSafe : TraceListener
    {
        private EventLog eventLog;
        /// <summary>
        /// Log used when the constructor name carries no log part after the semicolon.
        /// </summary>
        private readonly string defaultLogName = "Application";

        public EventLogTraceListenerSafe() { eventLog = new EventLog( defaultLogName ); }

        /// <summary>
        /// The name has the form "source;log". For example, "BeldaTia;System" writes as source BeldaTia
        /// to the System log, and "BeldaTia" alone writes to Application. A null name throws before
        /// any log is created.
        /// </summary>
        public EventLogTraceListenerSafe( string name )
        {
            // Split always returns at least one element, so parameters[0] is always the source.
            string[] parameters = name.Split(';');
            if(parameters.Count() > 1)
            {
                eventLog = new EventLog(parameters[1]);
            }
            else
            {
                eventLog = new EventLog( defaultLogName );
            }

            if(parameters.Count() > 0)
            {
                eventLog.Source = parameters[0];
            }
            else
            {
                eventLog.Source = name;
            }
        }

        /// <summary>
        /// Event log failures are swallowed so that tracing can never throw into the code being
        /// traced.
        /// </summary>
        public override sealed void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message )
        {
            // The filter is checked first so entries it rejects never reach the event log.
            if (ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
            {
                try
                {
                    eventLog.WriteEntry( message, ConvertTraceEventType( eventType ), id );
                }

                catch (ArgumentException)
                {
                    //Ignore the entry because the message text is > 32,766 characters
                }
                catch (InvalidOperationException)
                {
                    //EventLog was stopped during logging
                }
                catch (Win32Exception)
                {
                    //EventLog failed to access Registry
                }
            }
        }

        /// <summary>
        /// Writes trace information, a formatted array of objects and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache" /> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType" /> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args" /> array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public override sealed void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args )
        {
            // Same filtering and error handling as the single-message overload.
            if (ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
            {
                try
                {
                    // Without args the format is written as is, so braces in it are not parsed and
                    // cannot cause a FormatException.
                    if (args == null)
                    {
                        eventLog.WriteEntry( format, ConvertTraceEventType( eventType ), id );
                    }
                    else
                    {
                        // Invariant culture keeps numbers and dates in logged text the same on
                        // every machine locale.
                        var message = string.Format( CultureInfo.InvariantCulture, format, args );
                        eventLog.WriteEntry( message, ConvertTraceEventType( eventType ), id );
                    }
                }
                catch (ArgumentException)
                {
                    //Ignore the entry because the message text is > 32,766 characters
                }
                catch (InvalidOperationException)
                {
                    //EventLog was stopped during logging
                }
                catch (Win32Exception)
                {
                    //EventLog failed to access Registry
                }
            }
        }

        /// <summary>
        /// Writes the trace to the event log.
        /// </summary>
        public override sealed void Write( string message )
        {
            // Each Write call becomes a separate entry, because the event log cannot append
            // partial lines.
            WriteLine( message );
        }
        /// <summary>
        /// Writes the trace to the event log.
        /// </summary>
        public override sealed void WriteLine( string message )
        {
            // Plain writes carry no event type, so they are filtered and logged as Information
            // with id 0.
            if (ShouldTrace(null, null, TraceEventType.Information, 0, message, null, null, null))
            {
                try
                {
                    eventLog.WriteEntry( message, EventLogEntryType.Information );
                }
                catch (ArgumentException)
                {
                    //Ignore the entry because the message text is > 32,766 characters
                }
                catch (InvalidOperationException)
                {
                    //EventLog was stopped during logging
                }
                catch (Win32Exception)
                {
                    //EventLog failed to access Registry
                }
            }
        }

        /// <summary>
        /// An exception thrown by a custom filter drops the entry instead of escaping from the
        /// trace call.
        /// </summary>
        private bool ShouldTrace(TraceEventCache cache, string source, TraceEventType eventType, int id, string formatOrMessage, object[] args, object data1, object[] data)
        {
            try
            {
                return Filter == null || Filter.ShouldTrace(cache, source, eventType, id, formatOrMessage, args, data1, data);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The event log has only three severities here. Critical folds into Error, and Verbose,
        /// Start, Stop and the other types fold into Information.
        /// </summary>
        private EventLogEntryType ConvertTraceEventType(TraceEventType eventType)
        {
            switch (eventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    return EventLogEntryType.Error;
                case TraceEventType.Warning:
                    return EventLogEntryType.Warning;
                default:
                    return EventLogEntryType.Information;
            }
        }
    }
}
