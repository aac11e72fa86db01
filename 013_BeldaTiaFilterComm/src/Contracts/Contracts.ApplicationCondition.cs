/*
 * Wraps a required list of application strings as Thrift field 1. Write sends the list
 * unconditionally, and Read demands it. If the stop marker arrives before a list-typed field 1,
 * Read consumes the rest of the struct and then throws a TProtocolException with INVALID_DATA.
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
  public class ApplicationCondition : TBase
  {
    /// <summary>
    /// Must be non-null before Write, which reads Count directly. There is no isset flag, because
    /// the field is required and is always written.
    /// </summary>
    public List<string> Applications { get; set; }

    public ApplicationCondition()
    {
    }

    public ApplicationCondition(List<string> applications) : this()
    {
      this.Applications = applications;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Local flag used only to enforce the required field. It becomes true after a list-typed
      // field 1 has been read in full.
      bool isset_applications = false;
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
                // A fresh list replaces any earlier one, so a repeated field 1 leaves only the
                // last list's elements.
                Applications = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header. A header of 0 produces an empty
                // but present list, which still satisfies the requirement.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2 = null;
                  _elem2 = iprot.ReadString();
                  Applications.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
              isset_applications = true;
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
      // Checked after ReadStructEnd, so the whole struct has been consumed before the exception is
      // thrown.
      if (!isset_applications)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ApplicationCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "applications";
      field.Type = TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header announces String elements and the count taken before the loop, so the
        // receiver knows how many strings follow.
        oprot.WriteListBegin(new TList(TType.String, Applications.Count));
        foreach (string _iter3 in Applications)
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
      StringBuilder __sb = new StringBuilder("ApplicationCondition(");
      __sb.Append("Applications: ");
      // Appends the list object itself, so the text shows List<T>.ToString, the type name, rather
      // than the elements.
      __sb.Append(Applications);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
