/*
 * Carries two optional threshold parts, a bandwidth one and a surf-time one, and moves them to and
 * from a Thrift protocol stream. Setting a property also raises its flag in __isset. Write sends a
 * part only when that flag is raised and the value is non-null, so an unset part is left out of
 * the stream rather than sent empty. Read fills the parts through the same setters, so an object
 * read from a stream writes back the same parts.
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
  public class Threshold : TBase
  {
    private BandwidthThreshold _bandwidth;
    private SurfTimeThreshold _surfTime;

    public BandwidthThreshold Bandwidth
    {
      get
      {
        return _bandwidth;
      }
      set
      {
        __isset.bandwidth = true;
        this._bandwidth = value;
      }
    }

    public SurfTimeThreshold SurfTime
    {
      get
      {
        return _surfTime;
      }
      set
      {
        __isset.surfTime = true;
        this._surfTime = value;
      }
    }

    /// <summary>
    /// Records which parts were assigned, even if they were assigned null; a fresh Threshold has
    /// both flags false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool bandwidth;
      public bool surfTime;
    }

    public Threshold()
    {
    }

    /// <summary>
    /// Reads fields until the Stop marker. Fields 1 and 2 must be structs; a field of another type,
    /// or one with an unknown ID, is skipped, so extra fields from a sender do not break reading.
    /// Parts absent from the stream keep whatever value this object already held.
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
            if (field.Type == TType.Struct)
            {
              Bandwidth = new BandwidthThreshold();
              Bandwidth.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct)
            {
              SurfTime = new SurfTimeThreshold();
              SurfTime.Read(iprot);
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
      TStruct struc = new TStruct("Threshold");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Bandwidth != null && __isset.bandwidth)
      {
        field.Name = "bandwidth";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Bandwidth.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (SurfTime != null && __isset.surfTime)
      {
        field.Name = "surfTime";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        SurfTime.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The Stop marker closes the struct, and the reader's loop relies on it to end.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Threshold(");
      __sb.Append("Bandwidth: ");
      __sb.Append(Bandwidth== null ? "<null>" : Bandwidth.ToString());
      __sb.Append(",SurfTime: ");
      __sb.Append(SurfTime== null ? "<null>" : SurfTime.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
