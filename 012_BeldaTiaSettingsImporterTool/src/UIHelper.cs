/*
 * Shows a one-second balloon tooltip placed 10 pixels right of and 30 pixels above the text box
 * that raised an event.
 */
using System.Windows.Forms;

namespace BeldaTia.SettingsImporterTool
{
    public static class UIHelper
    {
        public static void ShowTooltip(object sender, string message)
        {
            // The cast throws InvalidCastException when sender is not a TextBox.
            TextBox textBox = (TextBox)sender;
            int duration = 1000;
            new ToolTip { IsBalloon = true }.Show(message, textBox, 10, -30, duration);
        }
    }
}
