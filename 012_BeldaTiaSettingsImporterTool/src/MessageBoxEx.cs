using System.Windows.Forms;

namespace BeldaTia.SettingsImporterTool
{
    /// <summary>
    /// A message box shown over its owner window.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
