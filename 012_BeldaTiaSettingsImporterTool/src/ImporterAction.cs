/*
 * Chooses whether a command line run exports the settings or imports them.
 */
namespace BeldaTia.SettingsImporterTool
{
    public enum ImporterAction
    {
        Export,
        Import
    }
}
