/*
 * Carries license limits (an unlimited flag, a user count and a nested engines status) across a
 * Thrift protocol. Each property setter raises a flag in __isset. Read fills the properties
 * through those setters as fields arrive, and Write emits only fields whose flag is set, so a
 * round trip keeps the same set of present fields. All three fields are optional: Read never fails
 * when one is missing, and it skips unknown or mistyped fields.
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
  public class LicenseLimitations : TBase
  {
    /// <summary>
    /// Backing fields. Assigning them directly bypasses the __isset bookkeeping, so set values
    /// through the properties when they must be written.
    /// </summary>
    private bool _isUnlimited;
    private int _usersCount;
    private EnginesLicensedStatus _enginesStatus;

    public bool IsUnlimited
    {
      get
      {
        return _isUnlimited;
      }
      set
      {
        // Any assignment marks the field present, even false or 0, so Write will send it.
        __isset.isUnlimited = true;
        this._isUnlimited = value;
      }
    }

    public int UsersCount
    {
      get
      {
        return _usersCount;
      }
      set
      {
        __isset.usersCount = true;
        this._usersCount = value;
      }
    }

    public EnginesLicensedStatus EnginesStatus
    {
      get
      {
        return _enginesStatus;
      }
      set
      {
        __isset.enginesStatus = true;
        this._enginesStatus = value;
      }
    }

    /// <summary>
    /// Public presence flags, one per optional field. A fresh instance has all of them false, so
    /// Write on it emits only the stop marker.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool isUnlimited;
      public bool usersCount;
      public bool enginesStatus;
    }

    public LicenseLimitations()
    {
    }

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
            // A field with the expected ID but a different wire type is skipped rather than
            // rejected, leaving the property and its flag unchanged.
            if (field.Type == TType.Bool)
            {
              IsUnlimited = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32)
            {
              UsersCount = iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct)
            {
              // A new nested instance replaces any earlier one and reads its own fields from the
              // same protocol up to its stop marker.
              EnginesStatus = new EnginesLicensedStatus();
              EnginesStatus.Read(iprot);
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
      TStruct struc = new TStruct("LicenseLimitations");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.isUnlimited)
      {
        field.Name = "isUnlimited";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsUnlimited);
        oprot.WriteFieldEnd();
      }
      if (__isset.usersCount)
      {
        field.Name = "usersCount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(UsersCount);
        oprot.WriteFieldEnd();
      }
      // Needs both a non-null value and the flag. Setting EnginesStatus to null marks it present,
      // yet nothing is written for it.
      if (EnginesStatus != null && __isset.enginesStatus)
      {
        field.Name = "enginesStatus";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        EnginesStatus.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints current values whether or not they were set, so an unset UsersCount shows 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LicenseLimitations(");
      __sb.Append("IsUnlimited: ");
      __sb.Append(IsUnlimited);
      __sb.Append(",UsersCount: ");
      __sb.Append(UsersCount);
      __sb.Append(",EnginesStatus: ");
      __sb.Append(EnginesStatus== null ? "<null>" : EnginesStatus.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
