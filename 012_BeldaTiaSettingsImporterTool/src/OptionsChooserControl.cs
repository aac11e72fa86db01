/*
 * Builds three pages in one control and shows one at a time: choosing import or export, entering
 * the source and destination paths, then ticking the groups of settings. The hosting wizard calls
 * Reset first. It then calls Next and Back while CanHitNext and CanHitBack allow them and
 * IsCurrentPanelValid passes. Last it calls FinalizeSettings, which copies every box into the
 * ImporterOptions that Reset created. The page index is the position in the panels list, and the
 * IndexChanged handler makes the current panel the visible one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BeldaTia.SettingsImporterTool.Properties;
using BeldaTia.Upgrade.Common;

namespace BeldaTia.SettingsImporterTool
{
    /// <summary>
    /// The wizard's option pages: the action, the source and destination paths, then the groups
    /// of settings. FinalizeSettings copies the choices into CustomOptions.
    /// </summary>
    public class OptionsChooserControl : UserControl
    {
        private readonly RadioButton importRb = new RadioButton { Text = "Import settings from a folder or file, upgrading them to the current version", Checked = true, Location = new Point(20, 20), Size = new Size(520, 24) };

        private readonly RadioButton exportRb = new RadioButton { Text = "Export the settings of an installation to a folder or file", Location = new Point(20, 50), Size = new Size(520, 24) };

        private readonly TextBox sourceTb = new TextBox { Location = new Point(20, 40), Size = new Size(520, 20) };

        private readonly TextBox destTb = new TextBox { Location = new Point(20, 100), Size = new Size(520, 20) };

        /// <summary>
        /// Offered on the paths page only when export was chosen; Next sets its visibility.
        /// </summary>
        private readonly CheckBox toFileCb = new CheckBox { Text = Resources.ExportToFile, Location = new Point(20, 135), Size = new Size(520, 24) };

        /// <summary>
        /// Each box's Tag names its SettingsOptions group.
        /// </summary>
        private readonly List<CheckBox> groupCbs = new List<CheckBox>();

        /// <summary>
        /// Pages through the panels in the order of the panels list, so index 1 is the paths page
        /// that IsCurrentPanelValid checks.
        /// </summary>
        private readonly ObservableListNavigator<Panel> navigator;

        public ImporterOptions CustomOptions { get; private set; }

        public OptionsChooserControl()
        {
            var actionPanel = new Panel { Dock = DockStyle.Fill };
            actionPanel.Controls.AddRange(new Control[] { importRb, exportRb });

            var pathsPanel = new Panel { Dock = DockStyle.Fill };
            pathsPanel.Controls.AddRange(new Control[] {
                new Label { Text = Resources.SourcePath, Location = new Point(20, 20), Size = new Size(520, 18) }, sourceTb,
                new Label { Text = Resources.DestinationPath, Location = new Point(20, 80), Size = new Size(520, 18) }, destTb, toFileCb });

            // One column: the twelve boxes fit the page with thin margins, and a larger font scrolls
            // instead of wrapping the last ones into a cut-off second column.
            var groupsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(15) };
            var groups = new[] {
                Tuple.Create("PolicyGeneral", Resources.ImportAllPolicy), Tuple.Create("Authorizations", Resources.ImportAuthorization),
                Tuple.Create("AutoUpdates", Resources.ImportAutoUpdate), Tuple.Create("Database", Resources.ImportDatabase),
                Tuple.Create("Notifications", Resources.ImportNotifications), Tuple.Create("SearchEngine", Resources.ImportSearchEngine),
                Tuple.Create("RemoteFiltering", Resources.ImportRemoteFiltering), Tuple.Create("ProxySetup", Resources.ImportAllProxy),
                Tuple.Create("AgentListener", Resources.ImportAgentListener), Tuple.Create("AgentInfo", Resources.ImportAgentInfo),
                Tuple.Create("Licensing", Resources.ImportLicensing), Tuple.Create("Reports", Resources.ImportAllReport) };
            foreach (var group in groups)
            {
                // Every group starts checked except Reports, so by default the report files are
                // left out.
                groupCbs.Add(new CheckBox { Text = group.Item2, Tag = group.Item1, Checked = group.Item1 != "Reports", Size = new Size(520, 22), Margin = new Padding(3, 1, 3, 1) });
            }
            groupsPanel.Controls.AddRange(groupCbs.ToArray());

            // This order fixes the page indexes: 0 is the action page, 1 the paths page and 2 the
            // groups page.
            var panels = new List<Panel> { actionPanel, pathsPanel, groupsPanel };
            Controls.AddRange(panels.ToArray());
            navigator = new ObservableListNavigator<Panel>(panels);
            // All panels fill the whole control, so they would overlap; on each index change only
            // the current one is left visible.
            navigator.IndexChanged += (sender, args) => panels.ForEach(panel => panel.Visible = panel == navigator.Current);
        }

        /// <summary>
        /// A source that does not exist is reported at its box and keeps the paths page open.
        /// </summary>
        public bool IsCurrentPanelValid
        {
            get
            {
                // Only the paths page is checked, and a source passes if it names either an
                // existing file or an existing folder.
                if (navigator.CurrentIndex == 1 && !File.Exists(sourceTb.Text) && !Directory.Exists(sourceTb.Text))
                {
                    UIHelper.ShowTooltip(sourceTb, "The source path does not exist.");
                    return false;
                }
                return true;
            }
        }

        public void Reset()
        {
            // A fresh options object per run. FinalizeSettings writes into it, so Reset must come
            // before FinalizeSettings or CustomOptions is still null.
            CustomOptions = new ImporterOptions();
            navigator.Reset();
        }

        public bool CanHitBack()
        {
            return navigator.CanHitBack();
        }

        public bool CanHitNext()
        {
            return navigator.CanHitNext();
        }

        public void Back()
        {
            navigator.Back();
        }

        public void Next()
        {
            // Set before moving, so when the paths page is reached it offers the to-file box only
            // for an export.
            toFileCb.Visible = exportRb.Checked;
            navigator.Next();
        }

        public void FinalizeSettings()
        {
            CustomOptions.ImporterAction = exportRb.Checked ? ImporterAction.Export : ImporterAction.Import;
            CustomOptions.SourcePath = sourceTb.Text;
            CustomOptions.DestPath = destTb.Text;
            // A to-file tick left over after switching back to import is ignored.
            CustomOptions.ShouldExportToFile = exportRb.Checked && toFileCb.Checked;
            // Each checked box's tag is turned into its flags and OR-ed onto None; with no box
            // checked the result stays None.
            CustomOptions.Options = groupCbs.Where(cb => cb.Checked).Aggregate(SettingsOptions.None, (options, cb) => options | ImporterHelper.GetOptionsFromTag((string)cb.Tag));
            CustomOptions.SourceVersion = ImporterHelper.DetectVersionFromPath(sourceTb.Text);
        }
    }
}
