/*
 * SchemeCondition holds one required Scheme enum value and carries it over Thrift as a 32-bit
 * integer in field 1. Write always sends it, and Read throws unless it arrives.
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
  public class SchemeCondition : TBase
  {
    /// <summary>
    /// Holds the enum's zero value until assigned, and Write sends it even then.
    /// </summary>
    public Scheme Scheme { get; set; }

    public SchemeCondition()
    {
    }

    public SchemeCondition(Scheme scheme) : this()
    {
      this.Scheme = scheme;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_scheme = false;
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
              // The cast does not check the number against Scheme's members, so an undefined value
              // passes through unchanged.
              Scheme = (Scheme)iprot.ReadI32();
              isset_scheme = true;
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
      // A missing or wrongly typed field 1 ends in a TProtocolException with INVALID_DATA.
      if (!isset_scheme)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SchemeCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "scheme";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Scheme);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SchemeCondition(");
      __sb.Append("Scheme: ");
      __sb.Append(Scheme);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
