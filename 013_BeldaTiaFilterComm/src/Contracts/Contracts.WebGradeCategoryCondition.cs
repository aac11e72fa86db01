/*
 * Holds a required list of web-grade category codes, each a signed byte, and moves it over a
 * Thrift protocol. Write always sends the list. Read throws INVALID_DATA when the stream lacks the
 * list, so it is required in both directions.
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
  public class WebGradeCategoryCondition : TBase
  {
    public List<sbyte> Categories { get; set; }

    public WebGradeCategoryCondition()
    {
    }

    public WebGradeCategoryCondition(List<sbyte> categories) : this()
    {
      this.Categories = categories;
    }

    /// <summary>
    /// The list counts as present once its header has been read, so a list of zero codes passes the
    /// check below. A field 1 that is not a list is skipped and leaves the flag false.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      bool isset_categories = false;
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
                // A fresh list replaces the previous one.
                Categories = new List<sbyte>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  sbyte _elem2;
                  _elem2 = iprot.ReadByte();
                  Categories.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
              isset_categories = true;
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
      if (!isset_categories)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    /// <summary>
    /// Categories must be set before this call, because its count and elements are read directly;
    /// an empty list is sent with a zero count.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WebGradeCategoryCondition");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "categories";
      field.Type = TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.Byte, Categories.Count));
        foreach (sbyte _iter3 in Categories)
        {
          oprot.WriteByte(_iter3);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("WebGradeCategoryCondition(");
      __sb.Append("Categories: ");
      __sb.Append(Categories);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
