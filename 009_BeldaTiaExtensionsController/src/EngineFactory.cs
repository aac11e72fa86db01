/*
 * Contract giving an engine type and two Extension instances for it, first and second.
 */
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Specifies an engine.
    /// </summary>
    public interface EngineFactory
    {
        EngineType Type { get; }

        Extension GetFirstInstance();

        Extension GetSecondInstance();
    }
}
