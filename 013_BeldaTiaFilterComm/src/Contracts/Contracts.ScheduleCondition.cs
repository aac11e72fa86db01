/*
 * ScheduleCondition wraps a single required 64-bit ExpiryTime and serializes it with Thrift. It
 * has no __isset flags: Write always sends the value as field 1, and Read throws if that field
 * never arrives.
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
  public class ScheduleCondition : TBase
  {
    public long ExpiryTime { get; set; }

    public ScheduleCondition()
    {
    }

    public ScheduleCondition(long expiryTime) : this()
    {
      this.ExpiryTime = expiryTime;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Example: an empty struct, or one whose field 1 is not I64, leaves this false, so Read
      // throws INVALID_DATA after ReadStructEnd.
      bool isset_expiryTime = false;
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
              ExpiryTime = iprot.ReadI64();
              isset_expiryTime = true;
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
      if (!isset_expiryTime)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ScheduleCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "expiryTime";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(ExpiryTime);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the stored number as is.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ScheduleCondition(");
      __sb.Append("ExpiryTime: ");
      __sb.Append(ExpiryTime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
