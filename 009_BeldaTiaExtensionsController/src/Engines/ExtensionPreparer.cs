using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    /// <summary>
    /// Used to prepare extension to start, providing licensing information.
    /// </summary>
    public interface ExtensionPreparer
    {
        /// <summary>
        /// Receives the extension before it starts, to hand it licensing information.
        /// </summary>
        void Prepare(Extension target);
    }
}
