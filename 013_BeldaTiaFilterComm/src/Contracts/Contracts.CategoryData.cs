/*
 * Holds category data for a lookup: a list of category name strings (field 1) and an integer
 * reputation index (field 2), both optional. GetCategory in the configuration service returns this
 * type inside its result struct, which reads and writes it through these methods. The setters flag
 * each assignment in __isset, and Write combines the flag with a null check for the list.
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
  public class CategoryData : TBase
  {
    /// <summary>
    /// Backing values; Names starts null and ReputationIndex starts 0 until assigned or read.
    /// </summary>
    private List<string> _names;
    private int _reputationIndex;

    public List<string> Names
    {
      get
      {
        return _names;
      }
      set
      {
        __isset.names = true;
        this._names = value;
      }
    }

    public int ReputationIndex
    {
      get
      {
        return _reputationIndex;
      }
      set
      {
        __isset.reputationIndex = true;
        this._reputationIndex = value;
      }
    }

    /// <summary>
    /// Lets a receiver tell a supplied ReputationIndex of 0 from one that never arrived, since both
    /// leave the value 0.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool names;
      public bool reputationIndex;
    }

    public CategoryData()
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
            // Unlike the required lists in the condition types, there is no local flag for field
            // 1, and Read does not throw when it is absent. In that case Names stays null and
            // unflagged.
            if (field.Type == TType.List)
            {
              {
                // A repeated field 1 replaces the list, keeping only the last occurrence's names.
                Names = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  Names.Add(_elem2);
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
            if (field.Type == TType.I32)
            {
              // Any 32-bit value is accepted; no range is enforced here.
              ReputationIndex = iprot.ReadI32();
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
      TStruct struc = new TStruct("CategoryData");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // If Names is null with the flag up, no field 1 is written, rather than failing. A present
      // but empty list goes out with a zero count, so the receiver sees an empty list instead of
      // null.
      if (Names != null && __isset.names)
      {
        field.Name = "names";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, Names.Count));
          foreach (string _iter3 in Names)
          {
            oprot.WriteString(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // ReputationIndex goes out whenever it was assigned, even as 0.
      if (__isset.reputationIndex)
      {
        field.Name = "reputationIndex";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ReputationIndex);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CategoryData(");
      __sb.Append("Names: ");
      // Appends the list object, which prints its type name, not the category names.
      __sb.Append(Names);
      __sb.Append(",ReputationIndex: ");
      __sb.Append(ReputationIndex);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
