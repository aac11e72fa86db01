/*
 * Installs packet-filter rules that send HTTP and HTTPS traffic to a local transparent proxy, and
 * switches IPv4 forwarding on the machine's adapters so forwarded client traffic reaches those
 * rules. StartRedirection reads the proxy settings and inserts source-exception rules for each
 * excepted client entry. It then inserts six fixed-ID rules, a forward redirect, a per-application
 * connect accept and a connect redirect for each of ports 80 and 443, and finally enables
 * forwarding. StopRedirection clears the native rules and turns forwarding back off only on
 * adapters that start recorded as having it disabled. CheckConfiguredFilters reports whether all
 * six fixed IDs are present in the native forward and connect layers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ShieldController
{
    /// <summary>
    /// Exported as one shared MEF part, so every importer gets the same instance and the same
    /// recorded adapter list between start and stop.
    /// </summary>
    [Export(typeof(IBeldaTiaShieldController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class BeldaTiaShieldController : IBeldaTiaShieldController
    {
        private const ushort httpPort = 80;
        private const ushort httpsPort = 443;
        /// <summary>
        /// UInt32.MaxValue &gt;&gt; 1 is 2147483647. StartRedirection begins at this weight and
        /// lowers it by one for each inserted rule, so the first rule inserted gets the highest
        /// weight.
        /// </summary>
        private const ulong rulesMaxWeight = UInt32.MaxValue >> 1;

        /// <summary>
        /// Fixed IDs for the six rules StartRedirection inserts. CheckConfiguredFilters looks for
        /// exactly these in the native rule set, so changing one makes the check fail for rules
        /// installed with the old value.
        /// </summary>
        private readonly Guid internalHttpRedirectGuid = new Guid(@"11FD3615-333C-4DBB-B1E1-F4F1C4B2ADB8");
        private readonly Guid localOutboundHttpExceptionGuid = new Guid(@"12A8CD92-3442-4DA1-AC52-32C3CD5EC767");
        private readonly Guid localOutboundHttpRedirectGuid = new Guid(@"1322D5E4-CA8A-41F4-B91F-7E16BEA9A5A7");

        private readonly Guid internalHttpsRedirectGuid = new Guid(@"2185C448-F05B-4C86-A7AF-D3CFA1ED7510");
        private readonly Guid localOutboundHttpsExceptionGuid = new Guid(@"221CCC66-D58B-4143-BA22-61A4484A0D9C");
        private readonly Guid localOutboundHttpsRedirectGuid = new Guid(@"235133EB-AB1D-4050-AEAE-835C08E47A6C");


        private IProxySettings proxySettings;
        private IGeneralSettings generalSettings;
        /// <summary>
        /// Names of adapters whose IPv4 forwarding was off when redirection started.
        /// SavesForwardingDisabledStateAdapters fills it and DisableAdaptersForwarding reads it.
        /// </summary>
        private List<string> forwardingDisabledAdapters;
        private INetwork networkData;

        [ImportingConstructor]
        public BeldaTiaShieldController(IProxySettings proxySettings,
                                      IGeneralSettings generalSettings,
                                      INetwork networkData)
        {
            this.proxySettings = proxySettings;
            this.generalSettings = generalSettings;
            this.forwardingDisabledAdapters = new List<string>();
            this.networkData = networkData;
        }

        /// <summary>
        /// Inserts rules in falling weight order, so client exceptions outrank the redirects and
        /// the application's own connections are accepted before the general connect redirect. A
        /// native failure throws from the insert in progress, and this method does not remove rules
        /// it already inserted.
        /// </summary>
        public void StartRedirection()
        {
            TransparentProxySettingsData transparentProxySettings = proxySettings.GetTransparentProxySettings();
            // Port the redirect rules send traffic to; the redirect target address is the proxy
            // Interface setting.
            ushort transparentProxyPort = (ushort)transparentProxySettings.TransparentProxyPort;
            ProxySettingsData proxySettingsData = proxySettings.GetProxySettings();

            // Weight for rules. Whose with greater weight are executed first
            ulong weight = rulesMaxWeight;
            // The connect-layer exception rules match this executable path in the application
            // directory, so that process's outbound port 80 and 443 connections are accepted ahead
            // of the redirect rules.
            string applicationPath = Path.Combine(generalSettings.GetApplicationPath(), @"LandeTroProxy.exe");

            // Each excepted entry yields two forward-layer accept rules, one for port 80 and one
            // for 443, each with a fresh random ID and the next lower weight. With one entry they
            // take 2147483647 and 2147483646, and the fixed rules start at 2147483645.
            foreach (string adapterName in transparentProxySettings.TransparentProxyExceptedClientIPs)
            {
                try
                {
                    IPRange ipRange = networkData.ParseIpv4MultiFormat(adapterName);
                    // A single address parses to equal start and end values; anything else is sent
                    // to the native side as a range.
                    bool isSubnet = ipRange.StartAddress != ipRange.EndAddress;
                    // The address is declared second, so it is disposed before the filter. Both
                    // native handles are freed when the block exits, after Insert.
                    using (ShieldFilter shieldFilter = new ShieldFilter())
                    using (ShieldAddress shieldAddress = new ShieldAddress())
                    {
                        if (isSubnet)
                        {
                            shieldAddress.CreateIpv4AddressRange(ipRange.StartAddress,
                                                                 ipRange.EndAddress);
                        }
                        else
                        {
                            shieldAddress.CreateIpv4Address(ipRange.StartAddress);
                        }
                        // weight-- passes the current value and then lowers it, so the next rule
                        // gets one less.
                        shieldFilter.InitializeForwardAcceptSourceFilter(Guid.NewGuid(),
                                                                         httpPort,
                                                                         shieldAddress,
                                                                         weight--,
                                                                         ShieldProtocol.ProtocolTcp);
                        shieldFilter.Insert();
                    }

                    // Second rule for the same source, differing only in port 443. A new address
                    // handle is built because the first block freed its own.
                    using (ShieldFilter shieldFilter = new ShieldFilter())
                    using (ShieldAddress shieldAddress = new ShieldAddress())
                    {
                        if (isSubnet)
                        {
                            shieldAddress.CreateIpv4AddressRange(ipRange.StartAddress,
                                                                 ipRange.EndAddress);
                        }
                        else
                        {
                            shieldAddress.CreateIpv4Address(ipRange.StartAddress);
                        }
                        shieldFilter.InitializeForwardAcceptSourceFilter(Guid.NewGuid(),
                                                                         httpsPort,
                                                                         shieldAddress,
                                                                         weight--,
                                                                         ShieldProtocol.ProtocolTcp);
                        shieldFilter.Insert();
                    }
                }
                catch (Exception e)
                {
                    // Any failure for an entry, parsing included, is rethrown as a plain Exception
                    // whose message holds the entry and the full text of the original exception.
                    // Later entries and the fixed rules are then not inserted.
                    string errorMessage = $@"Failed to add forwarding source exception rule for item {adapterName}. Error message {e}";
                    throw new Exception(errorMessage);
                }
            }
            // Forward-layer redirect for traffic passing through this machine to port 80.
            // SetInInterfaceIndex restricts it to the adapter that owns the proxy address when
            // such an adapter is found.
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Redirect local http
                shieldFilter.InitializeForwardRedirectFilter(internalHttpRedirectGuid,
                                                             httpPort,
                                                             proxySettingsData.Interface,
                                                             transparentProxyPort,
                                                             weight--,
                                                             ShieldProtocol.ProtocolTcp);
                // Must run after Initialize, which creates the native filter the index is set on,
                // and before Insert.
                SetInInterfaceIndex(shieldFilter);
                shieldFilter.Insert();
            }

            // Exclude redirection for local products
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Exclude web browsing redirection for LandeTro software
                shieldFilter.InitializeConnectFilter(localOutboundHttpExceptionGuid,
                                                     80,
                                                     weight--,
                                                     ShieldProtocol.ProtocolTcp,
                                                     applicationPath);
                // Inserted with a higher weight than the connect redirect below, so the
                // executable's own port 80 connections are accepted before that redirect applies.
                shieldFilter.Insert();
            }


            // Connect-layer redirect for locally originated port 80 connections, sent to the proxy
            // address and port. It carries no in-interface condition.
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Redirect local http
                shieldFilter.InitializeConnectRedirectFilter(localOutboundHttpRedirectGuid,
                                                             80,
                                                             proxySettingsData.Interface,
                                                             transparentProxyPort,
                                                             weight--,
                                                             ShieldProtocol.ProtocolTcp);
                shieldFilter.Insert();
            }

            // Same as the HTTP forward redirect but for port 443, sent to the same proxy port.
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Redirect local https
                shieldFilter.InitializeForwardRedirectFilter(internalHttpsRedirectGuid,
                                                             httpsPort,
                                                             proxySettingsData.Interface,
                                                             transparentProxyPort,
                                                             weight--,
                                                             ShieldProtocol.ProtocolTcp);
                SetInInterfaceIndex(shieldFilter);
                shieldFilter.Insert();
            }

            // HTTPS counterpart of the application exception, again weighted above its redirect.
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Exclude https redirection for LandeTro software
                shieldFilter.InitializeConnectFilter(localOutboundHttpsExceptionGuid,
                                                     443,
                                                     weight--,
                                                     ShieldProtocol.ProtocolTcp,
                                                     applicationPath);
                shieldFilter.Insert();
            }

            // Last rule inserted, so it has the lowest weight; with no excepted entries it gets
            // 2147483642.
            using (ShieldFilter shieldFilter = new ShieldFilter())
            {
                // Redirect local https
                shieldFilter.InitializeConnectRedirectFilter(localOutboundHttpsRedirectGuid,
                                                             443,
                                                             proxySettingsData.Interface,
                                                             transparentProxyPort,
                                                             weight--,
                                                             ShieldProtocol.ProtocolTcp);
                shieldFilter.Insert();
            }

            // Forwarding is enabled only after every rule is inserted. If any insert throws,
            // forwarding is left as it was.
            EnableAdaptersForwarding();
        }

        /// <summary>
        /// Clearing runs first; if the native call reports an error it throws and forwarding is not
        /// restored.
        /// </summary>
        public void StopRedirection()
        {
            ShieldFilter.ClearAllFilters();
            // Only adapters recorded at the last start are turned off, so adapters that were
            // already forwarding before start keep forwarding.
            DisableAdaptersForwarding();
        }

        /// <summary>
        /// Returns true only when all six fixed IDs appear among the forward and connect layer
        /// filters. The randomly identified source-exception rules are not checked, and Union drops
        /// duplicate IDs.
        /// </summary>
        public bool CheckConfiguredFilters()
        {
            using (var shieldFilters = new ShieldFilters())
            {
                var currentFilters = shieldFilters.GetConfiguredFiltersIds(Layer.Forward).Union(shieldFilters.GetConfiguredFiltersIds(Layer.Connect));

                // Covers the three port 80 rule IDs.
                bool forwardFiltersConfigured = currentFilters.Contains(internalHttpRedirectGuid) &&
                                                 currentFilters.Contains(localOutboundHttpExceptionGuid) &&
                                                 currentFilters.Contains(localOutboundHttpRedirectGuid);

                // Covers the three port 443 rule IDs.
                bool connectFiltersConfigured = currentFilters.Contains(internalHttpsRedirectGuid) &&
                                                currentFilters.Contains(localOutboundHttpsExceptionGuid) &&
                                                currentFilters.Contains(localOutboundHttpsRedirectGuid);

                return forwardFiltersConfigured && connectFiltersConfigured;
            }
        }

        /// <summary>
        /// Selects adapters that are up, are not loopback and have at least one IPv4 unicast
        /// address. It records which of them had forwarding off, then enables forwarding on each
        /// through netsh. The record must be taken before enabling, or every adapter would read as
        /// already forwarding.
        /// </summary>
        private void EnableAdaptersForwarding()
        {
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var activeInterfaces = interfaces.Where(a => a.OperationalStatus == OperationalStatus.Up &&
                                                         a.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                                                         (a.GetIPProperties().UnicastAddresses.Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)).Any());
            SavesForwardingDisabledStateAdapters(activeInterfaces.ToList());
            foreach (var activeInterface in activeInterfaces)
            {
                this.ConfigureForwarding(activeInterface.Name,
                                         true);
            }
        }

        /// <summary>
        /// Clears the list first, so it reflects only the most recent start. Adapters whose IPv4
        /// properties are null are not recorded, so they are never disabled later.
        /// </summary>
        private void SavesForwardingDisabledStateAdapters(List<NetworkInterface> interfaces)
        {
            forwardingDisabledAdapters.Clear();
            interfaces.ForEach(nic =>
            {
                var ipv4Properties = nic.GetIPProperties()
                                        .GetIPv4Properties();
                if (ipv4Properties != null && ipv4Properties.IsForwardingEnabled == false)
                {
                    forwardingDisabledAdapters.Add(nic.Name);
                }
            });
        }

        private void DisableAdaptersForwarding()
        {
            foreach (string adapterName in forwardingDisabledAdapters)
            {
                this.ConfigureForwarding(adapterName,
                                         false);
            }
        }

        /// <summary>
        /// Runs netsh synchronously; for example, adapter Ethernet with enabled true gives:
        /// interface ipv4 set interface "Ethernet" forwarding=enabled. A nonzero exit code throws
        /// with netsh's output, while a process still running after the wait only logs a warning.
        /// </summary>
        private void ConfigureForwarding(string adapterName,
                                    bool enabled)
        {
            using (Process p = new Process())
            {
                p.StartInfo.FileName = "netsh";
                // Double quotes are removed so the name cannot close the quoted argument early; a
                // null name becomes empty.
                string safeAdapterName = (adapterName ?? string.Empty).Replace("\"", string.Empty);
                string arguments = string.Format("interface ipv4 set interface \"{0}\" forwarding={1}",
                                                 safeAdapterName,
                                                 enabled ? "enabled" : "disabled");
                p.StartInfo.Arguments = arguments;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.UseShellExecute = false;
                p.Start();
                // Output is read to the end before waiting, so netsh cannot block on a full output
                // pipe while this thread waits for it to exit.
                var output = p.StandardOutput.ReadToEnd();
                // Waits at most 10000 ms, that is ten seconds.
                p.WaitForExit(10000);
                if (p.HasExited)
                {
                    if (p.ExitCode != 0)
                    {
                        const string errorMessageFormat = @"Failed to configure forwarding for adapter {0} using arguments {1}. Error message {2}. ExitCode {3}";
                        string errorMessage = string.Format(errorMessageFormat,
                                                            adapterName,
                                                            arguments,
                                                            output,
                                                            p.ExitCode);
                        throw new Exception(errorMessage);
                    }
                }
                else
                {
                    // The warning goes through the shared trace source, with the three values
                    // filling the format placeholders.
                    const string errorMessage = @"The wait timeout elapsed for process to configure forwarding for adapter {0} using arguments {1}. Message {2}";
                    Log.Trace.TraceEvent(TraceEventType.Warning,
                                         0,
                                         errorMessage,
                                         adapterName,
                                         arguments,
                                         output);
                }
            }
        }

        /// <summary>
        /// Adds the in-interface condition when GetInInterfaceIndex finds an index. On -1 it logs a
        /// warning and leaves the filter without the condition, so the rule is still inserted.
        /// </summary>
        private void SetInInterfaceIndex(ShieldFilter filter)
        {
            int index = this.GetInInterfaceIndex();
            if (index != -1)
            {
                filter.FilterSetInInterfaceIndex((uint)index);
            }
            else
            {
                const string errorMessage = "Could not add in-interface index condition for redirect forward rules";
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, errorMessage);
            }

        }

        /// <summary>
        /// Finds the first adapter with a unicast address whose text equals the proxy Interface
        /// setting, ignoring case, and returns its IPv4 interface index. It returns -1 when no
        /// adapter matches, when the adapter has no IPv4 properties, or when the index is zero or
        /// negative.
        /// </summary>
        private int GetInInterfaceIndex()
        {
            // Reads the proxy settings again instead of reusing the value StartRedirection already
            // read.
            string internalIp = proxySettings.GetProxySettings().Interface;
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            var curAdapter = adapters.FirstOrDefault(adapter => adapter.GetIPProperties()
                                                                       .UnicastAddresses.FirstOrDefault(
                                                                           addr => string.Compare(addr.Address.ToString(),
                                                                                                  internalIp,
                                                                                                  StringComparison
                                                                                                      .InvariantCultureIgnoreCase) == 0) != null);
            if (curAdapter != null)
            {
                IPv4InterfaceProperties ipv4Prop = curAdapter.GetIPProperties()
                                                             .GetIPv4Properties();
                if (ipv4Prop == null || ipv4Prop.Index <= 0)
                {
                    return -1;
                }
                else
                {
                    return ipv4Prop.Index;
                }
            }

            return -1;
        }
    }
}
