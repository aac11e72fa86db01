/*
 * Declares a WCF contract for listing and validating directory users and groups. It also finds SQL
 * Server instances and lists their databases, either with a supplied login or with the caller's
 * trusted identity. ConfigurationName links it to its endpoint entry in configuration, and the
 * explicit Namespace fixes the XML namespace of its messages.
 */
namespace LANDETRO.WebMonitor.UI.Services.Network
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ConfigurationName = "Network.INetworkService")]
    public interface INetworkService
    {
        [OperationContract]
        List<NetworkEntityData> LoadUsers();

        [OperationContract]
        List<NetworkEntityData> LoadGroups();

        [OperationContract]
        NetworkEntityData ValidateUserOrGroup(string name);

        [OperationContract]
        NetworkEntityData ValidateGroup(string name);

        [OperationContract]
        NetworkEntityData ValidateUser(string name);

        [OperationContract]
        List<SqlServerData> GetSqlServerList();

        [OperationContract]
        List<string> GetDatabaseList(string serverInstance, string username, string password);

        [OperationContract]
        List<string> GetTrustedDatabaseList(string serverInstance);
    }

    /// <summary>
    /// Because the enum carries DataContract, only members marked EnumMember can be serialized, and
    /// any other numeric value sent through this contract fails serialization.
    /// </summary>
    [DataContract(Name = "NetworkEntityType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum NetworkEntityType
    {
        [EnumMember]
        User = 0,
        [EnumMember]
        Group = 1
    }
}
