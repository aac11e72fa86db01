/*
 * Flag set of months stored in a short, so any mix of months fits one value.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum MonthsOfTheYear : short
    {
        /// <summary>
        /// Month n is 1 &lt;&lt; (n - 1): March is 1 &lt;&lt; 2 = 4, and December is 1 &lt;&lt; 11
        /// = 2048.
        /// </summary>
        [EnumMember]
        January = 1,
        [EnumMember]
        February = 2,
        [EnumMember]
        March = 4,
        [EnumMember]
        April = 8,
        [EnumMember]
        May = 16,
        [EnumMember]
        June = 32,
        [EnumMember]
        July = 64,
        [EnumMember]
        August = 128,
        [EnumMember]
        September = 256,
        [EnumMember]
        October = 512,
        [EnumMember]
        November = 1024,
        [EnumMember]
        December = 2048,
        /// <summary>
        /// AllMonths is 4095, the low twelve bits.
        /// </summary>
        [EnumMember]
        AllMonths = January | February | March | April | May | June | July | August | September | October | November | December
    }
}
