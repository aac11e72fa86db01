/*
 * ScanningBehaviorOptions holds three optional yes/no switches and moves them across a Thrift
 * protocol. Each setter raises its own __isset flag. Write sends only flagged fields, with IDs 1
 * to 3, and Read sets values through the same setters, so a round trip preserves which switches
 * were present. No field is required, so an empty struct made of just a Stop marker reads without
 * error and leaves all flags false.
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
  public class ScanningBehaviorOptions : TBase
  {
    private bool _blockCorrupted;
    private bool _blockPasswordProtected;
    private bool _blockSuspicious;

    /// <summary>
    /// Assigning false still raises the flag, so an explicit false is sent while a never-assigned
    /// switch is omitted; both read back as false but differ in __isset.
    /// </summary>
    public bool BlockCorrupted
    {
      get
      {
        return _blockCorrupted;
      }
      set
      {
        __isset.blockCorrupted = true;
        this._blockCorrupted = value;
      }
    }

    public bool BlockPasswordProtected
    {
      get
      {
        return _blockPasswordProtected;
      }
      set
      {
        __isset.blockPasswordProtected = true;
        this._blockPasswordProtected = value;
      }
    }

    public bool BlockSuspicious
    {
      get
      {
        return _blockSuspicious;
      }
      set
      {
        __isset.blockSuspicious = true;
        this._blockSuspicious = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool blockCorrupted;
      public bool blockPasswordProtected;
      public bool blockSuspicious;
    }

    public ScanningBehaviorOptions()
    {
    }

    /// <summary>
    /// Loops until the Stop marker, skipping unknown IDs and any field whose wire type is not Bool;
    /// switches missing from the stream keep their prior value and flag.
    /// </summary>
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
              BlockCorrupted = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              BlockPasswordProtected = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool)
            {
              BlockSuspicious = iprot.ReadBool();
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

    /// <summary>
    /// Writes fields in ID order, each guarded only by its flag, since a bool cannot be null.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ScanningBehaviorOptions");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.blockCorrupted)
      {
        field.Name = "blockCorrupted";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BlockCorrupted);
        oprot.WriteFieldEnd();
      }
      if (__isset.blockPasswordProtected)
      {
        field.Name = "blockPasswordProtected";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BlockPasswordProtected);
        oprot.WriteFieldEnd();
      }
      if (__isset.blockSuspicious)
      {
        field.Name = "blockSuspicious";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BlockSuspicious);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows stored values regardless of flags, so an unset switch prints as False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ScanningBehaviorOptions(");
      __sb.Append("BlockCorrupted: ");
      __sb.Append(BlockCorrupted);
      __sb.Append(",BlockPasswordProtected: ");
      __sb.Append(BlockPasswordProtected);
      __sb.Append(",BlockSuspicious: ");
      __sb.Append(BlockSuspicious);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
