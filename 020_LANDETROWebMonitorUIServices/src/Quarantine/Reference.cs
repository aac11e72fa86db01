    #pragma warning disable 1591

    namespace LANDETRO.WebMonitor.UI.Services.Quarantine {
        using System.Runtime.Serialization;
        using System;
        
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="FilterGroupByColumn", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum FilterGroupByColumn : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UserName = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyType = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum PolicyType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Filter = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Security = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Download = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SortColumns", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum SortColumns : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ID = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Name = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Time = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            User = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IP = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Bandwidth = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Downloaded = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Uploaded = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SurfTime = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HitsCount = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UsersCount = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BlockedHitsCount = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SitesAccessedCount = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Policy = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PoliciesCount = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyType = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeFiltered = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeSecurity = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeDownload = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyAction = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionBlocked = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionLimited = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionWarned = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InfectedCount = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MaliciousCount = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PhishingCount = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ReputationIndex = 26,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            URL = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Datastamp = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Quarantined = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Security = 30,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Filter = 31,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Download = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VirusName = 33,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            StartTime = 34,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SortOrder", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum SortOrder : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortDefault = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortAscending = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortDescending = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="Quarantine.IQuarantineService")]
        public interface IQuarantineService {
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetQuarantineItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetQuarantineItemsRespons" +
                "e")]
            System.Collections.Generic.List<QuarantineItem> GetQuarantineItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetQuarantineItemsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetQuarantineItemsCount" +
                "Response")]
            int GetQuarantineItemsCount(ColumnFilter columnFilter);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetFilterItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetFilterItemsResponse")]
            System.Collections.Generic.List<FilterItem> GetFilterItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, FilterGroupByColumn groupByColumn);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetFilterItemsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/GetFilterItemsCountResp" +
                "onse")]
            int GetFilterItemsCount(ColumnFilter columnFilter, FilterGroupByColumn groupByColumn);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/DeleteQuarantineItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/DeleteQuarantineItemsRes" +
                "ponse")]
            bool DeleteQuarantineItems(System.Collections.Generic.List<int> itemIDs);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/DeleteAllQuarantineItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/DeleteAllQuarantineIte" +
                "msResponse")]
            bool DeleteAllQuarantineItems();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/ApproveQuarantineItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/ApproveQuarantineItemsResp" +
                "onse")]
            bool ApproveQuarantineItems(System.Collections.Generic.List<int> itemIDs, System.Nullable<System.DateTime> until);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IQuarantineService/ApproveAllQuarantineItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IQuarantineService/ApproveAllQuarantineItem" +
                "sResponse")]
            bool ApproveAllQuarantineItems(System.Nullable<System.DateTime> until);
        }
    }

    #pragma warning restore 1591
