/*
 * Holds a begin and an end time as 64-bit numbers and moves them over a Thrift protocol, with both
 * fields required in both directions. Write always sends both fields and keeps no presence flags.
 * Read rejects a stream that lacks either one.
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
  public class TimeCondition : TBase
  {
    public long BeginTime { get; set; }

    public long EndTime { get; set; }

    public TimeCondition()
    {
    }

    /// <summary>
    /// No check relates the two values, so an end earlier than the begin is accepted.
    /// </summary>
    public TimeCondition(long beginTime, long endTime) : this()
    {
      this.BeginTime = beginTime;
      this.EndTime = endTime;
    }

    /// <summary>
    /// Local flags track which required fields arrived. A field 1 or 2 whose type is not I64 is
    /// skipped, so it counts as missing.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_beginTime = false;
      bool isset_endTime = false;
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
            if (field.Type == TType.I64)
            {
              BeginTime = iprot.ReadI64();
              isset_beginTime = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64)
            {
              EndTime = iprot.ReadI64();
              isset_endTime = true;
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
      // These checks run only after the whole struct has been consumed, so the stream sits past it
      // even when the data is rejected. A stream that holds only beginTime fails here on endTime.
      if (!isset_beginTime)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_endTime)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TimeCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "beginTime";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(BeginTime);
      oprot.WriteFieldEnd();
      field.Name = "endTime";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(EndTime);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("TimeCondition(");
      __sb.Append("BeginTime: ");
      __sb.Append(BeginTime);
      __sb.Append(",EndTime: ");
      __sb.Append(EndTime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
