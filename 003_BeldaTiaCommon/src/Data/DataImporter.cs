/*
 * Contract enums for a data import run: its status, 0 to 5, and the source it imports from, with
 * one member per From label.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterStatusType : int
    {
        /// <summary>
        /// NotStarted is 0, so a status never set reads as not started.
        /// </summary>
        [EnumMember] NotStarted = 0,
        [EnumMember] InProgress = 1,
        [EnumMember] Finished = 2,
        [EnumMember] Canceled = 3,
        [EnumMember] ErrorOccured = 4,
        [EnumMember] UpdateSurfTime = 5,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterType : int
    {
        [EnumMember] From2009 = 0,
        [EnumMember] From2011 = 1,
        [EnumMember] From2011R3 = 2,
        [EnumMember] From2012 = 3,
        [EnumMember] From2013 = 4,
    }

}
