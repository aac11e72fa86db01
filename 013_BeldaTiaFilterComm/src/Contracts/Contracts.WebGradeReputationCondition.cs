/*
 * Holds a numeric comparison operator and a reputation value, both required, and moves them over a
 * Thrift protocol. The operator travels as a 32-bit integer. The reputation travels as a single
 * signed byte, so its range is -128 to 127. Write always sends both fields, and Read throws
 * INVALID_DATA if either is missing.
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
  public class WebGradeReputationCondition : TBase
  {
    public NumericOperator Op { get; set; }

    public sbyte Reputation { get; set; }

    public WebGradeReputationCondition()
    {
    }

    public WebGradeReputationCondition(NumericOperator op, sbyte reputation) : this()
    {
      this.Op = op;
      this.Reputation = reputation;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_op = false;
      bool isset_reputation = false;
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
              // The cast accepts any integer, so a number with no named NumericOperator member
              // still becomes an Op value instead of failing.
              Op = (NumericOperator)iprot.ReadI32();
              isset_op = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Byte)
            {
              Reputation = iprot.ReadByte();
              isset_reputation = true;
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
      // A field of the wrong type was skipped above, so it counts as missing here; both checks run
      // after the struct has been fully read.
      if (!isset_op)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_reputation)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WebGradeReputationCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "op";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      // Sends the operator's underlying integer, the same value that Read casts back.
      oprot.WriteI32((int)Op);
      oprot.WriteFieldEnd();
      field.Name = "reputation";
      field.Type = TType.Byte;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteByte(Reputation);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("WebGradeReputationCondition(");
      __sb.Append("Op: ");
      __sb.Append(Op);
      __sb.Append(",Reputation: ");
      __sb.Append(Reputation);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
