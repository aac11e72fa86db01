using System;
using Microsoft.Win32;
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;
using System.Diagnostics;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// Reads only under HKEY_LOCAL_MACHINE.
    /// </summary>
    [Export(typeof(IRegistryHelper))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RegistryHelper : IRegistryHelper
    {
        /// <summary>
        /// This method gets the value of a specific registry key.
        /// </summary>
        /// <param name="path">
        /// The path to the registry key
        /// </param>
        /// <param name="keyName">
        /// The name of the key for which we are requesting the value
        /// </param>
        /// <returns>
        /// The value of the requested key
        /// </returns>
        public string GetValue(string path, string keyName)
        {
            // A blank argument, a missing key and a missing value all give an empty string, and
            // callers cannot tell them apart.
            string returnValue = "";

            //If we managed to get the folder from the installation, return it...
            if (!string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(keyName))
            {
                try
                {
                    //Open the registry and get the folder for BeldaTia's content
                    using (RegistryKey rKey = Registry.LocalMachine.OpenSubKey(path))
                    {
                        // OpenSubKey returns null for a missing key rather than throwing.
                        if (rKey != null)
                        {
                            var value = rKey.GetValue(keyName);

                            if (value != null)
                            {
                                // Non-string values are converted with ToString, e.g. a DWORD
                                // becomes its decimal text.
                                returnValue = value.ToString();
                            }
                        }
                    }
                }
                catch (System.Security.SecurityException se)
                {                    
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", se);
                    throw;
                }
                catch (System.IO.IOException ieo)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", ieo);
                    throw;
                }
                catch (UnauthorizedAccessException ueo)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", ueo);
                    throw;
                }

            }

            return returnValue;
        }
    }
}
