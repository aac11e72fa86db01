/*
 * kernel32 P/Invoke declarations for connecting to a named pipe: waiting for the pipe, opening it
 * as a file handle owned by SafeFileHandle, and setting its handle mode.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace BeldaTia.FilterComm
{
    internal static class NativeMethods
	{  
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern uint GetLastError();

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern SafeFileHandle CreateFile(
			   String sPipeName,
			   uint dwDesiredAccess,
			   uint dwShareMode,
			   IntPtr lpSecurityAttributes,
			   uint dwCreationDisposition,
			   uint dwFlagsAndAttributes,
			   IntPtr hTemplate);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern bool WaitNamedPipe(
			   String sPipeName,
			   uint dwTimeout);

        /// <summary>
        /// mode goes by reference because the native function takes a pointer to it; passing
        /// IntPtr.Zero for the other two leaves those values unchanged.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetNamedPipeHandleState(SafeFileHandle hHandle, ref uint mode, IntPtr lpMaxCollectionCount, IntPtr lpCollectDataTimeout);
	}
}
