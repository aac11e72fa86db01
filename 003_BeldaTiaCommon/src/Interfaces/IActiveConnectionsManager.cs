using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Used to monitor current active connections.
    /// </summary>
    public interface IActiveConnectionsManager
    {
        /// <summary>
        /// Start and Stop bracket the period during which connections are tracked.
        /// </summary>
        void Start();

        void Stop();

        /// <summary>
        /// Returns all active connections ordered descending by bandwidth for 1 second.
        /// </summary>
        IEnumerable<ConnectionData> GetConnections();

        /// <summary>
        /// Terminates connection
        /// </summary>
        void TerminateConnection(long connectionID);

        /// <summary>
        /// Reports bandwidth use over the given interval; the interval's length sets the window
        /// being measured.
        /// </summary>
        BandwidthUsage GetBandwidthUsage(TimeSpan interval);
    }
}
