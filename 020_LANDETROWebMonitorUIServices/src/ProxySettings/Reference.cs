    #pragma warning disable 1591

    namespace LANDETRO.WebMonitor.UI.Services.ProxySettings {
        using System.Runtime.Serialization;
        using System;
        
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ProxyAuthenticationType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum ProxyAuthenticationType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Basic = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Integrated = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SslCertificateType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum SslCertificateType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Cert = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Pfx = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="WPADIPAddressType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum WPADIPAddressType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DNS = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DHCP = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="WPADListeningType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum WPADListeningType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PublishIP = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PublishHostName = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="ProxySettings.IProxySettingsService")]
        public interface IProxySettingsService {
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxySettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxySettingsRespons" +
                "e")]
            ProxySettingsData GetProxySettings();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxySettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxySettingsResponse")]
            bool SetProxySettings(ProxySettingsData config);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxyCacheSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxyCacheSettingsRes" +
                "ponse")]
            ProxyCacheSettingsData GetProxyCacheSettings();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxyCacheSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxyCacheSettingsR" +
                "esponse")]
            bool SetProxyCacheSettings(ProxyCacheSettingsData config);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxyHttpsSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetProxyHttpsSettingsR" +
                "esponse")]
            ProxyHttpsSettingsData GetProxyHttpsSettings();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxyHttpsSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/SetProxyHttpsSetting" +
                "sResponse")]
            bool SetProxyHttpsSettings(ProxyHttpsSettingsData config);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/TestProxyChaining", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/TestProxyChainingResp" +
                "onse")]
            bool TestProxyChaining(ChainedProxyData proxyData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/CheckPort80", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/CheckPort80Response" +
                "")]
            bool CheckPort80();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetWPADIPAddresses", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetWPADIPAddressesRespo" +
                "nse")]
            System.Collections.Generic.List<WPADIPAddress> GetWPADIPAddresses();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetInternalIPs", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/GetInternalIPsResponse" +
                "")]
            System.Collections.Generic.List<string> GetInternalIPs();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ImportCACertificate", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ImportCACertificateRes" +
                "ponse")]
            CACertificateInformation ImportCACertificate(string certificatePath);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ImportProtectedCACertificate", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ImportProtectedCACertificat" +
                "eResponse")]
            CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/CreateCACertificate", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/CreateCACertificateRespon" +
                "se")]
            CACertificateInformation CreateCACertificate(string distinguishedName, System.DateTime effectiveDate, System.DateTime expirationDate);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ExportCACertificate", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ExportCACertificateResp" +
                "onse")]
            byte[] ExportCACertificate(SslCertificateType type);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ExportCustomCACertificate", ReplyAction="http://www.landetro.com/WebMonitor/Services/IProxySettingsService/ExportCustomCACertifica" +
                "teResponse")]
            byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate);
        }
    }

    #pragma warning restore 1591
