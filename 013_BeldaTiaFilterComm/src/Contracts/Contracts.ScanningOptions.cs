/*
 * ScanningOptions bundles two boolean switches with two nested structs, AntivirusEngines and
 * ScanningBehaviorOptions, and serializes them over a Thrift protocol. Property setters raise
 * __isset flags that Write checks, so only assigned fields go on the wire. Read walks the fields
 * until Stop and hands each nested struct to its own Read, which consumes the nested Stop marker
 * before control returns here. None of the four fields is required.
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
  public class ScanningOptions : TBase
  {
    private bool _isDownloadWindowEnabled;
    private bool _isScanEnabled;
    private AntivirusEngines _engines;
    private ScanningBehaviorOptions _behaviorOptions;

    public bool IsDownloadWindowEnabled
    {
      get
      {
        return _isDownloadWindowEnabled;
      }
      set
      {
        __isset.isDownloadWindowEnabled = true;
        this._isDownloadWindowEnabled = value;
      }
    }

    public bool IsScanEnabled
    {
      get
      {
        return _isScanEnabled;
      }
      set
      {
        __isset.isScanEnabled = true;
        this._isScanEnabled = value;
      }
    }

    /// <summary>
    /// Assigning null raises the flag, but Write still omits the field because it also tests for
    /// null.
    /// </summary>
    public AntivirusEngines Engines
    {
      get
      {
        return _engines;
      }
      set
      {
        __isset.engines = true;
        this._engines = value;
      }
    }

    public ScanningBehaviorOptions BehaviorOptions
    {
      get
      {
        return _behaviorOptions;
      }
      set
      {
        __isset.behaviorOptions = true;
        this._behaviorOptions = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool isDownloadWindowEnabled;
      public bool isScanEnabled;
      public bool engines;
      public bool behaviorOptions;
    }

    public ScanningOptions()
    {
    }

    /// <summary>
    /// Field IDs 1 and 2 must arrive as Bool, and 3 and 4 as Struct. Any other pairing, and any
    /// unknown ID, is skipped, so the property keeps its previous value and flag.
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
              IsDownloadWindowEnabled = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool)
            {
              IsScanEnabled = iprot.ReadBool();
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct)
            {
              // A new instance is built before reading, so nested data never merges into an
              // earlier Engines object.
              Engines = new AntivirusEngines();
              Engines.Read(iprot);
            }
            else
            { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct)
            {
              BehaviorOptions = new ScanningBehaviorOptions();
              BehaviorOptions.Read(iprot);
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
    /// Emits fields in ID order: the booleans are gated only by their flags, the nested structs by
    /// flag and non-null value, and a Stop marker closes the struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ScanningOptions");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.isDownloadWindowEnabled)
      {
        field.Name = "isDownloadWindowEnabled";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsDownloadWindowEnabled);
        oprot.WriteFieldEnd();
      }
      if (__isset.isScanEnabled)
      {
        field.Name = "isScanEnabled";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsScanEnabled);
        oprot.WriteFieldEnd();
      }
      if (Engines != null && __isset.engines)
      {
        field.Name = "engines";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Engines.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BehaviorOptions != null && __isset.behaviorOptions)
      {
        field.Name = "behaviorOptions";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        BehaviorOptions.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Nested structs print through their own ToString, and null ones print as &lt;null&gt;.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ScanningOptions(");
      __sb.Append("IsDownloadWindowEnabled: ");
      __sb.Append(IsDownloadWindowEnabled);
      __sb.Append(",IsScanEnabled: ");
      __sb.Append(IsScanEnabled);
      __sb.Append(",Engines: ");
      __sb.Append(Engines== null ? "<null>" : Engines.ToString());
      __sb.Append(",BehaviorOptions: ");
      __sb.Append(BehaviorOptions== null ? "<null>" : BehaviorOptions.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
