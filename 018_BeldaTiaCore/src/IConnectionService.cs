namespace BeldaTia.Core
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    /// Every operation here crosses a process boundary, so results are copies and not live objects.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IConnectionService
    {
        /// <summary>
        /// The interval limits which connections are returned.
        /// </summary>
        [OperationContract]
        IEnumerable<ConnectionData> GetConnections(TimeSpan interval);

        /// <summary>
        ///     Kills the active connection.
        /// </summary>
        /// <param name="killPass">The kill pass.</param>
        /// <param name="killID">The kill ID.</param>
        /// <returns> true if the connection was killed, false if the connection is inexistent</returns>
        [OperationContract]
        bool KillActiveConnection(uint killPass, uint killID);

        /// <summary>
        /// The returned uint can never be negative, so callers cannot use -1 as an error value
        /// here.
        /// </summary>
        [OperationContract]
        uint GetFilterStatistics(FilterStatisticsType type);
    }
}
