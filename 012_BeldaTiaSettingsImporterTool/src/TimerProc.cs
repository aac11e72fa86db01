/*
 * Callback signature taking a window handle, a message, an event identifier and a time value.
 */
using System;

namespace BeldaTia.SettingsImporterTool{
        public delegate void TimerProc(IntPtr hWnd,uint uMsg,UIntPtr nIDEvent, uint dwTime);
}
