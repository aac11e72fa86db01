/*
 * HTTP methods for XmlSerializer: XmlEnum writes the upper-case method text, and values run 0 to
 * 4.
 */
using System.Xml.Serialization;

namespace BeldaTia.Common.Data
{
    public enum MethodOperator
    {
        [XmlEnum(Name = "GET")]
        Get = 0,

        [XmlEnum(Name = "POST")]
        Post,

        [XmlEnum(Name = "CONNECT")]
        Connect,

        [XmlEnum(Name = "HEAD")]
        Head,

        [XmlEnum(Name = "PUT")]
        Put
    }
}
