/*
 * Contract for exporting settings as a byte array and importing such bytes with options.
 */
namespace BeldaTia.Common.Interfaces
{
    using BeldaTia.Common.Data;

    public interface ISettingsImporter
    {
        byte[] ExportSettings();

        void ImportSettings(byte[] settings, SettingsImporterOptions options);
    }
}
