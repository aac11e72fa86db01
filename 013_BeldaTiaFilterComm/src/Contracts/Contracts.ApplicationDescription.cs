/*
 * Describes an application by a required GUID string (field 1) and an optional Name (field 2) for
 * Thrift transfer. GUID is a plain auto-property that Write sends unconditionally. Name goes
 * through a setter that raises __isset.name, and Write sends it only when it is both flagged and
 * non-null. Read rejects a struct that lacks a string field 1.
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
  public class ApplicationDescription : TBase
  {
    private string _name;

    /// <summary>
    /// Required on the wire. It must be non-null before Write, since it is written without a check.
    /// </summary>
    public string GUID { get; set; }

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

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
    }

    public ApplicationDescription()
    {
    }

    /// <summary>
    /// Sets only GUID; Name stays unflagged, so Write omits it until it is assigned.
    /// </summary>
    public ApplicationDescription(string GUID) : this()
    {
      this.GUID = GUID;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Only a string-typed field 1 sets this. A field 1 of another wire type is skipped and
      // counts as missing.
      bool isset_GUID = false;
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
              GUID = iprot.ReadString();
              isset_GUID = true;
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // The struct is already fully consumed when this throws. Example: a struct with only field 2
      // reads Name and then raises INVALID_DATA.
      if (!isset_GUID)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ApplicationDescription");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "GUID";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(GUID);
      oprot.WriteFieldEnd();
      // Both checks matter. Assigning Name = null raises the flag, and the null test keeps
      // WriteString from receiving null. Example: Name = null sends GUID alone.
      if (Name != null && __isset.name)
      {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ApplicationDescription(");
      __sb.Append("GUID: ");
      __sb.Append(GUID);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
