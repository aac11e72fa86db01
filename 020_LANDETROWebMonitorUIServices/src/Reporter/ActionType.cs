    #pragma warning disable 1591

    namespace LANDETRO.WebMonitor.UI.Services.Reporter {
        using System.Runtime.Serialization;
        using System;
        
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ActionType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        [System.FlagsAttribute()]
        public enum ActionType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Allowed = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blocked = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Limited = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Warned = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WarnedAndContinue = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            All = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllBlocked = 64,
        }
    }

    #pragma warning restore 1591
