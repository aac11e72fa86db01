/*
 * Flag set of weekdays stored in a short, from Sunday = 1 doubling to Saturday = 64. AllDays ORs
 * all seven into 127, and Monday | Friday is 34.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DaysOfTheWeek : short
    {
        [EnumMember]
        Sunday = 1,
        [EnumMember]
        Monday = 2,
        [EnumMember]
        Tuesday = 4,
        [EnumMember]
        Wednesday = 8,
        [EnumMember]
        Thursday = 16,
        [EnumMember]
        Friday = 32,
        [EnumMember]
        Saturday = 64,
        [EnumMember]
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }
}
