/*
 * Carries a bandwidth threshold as three optional Thrift fields: an interval enum (field 1), a
 * 64-bit limit (field 2) and a bandwidth type enum (field 3). The enums travel as I32 numbers and
 * are cast back on Read. The setters mark __isset so that Write sends just the assigned fields.
 * With no required field, an empty struct reads into an object with all three flags false and
 * default values.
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
  public class BandwidthThreshold : TBase
  {
    /// <summary>
    /// Backing values; the flags in __isset, not these values, decide what Write sends.
    /// </summary>
    private ThresholdTimeInterval _interval;
    private long _limit;
    private BandwidthType _type;

    public ThresholdTimeInterval Interval
    {
      get
      {
        return _interval;
      }
      set
      {
        __isset.interval = true;
        this._interval = value;
      }
    }

    public long Limit
    {
      get
      {
        return _limit;
      }
      set
      {
        __isset.limit = true;
        this._limit = value;
      }
    }

    public BandwidthType Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }

    /// <summary>
    /// One flag per property. Example: an object with only Limit = 0 assigned writes field 2
    /// holding 0 and nothing for the interval or the type.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool interval;
      public bool limit;
      public bool type;
    }

    public BandwidthThreshold()
    {
    }

    /// <summary>
    /// Read does not reset flags or values first, so on a reused object, fields absent from the new
    /// struct keep their old contents.
    /// </summary>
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
            if (field.Type == TType.I32)
            {
              // The cast keeps any 32-bit number, including one with no named member in
              // ThresholdTimeInterval; the value is not checked against the enum here.
              Interval = (ThresholdTimeInterval)iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64)
            {
              // Limit is read only from an I64 field. An I32-typed field 2 is skipped rather than
              // widened, which leaves Limit at its prior value and flag.
              Limit = iprot.ReadI64();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32)
            {
              Type = (BandwidthType)iprot.ReadI32();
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
      TStruct struc = new TStruct("BandwidthThreshold");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.interval)
      {
        field.Name = "interval";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Writes the enum's underlying number, mirroring the cast in Read, so the number survives
        // a round trip even without a named member.
        oprot.WriteI32((int)Interval);
        oprot.WriteFieldEnd();
      }
      if (__isset.limit)
      {
        field.Name = "limit";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Limit);
        oprot.WriteFieldEnd();
      }
      if (__isset.type)
      {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows the values regardless of the flags, so unset fields print their defaults.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("BandwidthThreshold(");
      __sb.Append("Interval: ");
      __sb.Append(Interval);
      __sb.Append(",Limit: ");
      __sb.Append(Limit);
      __sb.Append(",Type: ");
      __sb.Append(Type);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
