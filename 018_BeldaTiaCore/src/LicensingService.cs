/*
 * Reports licensing state and OEM status. GetLicensingInformation takes the status from
 * FilterComm. Only when that status is LicValid and a non-evaluation key is stored does it test
 * the key against other product ids through the native fmcmn_rc.dll routine, turning the status
 * into an edition or version mismatch if one of them accepts the key. IsOEMLicense looks for two
 * fixed registry keys and, if at least one exists, creates the missing ones. The constructor fills
 * the imports through MEF composition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using BeldaTia.Common;
using System.ServiceModel;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class LicensingService : ILicensingService
    {
        #region P/Invoke methods
        /// <summary>
        /// Ansi strings, cdecl. ValidateLicense is its only caller here and passes function 2,
        /// zeros for both numeric parameters and a null string.
        /// </summary>
        [DllImport("fmcmn_rc.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl, EntryPoint = "gfikey_process")]
        private static extern int gfikey_process(string key, int productId, int function, int param1, int param2, string stringParam);

        [DllImport("fmcmn_rc.dll", CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl, EntryPoint = "gfikey_process2")]
        private static extern int gfikey_process2(string key, int productId,  int function, int param1, int param2,
            string stringParam,
            [MarshalAs(UnmanagedType.LPStr), In, Out] StringBuilder returnedString, int returnedStringSize);
        #endregion
        #region Import members
        [Import]
        public IFilterComm FilterComm { get; set; }

        [Import]
        public IGeneralSettings GeneralSettings { get; set; }
        #endregion
        /// <summary>
        /// Composes the imports, or logs a warning and rethrows so no half-built instance is
        /// returned.
        /// </summary>
        public LicensingService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception err)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize LicensingService {0}", err);
                throw;
            }
        }

        #region ILicenseService Members

        /// <summary>
        /// Example: FilterComm says LicValid and the stored key is "EVALUATION". It lowercases to
        /// "evaluation", so the checks are skipped and LicValid is returned. A key that
        /// ValidateLicense accepts for a wmon8 id becomes LicInvalidEdition. Any status other than
        /// LicValid is returned exactly as FilterComm gave it.
        /// </summary>
        public LicensingInformation GetLicensingInformation()
        {
            using (new ActivityTracerScope(Log.Trace, "Read licensing information"))
            {
                try
                {
                    var result = FilterComm.GetLicensingInformation();

                    if (result.Status == LicensingStatus.LicValid)
                    {
                        var key = GeneralSettings.GetLicenseKey();

                        // Null or empty keys, and the evaluation key in any letter case, skip the
                        // native checks entirely.
                        if (!String.IsNullOrEmpty(key) && key.ToLowerInvariant() != "evaluation")
                        {
                            // The edition check runs first. A key accepted by both sets of ids
                            // reports the edition mismatch, and the version checks never run.
                            if (IsDifferentEditionLicense(key))
                            {
                                result.Status = LicensingStatus.LicInvalidEdition;
                            }
                            else
                            {
                                if (IsDifferentVersionLicense(key))
                                {
                                    result.Status = LicensingStatus.LicInvalidVersion;
                                }
                            }
                        }
                    }

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read licensing information {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The type is appended to the activity label; the lookup itself is FilterComm's.
        /// </summary>
        public string GetLicensingStatusString(LicensingStatusType type)
        {
            using (new ActivityTracerScope(Log.Trace, "Read licensing status string for " + type))
            {
                try
                {
                    return FilterComm.GetLicensingStatusString(type);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read licensing status string {0}", err);
                    throw;
                }
            }
        }
        #region Only needed for OEM versions
        /// <summary>
        /// Returns true if either key exists under HKLM in the 32-bit registry view. Errors are
        /// logged and not rethrown. A failure after a key was found still returns true; a failure
        /// before that returns false.
        /// </summary>
        public bool IsOEMLicense()
        {
            using(new ActivityTracerScope(Log.Trace, "Check if is OEM license"))
            {
                bool hasOEMLicense = false;
                try
                {
                    var keys2 = new[]{
                     @"SYSTEM\CurrentControlSet\services\" + "{FFBB0070-057A-40BF-88FB-FFA230758CFA}",
                     @"SYSTEM\CurrentControlSet\services\.NETFramework\" + "{EA2D3D59-BD9A-490A-9D65-CA6C18EF5376}",};

                    var inexistent = new List<string>();
                    foreach (var k in keys2)
                    {
                        // OpenSubKey returns null for an absent key, which sends that path to the
                        // inexistent list.
                        var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(k);
                        if (key != null)
                        {
                            hasOEMLicense = true;
                            key.Close();
                        }
                        else
                        {
                            inexistent.Add(k);
                        }
                    }

                    // create the inexistent keys
                    if (hasOEMLicense && inexistent.Count > 0)
                    {
                        // Runs only when at least one key was found. For example, if only the
                        // first exists, the second is created here, so later calls find both.
                        foreach (var i in inexistent)
                        {
                            var key = Registry.LocalMachine.CreateSubKey(i);
                            key.Close();
                        }
                    }
                }
                catch (Exception err)
                {
                    // Unlike every other method in these services, the exception is swallowed and
                    // the method falls through to return the flag.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read/set OEM License {0}", err);
                }

                return hasOEMLicense;
            }
        }
        #endregion
        #region Private Static Methods
        /// <summary>
        /// True if the key validates for either wmon8 product id.
        /// </summary>
        private static bool IsDifferentEditionLicense(string key)
        {
            var gfikeyResult = ValidateLicense(key, landetro.keys.products.wmon8.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon8_net.productid);
            return gfikeyResult;
        }

        /// <summary>
        /// True if the key validates for any wmon7, wmon6 or wmon5 product id. The ||
        /// short-circuits, so native calls stop at the first id that accepts the key.
        /// </summary>
        private static bool IsDifferentVersionLicense(string key)
        {
            var gfikeyResult = ValidateLicense(key, landetro.keys.products.wmon7.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon7_net.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon6.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon6_net.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon5.productid);
            gfikeyResult = gfikeyResult || ValidateLicense(key, landetro.keys.products.wmon5_net.productid);
            return gfikeyResult;
        }

        /// <summary>
        /// Any non-negative return counts as valid for productId; a negative return means rejected.
        /// </summary>
        private static bool ValidateLicense(string key, int productId)
        {
            var gfikeyResult = gfikey_process(key, productId, 2, 0, 0, null);
            return gfikeyResult >= 0;
        }
        #endregion
        #endregion

    }
}
