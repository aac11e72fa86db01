/*
 * Entry point that first checks two registry keys and exits when they mark the product as
 * disabled; otherwise it runs MainService either interactively or under the service control
 * manager. A first argument containing "debug" selects the interactive TestRun path. The trace
 * source is closed after the Main scope ends so pending entries are written before exit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using BeldaTia.Common;

namespace BeldaTia.WinService
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var logScope = new ActivityTracerScope(Log.Trace, "Main"))
            {
                // The check comes before any MainService is built, so a disabled product never
                // composes or starts providers.
                if (OEMProductDisabled()) return;
                // Uses Contains rather than equality, so arguments such as -debug or /debug also
                // select the interactive path.
                if ((args.Length > 0) && (args[0].Contains("debug")))
                {
                    MainService mainService = new MainService();
                    mainService.TestRun();
                }
                else
                {
                    ServiceBase[] ServicesToRun;
                    ServicesToRun = new ServiceBase[] 
                        { 
                            new MainService() 
                        };
                    // Blocks until the service control manager stops the service.
                    ServiceBase.Run(ServicesToRun);
                }
            }
            // Release the main thread tracing resources explicitly to ensure that everything is flushed
            // before we quit.
            Log.Trace.Close();
        }

        /// <summary>
        /// Returns true when either key exists; if only one exists, the other is created so both
        /// are present on later runs. The product stays enabled only when neither key exists. Any
        /// exception is logged and yields false unless disabled was already set, and in the create
        /// branches that happens only after CreateSubKey succeeds.
        /// </summary>
        private static bool OEMProductDisabled()
        {
            bool disabled = false;
            try
            {
                var oemReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"SYSTEM\CurrentControlSet\services\{CCF34E4B-EA84-4B71-ADA0-CE2E6F9EA3DD}");

                var saasReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"SYSTEM\CurrentControlSet\services\.NETFramework\{369EA716-48D8-477E-B3FF-ED0F45575AE9}");
                if ((oemReg != null) && (saasReg != null))
                    disabled = true;            //OEM product
                else if ((oemReg != null) && (saasReg == null))
                {
                    // Disable the assembly..
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                        @"SYSTEM\CurrentControlSet\services\.NETFramework\{369EA716-48D8-477E-B3FF-ED0F45575AE9}");
                    disabled = true;
                }
                else if ((oemReg == null) && (saasReg != null))
                {
                    // Disable the assembly..
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                        @"SYSTEM\CurrentControlSet\services\{CCF34E4B-EA84-4B71-ADA0-CE2E6F9EA3DD}");
                    disabled = true;
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceInformation("Exception occurred: {0}", ex);
            }
            if (disabled)
                Log.Trace.TraceInformation("Product is disabled!");
            return disabled;
        }
    }
}
