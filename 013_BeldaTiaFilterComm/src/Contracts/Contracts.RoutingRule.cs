/*
 * Describes a routing rule for Thrift transfer: a required string Id plus an optional name,
 * priority, host, port and nested filter. Optional fields record presence in __isset through their
 * setters, and Read assigns every received field through those setters, then checks for Id at the
 * end. Write always emits Id first, then each optional field that is flagged and, for strings and
 * the filter, non-null. Fields are written in ID order, but the reader does not depend on that
 * because it dispatches on each field's ID.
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
  [Serializable]
  public class RoutingRule : TBase
  {
    private string _name;
    /// <summary>
    /// Priority and Port are plain ints with no range checks, so any 32-bit value passes through
    /// both Read and Write.
    /// </summary>
    private int _priority;
    private string _host;
    private int _port;
    private Filter _filter;

    /// <summary>
    /// Required and unflagged: Write always sends it, and Read throws unless a string field with ID
    /// 1 arrives.
    /// </summary>
    public string Id { get; set; }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public int Priority
    {
      get
      {
        return _priority;
      }
      set
      {
        __isset.priority = true;
        this._priority = value;
      }
    }

    public string Host
    {
      get
      {
        return _host;
      }
      set
      {
        __isset.host = true;
        this._host = value;
      }
    }

    public int Port
    {
      get
      {
        return _port;
      }
      set
      {
        __isset.port = true;
        this._port = value;
      }
    }

    public Filter Filter
    {
      get
      {
        return _filter;
      }
      set
      {
        __isset.filter = true;
        this._filter = value;
      }
    }

    /// <summary>
    /// Flags cover the five optional fields only. A Priority or Port assigned 0 is still flagged
    /// and sent.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool priority;
      public bool host;
      public bool port;
      public bool filter;
    }

    public RoutingRule()
    {
    }

    /// <summary>
    /// Sets the required Id alone; the optional fields stay unflagged until assigned.
    /// </summary>
    public RoutingRule(string id) : this()
    {
      this.Id = id;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Local marker for the required Id, since Id has no entry in __isset.
      bool isset_id = false;
      while (true)
      {
        field = iprot.ReadFieldBegin();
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
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String)
            {
              Name = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32)
            {
              Priority = iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String)
            {
              Host = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32)
            {
              Port = iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Struct)
            {
              // A fresh Filter replaces any existing one and consumes its own nested fields from
              // the same protocol.
              Filter = new Filter();
              Filter.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, so extra fields from the sender do not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // Raised after ReadStructEnd, so the struct, including any nested filter, is fully consumed
      // even when the rule is rejected.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("RoutingRule");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
      if (Name != null && __isset.name)
      {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority)
      {
        field.Name = "priority";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      if (Host != null && __isset.host)
      {
        field.Name = "host";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Host);
        oprot.WriteFieldEnd();
      }
      if (__isset.port)
      {
        field.Name = "port";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Port);
        oprot.WriteFieldEnd();
      }
      // Assigning null to Filter raises its flag but sends nothing, so the receiver sees no filter
      // field at all.
      if (Filter != null && __isset.filter)
      {
        field.Name = "filter";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        Filter.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RoutingRule(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Priority: ");
      __sb.Append(Priority);
      __sb.Append(",Host: ");
      __sb.Append(Host);
      __sb.Append(",Port: ");
      __sb.Append(Port);
      __sb.Append(",Filter: ");
      // The filter is the only member given an explicit null marker; null strings elsewhere simply
      // append nothing.
      __sb.Append(Filter== null ? "<null>" : Filter.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
