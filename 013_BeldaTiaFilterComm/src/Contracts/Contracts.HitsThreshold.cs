/*
 * Sets a hit count within a ThresholdTimeInterval, both required, and moves the pair over a Thrift
 * protocol as two I32 fields. Read demands both fields and throws INVALID_DATA when either is
 * missing; Write sends both unconditionally.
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
  public class HitsThreshold : TBase
  {
    /// <summary>
    /// Value-typed and required, so it has no presence flag; an instance never assigned still
    /// writes the enum's zero value.
    /// </summary>
    public ThresholdTimeInterval Interval { get; set; }

    public int Hits { get; set; }

    public HitsThreshold()
    {
    }

    public HitsThreshold(ThresholdTimeInterval interval, int hits) : this()
    {
      this.Interval = interval;
      this.Hits = hits;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_interval = false;
      bool isset_hits = false;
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
              // The enum travels as its underlying integer, and the cast accepts any number,
              // whether or not it is a defined member.
              Interval = (ThresholdTimeInterval)iprot.ReadI32();
              isset_interval = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32)
            {
              // Hits is accepted as any signed 32-bit value. Zero and negatives pass because the
              // check below tests only that the field arrived.
              Hits = iprot.ReadI32();
              isset_hits = true;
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
      // Example: a struct carrying only field 2 with Hits = 5 sets Hits but then throws here,
      // since Interval never arrived.
      if (!isset_interval)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_hits)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("HitsThreshold");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "interval";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Interval);
      oprot.WriteFieldEnd();
      field.Name = "hits";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Hits);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("HitsThreshold(");
      __sb.Append("Interval: ");
      __sb.Append(Interval);
      __sb.Append(",Hits: ");
      __sb.Append(Hits);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
