/*
 * Reports four separate on/off engine switches as optional booleans with Thrift field IDs 1 to 4.
 * Setters mark each flag present in __isset, and Read fills the properties through those setters
 * as fields arrive in any order. Write sends only the switches that have been assigned, so an
 * unassigned switch and one set to false look different on the wire, even though both read back as
 * false.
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
  public class EnginesLicensedStatus : TBase
  {
    /// <summary>
    /// Backing fields default to false; only the paired __isset flag tells an assigned false apart
    /// from a value never set.
    /// </summary>
    private bool _webCategorizationIsEnabled;
    private bool _maliciousControlIsEnabled;
    private bool _bitdefenderIsEnabled;
    private bool _kasperskyIsEnabled;

    public bool WebCategorizationIsEnabled
    {
      get
      {
        return _webCategorizationIsEnabled;
      }
      set
      {
        __isset.webCategorizationIsEnabled = true;
        this._webCategorizationIsEnabled = value;
      }
    }

    public bool MaliciousControlIsEnabled
    {
      get
      {
        return _maliciousControlIsEnabled;
      }
      set
      {
        __isset.maliciousControlIsEnabled = true;
        this._maliciousControlIsEnabled = value;
      }
    }

    public bool BitdefenderIsEnabled
    {
      get
      {
        return _bitdefenderIsEnabled;
      }
      set
      {
        __isset.bitdefenderIsEnabled = true;
        this._bitdefenderIsEnabled = value;
      }
    }

    public bool KasperskyIsEnabled
    {
      get
      {
        return _kasperskyIsEnabled;
      }
      set
      {
        __isset.kasperskyIsEnabled = true;
        this._kasperskyIsEnabled = value;
      }
    }

    /// <summary>
    /// Public, so callers can test or clear presence directly; Write consults it for every field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool webCategorizationIsEnabled;
      public bool maliciousControlIsEnabled;
      public bool bitdefenderIsEnabled;
      public bool kasperskyIsEnabled;
    }

    public EnginesLicensedStatus()
    {
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Fields are taken one at a time until the Stop marker. Unknown IDs, and known IDs with an
        // unexpected wire type, are skipped rather than rejected, so a struct with extra fields
        // still reads.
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
              WebCategorizationIsEnabled = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              MaliciousControlIsEnabled = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool)
            {
              BitdefenderIsEnabled = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool)
            {
              KasperskyIsEnabled = iprot.ReadBool();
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
      // No field is required, so an empty struct reads successfully and leaves every switch false
      // and unflagged.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("EnginesLicensedStatus");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field, with its name, type and ID overwritten
      // before each WriteFieldBegin.
      TField field = new TField();
      // Example: after only KasperskyIsEnabled = false is assigned, this check and the next two
      // fail, and the output holds just field 4 carrying false.
      if (__isset.webCategorizationIsEnabled)
      {
        field.Name = "webCategorizationIsEnabled";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(WebCategorizationIsEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.maliciousControlIsEnabled)
      {
        field.Name = "maliciousControlIsEnabled";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(MaliciousControlIsEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.bitdefenderIsEnabled)
      {
        field.Name = "bitdefenderIsEnabled";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BitdefenderIsEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.kasperskyIsEnabled)
      {
        field.Name = "kasperskyIsEnabled";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(KasperskyIsEnabled);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EnginesLicensedStatus(");
      // ToString prints the raw values regardless of presence, so an unset switch shows as False.
      __sb.Append("WebCategorizationIsEnabled: ");
      __sb.Append(WebCategorizationIsEnabled);
      __sb.Append(",MaliciousControlIsEnabled: ");
      __sb.Append(MaliciousControlIsEnabled);
      __sb.Append(",BitdefenderIsEnabled: ");
      __sb.Append(BitdefenderIsEnabled);
      __sb.Append(",KasperskyIsEnabled: ");
      __sb.Append(KasperskyIsEnabled);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
