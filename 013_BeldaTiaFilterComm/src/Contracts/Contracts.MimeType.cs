/*
 * Describes one MIME type for Thrift transfer. It has a required integer Id and several optional
 * fields: a name, a custom flag, a MIME value string, and three lists (proposed type strings,
 * nested detected-type structs and file extensions). The optional fields track presence through
 * __isset flags raised by their setters, and Read assigns through those setters, so each field
 * received is marked. Write emits an optional field only when its flag is set and, for reference
 * types, its value is non-null. Id has no flag and is always written, and Read throws if Id is
 * absent.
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
  public class MimeType : TBase
  {
    private string _name;
    private bool _isCustom;
    private string _mimeValue;
    /// <summary>
    /// The setters store the given list reference itself, so changes the caller later makes to that
    /// list are what Write sends.
    /// </summary>
    private List<string> _proposedMimeTypes;
    private List<DetectedMimeType> _detectedMimeTypes;
    private List<string> _extensions;

    /// <summary>
    /// Required field with no presence flag. A new instance has Id 0, which Write sends as a real
    /// value.
    /// </summary>
    public int Id { get; set; }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public bool IsCustom
    {
      get
      {
        return _isCustom;
      }
      set
      {
        __isset.isCustom = true;
        this._isCustom = value;
      }
    }

    public string MimeValue
    {
      get
      {
        return _mimeValue;
      }
      set
      {
        __isset.mimeValue = true;
        this._mimeValue = value;
      }
    }

    public List<string> ProposedMimeTypes
    {
      get
      {
        return _proposedMimeTypes;
      }
      set
      {
        __isset.proposedMimeTypes = true;
        this._proposedMimeTypes = value;
      }
    }

    public List<DetectedMimeType> DetectedMimeTypes
    {
      get
      {
        return _detectedMimeTypes;
      }
      set
      {
        __isset.detectedMimeTypes = true;
        this._detectedMimeTypes = value;
      }
    }

    public List<string> Extensions
    {
      get
      {
        return _extensions;
      }
      set
      {
        __isset.extensions = true;
        this._extensions = value;
      }
    }

    /// <summary>
    /// Only the six optional fields have flags. Id's presence is tracked solely by a local flag
    /// inside Read.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool isCustom;
      public bool mimeValue;
      public bool proposedMimeTypes;
      public bool detectedMimeTypes;
      public bool extensions;
    }

    public MimeType()
    {
    }

    /// <summary>
    /// Sets only the required Id; every optional field stays unflagged until assigned.
    /// </summary>
    public MimeType(int id) : this()
    {
      this.Id = id;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Local marker for the required Id, checked after the struct end is read.
      bool isset_id = false;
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
              Id = iprot.ReadI32();
              isset_id = true;
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String)
            {
              Name = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool)
            {
              IsCustom = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String)
            {
              MimeValue = iprot.ReadString();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List)
            {
              {
                // Each list field builds a fresh list, replacing whatever the instance held, and
                // fills it with exactly the count announced by the list header. An empty list on
                // the wire yields an empty, non-null list that is also marked present.
                ProposedMimeTypes = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  ProposedMimeTypes.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List)
            {
              {
                DetectedMimeTypes = new List<DetectedMimeType>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  DetectedMimeType _elem5 = null;
                  // Each element is a nested struct that reads its own fields up to its stop
                  // marker before the next element starts.
                  _elem5 = new DetectedMimeType();
                  _elem5.Read(iprot);
                  DetectedMimeTypes.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List)
            {
              {
                Extensions = new List<string>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  string _elem8 = null;
                  _elem8 = iprot.ReadString();
                  Extensions.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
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
      // Thrown only after the struct end is read, so the optional fields are already assigned when
      // a missing Id is reported.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MimeType");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Id);
      oprot.WriteFieldEnd();
      // Both tests matter: assigning null raises the flag, yet the null check keeps the field off
      // the wire.
      if (Name != null && __isset.name)
      {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // IsCustom is a bool, so only its flag is tested, and an explicitly assigned false is sent.
      if (__isset.isCustom)
      {
        field.Name = "isCustom";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsCustom);
        oprot.WriteFieldEnd();
      }
      if (MimeValue != null && __isset.mimeValue)
      {
        field.Name = "mimeValue";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MimeValue);
        oprot.WriteFieldEnd();
      }
      if (ProposedMimeTypes != null && __isset.proposedMimeTypes)
      {
        field.Name = "proposedMimeTypes";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header announces the element type and count before the items. The reader's loop
          // depends on that count, so the list must not change while it is being written.
          oprot.WriteListBegin(new TList(TType.String, ProposedMimeTypes.Count));
          foreach (string _iter9 in ProposedMimeTypes)
          {
            oprot.WriteString(_iter9);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (DetectedMimeTypes != null && __isset.detectedMimeTypes)
      {
        field.Name = "detectedMimeTypes";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, DetectedMimeTypes.Count));
          foreach (DetectedMimeType _iter10 in DetectedMimeTypes)
          {
            // Elements must be non-null, since each one is asked to write itself.
            _iter10.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Extensions != null && __isset.extensions)
      {
        field.Name = "extensions";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, Extensions.Count));
          foreach (string _iter11 in Extensions)
          {
            oprot.WriteString(_iter11);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MimeType(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",IsCustom: ");
      __sb.Append(IsCustom);
      __sb.Append(",MimeValue: ");
      __sb.Append(MimeValue);
      __sb.Append(",ProposedMimeTypes: ");
      // Lists are appended through their own ToString, which shows the list type rather than its
      // items. Null strings append nothing.
      __sb.Append(ProposedMimeTypes);
      __sb.Append(",DetectedMimeTypes: ");
      __sb.Append(DetectedMimeTypes);
      __sb.Append(",Extensions: ");
      __sb.Append(Extensions);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
