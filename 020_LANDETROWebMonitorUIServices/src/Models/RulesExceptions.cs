using System;
using System.ServiceModel;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// The filtering rules changed on the service since the console read them (a
    /// RulesOutOfDateFault); the fault is the inner exception.
    /// </summary>
    public class FilterRulesException : Exception
    {
        public FilterRulesException(FaultException fault)
            : base(fault.Message, fault)
        {
        }
    }

    /// <summary>
    /// The remote (agent) rules changed on the service since the console read them.
    /// </summary>
    public class RemoteRulesException : Exception
    {
        public RemoteRulesException(FaultException fault)
            : base(fault.Message, fault)
        {
        }
    }
}
