/*
 * Thrift exception holding one string description, with its own read, write and text forms. Read
 * walks fields until Stop, keeps field 1 only when it is a string, and fails if none was kept.
 * Write always emits field 1 named description, then a stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Exception thrown when the license of the feed is insufficient for the call.
/// </summary>
[Serializable]
public class OnlineLookupInvalidLicenseException : TException, TBase
{
    public string Description { get; set; }

    public OnlineLookupInvalidLicenseException()
    {
    }

    public OnlineLookupInvalidLicenseException(string description) : this()
    {
        this.Description = description;
    }

    public void Read (TProtocol iprot)
    {
        // A field 1 of the wrong type is skipped and leaves this false.
        bool isset_description = false;
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
                break;
            }
            switch (field.ID)
            {
                case 1:
                    if (field.Type == TType.String) {
                        Description = iprot.ReadString();
                        isset_description = true;
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                default: 
                    // Unknown field IDs are skipped by their type, so extra fields do not break
                    // reading.
                    TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
        // Checked after ReadStructEnd, so the whole struct is consumed before INVALID_DATA is
        // raised.
        if (!isset_description)
            throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("OnlineLookupInvalidLicenseException");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        field.Name = "description";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Description);
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

    /// <summary>
    /// Example: Description "expired" gives "OnlineLookupInvalidLicenseException(Description:
    /// expired)".
    /// </summary>
    public override string ToString() {
        StringBuilder builder = new StringBuilder("OnlineLookupInvalidLicenseException(");
        builder.Append("Description: ");
        builder.Append(Description);
        builder.Append(")");
        return builder.ToString();
    }

}
