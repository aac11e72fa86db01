/*
 * Describes an IPv4 range as a required first address and an optional last address, each a signed
 * 32-bit integer, carried over a Thrift protocol. Read throws when the first address is missing.
 * Write always sends it, but sends the last address only when its presence flag is set.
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
  public class Ipv4RangeCondition : TBase
  {
    private int _lastAddress;

    /// <summary>
    /// Required, so it needs no presence flag; it is written even when never assigned, as 0.
    /// </summary>
    public int FirstAddress { get; set; }

    /// <summary>
    /// When unset this reads as 0; __isset.lastAddress is the only way to tell that apart from an
    /// explicit 0.
    /// </summary>
    public int LastAddress
    {
      get
      {
        return _lastAddress;
      }
      set
      {
        __isset.lastAddress = true;
        this._lastAddress = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool lastAddress;
    }

    public Ipv4RangeCondition()
    {
    }

    public Ipv4RangeCondition(int firstAddress) : this()
    {
      this.FirstAddress = firstAddress;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_firstAddress = false;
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
              FirstAddress = iprot.ReadI32();
              isset_firstAddress = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32)
            {
              // Goes through the setter, so the flag is raised and the value is written back out
              // on the next Write.
              LastAddress = iprot.ReadI32();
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
      if (!isset_firstAddress)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Ipv4RangeCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "firstAddress";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(FirstAddress);
      oprot.WriteFieldEnd();
      // Example: new Ipv4RangeCondition(x) writes only field 1; setting LastAddress adds field 2.
      if (__isset.lastAddress)
      {
        field.Name = "lastAddress";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastAddress);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Ipv4RangeCondition(");
      __sb.Append("FirstAddress: ");
      __sb.Append(FirstAddress);
      __sb.Append(",LastAddress: ");
      // Printed even when unset, in which case it shows 0.
      __sb.Append(LastAddress);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
