/*
 * Carries a name/value string pair over a Thrift protocol, with both fields optional. The setters
 * raise __isset flags and Read assigns through them. Write sends a field only when it is flagged
 * and non-null, so a parameter read with only a name is written back with only a name.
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
  public class QueryParameter : TBase
  {
    private string _name;
    private string _value;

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

    public string Value
    {
      get
      {
        return _value;
      }
      set
      {
        __isset.value = true;
        this._value = value;
      }
    }

    /// <summary>
    /// Presence flags. A freshly constructed parameter has both false and writes an empty struct.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool value;
    }

    public QueryParameter()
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
            // An ID 1 field not typed as a string is skipped, leaving Name unset.
            if (field.Type == TType.String)
            {
              Name = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String)
            {
              Value = iprot.ReadString();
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
      TStruct struc = new TStruct("QueryParameter");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Setting Name to null still raises its flag, but the null check keeps it from being
      // written, so null and unset look the same on the wire.
      if (Name != null && __isset.name)
      {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // Value follows the same rule as Name, independently, so either field can be present without
      // the other.
      if (Value != null && __isset.value)
      {
        field.Name = "value";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Value);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("QueryParameter(");
      __sb.Append("Name: ");
      // Null strings append nothing, so an unset Name leaves the text right after its label empty.
      __sb.Append(Name);
      __sb.Append(",Value: ");
      __sb.Append(Value);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
