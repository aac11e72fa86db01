using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Contains information about a specific extension
    /// </summary>
    public interface IExtensionInformation
    {
        /// <summary>
        /// One instance: its folder, its name, and the executable with its arguments.
        /// </summary>
        string InstancePath { get; }

        string ExtensionName { get; }

        string ExecutableFileName { get; }

        IEnumerable<string> GetExtensionArguments();
    }
}
