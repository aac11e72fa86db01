/*
 * Holds one filter condition keyed by Id, with optional string lists of AND and OR references, a
 * single NOT reference and eighteen typed sub-conditions, and moves it to and from a Thrift
 * protocol. Each property setter raises a matching flag in the Isset struct. Write emits an
 * optional field only when that flag is set and the value is non-null, while Id is written every
 * time. Read walks the incoming fields until the stop marker and assigns through the same setters,
 * so fields that arrive in a read come back out in a later write. Nested conditions are read and
 * written by their own Read and Write methods on the same protocol object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Contracts
{
  /// <summary>
  /// Being [Serializable], instances can also go through .NET binary serialization, and that form
  /// carries the __isset flags together with the values.
  /// </summary>
  [Serializable]
  public class Condition : TBase
  {
    /// <summary>
    /// Backing fields are private so that any assignment through a property also raises its Isset
    /// flag. A value stored in a field without its flag is left out by Write.
    /// </summary>
    private List<string> _andConditions;
    private List<string> _orConditions;
    private string _notCondition;
    private MethodCondition _methodCondition;
    private StringCondition _hostCondition;
    private HeaderCondition _requestHeaderCondition;
    private HeaderCondition _responseHeaderCondition;
    private WebGradeCategoryCondition _webGradeCategoryCondition;
    private WebGradeReputationCondition _reputationCondition;
    private ApplicationCondition _applicationCondition;
    private StringCondition _pathCondition;
    private StringCondition _queryCondition;
    private SchemeCondition _schemeCondition;
    private AppliesToCondition _appliesToCondition;
    private Ipv4RangeCondition _clientAddressCondition;
    private GaldeRelCondition _galdeRelCondition;
    private AntiPhishingCondition _antiPhishingCondition;
    private TimeCondition _timeCondition;
    private DayCondition _dayCondition;
    private MimeCondition _mimeCondition;
    private ScheduleCondition _scheduleCondition;

    /// <summary>
    /// Records which optional fields were assigned, and all flags start false. It is a public
    /// mutable field, so a caller can clear a flag to keep Write from emitting a field without
    /// discarding its value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Id is the required field. It has no Isset flag, Write always emits it as field 1, and Read
    /// throws if the stream does not supply it.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Sent as field 2. Assigning null still raises the flag, but Write also tests for null, so a
    /// null list is simply left out.
    /// </summary>
    public List<string> AndConditions
    {
      get
      {
        return _andConditions;
      }
      set
      {
        // The flag is set regardless of the value and no setter ever clears it, so assigning null
        // after a real list leaves it true.
        __isset.andConditions = true;
        this._andConditions = value;
      }
    }

    /// <summary>
    /// Sent as field 3. It follows the same flag and null rules as AndConditions.
    /// </summary>
    public List<string> OrConditions
    {
      get
      {
        return _orConditions;
      }
      set
      {
        __isset.orConditions = true;
        this._orConditions = value;
      }
    }

    /// <summary>
    /// A single string sent as field 4, unlike the AND and OR members, which are lists.
    /// </summary>
    public string NotCondition
    {
      get
      {
        return _notCondition;
      }
      set
      {
        __isset.notCondition = true;
        this._notCondition = value;
      }
    }

    public MethodCondition MethodCondition
    {
      get
      {
        return _methodCondition;
      }
      set
      {
        __isset.methodCondition = true;
        this._methodCondition = value;
      }
    }

    /// <summary>
    /// HostCondition, PathCondition and QueryCondition share the StringCondition type but have
    /// separate flags and field IDs (6, 13, 14), so each is serialized on its own.
    /// </summary>
    public StringCondition HostCondition
    {
      get
      {
        return _hostCondition;
      }
      set
      {
        __isset.hostCondition = true;
        this._hostCondition = value;
      }
    }

    /// <summary>
    /// Field 7. ResponseHeaderCondition uses the same HeaderCondition type as field 8, and only the
    /// ID tells them apart on the wire.
    /// </summary>
    public HeaderCondition RequestHeaderCondition
    {
      get
      {
        return _requestHeaderCondition;
      }
      set
      {
        __isset.requestHeaderCondition = true;
        this._requestHeaderCondition = value;
      }
    }

    public HeaderCondition ResponseHeaderCondition
    {
      get
      {
        return _responseHeaderCondition;
      }
      set
      {
        __isset.responseHeaderCondition = true;
        this._responseHeaderCondition = value;
      }
    }

    public WebGradeCategoryCondition WebGradeCategoryCondition
    {
      get
      {
        return _webGradeCategoryCondition;
      }
      set
      {
        __isset.webGradeCategoryCondition = true;
        this._webGradeCategoryCondition = value;
      }
    }

    /// <summary>
    /// Sent as field 11. ID 10 is not used by either Read or Write.
    /// </summary>
    public WebGradeReputationCondition ReputationCondition
    {
      get
      {
        return _reputationCondition;
      }
      set
      {
        __isset.reputationCondition = true;
        this._reputationCondition = value;
      }
    }

    public ApplicationCondition ApplicationCondition
    {
      get
      {
        return _applicationCondition;
      }
      set
      {
        __isset.applicationCondition = true;
        this._applicationCondition = value;
      }
    }

    public StringCondition PathCondition
    {
      get
      {
        return _pathCondition;
      }
      set
      {
        __isset.pathCondition = true;
        this._pathCondition = value;
      }
    }

    public StringCondition QueryCondition
    {
      get
      {
        return _queryCondition;
      }
      set
      {
        __isset.queryCondition = true;
        this._queryCondition = value;
      }
    }

    public SchemeCondition SchemeCondition
    {
      get
      {
        return _schemeCondition;
      }
      set
      {
        __isset.schemeCondition = true;
        this._schemeCondition = value;
      }
    }

    public AppliesToCondition AppliesToCondition
    {
      get
      {
        return _appliesToCondition;
      }
      set
      {
        __isset.appliesToCondition = true;
        this._appliesToCondition = value;
      }
    }

    /// <summary>
    /// The property is named for the client address, but its type is Ipv4RangeCondition, and it
    /// travels as field 17 under the name clientAddressCondition.
    /// </summary>
    public Ipv4RangeCondition ClientAddressCondition
    {
      get
      {
        return _clientAddressCondition;
      }
      set
      {
        __isset.clientAddressCondition = true;
        this._clientAddressCondition = value;
      }
    }

    public GaldeRelCondition GaldeRelCondition
    {
      get
      {
        return _galdeRelCondition;
      }
      set
      {
        __isset.galdeRelCondition = true;
        this._galdeRelCondition = value;
      }
    }

    public AntiPhishingCondition AntiPhishingCondition
    {
      get
      {
        return _antiPhishingCondition;
      }
      set
      {
        __isset.antiPhishingCondition = true;
        this._antiPhishingCondition = value;
      }
    }

    /// <summary>
    /// Sent as field 22. IDs 20 and 21 are not used by either Read or Write.
    /// </summary>
    public TimeCondition TimeCondition
    {
      get
      {
        return _timeCondition;
      }
      set
      {
        __isset.timeCondition = true;
        this._timeCondition = value;
      }
    }

    public DayCondition DayCondition
    {
      get
      {
        return _dayCondition;
      }
      set
      {
        __isset.dayCondition = true;
        this._dayCondition = value;
      }
    }

    public MimeCondition MimeCondition
    {
      get
      {
        return _mimeCondition;
      }
      set
      {
        __isset.mimeCondition = true;
        this._mimeCondition = value;
      }
    }

    /// <summary>
    /// Field 25, the highest ID, so Write emits it last before the stop marker.
    /// </summary>
    public ScheduleCondition ScheduleCondition
    {
      get
      {
        return _scheduleCondition;
      }
      set
      {
        __isset.scheduleCondition = true;
        this._scheduleCondition = value;
      }
    }

    /// <summary>
    /// Holds one bool per optional property, named after its wire field. As a value type, assigning
    /// __isset copies all the flags rather than sharing them.
    /// </summary>
    [Serializable]
    public struct Isset
    {
      public bool andConditions;
      public bool orConditions;
      public bool notCondition;
      public bool methodCondition;
      public bool hostCondition;
      public bool requestHeaderCondition;
      public bool responseHeaderCondition;
      public bool webGradeCategoryCondition;
      public bool reputationCondition;
      public bool applicationCondition;
      public bool pathCondition;
      public bool queryCondition;
      public bool schemeCondition;
      public bool appliesToCondition;
      public bool clientAddressCondition;
      public bool galdeRelCondition;
      public bool antiPhishingCondition;
      public bool timeCondition;
      public bool dayCondition;
      public bool mimeCondition;
      public bool scheduleCondition;
    }
    /// <summary>
    /// Leaves Id null and every flag false. Read can then fill the instance from a protocol.
    /// </summary>
    public Condition()
    {
    }

    /// <summary>
    /// Chains to the parameterless constructor and sets only Id. Written as-is, the object produces
    /// field 1 followed by the stop marker.
    /// </summary>
    public Condition(string id) : this()
    {
      this.Id = id;
    }

    /// <summary>
    /// Consumes one struct from iprot. Fields may arrive in any order and are dispatched on their
    /// numeric ID. A known ID that arrives with an unexpected wire type is skipped rather than
    /// treated as an error.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Tracks the one required field. It turns true only when field 1 arrives with String type.
      bool isset_id = false;
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker ends the struct. It is the marker that Write's WriteFieldStop produces.
        if (field.Type == TType.Stop)
        { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String)
            {
              Id = iprot.ReadString();
              isset_id = true;
            }
            else
            { 
              // A field 1 with the wrong type is skipped and leaves isset_id false, so the read
              // ends in the INVALID_DATA exception after the loop.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List)
            {
              {
                // A fresh list replaces any earlier value, so if field 2 appears twice only the
                // last occurrence survives. Example: a list header with Count 3 leads to three
                // ReadString calls, and their results are appended in stream order.
                AndConditions = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  AndConditions.Add(_elem2);
                }
                // ReadListEnd must follow the elements so that the protocol's framing is aligned
                // before ReadFieldEnd.
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.List)
            {
              {
                // Uses the same replace-then-fill pattern as field 2, so repeated occurrences of
                // field 3 also keep only the last list.
                OrConditions = new List<string>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  string _elem5 = null;
                  _elem5 = iprot.ReadString();
                  OrConditions.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String)
            {
              // Assigning through the property raises the notCondition flag, so the value is
              // written back out by Write.
              NotCondition = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct)
            {
              // A new nested instance fills itself from the same protocol and consumes its struct
              // up to its own stop marker before control returns here.
              MethodCondition = new MethodCondition();
              MethodCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Struct)
            {
              // Fields 6, 13 and 14 are all read as StringCondition, and only the field ID decides
              // which property receives the value.
              HostCondition = new StringCondition();
              HostCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Struct)
            {
              RequestHeaderCondition = new HeaderCondition();
              RequestHeaderCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct)
            {
              ResponseHeaderCondition = new HeaderCondition();
              ResponseHeaderCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Struct)
            {
              WebGradeCategoryCondition = new WebGradeCategoryCondition();
              WebGradeCategoryCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Field 10 has no case, so it falls to default and is skipped.
          case 11:
            if (field.Type == TType.Struct)
            {
              ReputationCondition = new WebGradeReputationCondition();
              ReputationCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.Struct)
            {
              ApplicationCondition = new ApplicationCondition();
              ApplicationCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Struct)
            {
              PathCondition = new StringCondition();
              PathCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Struct)
            {
              QueryCondition = new StringCondition();
              QueryCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Struct)
            {
              SchemeCondition = new SchemeCondition();
              SchemeCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.Struct)
            {
              AppliesToCondition = new AppliesToCondition();
              AppliesToCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.Struct)
            {
              // The Ipv4RangeCondition read here is stored as ClientAddressCondition.
              ClientAddressCondition = new Ipv4RangeCondition();
              ClientAddressCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.Struct)
            {
              GaldeRelCondition = new GaldeRelCondition();
              GaldeRelCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.Struct)
            {
              AntiPhishingCondition = new AntiPhishingCondition();
              AntiPhishingCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs 20 and 21 also have no case and are skipped by default.
          case 22:
            if (field.Type == TType.Struct)
            {
              TimeCondition = new TimeCondition();
              TimeCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.Struct)
            {
              DayCondition = new DayCondition();
              DayCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.Struct)
            {
              MimeCondition = new MimeCondition();
              MimeCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Struct)
            {
              ScheduleCondition = new ScheduleCondition();
              ScheduleCondition.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped according to their wire type, so streams with extra fields
          // still read. Their data is discarded and never reaches Write.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs for every field, skipped ones included, before the next
        // ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // The required check comes after ReadStructEnd, so the whole struct is consumed even when
      // the read fails. Any fields already assigned stay on the instance.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Emits Id, then each flagged non-null optional field in ascending ID order, then the stop
    /// marker. Example: with only Id and HostCondition set, the output is field 1, then field 6,
    /// then stop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Condition");
      oprot.WriteStructBegin(struc);
      // One TField is reused throughout. Its Name, Type and ID are overwritten before every
      // WriteFieldBegin.
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
      // Both tests matter. Without the null test, a null assigned through the setter would reach
      // Count and the foreach. Without the flag test, a value whose flag was cleared would still
      // be sent.
      if (AndConditions != null && __isset.andConditions)
      {
        field.Name = "andConditions";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The list header carries the element type and the count taken at write time. An empty
          // list still writes a header with count 0, and Read turns that back into an empty list.
          oprot.WriteListBegin(new TList(TType.String, AndConditions.Count));
          foreach (string _iter6 in AndConditions)
          {
            oprot.WriteString(_iter6);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (OrConditions != null && __isset.orConditions)
      {
        field.Name = "orConditions";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, OrConditions.Count));
          foreach (string _iter7 in OrConditions)
          {
            oprot.WriteString(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (NotCondition != null && __isset.notCondition)
      {
        field.Name = "notCondition";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NotCondition);
        oprot.WriteFieldEnd();
      }
      if (MethodCondition != null && __isset.methodCondition)
      {
        field.Name = "methodCondition";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        // The nested condition writes its own struct framing. This method only wraps it in a field
        // begin and end.
        MethodCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (HostCondition != null && __isset.hostCondition)
      {
        field.Name = "hostCondition";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        HostCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (RequestHeaderCondition != null && __isset.requestHeaderCondition)
      {
        field.Name = "requestHeaderCondition";
        field.Type = TType.Struct;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        RequestHeaderCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResponseHeaderCondition != null && __isset.responseHeaderCondition)
      {
        field.Name = "responseHeaderCondition";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        ResponseHeaderCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (WebGradeCategoryCondition != null && __isset.webGradeCategoryCondition)
      {
        field.Name = "webGradeCategoryCondition";
        field.Type = TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        WebGradeCategoryCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ReputationCondition != null && __isset.reputationCondition)
      {
        field.Name = "reputationCondition";
        field.Type = TType.Struct;
        // ID 11 follows 9 in both Read and Write. The IDs must stay identical in the two methods
        // for a round trip to keep each value in its property.
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        ReputationCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ApplicationCondition != null && __isset.applicationCondition)
      {
        field.Name = "applicationCondition";
        field.Type = TType.Struct;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        ApplicationCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PathCondition != null && __isset.pathCondition)
      {
        field.Name = "pathCondition";
        field.Type = TType.Struct;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        PathCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (QueryCondition != null && __isset.queryCondition)
      {
        field.Name = "queryCondition";
        field.Type = TType.Struct;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        QueryCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (SchemeCondition != null && __isset.schemeCondition)
      {
        field.Name = "schemeCondition";
        field.Type = TType.Struct;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        SchemeCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (AppliesToCondition != null && __isset.appliesToCondition)
      {
        field.Name = "appliesToCondition";
        field.Type = TType.Struct;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        AppliesToCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ClientAddressCondition != null && __isset.clientAddressCondition)
      {
        field.Name = "clientAddressCondition";
        field.Type = TType.Struct;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        ClientAddressCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (GaldeRelCondition != null && __isset.galdeRelCondition)
      {
        field.Name = "galdeRelCondition";
        field.Type = TType.Struct;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        GaldeRelCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (AntiPhishingCondition != null && __isset.antiPhishingCondition)
      {
        field.Name = "antiPhishingCondition";
        field.Type = TType.Struct;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        AntiPhishingCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (TimeCondition != null && __isset.timeCondition)
      {
        field.Name = "timeCondition";
        field.Type = TType.Struct;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        TimeCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (DayCondition != null && __isset.dayCondition)
      {
        field.Name = "dayCondition";
        field.Type = TType.Struct;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        DayCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (MimeCondition != null && __isset.mimeCondition)
      {
        field.Name = "mimeCondition";
        field.Type = TType.Struct;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        MimeCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ScheduleCondition != null && __isset.scheduleCondition)
      {
        field.Name = "scheduleCondition";
        field.Type = TType.Struct;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        ScheduleCondition.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // This stop field is what ends the loop in Read on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line dump of every member, whether or not its flag is set. Strings and lists go
    /// through StringBuilder.Append, so a null appends nothing and a List prints its type name
    /// rather than its elements.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Condition(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",AndConditions: ");
      __sb.Append(AndConditions);
      __sb.Append(",OrConditions: ");
      __sb.Append(OrConditions);
      __sb.Append(",NotCondition: ");
      __sb.Append(NotCondition);
      __sb.Append(",MethodCondition: ");
      // Nested conditions print as "<null>" when absent and otherwise use their own ToString.
      __sb.Append(MethodCondition== null ? "<null>" : MethodCondition.ToString());
      __sb.Append(",HostCondition: ");
      __sb.Append(HostCondition== null ? "<null>" : HostCondition.ToString());
      __sb.Append(",RequestHeaderCondition: ");
      __sb.Append(RequestHeaderCondition== null ? "<null>" : RequestHeaderCondition.ToString());
      __sb.Append(",ResponseHeaderCondition: ");
      __sb.Append(ResponseHeaderCondition== null ? "<null>" : ResponseHeaderCondition.ToString());
      __sb.Append(",WebGradeCategoryCondition: ");
      __sb.Append(WebGradeCategoryCondition== null ? "<null>" : WebGradeCategoryCondition.ToString());
      __sb.Append(",ReputationCondition: ");
      __sb.Append(ReputationCondition== null ? "<null>" : ReputationCondition.ToString());
      __sb.Append(",ApplicationCondition: ");
      __sb.Append(ApplicationCondition== null ? "<null>" : ApplicationCondition.ToString());
      __sb.Append(",PathCondition: ");
      __sb.Append(PathCondition== null ? "<null>" : PathCondition.ToString());
      __sb.Append(",QueryCondition: ");
      __sb.Append(QueryCondition== null ? "<null>" : QueryCondition.ToString());
      __sb.Append(",SchemeCondition: ");
      __sb.Append(SchemeCondition== null ? "<null>" : SchemeCondition.ToString());
      __sb.Append(",AppliesToCondition: ");
      __sb.Append(AppliesToCondition== null ? "<null>" : AppliesToCondition.ToString());
      __sb.Append(",ClientAddressCondition: ");
      __sb.Append(ClientAddressCondition== null ? "<null>" : ClientAddressCondition.ToString());
      __sb.Append(",GaldeRelCondition: ");
      __sb.Append(GaldeRelCondition== null ? "<null>" : GaldeRelCondition.ToString());
      __sb.Append(",AntiPhishingCondition: ");
      __sb.Append(AntiPhishingCondition== null ? "<null>" : AntiPhishingCondition.ToString());
      __sb.Append(",TimeCondition: ");
      __sb.Append(TimeCondition== null ? "<null>" : TimeCondition.ToString());
      __sb.Append(",DayCondition: ");
      __sb.Append(DayCondition== null ? "<null>" : DayCondition.ToString());
      __sb.Append(",MimeCondition: ");
      __sb.Append(MimeCondition== null ? "<null>" : MimeCondition.ToString());
      __sb.Append(",ScheduleCondition: ");
      __sb.Append(ScheduleCondition== null ? "<null>" : ScheduleCondition.ToString());
      // Closes the parenthesis opened in the builder's initial text. Example: with only Id "a"
      // set, the result begins Condition(Id: a,AndConditions: ,OrConditions: ,NotCondition:
      // ,MethodCondition: <null>.
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
