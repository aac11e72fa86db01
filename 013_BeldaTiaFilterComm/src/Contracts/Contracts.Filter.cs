/*
 * Represents a filter as a required identifier, an optional list of Condition structs and an
 * optional root-condition identifier, serialized over a Thrift protocol. Read walks the fields,
 * building one Condition per list element by calling its own Read on the same protocol, and fails
 * if the identifier never arrived. Write always emits the identifier. It then emits the list and
 * the root ID only when each is non-null and flagged, delegating each element to Condition.Write.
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
  public class Filter : TBase
  {
    private List<Condition> _allConditions;
    private string _rootConditionId;

    /// <summary>
    /// Required field 1, kept as an auto-property without a presence flag: Write sends it
    /// unconditionally and Read demands it.
    /// </summary>
    public string Id { get; set; }

    public List<Condition> AllConditions
    {
      get
      {
        return _allConditions;
      }
      set
      {
        __isset.allConditions = true;
        this._allConditions = value;
      }
    }

    /// <summary>
    /// Names one condition as the root; nothing here checks that the ID matches an entry in
    /// AllConditions.
    /// </summary>
    public string RootConditionId
    {
      get
      {
        return _rootConditionId;
      }
      set
      {
        __isset.rootConditionId = true;
        this._rootConditionId = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool allConditions;
      public bool rootConditionId;
    }

    public Filter()
    {
    }

    public Filter(string id) : this()
    {
      this.Id = id;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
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
            if (field.Type == TType.List)
            {
              {
                // The setter marks the list present even when the wire list is empty, so an empty
                // list is written back as an empty list field.
                AllConditions = new List<Condition>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  Condition _elem2 = null;
                  _elem2 = new Condition();
                  // Each element is read in place from the shared protocol, so the element's Read
                  // must consume exactly its own struct before the next element starts.
                  _elem2.Read(iprot);
                  AllConditions.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String)
            {
              RootConditionId = iprot.ReadString();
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
      // Only the identifier is mandatory; a filter with no conditions and no root still reads.
      if (!isset_id)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Filter");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
      // Example: a list of three conditions writes a list header of type Struct with count 3, then
      // three nested structs in list order.
      if (AllConditions != null && __isset.allConditions)
      {
        field.Name = "allConditions";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, AllConditions.Count));
          foreach (Condition _iter3 in AllConditions)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RootConditionId != null && __isset.rootConditionId)
      {
        field.Name = "rootConditionId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RootConditionId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Filter(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",AllConditions: ");
      // AllConditions is appended through List's own ToString, which gives its type name rather
      // than its elements.
      __sb.Append(AllConditions);
      __sb.Append(",RootConditionId: ");
      __sb.Append(RootConditionId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
