/*
 * Data contract reporting whether a newer build exists and whether it is major, plus its product
 * version, version string and URL.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class ProductStatus
  {
    [DataMember]
    public bool NewBuildAvailable { get; set; }

    [DataMember]
    public bool NewBuildIsMajor { get; set; }

    [DataMember]
    public string NewBuildProductVersion { get; set; }

    [DataMember]
    public string NewBuildVersion { get; set; }

    [DataMember]
    public string NewBuildUrl { get; set; }
  }
}
