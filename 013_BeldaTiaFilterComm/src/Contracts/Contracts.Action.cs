/*
 * Carries an action as a Thrift struct of five optional fields: a user alert, a log entry, a query
 * parameter to add, and flags for a license exception and a URL approval request. Each setter also
 * raises a matching flag in __isset. Write emits only the fields whose flag is raised, and the
 * three struct fields only when they are not null. Read walks the field stream until the stop
 * marker and fills fields through those setters, so a received object records which fields were
 * present. ToString prints all five fields, whatever their flags.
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
  public class Action : TBase
  {
    private UserAlert _userAlert;
    private Log _log;
    private QueryParameter _addQueryParameter;
    private bool _licenseException;
    private bool _requestUrlApproval;

    public UserAlert UserAlert
    {
      get
      {
        return _userAlert;
      }
      set
      {
        __isset.userAlert = true;
        this._userAlert = value;
      }
    }

    public Log Log
    {
      get
      {
        return _log;
      }
      set
      {
        __isset.log = true;
        this._log = value;
      }
    }

    public QueryParameter AddQueryParameter
    {
      get
      {
        return _addQueryParameter;
      }
      set
      {
        __isset.addQueryParameter = true;
        this._addQueryParameter = value;
      }
    }

    public bool LicenseException
    {
      get
      {
        return _licenseException;
      }
      set
      {
        __isset.licenseException = true;
        this._licenseException = value;
      }
    }

    public bool RequestUrlApproval
    {
      get
      {
        return _requestUrlApproval;
      }
      set
      {
        __isset.requestUrlApproval = true;
        this._requestUrlApproval = value;
      }
    }

    /// <summary>
    /// Public and settable directly; clearing a flag here drops its field from the next Write even
    /// though the value is still held.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool userAlert;
      public bool log;
      public bool addQueryParameter;
      public bool licenseException;
      public bool requestUrlApproval;
    }

    /// <summary>
    /// All flags start false, so a new Action writes only an empty struct with its stop marker
    /// until properties are set.
    /// </summary>
    public Action()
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
        // Fields are matched by ID, not name. An ID from 1 to 5 arriving with the wrong wire type
        // is skipped just like an unknown ID, so its bytes are consumed but not stored.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct)
            {
              // A new instance is made for each occurrence, so a repeated field ID leaves the last
              // one read.
              UserAlert = new UserAlert();
              UserAlert.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct)
            {
              Log = new Log();
              Log.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct)
            {
              AddQueryParameter = new QueryParameter();
              AddQueryParameter.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool)
            {
              // Set through the property, so even a false value read from the wire marks the field
              // present, and a later Write sends it again.
              LicenseException = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool)
            {
              RequestUrlApproval = iprot.ReadBool();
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
      TStruct struc = new TStruct("Action");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A struct field set to null still has its flag raised but is left out.
      if (UserAlert != null && __isset.userAlert)
      {
        field.Name = "userAlert";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        UserAlert.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Log != null && __isset.log)
      {
        field.Name = "log";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Log.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (AddQueryParameter != null && __isset.addQueryParameter)
      {
        field.Name = "addQueryParameter";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        AddQueryParameter.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Bool fields have no null check: once set, even to false, they are written.
      if (__isset.licenseException)
      {
        field.Name = "licenseException";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(LicenseException);
        oprot.WriteFieldEnd();
      }
      if (__isset.requestUrlApproval)
      {
        field.Name = "requestUrlApproval";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(RequestUrlApproval);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reading loop in Read on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Action(");
      __sb.Append("UserAlert: ");
      __sb.Append(UserAlert== null ? "<null>" : UserAlert.ToString());
      __sb.Append(",Log: ");
      __sb.Append(Log== null ? "<null>" : Log.ToString());
      __sb.Append(",AddQueryParameter: ");
      __sb.Append(AddQueryParameter== null ? "<null>" : AddQueryParameter.ToString());
      __sb.Append(",LicenseException: ");
      __sb.Append(LicenseException);
      __sb.Append(",RequestUrlApproval: ");
      __sb.Append(RequestUrlApproval);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
