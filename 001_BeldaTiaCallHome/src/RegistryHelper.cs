/*
 * Reads a named value from a subkey of HKEY_LOCAL_MACHINE and returns it as a string, exported as
 * one shared MEF instance of IRegistryHelper. Blank arguments, a missing subkey or a missing value
 * all yield an empty string. Security, I/O and access failures are logged as warnings and
 * rethrown.
 */
namespace BeldaTia.CallHome
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Security;

    using Microsoft.Win32;

    [Export(typeof(IRegistryHelper))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class RegistryHelper : IRegistryHelper
    {
        public string GetValue(string subKey, string keyName)
        {
            // Stays empty unless a value is found, so callers test for empty rather than null.
            var returnText = "";

            if (!string.IsNullOrWhiteSpace(subKey) && !string.IsNullOrWhiteSpace(keyName))
            {
                try
                {
                    // OpenSubKey opens read-only and returns null for an absent subkey; the using
                    // block closes the handle.
                    using (var installationInformationKey = Registry.LocalMachine.OpenSubKey(subKey))
                    {
                        if (installationInformationKey != null)
                        {
                            var versionKeyValue = installationInformationKey.GetValue(keyName);
                            if (versionKeyValue != null)
                            {
                                // Non-string values such as DWORDs use ToString, so 1 becomes "1".
                                returnText = versionKeyValue.ToString();
                            }
                        }
                    }
                }
                catch (SecurityException exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", exception);
                    throw;
                }
                catch (IOException exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", exception);
                    throw;
                }
                catch (UnauthorizedAccessException exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", exception);
                    throw;
                }

                return returnText;
            }

            return returnText;
        }
    }
}
