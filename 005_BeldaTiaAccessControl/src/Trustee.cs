/*
 * Mirrors the native TRUSTEE field order so that the advapi32 calls can fill and read it by
 * reference.
 */
using System;

namespace BeldaTia.AccessControl
{
    internal struct Trustee
    {
        public IntPtr pMultipleTrustee;

        public int MultipleTrusteeOperation;

        public int TrusteeForm;

        public int TrusteeType;

        public IntPtr ptstrName;
    }
}
