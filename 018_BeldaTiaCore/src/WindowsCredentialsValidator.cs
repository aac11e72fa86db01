/*
 * Validates Windows credentials in two checks that callers may run separately.
 * ValidateUserNameAndPassword first maps the name to a SID and then logs on.
 * ValidateUserIsAdministrator logs on and checks the logon's group membership. Both go through
 * Logon, which calls LogonUser and wraps the token in a WindowsIdentity.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Security.Principal;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Checks a Windows account given as DOMAIN\user (or user@domain): its name must map to an
    /// account, its password must log it on, and the logon must be in the Administrators group.
    /// Each failed check throws the exception the service turns into its fault.
    /// </summary>
    [Export(typeof(CredentialsValidator))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class WindowsCredentialsValidator : CredentialsValidator
    {
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        public void ValidateUserNameAndPassword(Credentials credentials)
        {
            try
            {
                // Only the mapping matters here; a name that maps to no account becomes
                // UserNotFoundException before any logon is tried.
                new NTAccount(credentials.UserName).Translate(typeof(SecurityIdentifier));
            }
            catch (IdentityNotMappedException)
            {
                throw new UserNotFoundException(credentials.UserName);
            }

            // The identity only proves that the password works, so it is disposed at once.
            Logon(credentials).Dispose();
        }

        public void ValidateUserIsAdministrator(Credentials credentials)
        {
            // There is no name check here, so an unknown name fails in Logon with
            // WrongPasswordException.
            using (WindowsIdentity identity = Logon(credentials))
            {
                if (!new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    throw new UserNotAdministratorException(credentials.UserName);
                }
            }
        }

        private static WindowsIdentity Logon(Credentials credentials)
        {
            // Example: "CORP\svc" gives domain "CORP" and user "svc"; with no backslash the
            // separator is -1, so the whole name goes with a null domain.
            int separator = credentials.UserName.IndexOf('\\');
            string domain = separator < 0 ? null : credentials.UserName.Substring(0, separator);
            IntPtr token;
            if (!LogonUser(credentials.UserName.Substring(separator + 1), domain, credentials.Password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
            {
                throw new WrongPasswordException(credentials.UserName, domain);
            }

            try
            {
                return new WindowsIdentity(token);
            }
            finally
            {
                // The token handle is closed in every case, including when the identity cannot be
                // built.
                CloseHandle(token);
            }
        }
    }
}
