/*
 * Describes an evaluation period as an expiry flag plus two day counts, all optional, and moves
 * them across a Thrift protocol. Setters flag presence in __isset, Read assigns through them, and
 * Write emits only flagged fields. Absent counts are therefore left off the wire instead of being
 * sent as zero.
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
  public class EvaluationInformation : TBase
  {
    private bool _isExpired;
    /// <summary>
    /// Neither count is compared with the other; a DaysPassed larger than EvaluationDays is stored
    /// and sent as is.
    /// </summary>
    private int _daysPassed;
    private int _evaluationDays;

    public bool IsExpired
    {
      get
      {
        return _isExpired;
      }
      set
      {
        __isset.isExpired = true;
        this._isExpired = value;
      }
    }

    public int DaysPassed
    {
      get
      {
        return _daysPassed;
      }
      set
      {
        __isset.daysPassed = true;
        this._daysPassed = value;
      }
    }

    public int EvaluationDays
    {
      get
      {
        return _evaluationDays;
      }
      set
      {
        __isset.evaluationDays = true;
        this._evaluationDays = value;
      }
    }

    /// <summary>
    /// Tracks which of the three values were assigned, since an int of 0 or a false cannot by
    /// itself show absence.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool isExpired;
      public bool daysPassed;
      public bool evaluationDays;
    }

    public EvaluationInformation()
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
            if (field.Type == TType.Bool)
            {
              IsExpired = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Both counts must arrive as I32. A count sent with another type is skipped, leaving
            // the property and its flag untouched.
            if (field.Type == TType.I32)
            {
              DaysPassed = iprot.ReadI32();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32)
            {
              EvaluationDays = iprot.ReadI32();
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
      // Nothing is required, so the struct reads without error even when every field is missing.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("EvaluationInformation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.isExpired)
      {
        field.Name = "isExpired";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsExpired);
        oprot.WriteFieldEnd();
      }
      // Example: with IsExpired = true and DaysPassed = 12 set, fields 1 and 2 are written and
      // EvaluationDays is omitted. A reader then sees its flag false and a value of 0.
      if (__isset.daysPassed)
      {
        field.Name = "daysPassed";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DaysPassed);
        oprot.WriteFieldEnd();
      }
      if (__isset.evaluationDays)
      {
        field.Name = "evaluationDays";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EvaluationDays);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EvaluationInformation(");
      __sb.Append("IsExpired: ");
      __sb.Append(IsExpired);
      __sb.Append(",DaysPassed: ");
      __sb.Append(DaysPassed);
      __sb.Append(",EvaluationDays: ");
      __sb.Append(EvaluationDays);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
