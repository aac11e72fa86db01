using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Kinds of files for which an antivirus engine triggers its action.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AntivirusScanningEngineOptions
    {
        [DataMember]
        public bool IsTriggerActionForSuspiciousFilesEnabled { get; set; }

        [DataMember]
        public bool IsTriggerActionForCorruptedFilesEnabled { get; set; }

        [DataMember]
        public bool IsTriggerActionForHiddenFilesEnabled { get; set; }
    }
}
