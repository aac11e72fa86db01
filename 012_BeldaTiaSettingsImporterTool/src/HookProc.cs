/*
 * Delegate type for a callback that takes an integer code and two pointer-sized values and returns
 * a pointer-sized result.
 */
using System;

namespace BeldaTia.SettingsImporterTool{
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);
}
