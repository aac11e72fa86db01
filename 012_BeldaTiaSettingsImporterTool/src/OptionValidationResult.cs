/*
 * Outcome codes for checking import options. Valid is zero, and each other member names a separate
 * failure.
 */
namespace BeldaTia.SettingsImporterTool{
    public enum OptionValidationResult {
        Valid=0,
        NoOptions=1,
        SourceDoesNotExist = 2,
        SourceNotValid = 3,
        DestMissing = 4,
        SourceEqualsDest = 5,
        VersionNotSuported = 6
    }
}
