/*
 * Pairs a header name with a StringCondition applied to its value, both required, and carries the
 * pair over a Thrift protocol. Read builds the nested StringCondition by calling its Read on the
 * same protocol and throws if either field is missing. Write sends both fields with no presence
 * checks.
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
  public class HeaderCondition : TBase
  {
    public string Name { get; set; }

    /// <summary>
    /// Must be non-null before Write, which calls Value.Write directly.
    /// </summary>
    public StringCondition Value { get; set; }

    public HeaderCondition()
    {
    }

    public HeaderCondition(string name, StringCondition value) : this()
    {
      this.Name = name;
      this.Value = value;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_name = false;
      bool isset_value = false;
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
              Name = iprot.ReadString();
              isset_name = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct)
            {
              // A new instance is made for each occurrence, so if field 2 is repeated the last one
              // is kept.
              Value = new StringCondition();
              Value.Read(iprot);
              isset_value = true;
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
      // The checks run after the whole struct is consumed, so the protocol is positioned past it
      // even when INVALID_DATA is thrown.
      if (!isset_name)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_value)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("HeaderCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "name";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
      field.Name = "value";
      field.Type = TType.Struct;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      Value.Write(oprot);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("HeaderCondition(");
      __sb.Append("Name: ");
      __sb.Append(Name);
      __sb.Append(",Value: ");
      // Value gets an explicit <null> marker, unlike Name, which StringBuilder prints as empty
      // when null.
      __sb.Append(Value== null ? "<null>" : Value.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
