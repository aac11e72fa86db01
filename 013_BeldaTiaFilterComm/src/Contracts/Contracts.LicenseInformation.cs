/*
 * Bundles a license's status, edition, nested evaluation, limitation and maintenance details, a
 * 64-bit purchase date and two flags, all optional, for transfer over a Thrift protocol. Setters
 * raise a flag in __isset, and Read assigns through them, building each nested struct by calling
 * its Read on the same protocol. Write emits only flagged fields and also requires the three
 * nested structs to be non-null. Field IDs run 1 to 8 in declaration order, and reading never
 * fails for a missing field.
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
  public class LicenseInformation : TBase
  {
    /// <summary>
    /// Enum-typed fields travel as I32. Their default is the enum's zero value, which is also what
    /// an unset field reports.
    /// </summary>
    private LicensingStatus _status;
    private LicensedEdition _edition;
    /// <summary>
    /// The three nested structs stay null until assigned or read, so these getters may return null.
    /// </summary>
    private EvaluationInformation _evaluationStatus;
    private LicenseLimitations _limitations;
    private MaintenanceInformation _maintenanceStatus;
    /// <summary>
    /// Stored and sent as a raw 64-bit integer; no unit or conversion is applied here.
    /// </summary>
    private long _purchaseDate;
    private bool _isInGracePeriod;
    private bool _isNfr;

    public LicensingStatus Status
    {
      get
      {
        return _status;
      }
      // Assigning any value, even the default, marks the field present, so it will be written.
      set
      {
        __isset.status = true;
        this._status = value;
      }
    }

    public LicensedEdition Edition
    {
      get
      {
        return _edition;
      }
      set
      {
        __isset.edition = true;
        this._edition = value;
      }
    }

    public EvaluationInformation EvaluationStatus
    {
      get
      {
        return _evaluationStatus;
      }
      set
      {
        __isset.evaluationStatus = true;
        this._evaluationStatus = value;
      }
    }

    public LicenseLimitations Limitations
    {
      get
      {
        return _limitations;
      }
      set
      {
        __isset.limitations = true;
        this._limitations = value;
      }
    }

    public MaintenanceInformation MaintenanceStatus
    {
      get
      {
        return _maintenanceStatus;
      }
      set
      {
        __isset.maintenanceStatus = true;
        this._maintenanceStatus = value;
      }
    }

    public long PurchaseDate
    {
      get
      {
        return _purchaseDate;
      }
      set
      {
        __isset.purchaseDate = true;
        this._purchaseDate = value;
      }
    }

    public bool IsInGracePeriod
    {
      get
      {
        return _isInGracePeriod;
      }
      set
      {
        __isset.isInGracePeriod = true;
        this._isInGracePeriod = value;
      }
    }

    public bool IsNfr
    {
      get
      {
        return _isNfr;
      }
      set
      {
        __isset.isNfr = true;
        this._isNfr = value;
      }
    }

    /// <summary>
    /// One flag per property, all starting false. Read never clears them, so an instance reused for
    /// a second read keeps flags from the first.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool status;
      public bool edition;
      public bool evaluationStatus;
      public bool limitations;
      public bool maintenanceStatus;
      public bool purchaseDate;
      public bool isInGracePeriod;
      public bool isNfr;
    }

    public LicenseInformation()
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
            if (field.Type == TType.I32)
            {
              // The cast keeps the wire integer as is, so an unknown number still produces a
              // Status, just not a named member.
              Status = (LicensingStatus)iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32)
            {
              Edition = (LicensedEdition)iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct)
            {
              // A fresh nested instance is read in place, so it must consume exactly its own
              // struct; a repeated field 3 replaces the earlier object.
              EvaluationStatus = new EvaluationInformation();
              EvaluationStatus.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct)
            {
              Limitations = new LicenseLimitations();
              Limitations.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct)
            {
              MaintenanceStatus = new MaintenanceInformation();
              MaintenanceStatus.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // PurchaseDate must arrive as I64; an I32 sent for it is skipped, leaving the property
            // and its flag unset.
            if (field.Type == TType.I64)
            {
              PurchaseDate = iprot.ReadI64();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool)
            {
              IsInGracePeriod = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool)
            {
              IsNfr = iprot.ReadBool();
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
      // No required-field check follows, so even an empty struct yields a usable object with every
      // flag false.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("LicenseInformation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Example: after only Status and IsNfr are set, just fields 1 and 8 are written, in ID
      // order, between the struct begin and the Stop.
      if (__isset.status)
      {
        field.Name = "status";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Status);
        oprot.WriteFieldEnd();
      }
      if (__isset.edition)
      {
        field.Name = "edition";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Edition);
        oprot.WriteFieldEnd();
      }
      // The flag alone is not enough here. Setting EvaluationStatus to null raises the flag, yet
      // the field is still left out, so the reader sees it as absent.
      if (EvaluationStatus != null && __isset.evaluationStatus)
      {
        field.Name = "evaluationStatus";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        EvaluationStatus.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Limitations != null && __isset.limitations)
      {
        field.Name = "limitations";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Limitations.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (MaintenanceStatus != null && __isset.maintenanceStatus)
      {
        field.Name = "maintenanceStatus";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        MaintenanceStatus.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // From here on the primitive fields depend on the flag only, so an explicitly set 0 or false
      // is still sent.
      if (__isset.purchaseDate)
      {
        field.Name = "purchaseDate";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PurchaseDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.isInGracePeriod)
      {
        field.Name = "isInGracePeriod";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsInGracePeriod);
        oprot.WriteFieldEnd();
      }
      if (__isset.isNfr)
      {
        field.Name = "isNfr";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsNfr);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("LicenseInformation(");
      __sb.Append("Status: ");
      // Values print whether set or not, so unset enums show their zero value and unset numbers
      // show 0 or False.
      __sb.Append(Status);
      __sb.Append(",Edition: ");
      __sb.Append(Edition);
      __sb.Append(",EvaluationStatus: ");
      // Nested structs print through their own ToString, with <null> standing in for a missing
      // one.
      __sb.Append(EvaluationStatus== null ? "<null>" : EvaluationStatus.ToString());
      __sb.Append(",Limitations: ");
      __sb.Append(Limitations== null ? "<null>" : Limitations.ToString());
      __sb.Append(",MaintenanceStatus: ");
      __sb.Append(MaintenanceStatus== null ? "<null>" : MaintenanceStatus.ToString());
      __sb.Append(",PurchaseDate: ");
      __sb.Append(PurchaseDate);
      __sb.Append(",IsInGracePeriod: ");
      __sb.Append(IsInGracePeriod);
      __sb.Append(",IsNfr: ");
      __sb.Append(IsNfr);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
