/*
 * Holds an optional MIME string and an optional final-flag and moves them across a Thrift
 * protocol. Each property setter records presence in __isset, Read assigns through those setters,
 * and Write emits only fields marked present. As a result, a value read from the wire is written
 * back out with the same set of fields.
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
  public class DetectedMimeType : TBase
  {
    private string _mime;
    private bool _isFinal;

    public string Mime
    {
      get
      {
        return _mime;
      }
      set
      {
        __isset.mime = true;
        this._mime = value;
      }
    }

    public bool IsFinal
    {
      get
      {
        return _isFinal;
      }
      set
      {
        __isset.isFinal = true;
        this._isFinal = value;
      }
    }

    /// <summary>
    /// Presence flags start false and are only set by the setters, never cleared. Read does not
    /// reset them, so reusing an instance keeps flags from earlier values.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool mime;
      public bool isFinal;
    }

    public DetectedMimeType()
    {
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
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
              Mime = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              IsFinal = iprot.ReadBool();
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
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DetectedMimeType");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Mime needs both a non-null value and its flag; assigning null sets the flag yet still
      // leaves field 1 out.
      if (Mime != null && __isset.mime)
      {
        field.Name = "mime";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Mime);
        oprot.WriteFieldEnd();
      }
      // A bool has no null state, so presence alone decides. An IsFinal explicitly set to false is
      // written; an untouched one is not.
      if (__isset.isFinal)
      {
        field.Name = "isFinal";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsFinal);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DetectedMimeType(");
      __sb.Append("Mime: ");
      __sb.Append(Mime);
      __sb.Append(",IsFinal: ");
      __sb.Append(IsFinal);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
