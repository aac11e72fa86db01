/*
 * Moves two boolean flags to and from a Thrift protocol as fields 1 and 2. Write always sends
 * both, so the receiver gets explicit values even when they are false. Read leaves a flag at its
 * current value, false on a new instance, when its field is absent or its wire type is not Bool.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// What the categorization engine does: categorize at all, and look up unknown sites online.
/// </summary>
[Serializable]
public partial class CategorizationOperationFlags : TBase
{
    public bool IsEnabled { get; set; }

    public bool IsOnlineCategorization { get; set; }

    public CategorizationOperationFlags()
    {
    }

    public void Read (TProtocol iprot)
    {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
                break;
            }
            // The field ID picks the flag. Any other ID is skipped whole, which keeps the loop
            // aligned on the next field header.
            switch (field.ID)
            {
                case 1:
                    if (field.Type == TType.Bool) {
                        IsEnabled = iprot.ReadBool();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == TType.Bool) {
                        IsOnlineCategorization = iprot.ReadBool();
                    } else { 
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

    public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("CategorizationOperationFlags");
        oprot.WriteStructBegin(struc);
        // Both fields share this TField, and each block sets Name, Type and ID again before
        // writing.
        TField field = new TField();
        field.Name = "isEnabled";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsEnabled);
        oprot.WriteFieldEnd();
        field.Name = "isOnlineCategorization";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsOnlineCategorization);
        oprot.WriteFieldEnd();
        // This stop marker is what ends Read's loop on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

    public override string ToString() {
        StringBuilder builder = new StringBuilder("CategorizationOperationFlags(");
        builder.Append("IsEnabled: ");
        // A bool is appended as "True" or "False".
        builder.Append(IsEnabled);
        builder.Append(",IsOnlineCategorization: ");
        builder.Append(IsOnlineCategorization);
        builder.Append(")");
        return builder.ToString();
    }

}
