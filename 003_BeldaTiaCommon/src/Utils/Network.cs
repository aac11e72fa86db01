namespace BeldaTia.Common.Utils
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Configuration;
    using System.Data;
    using System.Data.Sql;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Principal;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    /// <summary>
    /// The users and groups of the directory, found by their account names (sAMAccountName), and
    /// the SQL Server instances of the network with their databases. The directory is the one the
    /// appSetting DirectoryPath names by its LDAP path (server and base DN).
    /// </summary>
    [Export(typeof(INetwork))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class Network : INetwork
    {
        private const string UserFilter = "(objectClass=user)";
        private const string GroupFilter = "(objectClass=group)";
        private const string UserOrGroupFilter = "(|(objectClass=user)(objectClass=group))";

        private static readonly string[] EntityProperties = { "sAMAccountName", "objectSid", "mail", "objectClass" };

        private static string DirectoryPath
        {
            get { return ConfigurationManager.AppSettings["DirectoryPath"]; }
        }

        public IEnumerable<NetworkEntityData> LoadUsers()
        {
            return Search(DirectoryPath, UserFilter, SearchScope.Subtree);
        }

        public IEnumerable<NetworkEntityData> LoadGroups()
        {
            return Search(DirectoryPath, GroupFilter, SearchScope.Subtree);
        }

        public IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName)
        {
            bool problemOccurred = false;
            return LoadUsersInGroup(groupName, ref problemOccurred);
        }

        /// <summary>
        /// The group's direct members that are users. A group that is not found, or a failed
        /// lookup, sets problemOccurred; the users read until then are returned.
        /// </summary>
        public IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName, ref bool problemOccurred)
        {
            List<NetworkEntityData> users = new List<NetworkEntityData>();
            try
            {
                using (DirectoryEntry root = new DirectoryEntry(DirectoryPath))
                using (DirectorySearcher searcher = new DirectorySearcher(root, AccountFilter(GroupFilter, groupName), new[] { "member" }))
                {
                    SearchResult group = searcher.FindOne();
                    if (group == null)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Group {0} not found in the directory", groupName);
                        problemOccurred = true;
                        return users;
                    }

                    // Each member is read from its own entry, on the directory's server. A group
                    // without members has no member attribute at all.
                    string server = new Uri(DirectoryPath).GetLeftPart(UriPartial.Authority) + "/";
                    if (group.Properties.Contains("member"))
                    {
                        foreach (string member in group.Properties["member"])
                        {
                            users.AddRange(Search(server + member, UserFilter, SearchScope.Base));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to load the users of group {0}: {1}", groupName, err);
                problemOccurred = true;
            }
            return users;
        }

        /// <summary>
        /// The name may carry a domain ("CORP\bob"); it is looked up by its account name. Null when
        /// no account has it.
        /// </summary>
        public NetworkEntityData ValidateUserOrGroup(string name)
        {
            return Search(DirectoryPath, AccountFilter(UserOrGroupFilter, name), SearchScope.Subtree).FirstOrDefault();
        }

        public NetworkEntityData ValidateGroup(string name)
        {
            return Search(DirectoryPath, AccountFilter(GroupFilter, name), SearchScope.Subtree).FirstOrDefault();
        }

        public NetworkEntityData ValidateUser(string name)
        {
            return Search(DirectoryPath, AccountFilter(UserFilter, name), SearchScope.Subtree).FirstOrDefault();
        }

        /// <summary>
        /// Null when the user is unknown or has no e-mail address.
        /// </summary>
        public string GetUserEmail(string name)
        {
            NetworkEntityData user = ValidateUser(name);
            return user != null ? user.Email : null;
        }

        /// <summary>
        /// The instances that answer the SQL Server Browser's broadcast.
        /// </summary>
        public IEnumerable<SqlServerData> GetSqlServerList()
        {
            return SqlDataSourceEnumerator.Instance.GetDataSources().Rows.Cast<DataRow>().Select(row => new SqlServerData
            {
                ServerName = row["ServerName"] as string,
                InstanceName = row["InstanceName"] as string,
                Version = row["Version"] as string
            }).ToList();
        }

        public IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password)
        {
            return GetDatabaseList(new SqlConnectionStringBuilder { DataSource = serverInstance, UserID = username, Password = password });
        }

        /// <summary>
        /// Signs in with the service's own Windows account.
        /// </summary>
        public IEnumerable<string> GetDatabaseList(string serverInstance)
        {
            return GetDatabaseList(new SqlConnectionStringBuilder { DataSource = serverInstance, IntegratedSecurity = true });
        }

        /// <summary>
        /// Reads "10.0.0.5" (start and end are then the same object), a range "10.0.0.5-10.0.0.9"
        /// or with the end shortened to its last parts ("10.0.0.5-9"), or a subnet "10.0.0.0/24" or
        /// "10.0.0.0/255.255.255.0" (its first to its last address).
        /// </summary>
        public Data.IPRange ParseIpv4MultiFormat(string ipAddresses)
        {
            string[] parts = ipAddresses.Split('-', '/').Select(part => part.Trim()).ToArray();
            if (parts.Length > 2)
            {
                throw new FormatException(string.Format("Not an IPv4 address, range or subnet: {0}", ipAddresses));
            }

            IPAddress start = ParseIpv4(parts[0]);
            IPAddress end = start;
            if (parts.Length == 2 && ipAddresses.Contains('/'))
            {
                // A prefix length of n keeps the low 32 bits of 32 ones shifted down by n.
                int prefixLength;
                uint mask = int.TryParse(parts[1], out prefixLength) ? (uint)(0xFFFFFFFF00000000UL >> prefixLength) : ToUInt32(ParseIpv4(parts[1]));
                start = ToIPAddress(ToUInt32(start) & mask);
                end = ToIPAddress(ToUInt32(start) | ~mask);
            }
            else if (parts.Length == 2)
            {
                string[] endParts = parts[1].Split('.');
                end = ParseIpv4(string.Join(".", parts[0].Split('.').Take(4 - endParts.Length).Concat(endParts)));
            }

            return new Data.IPRange { StartAddress = start, EndAddress = end };
        }

        private static IPAddress ParseIpv4(string address)
        {
            IPAddress ipAddress = IPAddress.Parse(address);
            if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new FormatException(string.Format("Not an IPv4 address: {0}", address));
            }
            return ipAddress;
        }

        private static uint ToUInt32(IPAddress address)
        {
            return (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(address.GetAddressBytes(), 0));
        }

        private static IPAddress ToIPAddress(uint address)
        {
            return new IPAddress(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)address)));
        }

        private static IEnumerable<string> GetDatabaseList(SqlConnectionStringBuilder connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString.ConnectionString))
            {
                connection.Open();
                return connection.GetSchema("Databases").Rows.Cast<DataRow>().Select(row => (string)row["database_name"]).ToList();
            }
        }

        /// <summary>
        /// The filter for the accounts of the given classes named as the name's part after its
        /// domain; the name is escaped as LDAP filters ask (RFC 4515).
        /// </summary>
        private static string AccountFilter(string classFilter, string name)
        {
            string accountName = name.Substring(name.IndexOf('\\') + 1);
            string escaped = string.Concat(accountName.Select(c => "\\*()\0".IndexOf(c) >= 0 ? "\\" + ((int)c).ToString("x2") : c.ToString()));
            return string.Format("(&{0}(sAMAccountName={1}))", classFilter, escaped);
        }

        private static List<NetworkEntityData> Search(string path, string filter, SearchScope scope)
        {
            using (DirectoryEntry root = new DirectoryEntry(path))
            using (DirectorySearcher searcher = new DirectorySearcher(root, filter, EntityProperties, scope))
            using (SearchResultCollection results = searcher.FindAll())
            {
                return results.Cast<SearchResult>().Select(ToNetworkEntity).ToList();
            }
        }

        /// <summary>
        /// Active Directory hands objectSid over as bytes; Mono's System.DirectoryServices hands
        /// every value over as text, so there the directory holds the SID in its text form.
        /// </summary>
        private static NetworkEntityData ToNetworkEntity(SearchResult result)
        {
            ResultPropertyCollection properties = result.Properties;
            object sid = properties.Contains("objectSid") ? properties["objectSid"][0] : null;
            return new NetworkEntityData
            {
                Name = (string)properties["sAMAccountName"][0],
                Sid = sid is byte[] ? new SecurityIdentifier((byte[])sid, 0).Value : (string)sid,
                Email = properties.Contains("mail") ? (string)properties["mail"][0] : null,
                Type = properties["objectClass"].Contains("group") ? NetworkEntityType.Group : NetworkEntityType.User
            };
        }
    }
}
