/*
 * Carries a required list of HTTP methods over a Thrift protocol, each sent as a 32-bit integer.
 * Methods is a plain property with no presence flag. Write always emits it, and Read throws if the
 * stream lacks it.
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
  public class MethodCondition : TBase
  {
    /// <summary>
    /// Must be non-null before Write, which reads its Count and iterates it.
    /// </summary>
    public List<HttpMethod> Methods { get; set; }

    public MethodCondition()
    {
    }

    public MethodCondition(List<HttpMethod> methods) : this()
    {
      this.Methods = methods;
    }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_methods = false;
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
                // A new list replaces any existing one, so repeated Reads do not accumulate
                // entries.
                Methods = new List<HttpMethod>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  HttpMethod _elem2;
                  // The integer is cast straight to the enum. C# allows values with no named
                  // member, so unexpected numbers pass through unchanged.
                  _elem2 = (HttpMethod)iprot.ReadI32();
                  Methods.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
              isset_methods = true;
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
      // Checked only after ReadStructEnd, so the whole struct has been consumed from the stream
      // before the exception is thrown.
      if (!isset_methods)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MethodCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "methods";
      field.Type = TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.I32, Methods.Count));
        foreach (HttpMethod _iter3 in Methods)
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
      StringBuilder __sb = new StringBuilder("MethodCondition(");
      __sb.Append("Methods: ");
      // Appending a List uses its own ToString, so the output shows the list's type name rather
      // than the method values.
      __sb.Append(Methods);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
