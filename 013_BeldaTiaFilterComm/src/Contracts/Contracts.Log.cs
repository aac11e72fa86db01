/*
 * Carries a single optional logging switch over a Thrift protocol. The LogFullUrl setter records
 * presence in __isset, and Read assigns through that setter. Write emits the field only when it
 * was assigned, so an untouched instance serializes as an empty struct.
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
  public class Log : TBase
  {
    private bool _logFullUrl;

    public bool LogFullUrl
    {
      get
      {
        return _logFullUrl;
      }
      set
      {
        // Presence is tracked separately from the value, so an explicitly assigned false is still
        // written, while a value never assigned is not.
        __isset.logFullUrl = true;
        this._logFullUrl = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool logFullUrl;
    }

    public Log()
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
            if (field.Type == TType.Bool)
            {
              LogFullUrl = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped, which lets this reader accept structs that carry extra
          // fields.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Log");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.logFullUrl)
      {
        field.Name = "logFullUrl";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(LogFullUrl);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Log(");
      __sb.Append("LogFullUrl: ");
      __sb.Append(LogFullUrl);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
