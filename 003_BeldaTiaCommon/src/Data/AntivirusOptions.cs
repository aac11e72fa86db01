/*
 * Maps an XML rule file onto objects for XmlSerializer. The root "rules" element holds "rule"
 * entries, and each rule has id, name, type, priority and enabled attributes, a filter and
 * actions. A filter has a request part and a response part. Their conditions (method, header,
 * domain, path, query, category, reputation, day, time, applies-to, HTTP code) appear as repeated
 * elements. Nested "and", "or" and "not" elements hold further filters of the same kind. Several
 * element types are empty markers, and their presence alone carries the meaning.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BeldaTia.Common.Data
{
  /// <summary>
  /// The condition text comes from the element body and the comparison operator from its "is"
  /// attribute; HeaderCondition adds the header name.
  /// </summary>
  public class StringCondition
  {
    [XmlAttribute( AttributeName = "is" )]
    public StringOperator Operator;

    [XmlText]
    public string Value;
  }

  public class HeaderCondition : StringCondition
  {
    [XmlAttribute( AttributeName = "name" )]
    public string Name;
  }

  public class MethodCondition
  {
    [XmlText]
    public MethodOperator Value;
  }


  public class HttpCodeCondition
  {
    [XmlText]
    public UInt16 Value;
  }

  public class CategoryCondition
  {
    [XmlText]
    public UInt16 Value;
  }

  public class ReputationCondition
  {
    [XmlAttribute( AttributeName = "is" )]
    public ReputationOperator Operator;

    [XmlText]
    public UInt16 Value;
  }

  /// <summary>
  /// Empty element type: a day element that is present deserializes to an instance, and an absent
  /// one leaves the field null.
  /// </summary>
  public sealed class DayType { }

  /// <summary>
  /// Each weekday maps to its own two-letter element, so a set of days is written as a run of empty
  /// elements, such as mo and fr for Monday and Friday.
  /// </summary>
  public class DayCondition
  {
    [XmlElement( ElementName = "mo" )]
    public DayType Monday;

    [XmlElement( ElementName = "tu" )]
    public DayType Tuesday;

    [XmlElement( ElementName = "we" )]
    public DayType Wednesday;

    [XmlElement( ElementName = "th" )]
    public DayType Thrusday;

    [XmlElement( ElementName = "fr" )]
    public DayType Friday;

    [XmlElement( ElementName = "sa" )]
    public DayType Saturday;

    [XmlElement( ElementName = "su" )]
    public DayType Sunday;
  }

  /// <summary>
  /// Begin and End are not written directly; the XmlBegin and XmlEnd strings stand in for them in
  /// the XML.
  /// </summary>
  public class TimeCondition
  {
    [XmlIgnore]
    public DateTime Begin;

    [XmlIgnore]
    public DateTime End;

    [XmlElement( ElementName = "begin" )]
    public string XmlBegin
    {
      get
      {
        // Only the time of day is written, in 24-hour form with the invariant culture, so 14:05:00
        // reads the same on any machine locale.
        return Begin.ToString( "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
      }
      set
      {
        // Parsing a time-only string fills the date part with the current date. Text that is not a
        // valid date or time makes DateTime.Parse throw.
        Begin = DateTime.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
      }
    }

    [XmlElement( ElementName = "end" )]
    public string XmlEnd
    {
      get
      {
        return End.ToString( "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
      }
      set
      {
        End = DateTime.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
      }
    }
  }

  /// <summary>
  /// Base for the user and group entries: the sid attribute holds the security identifier and the
  /// element text holds the value.
  /// </summary>
  public abstract class UserGroupType
  {
    [XmlAttribute( AttributeName = "sid" )]
    public string Sid;

    [XmlText]
    public string Value;

    public object _dummy;
  }

  public sealed class AppliesToTypeUser : UserGroupType { }
  public sealed class AppliesToTypeGroup : UserGroupType { }

  public class AppliesToCondition
  {
    /// <summary>
    /// The element name of each list item selects the subclass: "user" gives AppliesToTypeUser and
    /// "group" gives AppliesToTypeGroup. On writing, the item's runtime type selects the name.
    /// </summary>
    [XmlArray( ElementName = "include" )]
    [XmlArrayItem( "user", typeof( AppliesToTypeUser ) )]
    [XmlArrayItem( "group", typeof( AppliesToTypeGroup ) )]
    public List<UserGroupType> Include;

    [XmlArray( ElementName = "exclude" )]
    [XmlArrayItem( "group", typeof( AppliesToTypeGroup ) )]
    [XmlArrayItem( "user", typeof( AppliesToTypeUser ) )]
    public List<UserGroupType> Exclude;
  }


  /// <summary>
  /// Conditions are unwrapped lists, so several "domain" elements in a row all land in Domains. The
  /// and, or and not lists make the type recursive, so filters can be nested to any depth.
  /// </summary>
  public class RequestFilter
  {
    [XmlElement( ElementName = "and" )]
    public List<RequestFilter> AndFilter;

    [XmlElement( ElementName = "or" )]
    public List<RequestFilter> OrFilter;

    [XmlElement( ElementName = "not" )]
    public List<RequestFilter> NotFilter;


    [XmlElement( ElementName = "method" )]
    public List<MethodCondition> Methods;

    [XmlElement( ElementName = "header" )]
    public List<HeaderCondition> Headers;

    [XmlElement( ElementName = "domain" )]
    public List<StringCondition> Domains;

    [XmlElement( ElementName = "path" )]
    public List<StringCondition> Paths;

    [XmlElement( ElementName = "query" )]
    public List<StringCondition> Queries;

    [XmlElement( ElementName = "category" )]
    public List<CategoryCondition> Categories;

    [XmlElement( ElementName = "reputation" )]
    public List<ReputationCondition> Reputations;

    [XmlElement( ElementName = "day" )]
    public List<DayCondition> Days;

    [XmlElement( ElementName = "time" )]
    public List<TimeCondition> Times;

    [XmlElement( ElementName = "appliesTo" )]
    public List<AppliesToCondition> AppliesTo;
  }

  /// <summary>
  /// Same nesting scheme as RequestFilter, limited to header and HTTP code conditions.
  /// </summary>
  public class ResponseFilter
  {
    [XmlElement( ElementName = "and" )]
    public List<ResponseFilter> AndFilter;

    [XmlElement( ElementName = "or" )]
    public List<ResponseFilter> OrFilter;

    [XmlElement( ElementName = "not" )]
    public List<ResponseFilter> NotFilter;

    [XmlElement( ElementName = "header" )]
    public List<HeaderCondition> Headers;

    [XmlElement( ElementName = "httpCode" )]
    public List<HttpCodeCondition> HttpCodes;

  }

  /// <summary>
  /// Marker types for actions: the element name, not any content, identifies the action.
  /// </summary>
  public abstract class RuleAction { }
  public sealed class RuleActionAllow : RuleAction { }
  public sealed class RuleActionBlock : RuleAction { }
  public sealed class RuleActionNotify : RuleAction { }
  public sealed class RuleActionLog : RuleAction { }
  public sealed class RuleActionWarn : RuleAction { }

  public class Actions
  {
    /// <summary>
    /// One field takes whichever of allow, block or warn is present, and on output the runtime type
    /// decides the element name. Notify and log are separate fields, so they can be set alongside
    /// it, and a null field writes no element.
    /// </summary>
    [XmlElement( ElementName = "allow", Type = typeof( RuleActionAllow ) )]
    [XmlElement( ElementName = "block", Type = typeof( RuleActionBlock ) )]
    [XmlElement( ElementName = "warn", Type = typeof( RuleActionWarn ) )]
    public RuleAction Action;

    [XmlElement( ElementName = "notify", Type = typeof( RuleActionNotify ) )]
    public RuleAction Notify;

    [XmlElement( ElementName = "log", Type = typeof( RuleActionLog ) )]
    public RuleAction Log;
  }

  public class Filter
  {
    [XmlAttribute( AttributeName = "id" )]
    public string Id;

    [XmlElement( ElementName = "request" )]
    public RequestFilter RequestFilter;

    [XmlElement( ElementName = "response" )]
    public ResponseFilter ResponseFilter;
  }

  public class AgentPolicy
  {
    /// <summary>
    /// The GUID is kept typed here and reaches the XML only through XmlID.
    /// </summary>
    [XmlIgnore]
    public Guid ID;
    [XmlAttribute( AttributeName = "id" )]
    public string XmlID
    {
      get { return ID.ToString(); }
      // Guid.Parse throws on a missing or malformed id, so a bad id attribute fails the whole
      // deserialization.
      set { ID = Guid.Parse( value ); }
    }

    [XmlAttribute( AttributeName = "name" )]
    public string Name;

    [XmlAttribute( AttributeName = "type" )]
    public string Type;

    [XmlAttribute( AttributeName = "priority" )]
    public uint Priority;

    [XmlAttribute( AttributeName = "enabled" )]
    public bool Enabled;

    [XmlElement( ElementName = "filter" )]
    public Filter Filter;

    [XmlElement( ElementName = "actions" )]
    public Actions Actions;
  }

  /// <summary>
  /// Root of the document: every "rule" child becomes one AgentPolicy, kept in document order.
  /// </summary>
  [XmlRoot( ElementName = "rules" )]
  public sealed class AgentPolicies
  {
    [XmlElement( ElementName = "rule" )]
    public List<AgentPolicy> Policies;
  }

}
