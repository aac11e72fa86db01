using System.Diagnostics;

namespace BeldaTia.Common.Logging
{
    //class to contain a bool value, so anyone can share it
    public class ErrState
    {
        /// <summary>
        /// Defaults to false, so the first Log.If call on a new instance traces.
        /// </summary>
        private bool isError;

        /// <summary>
        /// Nothing in Log resets the flag. A caller that reuses an instance must set State back to
        /// false itself.
        /// </summary>
        public bool State
        {
            get { return isError; }
            set { isError = value; }
        }
    }

    /// <summary>
    /// Lets a series of steps report only the first failure. If traces once and raises the flag;
    /// ContinueIf traces only while the flag is still down.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Convenience method that traces the supplied event only if the error state has not been set
        /// and toggles the error flag.
        /// </summary>
        /// <param name="source">The TraceSource the message should be logged to.</param>
        /// <param name="errState">The class that contains the flag that should be checked for trace failures.</param>
        /// <param name="eventType">The <see cref="TraceEventType"/> for the event.</param>
        /// <param name="id">A trace identifier number.</param>
        /// <param name="format">The formatting directive.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public static void If(TraceSource source, ErrState errState, TraceEventType eventType, int id, 
            string format, params object[] args)
        {
            //we will log event only failure flag has not been raised
            if (!errState.State)
            {
                //log our event
                source.TraceEvent(eventType, id, format, args);
                //toggle the flag
                errState.State = true;
            }
        }

        /// <summary>
        /// Convenience method that traces the supplied event only if the error flag has NOT been set.
        /// </summary>
        /// <param name="source">The TraceSource the message should be logged to.</param>
        /// <param name="errState">The class that contains the flag that should be checked for trace failures.</param>
        /// <param name="eventType">The <see cref="TraceEventType"/> for the event.</param>
        /// <param name="id">A trace identifier number.</param>
        /// <param name="format">The formatting directive.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public static void ContinueIf(TraceSource source, ErrState errState, TraceEventType eventType, int id, 
            string format, params object[] args)
        {
            //we will log event only failure flag has not been raised
            if (!errState.State)
            {
                //log our event
                source.TraceEvent(eventType, id, format, args);
            }
        }
    }
}
