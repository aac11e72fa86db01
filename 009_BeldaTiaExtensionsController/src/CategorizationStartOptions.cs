/*
 * Moves one boolean start option to and from a Thrift protocol as field 1. Write always sends it,
 * so the receiver sees an explicit false rather than an absent field. Read keeps the current
 * value, false on a new instance, if field 1 is missing or its wire type is not Bool.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Options of StartOperation: whether the engine waits for its standard database before
/// reporting fully operational.
/// </summary>
[Serializable]
public partial class CategorizationStartOptions : TBase
{
    public bool IsLoadingStandardDbRequiredBeforeReportingFullyOperational { get; set; }

    public CategorizationStartOptions()
    {
    }

    public void Read (TProtocol iprot)
    {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
            // Headers are read until the stop marker, so fields arrive one at a time and extra
            // ones can be passed over.
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
                break;
            }
            switch (field.ID)
            {
                case 1:
                    if (field.Type == TType.Bool) {
                        IsLoadingStandardDbRequiredBeforeReportingFullyOperational = iprot.ReadBool();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                // Any field other than ID 1 is skipped whole, which keeps the stream aligned for
                // the next header.
                default: 
                    TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("CategorizationStartOptions");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Read matches on the ID only and never checks this name, so changing ID 1 breaks
        // compatibility with this reader while the name does not.
        field.Name = "isLoadingStandardDbRequiredBeforeReportingFullyOperational";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsLoadingStandardDbRequiredBeforeReportingFullyOperational);
        oprot.WriteFieldEnd();
        // The stop marker follows the single field and ends Read's loop on the other side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

    public override string ToString() {
        StringBuilder builder = new StringBuilder("CategorizationStartOptions(");
        builder.Append("IsLoadingStandardDbRequiredBeforeReportingFullyOperational: ");
        builder.Append(IsLoadingStandardDbRequiredBeforeReportingFullyOperational);
        builder.Append(")");
        return builder.ToString();
    }

}
