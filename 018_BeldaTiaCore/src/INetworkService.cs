/*
 * Exposes over WCF lookups of network users and groups and SQL Server discovery. The Validate
 * operations check one name as a user, a group or either, and return a NetworkEntityData. The
 * database operations list SQL Server instances and then the databases on a chosen instance.
 */
namespace BeldaTia.Core
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    ///     Defines the network service interface
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface INetworkService
    {
        /// <returns> The list of all network users.</returns>
        [OperationContract]
        IEnumerable<NetworkEntityData> LoadUsers();

        /// <returns> The list of all network user groups.</returns>
        [OperationContract]
        IEnumerable<NetworkEntityData> LoadGroups();

        [OperationContract]
        NetworkEntityData ValidateUserOrGroup(string name);

        [OperationContract]
        NetworkEntityData ValidateGroup(string name);

        [OperationContract]
        NetworkEntityData ValidateUser(string name);

        [OperationContract]
        IEnumerable<SqlServerData> GetSqlServerList();

        /// <summary>
        /// Takes an explicit username and password for the instance.
        /// </summary>
        [OperationContract]
        IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password);

        /// <summary>
        /// Takes no credentials, in contrast to GetDatabaseList, and otherwise lists databases for
        /// the same kind of instance argument.
        /// </summary>
        [OperationContract]
        IEnumerable<string> GetTrustedDatabaseList(string serverInstance);
    }
}
