/*
 * Carries a user alert's settings and moves them over a Thrift protocol: a list of admin
 * addresses, a hits threshold, two message texts and a notification-center flag. Every field is
 * optional. Each setter raises the matching __isset flag, and Write sends only flagged fields; for
 * reference fields it also skips null values. Read assigns through the same setters, so fields
 * present in a stream come back flagged and are written again, while absent ones keep their
 * previous value and flag.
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
  public class UserAlert : TBase
  {
    private List<string> _adminEmails;
    private HitsThreshold _hitsThreshold;
    private string _notifyAdminsMessage;
    private string _notifyBreacherMessage;
    private bool _sendNotificationCenterAlert;

    public List<string> AdminEmails
    {
      get
      {
        return _adminEmails;
      }
      set
      {
        __isset.adminEmails = true;
        this._adminEmails = value;
      }
    }

    public HitsThreshold HitsThreshold
    {
      get
      {
        return _hitsThreshold;
      }
      set
      {
        __isset.hitsThreshold = true;
        this._hitsThreshold = value;
      }
    }

    public string NotifyAdminsMessage
    {
      get
      {
        return _notifyAdminsMessage;
      }
      set
      {
        __isset.notifyAdminsMessage = true;
        this._notifyAdminsMessage = value;
      }
    }

    public string NotifyBreacherMessage
    {
      get
      {
        return _notifyBreacherMessage;
      }
      set
      {
        __isset.notifyBreacherMessage = true;
        this._notifyBreacherMessage = value;
      }
    }

    /// <summary>
    /// A bool cannot be null, so its __isset flag alone decides whether Write sends it: false is
    /// still sent once it has been set, and an unset value is left out.
    /// </summary>
    public bool SendNotificationCenterAlert
    {
      get
      {
        return _sendNotificationCenterAlert;
      }
      set
      {
        __isset.sendNotificationCenterAlert = true;
        this._sendNotificationCenterAlert = value;
      }
    }

    /// <summary>
    /// The flags are public and mutable, so clearing one drops that field from the next Write
    /// without touching its value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool adminEmails;
      public bool hitsThreshold;
      public bool notifyAdminsMessage;
      public bool notifyBreacherMessage;
      public bool sendNotificationCenterAlert;
    }

    public UserAlert()
    {
    }

    /// <summary>
    /// Reads fields until the Stop marker and matches each by ID and expected type; a field with a
    /// mismatched type or an unknown ID is skipped.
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
            if (field.Type == TType.List)
            {
              {
                // A new list replaces any earlier one instead of being appended to, and a list of
                // zero strings still gives an empty list that is flagged as set.
                AdminEmails = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                // The count comes from the list header, so exactly that many strings are read from
                // the stream.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  AdminEmails.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct)
            {
              HitsThreshold = new HitsThreshold();
              HitsThreshold.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String)
            {
              NotifyAdminsMessage = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String)
            {
              NotifyBreacherMessage = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool)
            {
              SendNotificationCenterAlert = iprot.ReadBool();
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
      TStruct struc = new TStruct("UserAlert");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null list is skipped even when its flag is raised, while an empty list is written with a
      // zero count.
      if (AdminEmails != null && __isset.adminEmails)
      {
        field.Name = "adminEmails";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header carries the element type and the count that the reader's loop uses.
          oprot.WriteListBegin(new TList(TType.String, AdminEmails.Count));
          foreach (string _iter3 in AdminEmails)
          {
            oprot.WriteString(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (HitsThreshold != null && __isset.hitsThreshold)
      {
        field.Name = "hitsThreshold";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        HitsThreshold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (NotifyAdminsMessage != null && __isset.notifyAdminsMessage)
      {
        field.Name = "notifyAdminsMessage";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NotifyAdminsMessage);
        oprot.WriteFieldEnd();
      }
      if (NotifyBreacherMessage != null && __isset.notifyBreacherMessage)
      {
        field.Name = "notifyBreacherMessage";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NotifyBreacherMessage);
        oprot.WriteFieldEnd();
      }
      if (__isset.sendNotificationCenterAlert)
      {
        field.Name = "sendNotificationCenterAlert";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(SendNotificationCenterAlert);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UserAlert(");
      __sb.Append("AdminEmails: ");
      __sb.Append(AdminEmails);
      __sb.Append(",HitsThreshold: ");
      __sb.Append(HitsThreshold== null ? "<null>" : HitsThreshold.ToString());
      __sb.Append(",NotifyAdminsMessage: ");
      __sb.Append(NotifyAdminsMessage);
      __sb.Append(",NotifyBreacherMessage: ");
      __sb.Append(NotifyBreacherMessage);
      __sb.Append(",SendNotificationCenterAlert: ");
      __sb.Append(SendNotificationCenterAlert);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
