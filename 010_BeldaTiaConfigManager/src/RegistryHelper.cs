/*
 * Reads one value under HKEY_LOCAL_MACHINE and returns it as a string. It returns an empty string
 * when the path or key name is blank, the subkey is missing or the value is absent. Access and I/O
 * failures are logged as warnings and then passed on to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using Microsoft.Win32;
using BeldaTia.Common;

namespace BeldaTia.ConfigManager
{
    class RegistryHelper
    {
        public static string ReadValueFromRegistry(string path, string keyName)
        {
            string value = "";

            if(!string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(keyName))
            {
                try
                {
                    // OpenSubKey opens the key read-only and returns null for a missing subkey,
                    // which the next check handles.
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path))
                    {
                        if (key != null)
                        {
                            object valueTry = key.GetValue(keyName);
                            // GetValue returns null for a missing value, and ToString turns a
                            // DWORD of 5 into "5".
                            if (valueTry != null)
                                value = valueTry.ToString();
                        }
                    }
                }
                catch (SecurityException security)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", security);
                    // A bare throw rethrows the exception with its original stack trace.
                    throw;
                }
                catch (IOException ioEx)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", ioEx);
                    throw;
                }
                catch (UnauthorizedAccessException unauthorized)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read value from registry: {0}", unauthorized);
                    throw;
                }
            }

            return value;
        }
    }
}
