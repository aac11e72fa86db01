/*
 * Checks the address ranges in gateway policies, and reads and writes those policies as XML in the
 * application's Data folder. IpAddressValidator.ValidateAddress parses each string with
 * IPAddress.Parse, then passes it to the IPv4 or IPv6 subclass for a separator-count check. Parse
 * failures are rethrown as IpAddressConversionException. GatewayPoliciesUpdater validates every
 * range before serializing, so a bad address leaves the file unchanged. Reads and writes hold one
 * static lock and share a file path that is computed once, on first use.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    public class IpAddressConversionException : Exception
    {
        public IpAddressConversionException(string message) : base(message)
        {
        }
    }

    public abstract class IpAddressValidator
    {
        protected abstract void ValidateAddressString(string address);

        /// <summary>
        /// A FormatException from parsing is turned into IpAddressConversionException. An
        /// IpAddressConversionException thrown by a subclass check passes through unchanged.
        /// </summary>
        public static void ValidateAddress(string address)
        {
            try
            {                
                IPAddress ip = IPAddress.Parse(address);
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    new Ipv4AddressValidator().ValidateAddressString(address);
                }
                else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    new Ipv6AddressValidator().ValidateAddressString(address);
                }
            }
            catch (FormatException)
            {
                throw new IpAddressConversionException(
                    string.Format("unable to validate gateway filter address: {0}", address));
            }            
        }
    }

    internal class Ipv4AddressValidator : IpAddressValidator
    {
        protected override void ValidateAddressString(string address)
        {
            if (address.Count(x => x == '.') != 3)
            {
                throw new IpAddressConversionException(
                    string.Format("unable to validate gateway filter address: {0}", address));
            }
        }
    }

    internal class Ipv6AddressValidator : IpAddressValidator
    {
        protected override void ValidateAddressString(string address)
        {
            // Rejects a parsed IPv6 string with more than seven colons; "1:2:3:4:5:6:7:8" has
            // exactly seven and passes.
            if (address.Count(x => x == ':') > 7 )
            {
                throw new IpAddressConversionException(
                    string.Format("unable to validate gateway filter address: {0}", address));
            }
        }
    }

    public class GatewayPoliciesUpdater
    {
        /// <summary>
        /// Set on the first call to RetrievePoliciesPath and kept for the life of the process;
        /// settings passed on later calls do not change it.
        /// </summary>
        static string gatewayFiltersFilePath = null;
        /// <summary>
        /// Shared by GetGatewayPolicies and UpdateGatewayPolicies, so a read and a write through
        /// this class never overlap.
        /// </summary>
        static readonly object gatewayFiltersSettingsSyncObject = new object();                

        public static GatewayPolicies GetGatewayPolicies(IGeneralSettings generalSettings)
        {
            lock (gatewayFiltersSettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting GatewayPolicies");
                RetrievePoliciesPath(generalSettings);
                var Serializer = new DataContractSerializerUtility<GatewayPolicies>();
                GatewayPolicies data = Serializer.Deserialize(gatewayFiltersFilePath);
                return data;
            }
        }

        public static bool UpdateGatewayPolicies(IGeneralSettings generalSettings, GatewayPolicies data)
        {
            lock (gatewayFiltersSettingsSyncObject)
            {               
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Saving GatewayPolicies");                
                // Validation runs before the path is resolved and the file is written, so an
                // invalid address throws and nothing is saved.
                ValdiateGatewayPolicies(data);
                RetrievePoliciesPath(generalSettings);
                var Serializer = new DataContractSerializerUtility<GatewayPolicies>();
                Serializer.Serialize(data, gatewayFiltersFilePath);
                // Always true when reached; failures arrive as exceptions instead.
                return true;
            }
        }

        public static void ValdiateGatewayPolicies(GatewayPolicies data)
        {
            // A null policy set or null list is rejected with the same exception type used for bad
            // addresses.
            if (null == data || null == data.List)
            {
                throw new IpAddressConversionException(
                    string.Format("Unable to validate null data!"));
            }            

            foreach (var item in data.List)
            {
                // A range is checked only when both Start and End are non-empty; a range with
                // either side empty is skipped without error.
                if (null != item.From && !string.IsNullOrEmpty(item.From.End) && !string.IsNullOrEmpty(item.From.Start))
                {
                    IpAddressValidator.ValidateAddress(item.From.End);
                    IpAddressValidator.ValidateAddress(item.From.Start);
                }
                if (null != item.To && !string.IsNullOrEmpty(item.To.End) && !string.IsNullOrEmpty(item.To.Start))
                {
                    IpAddressValidator.ValidateAddress(item.To.End);
                    IpAddressValidator.ValidateAddress(item.To.Start);
                }                               
            }            
        }

        private static void RetrievePoliciesPath(IGeneralSettings generalSettings)
        {
            // The first caller's settings decide the path, which is ApplicationPath joined with
            // Data and GatewayPolicies.xml.
            if (null == gatewayFiltersFilePath)
            {
                string appPath = generalSettings.GetApplicationInfo().ApplicationPath;
                gatewayFiltersFilePath = Path.Combine(appPath, "Data", "GatewayPolicies.xml");
            }
        }
    }
}
