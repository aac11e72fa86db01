/*
 * Adapts an IExtensionInformation to the process-launch description that ComponentProcessInfo
 * expects, reading every property from the wrapped information on each access.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BeldaTia.Common.Utils;

namespace BeldaTia.ExtensionsController
{
    class ExtensionProcessInfo : ComponentProcessInfo
    {
        IExtensionInformation extensionInformation;

        public ExtensionProcessInfo(IExtensionInformation extensionInformation)
        {
            this.extensionInformation = extensionInformation;
        }

        public override string Name
        {
            get { return extensionInformation.ExtensionName; }
        }

        public override string Path
        {
            get { return extensionInformation.InstancePath; }
        }

        public override string FileName
        {
            get { return System.IO.Path.Combine(extensionInformation.InstancePath, extensionInformation.ExecutableFileName); }
        }

        public override string InternalArguments
        {
            // The argument string is rebuilt on every access, so changes in the wrapped
            // information show up at once.
            get { return CollapseArguments(extensionInformation.GetExtensionArguments()); }
        }

        /// <summary>
        /// Joins the arguments with single spaces and no quoting. [a, b, c] gives a b c, a single
        /// argument is returned unchanged, and no arguments give an empty string.
        /// </summary>
        public static string CollapseArguments(IEnumerable<string> arguments)
        {
            string[] args = arguments.ToArray();
            StringBuilder sb = new StringBuilder();
            if (args.Length > 0)
            {
                sb.Append(args[0]);
                for (int index = 1; index < args.Length; index++)
                {
                    sb.AppendFormat(" {0}", args[index]);
                }
            }

            return sb.ToString();
        }
    }
}
