using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeldaTia.SettingsImporterTool
{
	public partial class ImporterToolWizard : Form
	{
		private IContainer components = null;

		private OptionsChooserControl optionsChooser;

		private Panel HeaderPanel;

		private Panel LowerPanel;

		private Button CancelBtn;

		private Button BackBtn;

		private Button NextBtn;

		private Panel summaryPanel;

		private Panel leftPanel;

		private RichTextBox summaryRtb;

		private PictureBox logoPbo;

		private PictureBox summaryLogoPbo;

		private Panel finalPanel;

		private Panel importFinalPanel;

		private Label importConclusionLbl;

		private Label restartStatusLbl;

		private LinkLabel restartServicesLbl;

		private Label resultLbl;

		private Panel exportFinalPanel;

		private LinkLabel browseExportLbl;

		private Label exportConclusionLbl;

		private FlowLayoutPanel resultActionPanel;

		private Panel importSuccessPanel;

		private LinkLabel linkLabel1;

		private Label label1;

		private LinkLabel linkLabel2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImporterToolWizard));
			this.HeaderPanel = new System.Windows.Forms.Panel();
			this.logoPbo = new PictureBox();
			this.LowerPanel = new System.Windows.Forms.Panel();
			this.BackBtn = new System.Windows.Forms.Button();
			this.NextBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.summaryPanel = new System.Windows.Forms.Panel();
			this.finalPanel = new System.Windows.Forms.Panel();
			this.resultActionPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.importSuccessPanel = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.exportFinalPanel = new System.Windows.Forms.Panel();
			this.browseExportLbl = new System.Windows.Forms.LinkLabel();
			this.exportConclusionLbl = new System.Windows.Forms.Label();
			this.importFinalPanel = new System.Windows.Forms.Panel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.restartStatusLbl = new System.Windows.Forms.Label();
			this.restartServicesLbl = new System.Windows.Forms.LinkLabel();
			this.importConclusionLbl = new System.Windows.Forms.Label();
			this.resultLbl = new System.Windows.Forms.Label();
			this.summaryRtb = new System.Windows.Forms.RichTextBox();
			this.leftPanel = new System.Windows.Forms.Panel();
			this.summaryLogoPbo = new PictureBox();
			this.optionsChooser = new OptionsChooserControl();
			this.HeaderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoPbo)).BeginInit();
			this.LowerPanel.SuspendLayout();
			this.summaryPanel.SuspendLayout();
			this.finalPanel.SuspendLayout();
			this.resultActionPanel.SuspendLayout();
			this.importSuccessPanel.SuspendLayout();
			this.exportFinalPanel.SuspendLayout();
			this.importFinalPanel.SuspendLayout();
			this.leftPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.summaryLogoPbo)).BeginInit();
			base.SuspendLayout();
			this.HeaderPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.HeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.HeaderPanel.Controls.Add(this.logoPbo);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(574, 76);
			this.HeaderPanel.TabIndex = 0;
			this.logoPbo.Image = (System.Drawing.Image)global::BeldaTia.SettingsImporterTool.Properties.Resources.indexlogo;
			this.logoPbo.Location = new System.Drawing.Point(11, 11);
			this.logoPbo.Name = "logoPbo";
			this.logoPbo.Size = new System.Drawing.Size(275, 44);
			this.logoPbo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.logoPbo.TabIndex = 1;
			this.logoPbo.TabStop = false;
			this.LowerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LowerPanel.Controls.Add(this.BackBtn);
			this.LowerPanel.Controls.Add(this.NextBtn);
			this.LowerPanel.Controls.Add(this.CancelBtn);
			this.LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LowerPanel.Location = new System.Drawing.Point(0, 421);
			this.LowerPanel.Name = "LowerPanel";
			this.LowerPanel.Size = new System.Drawing.Size(574, 57);
			this.LowerPanel.TabIndex = 1;
			this.BackBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BackBtn.Location = new System.Drawing.Point(324, 17);
			this.BackBtn.Name = "BackBtn";
			this.BackBtn.Size = new System.Drawing.Size(75, 23);
			this.BackBtn.TabIndex = 2;
			this.BackBtn.Text = "< Back";
			this.BackBtn.UseVisualStyleBackColor = true;
			this.BackBtn.Click += new System.EventHandler(BackBtn_Click);
			this.NextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.NextBtn.Location = new System.Drawing.Point(405, 17);
			this.NextBtn.Name = "NextBtn";
			this.NextBtn.Size = new System.Drawing.Size(75, 23);
			this.NextBtn.TabIndex = 1;
			this.NextBtn.Text = "Next >";
			this.NextBtn.UseVisualStyleBackColor = true;
			this.NextBtn.Click += new System.EventHandler(NextBtn_Click);
			this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.CancelBtn.Location = new System.Drawing.Point(486, 17);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 0;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler(CancelBtn_Click);
			this.CancelBtn.MouseHover += new System.EventHandler(CancelBtn_MouseHover);
			this.summaryPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.summaryPanel.Controls.Add(this.finalPanel);
			this.summaryPanel.Controls.Add(this.summaryRtb);
			this.summaryPanel.Controls.Add(this.leftPanel);
			this.summaryPanel.Location = new System.Drawing.Point(0, 80);
			this.summaryPanel.Name = "summaryPanel";
			this.summaryPanel.Size = new System.Drawing.Size(574, 340);
			this.summaryPanel.TabIndex = 2;
			this.finalPanel.Controls.Add(this.resultActionPanel);
			this.finalPanel.Controls.Add(this.resultLbl);
			this.finalPanel.Location = new System.Drawing.Point(177, 0);
			this.finalPanel.Name = "finalPanel";
			this.finalPanel.Size = new System.Drawing.Size(397, 340);
			this.finalPanel.TabIndex = 2;
			this.resultActionPanel.Controls.Add(this.importSuccessPanel);
			this.resultActionPanel.Controls.Add(this.exportFinalPanel);
			this.resultActionPanel.Controls.Add(this.importFinalPanel);
			this.resultActionPanel.Location = new System.Drawing.Point(6, 31);
			this.resultActionPanel.Name = "resultActionPanel";
			this.resultActionPanel.Size = new System.Drawing.Size(379, 304);
			this.resultActionPanel.TabIndex = 3;
			this.importSuccessPanel.Controls.Add(this.linkLabel1);
			this.importSuccessPanel.Controls.Add(this.label1);
			this.importSuccessPanel.Location = new System.Drawing.Point(3, 3);
			this.importSuccessPanel.Name = "importSuccessPanel";
			this.importSuccessPanel.Size = new System.Drawing.Size(366, 79);
			this.importSuccessPanel.TabIndex = 3;
			this.importSuccessPanel.Visible = false;
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(10, 54);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(174, 13);
			this.linkLabel1.TabIndex = 1;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Click here to browse import location";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(browseExportLbl_LinkClicked);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 14);
			this.label1.MaximumSize = new System.Drawing.Size(350, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(322, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "You chose to import your settings. Would you like to browse import location?";
			this.exportFinalPanel.Controls.Add(this.browseExportLbl);
			this.exportFinalPanel.Controls.Add(this.exportConclusionLbl);
			this.exportFinalPanel.Location = new System.Drawing.Point(3, 88);
			this.exportFinalPanel.Name = "exportFinalPanel";
			this.exportFinalPanel.Size = new System.Drawing.Size(366, 79);
			this.exportFinalPanel.TabIndex = 2;
			this.exportFinalPanel.Visible = false;
			this.browseExportLbl.AutoSize = true;
			this.browseExportLbl.Location = new System.Drawing.Point(10, 56);
			this.browseExportLbl.Name = "browseExportLbl";
			this.browseExportLbl.Size = new System.Drawing.Size(175, 13);
			this.browseExportLbl.TabIndex = 1;
			this.browseExportLbl.TabStop = true;
			this.browseExportLbl.Text = "Click here to browse export location";
			this.browseExportLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(browseExportLbl_LinkClicked);
			this.exportConclusionLbl.AutoSize = true;
			this.exportConclusionLbl.Location = new System.Drawing.Point(7, 14);
			this.exportConclusionLbl.MaximumSize = new System.Drawing.Size(350, 50);
			this.exportConclusionLbl.Name = "exportConclusionLbl";
			this.exportConclusionLbl.Size = new System.Drawing.Size(324, 26);
			this.exportConclusionLbl.TabIndex = 0;
			this.exportConclusionLbl.Text = "You chose to export your settings. Would you like to browse export location?";
			this.importFinalPanel.Controls.Add(this.linkLabel2);
			this.importFinalPanel.Controls.Add(this.restartStatusLbl);
			this.importFinalPanel.Controls.Add(this.restartServicesLbl);
			this.importFinalPanel.Controls.Add(this.importConclusionLbl);
			this.importFinalPanel.Location = new System.Drawing.Point(3, 173);
			this.importFinalPanel.Name = "importFinalPanel";
			this.importFinalPanel.Size = new System.Drawing.Size(366, 131);
			this.importFinalPanel.TabIndex = 0;
			this.importFinalPanel.Visible = false;

			this.linkLabel2.AutoSize = true;
			this.linkLabel2.Location = new System.Drawing.Point(10, 62);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(174, 13);
			this.linkLabel2.TabIndex = 2;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "Click here to browse import location";
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(browseExportLbl_LinkClicked);

			this.restartStatusLbl.AutoSize = true;
			this.restartStatusLbl.Location = new System.Drawing.Point(20, 109);
			this.restartStatusLbl.Name = "restartStatusLbl";
			this.restartStatusLbl.Size = new System.Drawing.Size(0, 13);
			this.restartStatusLbl.TabIndex = 2;
			this.restartServicesLbl.AutoSize = true;
			this.restartServicesLbl.Location = new System.Drawing.Point(10, 84);
			this.restartServicesLbl.Name = "restartServicesLbl";
			this.restartServicesLbl.Size = new System.Drawing.Size(201, 13);
			this.restartServicesLbl.TabIndex = 1;
			this.restartServicesLbl.TabStop = true;
			this.restartServicesLbl.Text = "Click here to restart WebMonitor services";
			this.restartServicesLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(restartServicesLbl_LinkClicked);
			this.importConclusionLbl.AutoSize = true;
			this.importConclusionLbl.Location = new System.Drawing.Point(4, 14);
			this.importConclusionLbl.MaximumSize = new System.Drawing.Size(350, 50);
			this.importConclusionLbl.Name = "importConclusionLbl";
			this.importConclusionLbl.Size = new System.Drawing.Size(341, 26);
			this.importConclusionLbl.TabIndex = 0;
			this.importConclusionLbl.Text = "You chose to import into the current WebMonitor installation folder. For your changes to take effect you have to restart the services.";
			this.resultLbl.AutoSize = true;
			this.resultLbl.Location = new System.Drawing.Point(15, 15);
			this.resultLbl.MaximumSize = new System.Drawing.Size(370, 70);
			this.resultLbl.Name = "resultLbl";
			this.resultLbl.Size = new System.Drawing.Size(48, 13);
			this.resultLbl.TabIndex = 1;
			this.resultLbl.Text = "Success";
			this.summaryRtb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.summaryRtb.Enabled = false;
			this.summaryRtb.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.summaryRtb.Location = new System.Drawing.Point(177, 0);
			this.summaryRtb.Name = "summaryRtb";
			this.summaryRtb.Size = new System.Drawing.Size(397, 340);
			this.summaryRtb.TabIndex = 1;
			this.summaryRtb.Text = "";
			this.leftPanel.BackColor = System.Drawing.SystemColors.Control;
			this.leftPanel.Controls.Add(this.summaryLogoPbo);
			this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanel.Location = new System.Drawing.Point(0, 0);
			this.leftPanel.Name = "leftPanel";
			this.leftPanel.Size = new System.Drawing.Size(177, 340);
			this.leftPanel.TabIndex = 0;
			this.summaryLogoPbo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.summaryLogoPbo.Image = (System.Drawing.Image)global::BeldaTia.SettingsImporterTool.Properties.Resources.side_Landetro;
			this.summaryLogoPbo.Location = new System.Drawing.Point(0, 0);
			this.summaryLogoPbo.Name = "summaryLogoPbo";
			this.summaryLogoPbo.Size = new System.Drawing.Size(177, 340);
			this.summaryLogoPbo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.summaryLogoPbo.TabIndex = 0;
			this.summaryLogoPbo.TabStop = false;
			this.optionsChooser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.optionsChooser.Location = new System.Drawing.Point(4, 80);
			this.optionsChooser.MinimumSize = new System.Drawing.Size(400, 340);
			this.optionsChooser.Name = "optionsChooser";
			this.optionsChooser.Size = new System.Drawing.Size(567, 340);
			this.optionsChooser.TabIndex = 0;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(574, 478);
			base.Controls.Add(this.summaryPanel);
			base.Controls.Add(this.optionsChooser);
			base.Controls.Add(this.LowerPanel);
			base.Controls.Add(this.HeaderPanel);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "ImporterToolWizard";
			this.Text = "LANDETRO WebMonitor Settings Import Tool";
			base.Load += new System.EventHandler(ImporterToolWizard_Load);
			this.HeaderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.logoPbo)).EndInit();
			this.LowerPanel.ResumeLayout(false);
			this.summaryPanel.ResumeLayout(false);
			this.finalPanel.ResumeLayout(false);
			this.finalPanel.PerformLayout();
			this.resultActionPanel.ResumeLayout(false);
			this.importSuccessPanel.ResumeLayout(false);
			this.importSuccessPanel.PerformLayout();
			this.exportFinalPanel.ResumeLayout(false);
			this.exportFinalPanel.PerformLayout();
			this.importFinalPanel.ResumeLayout(false);
			this.importFinalPanel.PerformLayout();
			this.leftPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.summaryLogoPbo)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
