/*
 * Holds two engine switches, Bitdefender and Kaspersky, and moves them over a Thrift protocol as
 * optional bool fields 1 and 2. The property setters record each assignment in __isset. Write
 * sends a field only when its flag is up, and Read assigns through those same setters. An object
 * read from the wire therefore writes back exactly the fields it received.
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
  public class AntivirusEngines : TBase
  {
    /// <summary>
    /// Backing values; whether they travel is decided by the __isset flags, not by these values.
    /// </summary>
    private bool _bitdefender;
    private bool _kaspersky;

    public bool Bitdefender
    {
      get
      {
        return _bitdefender;
      }
      set
      {
        __isset.bitdefender = true;
        this._bitdefender = value;
      }
    }

    public bool Kaspersky
    {
      get
      {
        return _kaspersky;
      }
      set
      {
        __isset.kaspersky = true;
        this._kaspersky = value;
      }
    }

    /// <summary>
    /// Tracks which properties were assigned, independent of their value. A field assigned false is
    /// still sent, while one never assigned is left out. Example: setting only Kaspersky = false
    /// writes field 2 holding false and no field 1.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool bitdefender;
      public bool kaspersky;
    }

    public AntivirusEngines()
    {
    }

    /// <summary>
    /// Read does not clear earlier values or flags, so reading into a reused object keeps any
    /// engine the new struct lacks.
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
          // A field with ID 1 but a non-bool type is skipped and Bitdefender keeps its flag unset;
          // if ID 1 arrives twice, the later value wins.
          case 1:
            if (field.Type == TType.Bool)
            {
              Bitdefender = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              Kaspersky = iprot.ReadBool();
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
      TStruct struc = new TStruct("AntivirusEngines");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.bitdefender)
      {
        field.Name = "bitdefender";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Bitdefender);
        oprot.WriteFieldEnd();
      }
      if (__isset.kaspersky)
      {
        field.Name = "kaspersky";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Kaspersky);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the current values whether or not they were set, so an engine that was never assigned
    /// shows as False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AntivirusEngines(");
      __sb.Append("Bitdefender: ");
      __sb.Append(Bitdefender);
      __sb.Append(",Kaspersky: ");
      __sb.Append(Kaspersky);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
