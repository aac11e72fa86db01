/*
 * P/Invoke declarations for two cdecl entry points of the native fmcmn_rc.dll, both passing their
 * strings as ANSI.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace BeldaTia.Core {
    internal static class NativeMethods {
        [DllImport("fmcmn_rc.dll", CharSet = CharSet.Ansi, BestFitMapping = false, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int gfikey_process([MarshalAs(UnmanagedType.LPStr)] string key, int productId, int function, int param1, int param2, [MarshalAs(UnmanagedType.LPStr)] string stringParam);

        /// <summary>
        /// The second variant also returns text: returnedString is a buffer the native code writes
        /// into, and returnedStringSize gives its capacity.
        /// </summary>
        [DllImport("fmcmn_rc.dll", CharSet = CharSet.Ansi, BestFitMapping = false, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int gfikey_process2([MarshalAs(UnmanagedType.LPStr)] string key, int productId, int function, int param1, int param2, string stringParam,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder returnedString, int returnedStringSize);
    }
}
