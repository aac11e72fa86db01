/*
 * BuildTrusteeWithSid fills a Trustee from SID bytes; GetEffectiveRightsFromAcl then checks that
 * Trustee against ACL bytes and writes its rights mask.
 */
using System.Runtime.InteropServices;

namespace BeldaTia.AccessControl
{
    internal static class NativeMethods
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern void BuildTrusteeWithSid(ref Trustee trustee, byte[] sid);

        [DllImport("advapi32.dll")]
        internal static extern int GetEffectiveRightsFromAcl(byte[] acl, ref Trustee trustee, ref int accessRights);
    }
}
