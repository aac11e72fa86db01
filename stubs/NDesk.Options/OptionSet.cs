// Stands in for NDesk.Options' OptionSet, which no package registry serves: the settings importer
// tool's option tables (Add with prototype, description and action, Parse, WriteOptionDescriptions)
// are handed on unchanged to Mono.Options, NDesk.Options' successor with the same API.
namespace NDesk.Options
{
    public class OptionSet : Mono.Options.OptionSet
    {
    }
}
