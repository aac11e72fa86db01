/*
 * Fixed strings for building default export file paths from directory, name and timestamp, plus
 * the help switch.
 */
namespace BeldaTia.SettingsImporterTool
{
    public class Constants
    {
        #region Public Constants
        public const string DefaultSettingsName = "WMSettings";
        public const string PathFormat = @"{0}\{1}-{2}.gz";
        public const string DateTimeFormat = "yyyy-MM-dd-HH-mm-ss";
        public const string HelpOption = "--help";
        #endregion
    }
}
