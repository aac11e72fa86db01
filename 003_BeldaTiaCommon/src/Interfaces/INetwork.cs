namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Directory lookups for users and groups, plus discovery of SQL Server instances and their
    /// databases.
    /// </summary>
    public interface INetwork
    {
        IEnumerable<NetworkEntityData> LoadUsers();

        IEnumerable<NetworkEntityData> LoadGroups();

		/// <summary>
		/// Overload without the ref flag; callers that must know whether the lookup hit a problem
		/// use the overload below.
		/// </summary>
		IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName);

        /// <summary>
        /// problemOccurred is passed by ref so the caller can learn of a lookup problem while still
        /// getting whatever entities were returned.
        /// </summary>
        IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName, ref bool problemOccurred);

        /// <summary>
        /// Validates the user or group.
        /// </summary>
        /// <param name="name">The name.</param>
        NetworkEntityData ValidateUserOrGroup(string name);

        NetworkEntityData ValidateGroup(string name);

        NetworkEntityData ValidateUser(string name);

        string GetUserEmail(string name);

        IEnumerable<SqlServerData> GetSqlServerList();

        IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password);

        IEnumerable<string> GetDatabaseList(string serverInstance);

        /// <summary>
        /// Parses one IPv4 address or a range of them; a single address gives a range whose start
        /// and end are the same.
        /// </summary>
        IPRange ParseIpv4MultiFormat(string ipAddresses);
    }
}
