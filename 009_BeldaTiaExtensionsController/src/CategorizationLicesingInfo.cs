/*
 * Moves four optional licensing strings to and from a Thrift protocol as fields 1 to 4. Read fills
 * the matching properties until the stop marker, and Write sends only the properties that are not
 * null, under the same IDs. A struct read back from Write's output therefore has the same values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Licensing handed to the categorization engine; a field left null is not sent.
/// </summary>
[Serializable]
public partial class CategorizationLicesingInfo : TBase
{
    public string DeviceId { get; set; }

    public string InstallationId { get; set; }

    public string LicenseKey { get; set; }

    public string ProductId { get; set; }

    public CategorizationLicesingInfo()
    {
    }

    public void Read (TProtocol iprot)
    {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
            // Each pass consumes one field header. The stop marker ends the struct, so fields that
            // arrive in any order, or not at all, still parse.
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
                break;
            }
            // The field ID alone picks the property. A known ID whose wire type is not String is
            // skipped, which leaves the property at its prior value, null on a new instance.
            switch (field.ID)
            {
                case 1:
                    if (field.Type == TType.String) {
                        DeviceId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == TType.String) {
                        InstallationId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 3:
                    if (field.Type == TType.String) {
                        LicenseKey = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 4:
                    if (field.Type == TType.String) {
                        ProductId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                // Unknown IDs are skipped whole, so a peer that sends extra fields does not break
                // this reader.
                default: 
                    TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
        TStruct struc = new TStruct("CategorizationLicesingInfo");
        oprot.WriteStructBegin(struc);
        // This one TField is reused for every field, and each block sets Name, Type and ID again
        // before WriteFieldBegin.
        TField field = new TField();
        // A null property writes nothing and so stays null on the reading side, while an empty
        // string is still sent.
        if (DeviceId != null) {
            field.Name = "deviceId";
            field.Type = TType.String;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(DeviceId);
            oprot.WriteFieldEnd();
        }
        if (InstallationId != null) {
            field.Name = "installationId";
            field.Type = TType.String;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(InstallationId);
            oprot.WriteFieldEnd();
        }
        if (LicenseKey != null) {
            field.Name = "licenseKey";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(LicenseKey);
            oprot.WriteFieldEnd();
        }
        if (ProductId != null) {
            field.Name = "productId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProductId);
            oprot.WriteFieldEnd();
        }
        // The stop marker is written even when all four are null, giving an empty struct that Read
        // accepts.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

    public override string ToString() {
        StringBuilder builder = new StringBuilder("CategorizationLicesingInfo(");
        builder.Append("DeviceId: ");
        // Appending a null string adds nothing, so a missing value shows as "DeviceId:
        // ,InstallationId: ...".
        builder.Append(DeviceId);
        builder.Append(",InstallationId: ");
        builder.Append(InstallationId);
        builder.Append(",LicenseKey: ");
        builder.Append(LicenseKey);
        builder.Append(",ProductId: ");
        builder.Append(ProductId);
        builder.Append(")");
        return builder.ToString();
    }

}
