/*
 * StringCondition pairs a StringOperator with a string Value, both required, and serializes them
 * over Thrift as field 1 (I32) and field 2 (String). Write always emits both in that order. Read
 * accepts them in either order but throws unless both were seen.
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
  public class StringCondition : TBase
  {
    public StringOperator Op { get; set; }

    public string Value { get; set; }

    public StringCondition()
    {
    }

    public StringCondition(StringOperator op, string value) : this()
    {
      this.Op = op;
      this.Value = value;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Two separate trackers, one per required field; they exist only for the duration of Read.
      bool isset_op = false;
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
            if (field.Type == TType.I32)
            {
              // The cast accepts any 32-bit number, whether or not StringOperator defines it.
              Op = (StringOperator)iprot.ReadI32();
              isset_op = true;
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
      // Both checks throw the same INVALID_DATA code, so the exception does not say which field
      // was missing.
      if (!isset_op)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_value)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("StringCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "op";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Op);
      oprot.WriteFieldEnd();
      field.Name = "value";
      field.Type = TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Value);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// A null Value appends nothing, so the output ends in "Value: )".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("StringCondition(");
      __sb.Append("Op: ");
      __sb.Append(Op);
      __sb.Append(",Value: ");
      __sb.Append(Value);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
