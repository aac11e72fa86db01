/*
 * Changes the logon account of a product service and grants an account the right to log on as a
 * service, using the Win32 and LSA calls declared here. SetCredentials opens the service by its
 * name and rewrites only the account and password in its configuration. SetLogonAsServiceForUser
 * turns the account name into a binary SID, opens the local LSA policy, adds that single right and
 * then closes the policy handle. Failures surface as Win32Exception carrying the Windows error
 * code.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.Core
{
    /// <summary>
    /// Sets the account a Windows service logs on as (the service control manager's
    /// ChangeServiceConfig) and grants an account the "log on as a service" right (LSA).
    /// </summary>
    [Export(typeof(ServicesCredentialsUpdater))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class WindowsServicesCredentialsUpdater : ServicesCredentialsUpdater
    {
        /// <summary>
        /// Passed for the service type, start type and error control so that these stay as they
        /// are.
        /// </summary>
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        /// <summary>
        /// Access rights asked of the policy: creating account entries and looking up names.
        /// </summary>
        private const uint POLICY_CREATE_ACCOUNT = 0x00000010;
        private const uint POLICY_LOOKUP_NAMES = 0x00000800;
        private const string SE_SERVICE_LOGON_NAME = "SeServiceLogonRight";

        /// <summary>
        /// Lengths are byte counts of the UTF-16 text; Length leaves out the terminating null and
        /// MaximumLength includes it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Buffer;
        }

        /// <summary>
        /// Only passed by reference, with every field left at zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig(SafeHandle hService, uint nServiceType, uint nStartType, uint nErrorControl, string lpBinaryPathName,
            string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr SystemName, ref LSA_OBJECT_ATTRIBUTES ObjectAttributes, uint DesiredAccess, out IntPtr PolicyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr PolicyHandle, byte[] AccountSid, LSA_UNICODE_STRING[] UserRights, uint CountOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr ObjectHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint Status);

        public void SetCredentials(BeldaTiaService service, Credentials credentials)
        {
            using (var controller = new ServiceController(service.ToServiceName()))
            {
                // Null strings and IntPtr.Zero leave the binary path, load order group, tag,
                // dependencies and display name unchanged, so only the start name and password are
                // written.
                if (!ChangeServiceConfig(controller.ServiceHandle, SERVICE_NO_CHANGE, SERVICE_NO_CHANGE, SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null,
                    credentials.UserName, credentials.Password, null))
                {
                    // With no argument the exception takes the last Win32 error, which
                    // SetLastError on the import preserves.
                    throw new Win32Exception();
                }
            }
        }

        public void SetLogonAsServiceForUser(Credentials credentials)
        {
            // An unknown name throws here, before the policy is opened.
            var sid = (SecurityIdentifier)new NTAccount(credentials.UserName).Translate(typeof(SecurityIdentifier));
            byte[] sidBytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(sidBytes, 0);

            var attributes = new LSA_OBJECT_ATTRIBUTES();
            IntPtr policy;
            // A zero system name opens the local machine's policy; the call returns an NTSTATUS,
            // which is 0 on success.
            uint status = LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy);
            if (status != 0)
            {
                // The NTSTATUS is converted to a Win32 error code so that Win32Exception can
                // describe it.
                throw new Win32Exception(LsaNtStatusToWinError(status));
            }

            try
            {
                // Example: "SeServiceLogonRight" has 19 characters, so Length is 38 bytes and
                // MaximumLength 40.
                var right = new LSA_UNICODE_STRING
                {
                    Buffer = SE_SERVICE_LOGON_NAME,
                    Length = (ushort)(SE_SERVICE_LOGON_NAME.Length * 2),
                    MaximumLength = (ushort)((SE_SERVICE_LOGON_NAME.Length + 1) * 2)
                };
                status = LsaAddAccountRights(policy, sidBytes, new[] { right }, 1);
                if (status != 0)
                {
                    throw new Win32Exception(LsaNtStatusToWinError(status));
                }
            }
            finally
            {
                // The policy handle is closed in every case, including when adding the right
                // fails.
                LsaClose(policy);
            }
        }
    }
}
