namespace LANDETRO.WebMonitor.UI.Services.Network {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NetworkServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.Network.INetworkService>, LANDETRO.WebMonitor.UI.Services.Network.INetworkService {
        
        public NetworkServiceClient() {
        }
        
        public NetworkServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NetworkServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NetworkServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NetworkServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Network.NetworkEntityData> LoadUsers() {
            return base.Channel.LoadUsers();
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Network.NetworkEntityData> LoadGroups() {
            return base.Channel.LoadGroups();
        }
        
        public LANDETRO.WebMonitor.UI.Services.Network.NetworkEntityData ValidateUserOrGroup(string name) {
            return base.Channel.ValidateUserOrGroup(name);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Network.NetworkEntityData ValidateGroup(string name) {
            return base.Channel.ValidateGroup(name);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Network.NetworkEntityData ValidateUser(string name) {
            return base.Channel.ValidateUser(name);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Network.SqlServerData> GetSqlServerList() {
            return base.Channel.GetSqlServerList();
        }
        
        public System.Collections.Generic.List<string> GetDatabaseList(string serverInstance, string username, string password) {
            return base.Channel.GetDatabaseList(serverInstance, username, password);
        }
        
        public System.Collections.Generic.List<string> GetTrustedDatabaseList(string serverInstance) {
            return base.Channel.GetTrustedDatabaseList(serverInstance);
        }
    }
}
