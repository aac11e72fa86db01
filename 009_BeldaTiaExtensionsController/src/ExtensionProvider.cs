/*
 * Looks up an Extension for an engine type, chosen as first or second instance, or as latest or
 * oldest.
 */
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    public interface ExtensionProvider
    {
        Extension GetFirstInstanceExtension(EngineType target);

        Extension GetSecondInstanceExtension(EngineType target);

        Extension GetLatestExtension(EngineType target);

        Extension GetOldestExtension(EngineType target);
    }
}
