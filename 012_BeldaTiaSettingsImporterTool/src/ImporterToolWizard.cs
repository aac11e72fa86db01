/*
 * Runs a settings import/export wizard: the options chooser control walks through its pages, then
 * a summary is built by validating the chosen options, and Finish runs the import engine on a
 * background worker before showing result panels. summaryIsVisible decides what Next and Back do,
 * and validationPassed carries the summary's validation result to Finish. executeResult and
 * executionException are written on the worker thread and read by the completion handler.
 * importInProgress makes Cancel ask for confirmation. After an import into the detected
 * installation folder, a link restarts the detected services on a second worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using BeldaTia.Upgrade.Common;

namespace BeldaTia.SettingsImporterTool
{
	public partial class ImporterToolWizard : Form
	{
		/// <summary>
		/// Set by BuildSummary from the engine's validation result and checked when Finish is
		/// pressed.
		/// </summary>
		private bool validationPassed = true;

		/// <summary>
		/// True while the summary or result page replaces the chooser; it switches the Next button
		/// between Next and Finish.
		/// </summary>
		private bool summaryIsVisible;

		private readonly string NextText = "Next >";

		private readonly string FinishText = "Finish";

		private readonly string CloseText = "Close";

		private readonly string ExitConfirmMessage = "Are you sure you want to stop the exporting/importing process?";

		private readonly string CloseAppCaption = "Close Application";

		/// <summary>
		/// These tables are read with the indexer, so an action other than Import or Export would
		/// throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<ImporterAction, string> InProgressMessage = new Dictionary<ImporterAction, string>
		{
			{
				ImporterAction.Import,
				"Import in progress ..."
			},
			{
				ImporterAction.Export,
				"Export in progress ..."
			}
		};

		private readonly Dictionary<ImporterAction, string> SuccessfulMessage = new Dictionary<ImporterAction, string>
		{
			{
				ImporterAction.Import,
				"Settings were successfully imported!"
			},
			{
				ImporterAction.Export,
				"Settings were successfully exported!"
			}
		};

		private readonly Dictionary<ImporterAction, string> FailedMessage = new Dictionary<ImporterAction, string>
		{
			{
				ImporterAction.Import,
				"Something went wrong during import. Please check the logs!"
			},
			{
				ImporterAction.Export,
				"Something went wrong during export. Please check the logs!"
			}
		};

		private readonly Dictionary<ImporterAction, string> ErrorMessageFormat = new Dictionary<ImporterAction, string>
		{
			{
				ImporterAction.Import,
				"Error occurred during import: {0}"
			},
			{
				ImporterAction.Export,
				"Error occurred during export: {0}"
			}
		};

		/// <summary>
		/// Written in worker_DoWork and read in worker_RunWorkerCompleted, which runs only after
		/// DoWork returns.
		/// </summary>
		private Exception executionException;

		private bool executeResult;

		/// <summary>
		/// Set just before Execute and cleared when the worker completes.
		/// </summary>
		private bool importInProgress;

		public ImporterToolWizard()
		{
			InitializeComponent();
		}

		private void ImporterToolWizard_Load(object sender, EventArgs e)
		{
			optionsChooser.Reset();
			summaryPanel.Hide();
			UpdateButtonsState();
		}

		/// <summary>
		/// Next is re-enabled only on chooser pages; on the summary its state is left as
		/// BuildSummary or Finish set it, so a failed validation keeps Finish disabled.
		/// </summary>
		private void UpdateButtonsState()
		{
			if (!summaryIsVisible)
			{
				NextBtn.Enabled = true;
			}
			NextBtn.Text = (summaryIsVisible ? FinishText : NextText);
			BackBtn.Enabled = optionsChooser.CanHitBack();
		}

		/// <summary>
		/// Exits at once unless the worker has flagged a running import, in which case a Yes/No
		/// confirmation is required.
		/// </summary>
		private void CancelBtn_Click(object sender, EventArgs e)
		{
			if (importInProgress)
			{
				if (MessageBoxEx.Show(this, ExitConfirmMessage, CloseAppCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Application.Exit();
				}
			}
			else
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// From the summary this returns to the chooser's current page without moving it; otherwise
		/// the chooser steps back one page.
		/// </summary>
		private void BackBtn_Click(object sender, EventArgs e)
		{
			if (summaryIsVisible)
			{
				summaryIsVisible = false;
				optionsChooser.Visible = true;
				summaryPanel.Visible = false;
			}
			else
			{
				optionsChooser.Back();
			}
			UpdateButtonsState();
		}

		private void NextBtn_Click(object sender, EventArgs e)
		{
			// Finish switches to the result view, disables both navigation buttons and starts the
			// worker. The early return skips UpdateButtonsState, which would re-enable Back
			// through CanHitBack.
			if (summaryIsVisible)
			{
				// Finish on a summary whose validation failed calls Application.Exit.
				if (!validationPassed)
				{
					Application.Exit();
				}
				summaryPanel.Visible = true;
				summaryRtb.Visible = false;
				finalPanel.Visible = true;
				NextBtn.Enabled = (BackBtn.Enabled = false);
				resultLbl.Text = InProgressMessage[optionsChooser.CustomOptions.ImporterAction];
				exportFinalPanel.Visible = (importFinalPanel.Visible = false);
				CancelBtn.Text = CloseText;
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += new DoWorkEventHandler(worker_DoWork);
				backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
				backgroundWorker.RunWorkerAsync();
				return;
			}
			else if (optionsChooser.IsCurrentPanelValid)
			{
				if (optionsChooser.CanHitNext())
				{
					optionsChooser.Next();
				}
				else
				{
					// Runs before BuildSummary, which reads CustomOptions.
					optionsChooser.FinalizeSettings();
					summaryIsVisible = true;
					BuildSummary();
					optionsChooser.Visible = false;
					summaryPanel.Visible = true;
					summaryRtb.Visible = true;
					finalPanel.Visible = false;
				}
			}
			UpdateButtonsState();
		}

		/// <summary>
		/// An exception message overrides the success or failure text, turns the label red and
		/// hides the action panel. Otherwise exactly one result sub-panel is shown. For example,
		/// Import with DestPath equal to the detected installation path shows the restart panel,
		/// Import elsewhere shows the browse panel, and Export shows the export browse panel.
		/// object.Equals compares the strings exactly, so a path differing only in case or a
		/// trailing separator counts as elsewhere.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			ImporterOptions customOptions = optionsChooser.CustomOptions;
			string text = executeResult ? SuccessfulMessage[customOptions.ImporterAction] : FailedMessage[customOptions.ImporterAction];
			if (executionException != null)
			{
				text = string.Format(ErrorMessageFormat[customOptions.ImporterAction], executionException.Message);
				resultLbl.ForeColor = Color.Red;
				resultActionPanel.Visible = false;
			}
			else
			{
				resultLbl.ForeColor = Color.Black;
				resultActionPanel.Visible = true;
			}
			resultLbl.Text = text;
			importFinalPanel.Visible = (customOptions.ImporterAction == ImporterAction.Import && object.Equals(customOptions.DestPath, ImporterHelper.DetectInstallationPath()));
			importSuccessPanel.Visible = (customOptions.ImporterAction == ImporterAction.Import && !object.Equals(customOptions.DestPath, ImporterHelper.DetectInstallationPath()));
			exportFinalPanel.Visible = (customOptions.ImporterAction == ImporterAction.Export);
			importInProgress = false;
		}

		/// <summary>
		/// Validates again with a fresh engine before executing. Any exception from Execute is
		/// stored instead of being raised, so the completion handler can report it. If validation
		/// fails here, neither result field is written, so on a first run executeResult is still
		/// false and the failure text is shown.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			ImporterEngine importerEngine = new ImporterEngine();
			importerEngine.SetOptions(optionsChooser.CustomOptions);
			if (importerEngine.Validate() == OptionValidationResult.Valid)
			{
				executionException = null;
				try
				{
					importInProgress = true;
					executeResult = importerEngine.Execute();
				}
				catch (Exception ex)
				{
					executionException = ex;
				}
			}
			else
			{
				Logger.Write(string.Format("Import was stopped due to invalid options", new object[0]), new string[0]);
			}
		}

		/// <summary>
		/// Each SelectionFont assignment comes just before an AppendText, so the appended text
		/// takes that font: bold for headings, regular for values. A failed validation sets
		/// validationPassed to false and disables Next, which is the Finish button here.
		/// </summary>
		private void BuildSummary()
		{
			ImporterOptions customOptions = optionsChooser.CustomOptions;
			ImporterEngine importerEngine = new ImporterEngine();
			importerEngine.SetOptions(customOptions);
			OptionValidationResult validationResult = importerEngine.Validate();
			summaryRtb.Clear();
			Font font = new Font("Tahoma", 9f, FontStyle.Regular);
			Font selectionFont = new Font("Tahoma", 9f, FontStyle.Bold);
			summaryRtb.SelectionFont = selectionFont;
			summaryRtb.AppendText("Summary:\n\n");
			if (validationResult == OptionValidationResult.Valid)
			{
				validationPassed = true;
				summaryRtb.AppendText("The settings were successfully validated.\n\n");
			}
			else
			{
				validationPassed = false;
				// The color is set to red before the failure line and reset to ForeColor
				// afterwards, so only that line is red.
				summaryRtb.SelectionStart = 0;
				summaryRtb.SelectionLength = 0;
				summaryRtb.SelectionColor = Color.Red;
				summaryRtb.AppendText($"Settings validation failed! {validationResult}\n\n");
				summaryRtb.SelectionColor = summaryRtb.ForeColor;
				NextBtn.Enabled = false;
			}
			summaryRtb.SelectionFont = selectionFont;
			summaryRtb.AppendText("  Action: " + Environment.NewLine);
			summaryRtb.SelectionFont = font;
			summaryRtb.AppendText("    " + customOptions.ImporterAction.ToString() + Environment.NewLine + Environment.NewLine);
			if (customOptions.ImporterAction == ImporterAction.Export)
			{
				summaryRtb.SelectionFont = selectionFont;
				summaryRtb.AppendText("  Export to file: " + Environment.NewLine);
				summaryRtb.SelectionFont = font;
				summaryRtb.AppendText("    " + customOptions.ShouldExportToFile + Environment.NewLine + Environment.NewLine);
			}
			summaryRtb.SelectionFont = selectionFont;
			summaryRtb.AppendText("  Source Path: " + Environment.NewLine);
			summaryRtb.SelectionFont = font;
			summaryRtb.AppendText("    " + customOptions.SourcePath + Environment.NewLine + Environment.NewLine);
			summaryRtb.SelectionFont = selectionFont;
			summaryRtb.AppendText("  Source Version: " + Environment.NewLine);
			summaryRtb.SelectionFont = font;
			summaryRtb.AppendText("    " + ImporterHelper.GetFriendlyVersionName(customOptions.SourceVersion) + Environment.NewLine + Environment.NewLine);
			summaryRtb.SelectionFont = selectionFont;
			summaryRtb.AppendText("  Destination Path: " + Environment.NewLine);
			summaryRtb.SelectionFont = font;
			summaryRtb.AppendText("    " + customOptions.DestPath + Environment.NewLine + Environment.NewLine);
			// Only imports list the chosen options; only exports list the export-to-file flag.
			if (customOptions.ImporterAction == ImporterAction.Import)
			{
				summaryRtb.SelectionFont = selectionFont;
				summaryRtb.AppendText("  Imported Options: " + Environment.NewLine);
				summaryRtb.SelectionFont = font;
				summaryRtb.AppendText("    " + ImporterHelper.GetOptionsList(customOptions.Options));
			}
		}

		private void CancelBtn_MouseHover(object sender, EventArgs e)
		{
			CancelBtn.Cursor = Cursors.Default; 
		}

		/// <summary>
		/// Shared by all three browse links. A path with an extension is treated as a file and its
		/// folder is opened instead, e.g. "C:\out\settings.xml" opens "C:\out".
		/// </summary>
		private void browseExportLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            string path = optionsChooser.CustomOptions.DestPath;
			if (Path.HasExtension(path))
			{
				path = Path.GetDirectoryName(path);
			}
			Process.Start(path);
		}

		/// <summary>
		/// The link is disabled so a second click can't start another worker while the restart
		/// runs.
		/// </summary>
		private void restartServicesLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += new DoWorkEventHandler(serviceStarterWorker_DoWork);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(serviceStarterWorker_RunWorkerCompleted);
			backgroundWorker.RunWorkerAsync();
			restartServicesLbl.Enabled = false;
		}

		/// <summary>
		/// Restarts the detected services one after another, allowing each up to 60000 ms. The
		/// status label is updated through Invoke because this runs on a worker thread.
		/// </summary>
		private void serviceStarterWorker_DoWork(object sender, DoWorkEventArgs e)
		{
            int msToWait = 60000;
            List<ServiceController> services = ImporterHelper.GetDetectedWebMonitorServices();
            foreach (ServiceController service in services)
            {
                restartStatusLbl.Invoke((MethodInvoker)(() => restartStatusLbl.Text = $"Restarting {service.ServiceName} ..."));
                ImporterHelper.RestartService(service.ServiceName, msToWait);
            }
        }

        /// <summary>
        /// Queries the services again and reports success only if the list is non-null and every
        /// service is running. A null list counts as failure, and an empty list counts as success.
        /// </summary>
        private void serviceStarterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            List<ServiceController> services = ImporterHelper.GetDetectedWebMonitorServices();
            bool areRunning = services != null;
            if (services != null)
            {
                foreach (ServiceController service in services)
                {
                    if (!ImporterHelper.IsServiceRunning(service.ServiceName))
                    {
                        areRunning = false;
                        break;
                    }
                }
            }
            if (areRunning)
            {
                restartStatusLbl.Text = "Services successfully restarted.";
            }
            else
            {
                restartStatusLbl.Text = "Services failed to restart";
            }
		}
    }
}
