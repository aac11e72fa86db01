/*
 * Carries a required list of weekdays across a Thrift protocol, each day encoded as a 32-bit
 * integer inside a list field with ID 1. Read rebuilds the list from the wire and rejects a struct
 * that lacks the field, Write emits it, and ToString gives a one-line description.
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
  public class DayCondition : TBase
  {
    /// <summary>
    /// Plain auto-property with no isset flag because the field is required. Write dereferences it,
    /// so it must be non-null before Write is called.
    /// </summary>
    public List<DayOfWeek> Days { get; set; }

    public DayCondition()
    {
    }

    public DayCondition(List<DayOfWeek> days) : this()
    {
      this.Days = days;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_days = false;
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
                // A fresh list replaces any earlier one, so if field 1 is repeated only its last
                // occurrence is kept.
                Days = new List<DayOfWeek>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  DayOfWeek _elem2;
                  // Days travel as their numeric DayOfWeek value, e.g. Monday as 1. The cast keeps
                  // any integer unchanged, so a number outside 0 to 6 arrives as an undefined
                  // DayOfWeek.
                  _elem2 = (DayOfWeek)iprot.ReadI32();
                  Days.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
              isset_days = true;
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
      // Checked only after the Stop marker, so a field 1 of the wrong type, which was skipped
      // above, also ends in INVALID_DATA.
      if (!isset_days)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DayCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "days";
      field.Type = TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.I32, Days.Count));
        foreach (DayOfWeek _iter3 in Days)
        {
          oprot.WriteI32((int)_iter3);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DayCondition(");
      __sb.Append("Days: ");
      __sb.Append(Days);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
