/*
 * Applies a downloaded differential patch to a local engine update file. ApplyUpdatePatches logs
 * the request and dispatches on the patch method. For xdelta, it runs the bundled executable to
 * decode into a temporary file, checks that file's MD5 against the server value and only then
 * replaces the base file.
 */
using System;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common;

namespace BeldaTia.AutoUpdate
{
    public static partial class DifferentialUpdateExtractor
    {
        /// <summary>
        /// Returns false for a method the switch does not list. The xdelta branch can also throw
        /// when the tool run fails.
        /// </summary>
        public static bool ApplyUpdatePatches(DifferentialUpdateMethod diffUpdateMethod, DifferentialUpdateExtractorSettings settings)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Apply differential update type {0} for base engine {1} and patch file {2}", diffUpdateMethod, settings.BaseEngineUpdatePath, settings.PatchFilePath);
            switch (diffUpdateMethod)
            {
                case DifferentialUpdateMethod.xdelta:
                    return ApplyPatchWithXdelta(settings.BaseEngineUpdatePath, settings.PatchFilePath, settings.ServerEngineVersionInfoMd5);

                case DifferentialUpdateMethod.mspatch:
                    return ApplyPatchWithMsPatch();

                case DifferentialUpdateMethod.vendor:
                    return ApplyPatchWithVendor();

                default:
                    return false;
            }
        }

        private static bool ApplyPatchWithXdelta(string baseUpdatePath, string patchFilePath, string md5)
        {
            // Decoding writes to a sibling file, so engine.dat becomes engine.dat.tmp and the base
            // file stays intact if the tool fails or the checksum does not match.
            string tempUpdatePath = baseUpdatePath + ".tmp";
            string xdeltaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xdelta30p.x86-32.exe");
            // Passes -d to decode and -s with the quoted base file as source, then the quoted
            // patch and output paths; the quotes keep paths with spaces as single arguments.
            if (ExecuteXDelta(xdeltaPath, "-d" + " -s\"" + baseUpdatePath + "\" \"" + patchFilePath + "\" \"" + tempUpdatePath + "\""))
            {
                // On a mismatch the .tmp file is left on disk and the base file is untouched.
                if (FileManager.CheckMD5(md5, tempUpdatePath))
                {
                    // The old file is deleted first because File.Move throws when the destination
                    // already exists.
                    File.Delete(baseUpdatePath);
                    File.Move(tempUpdatePath, baseUpdatePath);
                    return true;
                }
                else
                {
                    Log.Trace.TraceInformation("Differential patch md5 check missmatch for file {0}, expected md5 was: {1}", tempUpdatePath, md5);
                    return false;
                }
            }
            else
            {
                // A failed tool run surfaces as an exception, not false, so callers can tell it
                // apart from a checksum mismatch.
                throw new Exception("Failed to apply patch with Xdelta");
            }
        }

        /// <summary>
        /// Runs the tool hidden with standard error redirected. Any exception while starting,
        /// reading or waiting is logged and returned as false.
        /// </summary>
        private static bool ExecuteXDelta(string XDeltaPath, string extractConfigParams)
        {
            Process p = null;
            using (new ActivityTracerScope(Log.Trace, "Start Executing Xdelta extractor for differential update."))
            {
                try
                {
                    p = Process.Start(new ProcessStartInfo()
                    {
                        FileName = XDeltaPath,
                        Arguments = extractConfigParams,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardError = true,
                        UseShellExecute = false
                    });

                    string errorResult = string.Empty;
                    // Standard error is read to the end before WaitForExit, so a full pipe cannot
                    // block the child while this thread waits for it to exit.
                    using (StreamReader output = p.StandardError)
                    {
                        errorResult = output.ReadToEnd();
                    }

                    p.WaitForExit();

                    // Only exit code 0 counts as success; any other code is logged with the
                    // captured error text.
                    if (p.ExitCode == 0)
                    {
                        return true;
                    }
                    else
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Xdelta command has been executed {0} {1} with exit code {2} and output \"{3}\"", XDeltaPath, extractConfigParams, p.ExitCode, errorResult);
                        return false;
                    }
                }
                catch (Exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to apply patch with Xdelta.");
                    return false;
                }
                finally
                {
                    if (p != null)
                    {
                        p.Close();
                    }
                }
            }
        }
    }
}
