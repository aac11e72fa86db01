/*
 * Represents an applies-to condition as one required Thrift field: Included, a list of strings
 * with ID 1. The constructor or property fills the list, and Write serialises its elements in list
 * order. Read rebuilds the list and throws TProtocolException INVALID_DATA once the struct ends
 * without a list-typed field 1.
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
  public class AppliesToCondition : TBase
  {
    /// <summary>
    /// Required on both sides. Write dereferences it directly, so it has to be non-null, though an
    /// empty list is accepted and sent with a count of zero.
    /// </summary>
    public List<string> Included { get; set; }

    public AppliesToCondition()
    {
    }

    public AppliesToCondition(List<string> included) : this()
    {
      this.Included = included;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Becomes true only after a complete list was read. A field 1 of another type is skipped and
      // leaves it false.
      bool isset_included = false;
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
                // Each list-typed field 1 starts a new list, so a later occurrence replaces the
                // earlier one rather than appending to it.
                Included = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  Included.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
              isset_included = true;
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
      // Raised only after ReadStructEnd, so the stream sits past this struct even on failure.
      if (!isset_included)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("AppliesToCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "included";
      field.Type = TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The count is taken from Included before the loop and sent in the header ahead of the
        // strings.
        oprot.WriteListBegin(new TList(TType.String, Included.Count));
        foreach (string _iter3 in Included)
        {
          oprot.WriteString(_iter3);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AppliesToCondition(");
      __sb.Append("Included: ");
      __sb.Append(Included);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
