/*
 * Starts and stops the IIS Express process that serves the web UI, as a shared MEF service module.
 * Start first makes sure the registry lists the UI host names that loopback authentication
 * accepts. It then writes the web server configuration if it is missing, points the site's ASP.NET
 * compilation temp directory at the install folder, launches the server and waits for it to report
 * that it is running. The process is then recorded through the general settings and the ADM
 * configuration update runs. Stop kills the recorded process and clears that record once it has
 * exited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Encapsulates the functionality that starts the IIS Server Express process for handling UI request 
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IServiceModule))]
    public class UIStarterModule : IServiceModule
    {
        #region Constants

        /// <summary>
        /// Name of the multi-string registry value under the MSV1_0 key; both host constants below
        /// are appended to it when absent.
        /// </summary>
        private const string BackConnectionHostNames = "BackConnectionHostNames";

        private const string BeldaTiaHostName = "monitor.isa";

        private const string BeldaTiaSecondHost = "1.1.1.1";

        /// <summary>
        /// Written into the WebUI folder and passed to the server on its command line as /config.
        /// </summary>
        private const string WebServerConfigFileName = "WebServer.config";

        //note: this need to match a resource file in this assembly
        private const string WebServerConfigFileNameResource = "BeldaTia.Core.WebServer.config";

        private const string WebConfigFileName = "Web.config";

        private const string BeldaTiaUIFolderName = "WebUI";

        #endregion

        #region Private Fields

        /// <summary>
        /// Set by CreateIISExpressProcess and read by Stop; it stays null until Start has created
        /// the process, a case Stop checks for.
        /// </summary>
        private Process webServerProcess;

        #endregion

        #region Public Properties

        /// <summary>
        /// Both imports are filled by MEF when the shared part is created; Start uses both.
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        [Import]
        public IAgentConfigADMUpdater ConfigADMUpdater { get; set; }

        #endregion

        /// <summary>
        /// Start the IIS Server Express process that handles the UI
        /// </summary>
        public void Start()
        {
            // The four steps run in order. The registry change and the server start come before
            // the process is recorded, and an exception in any step skips the rest and is logged
            // and rethrown.
            using (new ActivityTracerScope(Log.Trace, "Starting UI process (IISExpress)"))
            {
                try
                {
                    UpdateBackConnectionHostNames();
                    CreateIISExpressProcess();   
                    // Stop clears this record only after it has confirmed that the process exited.
                    GeneralSettings.SetIISExpressProcessInfo(this.webServerProcess);
                    ConfigADMUpdater.UpdateConfigADM();
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to start UI process {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stop the IIS Server Express process that handles the UI
        /// </summary>
        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping UI process"))
            {
                try
                {
                    // Null covers Stop before any Start. HasExited skips a server that already
                    // ended on its own, and in that case the recorded process info is not cleared.
                    if (this.webServerProcess != null && !this.webServerProcess.HasExited)
                    {
                        this.webServerProcess.Kill();
                        // Kill only requests termination, and the 5000 ms wait confirms it. If the
                        // process is still alive after the wait, the record is kept and only a
                        // warning is logged.
                        if (this.webServerProcess.WaitForExit(5000))
                        {
                            GeneralSettings.ClearIISExpressProcessInfo();
                        }
                        else
                        {
                            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Previous IIS Express process process hasn't closed");
                        }
                    }
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to stop UI process {0}", exc);
                    throw;
                }
            }
        }

        #region Private Methods


        private void UpdateBackConnectionHostNames()
        {
            // The key is opened writable, which needs write rights on HKLM; without them the open
            // throws and Start fails.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Lsa\\MSV1_0", true))
            {
                object value = rk.GetValue(BackConnectionHostNames);
                if (value == null)
                {
                    rk.SetValue(BackConnectionHostNames, new string[] { BeldaTiaHostName, BeldaTiaSecondHost });
                }
                else
                {
                    // The cast requires a multi-string value; a value of another registry type
                    // makes it throw.
                    List<string> currentList = ((string[])value).ToList();
                    if (!currentList.Contains(BeldaTiaHostName))
                    {
                        currentList.Add(BeldaTiaHostName);
                        rk.SetValue(BackConnectionHostNames, currentList.ToArray());
                    }
                    if (!currentList.Contains(BeldaTiaSecondHost))
                    {
                        currentList.Add(BeldaTiaSecondHost);
                        rk.SetValue(BackConnectionHostNames, currentList.ToArray());
                    }
                }
            }
        }

        private void CreateIISExpressProcess()
        {
            // Example: install path C:\App gives site folder C:\App\WebUI and server config
            // C:\App\WebUI\WebServer.config.
            string iisExpressSiteInstallPath = GetWebUIInstallPath();
            string iisExpressConfigPath = Path.Combine(iisExpressSiteInstallPath, WebServerConfigFileName);
            SetWebUIPath(iisExpressSiteInstallPath, iisExpressConfigPath);

            // The web.config edited next is in the same WebUI folder as the site, but the temp
            // directory written into it is the install root itself, not WebUI.
            string appInstallDir = GeneralSettings.GetApplicationInfo().ApplicationPath;
            string webConfigPath = Path.Combine(appInstallDir, BeldaTiaUIFolderName, WebConfigFileName);            
            SetTemporaryASPNETDirectory(webConfigPath, appInstallDir);

            //start iis express using the the iis express config
            this.webServerProcess = new Process();
            // The path is quoted so a folder containing spaces stays one argument.
            this.webServerProcess.StartInfo.Arguments =
                 "/config:\"" + iisExpressConfigPath + "\"";

            // This is an empty string when no IIS Express registration is found, and Process.Start
            // then throws, which Start logs and rethrows.
            this.webServerProcess.StartInfo.FileName = GetIISExpressInstallPath();
            // UseShellExecute must be false for output redirection to be allowed; CreateNoWindow
            // keeps the console hidden.
            this.webServerProcess.StartInfo.UseShellExecute = false;
            this.webServerProcess.StartInfo.CreateNoWindow = true;
            this.webServerProcess.StartInfo.RedirectStandardOutput = true;
            this.webServerProcess.Start();

            // The web server's console goes to the log. The start returns once it says its sites
            // are running (or it ends, or 30 s pass), so the warm-up request the service sends
            // after the last module has started finds it listening.
            var running = new System.Threading.ManualResetEvent(false);
            var output = this.webServerProcess.StandardOutput;
            // Redirected output must be drained, or the server can block once the pipe buffer
            // fills. The reader runs on a background thread, so it never keeps the host process
            // alive, and it logs every line for the server's lifetime.
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = output.ReadLine()) != null)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "IIS Express: {0}", line);
                    // This is an exact, case-sensitive match of the whole line. Any other wording
                    // leaves Start waiting until the process ends or the timeout passes.
                    if (line == "IIS Express is running.")
                    {
                        running.Set();
                    }
                }
                running.Set();
            }) { IsBackground = true }.Start();
            // The wait result is not checked: after 30 s Start continues as if the server were up.
            running.WaitOne(TimeSpan.FromSeconds(30));
        }

        private static void SetWebUIPath(string webSitePath, string webSiteConfigFilePath)
        {
            // An existing config file is left untouched, so its values are not refreshed from the
            // embedded template on later starts.
            if (!File.Exists(webSiteConfigFilePath))
            {
                //copy and replace appropriate configuration
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(WebServerConfigFileNameResource))
                {                    
                    // GetManifestResourceStream returns null when no resource has that name, and
                    // the StreamReader constructor then throws ArgumentNullException.
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        XmlDocument configFile = new XmlDocument();
                        configFile.Load(reader);
                        // In XPath, site[1] is the first site element; the physicalPath of its
                        // virtual directory becomes the WebUI folder.
                        XmlNode webSiteNode = configFile.SelectSingleNode("/configuration/system.applicationHost/sites/site[1]/application/virtualDirectory");
                        webSiteNode.Attributes["physicalPath"].Value = webSitePath;

                        XmlNode applicationNode = configFile.SelectSingleNode("/configuration/system.applicationHost/applicationPools/add[@name=\"Clr4IntegratedAppPool\"]");
                        // Example: webSitePath C:\App\WebUI gives CLRConfigFile
                        // C:\App\WebUI\aspnet.config for the pool named Clr4IntegratedAppPool.
                        applicationNode.Attributes["CLRConfigFile"].Value = webSitePath + "\\aspnet.config";
                        configFile.Save(webSiteConfigFilePath);
                    }
                }
            }
        }

        private static void SetTemporaryASPNETDirectory(string webConfigPath, string installDir)
        {
            // A missing web.config is skipped without a log entry; once the file exists, any error
            // is logged and rethrown.
            if (File.Exists(webConfigPath))
            {
                try
                {
                    XmlDocument webConfigXml = new XmlDocument();
                    webConfigXml.Load(webConfigPath);
                    
                    XmlNode compilationNode = webConfigXml.SelectSingleNode("configuration/system.web/compilation");                    
                    string tempDir = compilationNode.Attributes["tempDirectory"].Value;
                    // The comparison ignores case, so C:\App and c:\app count as equal and the
                    // file is not rewritten. It is saved only when the value is blank or names
                    // another folder.
                    if (String.IsNullOrWhiteSpace(tempDir) || !String.Equals(tempDir, installDir, StringComparison.InvariantCultureIgnoreCase))
                    {
                        compilationNode.Attributes["tempDirectory"].Value = installDir;                        
                        // A read-only file would make Save fail, so only that attribute is cleared
                        // and the file's other attributes are kept.
                        if (File.GetAttributes(webConfigPath).HasFlag(FileAttributes.ReadOnly))
                        {
                            File.SetAttributes(webConfigPath, File.GetAttributes(webConfigPath) & ~(FileAttributes.ReadOnly));
                        }           
                        
                        webConfigXml.Save(webConfigPath);
                    }
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, String.Format("An error occured while trying to set compilation tempDirectory: {0}", exc));
                    throw;
                }
            }
        }

        private string GetWebUIInstallPath()
        {
            return Path.Combine(this.GeneralSettings.GetApplicationInfo().ApplicationPath, BeldaTiaUIFolderName);
        }

        private string GetIISExpressInstallPath()
        {
            string installPath = string.Empty;

            // The 32-bit registry view is tried first, then the native one.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\IISExpress");
            if (rk == null)
            {
                rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\IISExpress");
            }

            if (rk == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to find IIS Express registry key!");
                return "";
            }


            string[] subkeyNames = rk.GetSubKeyNames();
            if ((subkeyNames == null) || (subkeyNames.Length < 1))
            {
                rk.Close();
                return "";
            }

            // With several version subkeys, only the first name returned is used, after a warning.
            if (subkeyNames.Length > 1)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "A number of {0} IIS Express version registry entries have been found!", subkeyNames.Length);
            }

            RegistryKey rkVer = rk.OpenSubKey(subkeyNames[0]);
            if (rkVer == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to open registry version key '{0}' from IIS Express registry key, exiting!", subkeyNames[0]);
                rk.Close();
                return "";
            }

            object value = rkVer.GetValue("InstallPath");
            if (value == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to get 'InstallPath' value from IIS registry key!");
                rkVer.Close();
                rk.Close();
                return "";
            }

            // Example: InstallPath C:\Tools\IIS Express gives C:\Tools\IIS Express\iisexpress.exe.
            // Every earlier failure branch closes its keys and returns an empty string.
            installPath = Path.Combine(rkVer.GetValue("InstallPath").ToString(), "iisexpress.exe");

            rkVer.Close();
            rk.Close();

            return installPath;
        }

        #endregion
    }

}
