/*
 * Rule carries one rule record across a Thrift protocol: Read fills it from a protocol stream,
 * Write emits it back, and ToString renders it as text. Each property setter except Id's also
 * raises a matching flag in __isset. Write checks those flags, plus a null check for reference
 * types, to decide which optional fields to send. Read assigns through the same setters, so a
 * decoded Rule has flags raised for the fields that arrived and can be written out again with the
 * same set of fields. Nested Filter, Threshold, ScanningOptions and Action values are decoded and
 * encoded by their own Read and Write.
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
  public class Rule : TBase
  {
    private string _name;
    private int _priority;
    private FinalAction _final;
    private Filter _filter;
    private Threshold _threshold;
    private List<Action> _actions;
    private ScanningOptions _scan;
    private bool _accessApprovalEnabled;

    /// <summary>
    /// Id has no __isset flag: Read requires it, and Write always emits it as field 1.
    /// </summary>
    public string Id { get; set; }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        // The flag is raised whatever the value, so assigning null still marks Name as set; Write
        // skips it anyway because it also tests for null.
        __isset.name = true;
        this._name = value;
      }
    }

    public int Priority
    {
      get
      {
        return _priority;
      }
      set
      {
        // Priority is a value type, so only the flag tells an explicit 0 apart from a value never
        // assigned; once it is assigned, Write sends 0 like any other number.
        __isset.priority = true;
        this._priority = value;
      }
    }

    public FinalAction Final
    {
      get
      {
        return _final;
      }
      set
      {
        __isset.final = true;
        this._final = value;
      }
    }

    public Filter Filter
    {
      get
      {
        return _filter;
      }
      set
      {
        __isset.filter = true;
        this._filter = value;
      }
    }

    public Threshold Threshold
    {
      get
      {
        return _threshold;
      }
      set
      {
        __isset.threshold = true;
        this._threshold = value;
      }
    }

    public List<Action> Actions
    {
      get
      {
        return _actions;
      }
      set
      {
        __isset.actions = true;
        this._actions = value;
      }
    }

    public ScanningOptions Scan
    {
      get
      {
        return _scan;
      }
      set
      {
        __isset.scan = true;
        this._scan = value;
      }
    }

    public bool AccessApprovalEnabled
    {
      get
      {
        return _accessApprovalEnabled;
      }
      set
      {
        __isset.accessApprovalEnabled = true;
        this._accessApprovalEnabled = value;
      }
    }

    /// <summary>
    /// Being public, a flag can be cleared to stop Write from sending a field while its value stays
    /// in place; the flags are never kept in step with the stored values automatically.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool priority;
      public bool final;
      public bool filter;
      public bool threshold;
      public bool actions;
      public bool scan;
      public bool accessApprovalEnabled;
    }

    public Rule()
    {
    }

    public Rule(string id) : this()
    {
      this.Id = id;
    }

    /// <summary>
    /// Reads fields in whatever order the stream presents them until the Stop marker, mapping IDs 1
    /// to 9 to the properties and skipping any other ID. Fields absent from the stream keep their
    /// current values and flags, so reading into a reused Rule mixes old and new data.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Local tracker for the required Id; it is not part of __isset.
      bool isset_id = false;
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop)
        { 
          break;
        }
        // A known ID with an unexpected wire type is skipped instead of failing, so that field
        // just stays unset; for ID 1 this leads to the exception at the end.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String)
            {
              Id = iprot.ReadString();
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
            if (field.Type == TType.I32)
            {
              Priority = iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32)
            {
              // The cast accepts any 32-bit value, so a number with no FinalAction member is
              // stored unchanged.
              Final = (FinalAction)iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct)
            {
              // A fresh instance is created each time, so a repeated field 5 replaces the earlier
              // Filter instead of merging into it.
              Filter = new Filter();
              Filter.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Struct)
            {
              Threshold = new Threshold();
              Threshold.Read(iprot);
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
                // The previous list is replaced, not appended to. The element count comes from the
                // list header, so a header of 0 yields an empty, non-null list with its flag
                // raised.
                Actions = new List<Action>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  Action _elem2 = null;
                  _elem2 = new Action();
                  _elem2.Read(iprot);
                  Actions.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct)
            {
              Scan = new ScanningOptions();
              Scan.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Bool)
            {
              AccessApprovalEnabled = iprot.ReadBool();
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
        // Runs after every field, including skipped ones, so the protocol's framing stays in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // Checked only after the whole struct is consumed, so the stream has already moved past this
      // struct when the exception is thrown. Example: a stream carrying only fields 2 and 3 fills
      // Name and Priority, then throws INVALID_DATA.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Emits Id unconditionally, then each optional field in ID order only if its flag is set and,
    /// for reference types, its value is non-null. It ends with a Stop marker so that Read's loop
    /// terminates.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Rule");
      oprot.WriteStructBegin(struc);
      // One TField instance is refilled before each WriteFieldBegin.
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
      if (Name != null && __isset.name)
      {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority)
      {
        field.Name = "priority";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      if (__isset.final)
      {
        field.Name = "final";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Final);
        oprot.WriteFieldEnd();
      }
      if (Filter != null && __isset.filter)
      {
        field.Name = "filter";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Filter.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Threshold != null && __isset.threshold)
      {
        field.Name = "threshold";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        Threshold.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Actions != null && __isset.actions)
      {
        field.Name = "actions";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          // The header records element type Struct and the count, which Read uses to know how many
          // Action values follow.
          oprot.WriteListBegin(new TList(TType.Struct, Actions.Count));
          foreach (Action _iter3 in Actions)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Scan != null && __isset.scan)
      {
        field.Name = "scan";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        Scan.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.accessApprovalEnabled)
      {
        field.Name = "accessApprovalEnabled";
        field.Type = TType.Bool;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(AccessApprovalEnabled);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints current values whether or not their flags are set; null nested structs print as
    /// &lt;null&gt;, while a null Id or Name appends nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Rule(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",Name: ");
      __sb.Append(Name);
      __sb.Append(",Priority: ");
      __sb.Append(Priority);
      __sb.Append(",Final: ");
      __sb.Append(Final);
      __sb.Append(",Filter: ");
      __sb.Append(Filter== null ? "<null>" : Filter.ToString());
      __sb.Append(",Threshold: ");
      __sb.Append(Threshold== null ? "<null>" : Threshold.ToString());
      __sb.Append(",Actions: ");
      __sb.Append(Actions);
      __sb.Append(",Scan: ");
      __sb.Append(Scan== null ? "<null>" : Scan.ToString());
      __sb.Append(",AccessApprovalEnabled: ");
      __sb.Append(AccessApprovalEnabled);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
