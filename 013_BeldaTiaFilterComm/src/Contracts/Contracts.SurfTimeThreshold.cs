/*
 * SurfTimeThreshold pairs a ThresholdTimeInterval with an integer Limit, both optional, and moves
 * them over a Thrift protocol as I32 fields 1 and 2. Setters raise __isset flags, and Write sends
 * only flagged fields. Read sets values through the setters, so the flags show which fields
 * arrived.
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
  public class SurfTimeThreshold : TBase
  {
    private ThresholdTimeInterval _interval;
    private int _limit;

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

    /// <summary>
    /// No range check is made here: 0 or a negative number is stored and, once assigned, written
    /// like any other value.
    /// </summary>
    public int Limit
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

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool interval;
      public bool limit;
    }

    public SurfTimeThreshold()
    {
    }

    /// <summary>
    /// An empty struct is valid, since neither field is required; both properties then keep their
    /// earlier values and flags.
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
              // The enum cast keeps an undefined number as it is.
              Interval = (ThresholdTimeInterval)iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32)
            {
              Limit = iprot.ReadI32();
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
      TStruct struc = new TStruct("SurfTimeThreshold");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.interval)
      {
        field.Name = "interval";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Interval);
        oprot.WriteFieldEnd();
      }
      if (__isset.limit)
      {
        field.Name = "limit";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Limit);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints values whether or not they are set, so a Limit never assigned appears as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SurfTimeThreshold(");
      __sb.Append("Interval: ");
      __sb.Append(Interval);
      __sb.Append(",Limit: ");
      __sb.Append(Limit);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
