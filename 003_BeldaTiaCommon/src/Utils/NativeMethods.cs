/*
 * Win32 kernel32 imports that read and write INI profile strings, with Unicode marshaling.
 */
namespace BeldaTia.Common.Utils
{
	using System.Runtime.InteropServices;
	using System.Text;

	internal static class NativeMethods
	{
		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		internal static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);

		/// <summary>
		/// Fills RetVal with at most size characters and returns the count copied, not counting the
		/// terminator.
		/// </summary>
		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		internal static extern int GetPrivateProfileString(string section,
			string key, string defaultValue, StringBuilder RetVal,
			int size, string filePath);
	}
}
