/*
 * Carries maintenance state over a Thrift protocol: whether maintenance exists, whether it has
 * expired, and an expiration value held as a 64-bit integer. Each setter raises its __isset flag,
 * Read assigns incoming fields through the setters, and Write emits each field only when its flag
 * is up. None of the three fields is required, so Read accepts an empty struct and leaves every
 * property at its default.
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
  public class MaintenanceInformation : TBase
  {
    private bool _hasMaintenance;
    private bool _isExpired;
    /// <summary>
    /// Stored as a raw long. Nothing here converts it or fixes its unit, so both ends must agree on
    /// its meaning.
    /// </summary>
    private long _expirationDate;

    public bool HasMaintenance
    {
      get
      {
        return _hasMaintenance;
      }
      set
      {
        __isset.hasMaintenance = true;
        this._hasMaintenance = value;
      }
    }

    public bool IsExpired
    {
      get
      {
        return _isExpired;
      }
      set
      {
        __isset.isExpired = true;
        this._isExpired = value;
      }
    }

    public long ExpirationDate
    {
      get
      {
        return _expirationDate;
      }
      set
      {
        __isset.expirationDate = true;
        this._expirationDate = value;
      }
    }

    /// <summary>
    /// The flags let Write tell an untouched field from one set to false or 0. HasMaintenance
    /// explicitly set to false is sent; one never assigned is not.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool hasMaintenance;
      public bool isExpired;
      public bool expirationDate;
    }

    public MaintenanceInformation()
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
            if (field.Type == TType.Bool)
            {
              HasMaintenance = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              IsExpired = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Only an I64 field is accepted for ID 3. An I32 sent under that ID is skipped, so
            // ExpirationDate keeps its prior value, 0 on a fresh instance.
            if (field.Type == TType.I64)
            {
              ExpirationDate = iprot.ReadI64();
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
      TStruct struc = new TStruct("MaintenanceInformation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.hasMaintenance)
      {
        field.Name = "hasMaintenance";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(HasMaintenance);
        oprot.WriteFieldEnd();
      }
      if (__isset.isExpired)
      {
        field.Name = "isExpired";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsExpired);
        oprot.WriteFieldEnd();
      }
      // All three fields are value types, so the flag alone decides whether each is written and no
      // null test is needed.
      if (__isset.expirationDate)
      {
        field.Name = "expirationDate";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ExpirationDate);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows values regardless of presence, so ExpirationDate prints 0 when it was never set.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MaintenanceInformation(");
      __sb.Append("HasMaintenance: ");
      __sb.Append(HasMaintenance);
      __sb.Append(",IsExpired: ");
      __sb.Append(IsExpired);
      __sb.Append(",ExpirationDate: ");
      __sb.Append(ExpirationDate);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
