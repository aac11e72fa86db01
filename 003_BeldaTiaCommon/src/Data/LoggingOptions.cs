/*
 * Data contracts for logging settings: a status plus two groups of lists, one headed Excluded and
 * one headed FullUrl. Each group covers entities, categories and domains.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldaTia.Common.Data
{
  /// <summary>
  /// Pairs a name with a LoggingEntityType, so equal names of different types are kept as separate
  /// entries.
  /// </summary>
  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public class LoggingEntity
  {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public LoggingEntityType LoggingEntityType { get; set; }
  }

  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public class LoggingOptions
  {
    [DataMember]
    public LoggingStatus Status { get; set; }

    [DataMember]
    public IEnumerable<LoggingEntity> ExcludedEntities { get; set; }

    [DataMember]
    public IEnumerable<string> ExcludedCategories { get; set; }

    [DataMember]
    public IEnumerable<string> ExcludedDomains { get; set; }

    [DataMember]
    public IEnumerable<LoggingEntity> FullUrlEntities { get; set; }

    [DataMember]
    public IEnumerable<string> FullUrlCategories { get; set; }

    [DataMember]
    public IEnumerable<string> FullUrlDomains { get; set; }
  }
}
