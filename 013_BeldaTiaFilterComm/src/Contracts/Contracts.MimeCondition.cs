/*
 * Carries one required integer MIME identifier over a Thrift protocol. Write always emits it, and
 * Read throws TProtocolException with INVALID_DATA if field 1 never arrives as an I32.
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
  public class MimeCondition : TBase
  {
    /// <summary>
    /// No presence flag: 0 is written like any other value, so a default instance serializes with
    /// MimeId 0.
    /// </summary>
    public int MimeId { get; set; }

    public MimeCondition()
    {
    }

    public MimeCondition(int mimeId) : this()
    {
      this.MimeId = mimeId;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_mimeId = false;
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
              MimeId = iprot.ReadI32();
              // Only a correctly typed field counts. An ID 1 field of another type is skipped and
              // leads to the exception below.
              isset_mimeId = true;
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
      if (!isset_mimeId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MimeCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "mimeId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MimeId);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MimeCondition(");
      __sb.Append("MimeId: ");
      __sb.Append(MimeId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
