/*
 * Runs the main crawler window. It builds the menus, the toolbar buttons and three result grids
 * (session, name/value extraction and table data). It hands the shared ProjectData to a Spider
 * that crawls on its own thread and reports back through the public set* methods. Each grid is
 * trimmed at 1000 rows by appending its rows to a dated text file, and its right-click menu saves
 * rows as CSV or XML. onLoad checks a hidden key file against a registry value and a trial period;
 * onClosing saves recent projects and appends the crawl state to the current project file.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using brilaTro;
using System.Text;

namespace brilaTro
{
	/// <summary>
	/// Main window; the Spider receives this instance in the constructor and calls back into its
	/// internal labels and public set* methods while it crawls.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onlyOldLinksToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem recentProjectsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;

		private Panel panel1;
		private Button buttonEdit;
		private Button buttonOpen;
		private Button buttonStop;
		private Button buttonStart;
		private Button buttonStopQ;

        private Label lblMaxJobs;
        internal Label labelCurSpeed;
        private NumericUpDown numericUpDownThreads;
        /// <summary>
        /// True while this window shows live progress; runProjects sets it false so upDateTime no
        /// longer marshals the elapsed-time text onto lblTime.
        /// </summary>
        private bool gui = true;
		/// <summary>
		/// Set together with ls_finishedDepth by storeprimeUrl_finishedDepth and written as the
		/// first two lines of the state block that onClosing appends to the project file.
		/// </summary>
		private string ls_primeUrl = "";
		/// <summary>
		/// Stays -1 until storeprimeUrl_finishedDepth reports a depth; onClosing writes the value
		/// as it stands.
		/// </summary>
		private int ls_finishedDepth = -1;
		private int sourceMode = 1;
		/// <summary>
		/// Path of the last project opened or saved in this session; onClosing appends crawl state
		/// to it and the Delete command removes that file. It stays empty until Open or Save
		/// succeeds.
		/// </summary>
		private string curProject = "";
        internal ToolStripStatusLabel statusLabel;
        private ToolStripMenuItem resumeToolStripMenuItem;
        internal Label curURL2;
        internal Label curURL1;
        private ToolStripMenuItem purchaseToolStripMenuItem;
        private ToolTip toolTip2;
        private ToolTip toolTip1;
        private ToolTip toolTip3;
        /// <summary>
        /// Set by the key checks: true for a key carrying the ':@$' marker or lacking '~#&amp;',
        /// false for a key with '~#&amp;'. While true, saveToolStripMenuItem_Click turns saving off
        /// after its first use.
        /// </summary>
        private bool asthayi = true;
        private ToolTip toolTip4;
        private ToolTip toolTip5;
        /// <summary>
        /// Static timer that calls upDateDisplay once a second on a thread-pool thread, starting as
        /// soon as the constructor creates it.
        /// </summary>
        private static System.Threading.Timer ticker;
        private int ticks;
        /// <summary>
        /// Receives the date part of today's date string in onLoad's trial check.
        /// </summary>
        private string sdate;

        /// <summary>
        /// Grows with every Open and Save, including repeats of the same path; onClosing writes
        /// only the last four entries back to lastProjs.dat, and recentProject0_Click to
        /// recentProject3_Click read the first four.
        /// </summary>
        private List<string> recentProjs;
        /// <summary>
        /// Links, visited URLs, prime URLs and robot excludes reported during a crawl through the
        /// store* and AddToLinkSave methods; each add skips exact duplicates by a linear Contains,
        /// and the lists are only persisted by onClosing.
        /// </summary>
        private List<string> curProjLinks;
        private List<string> ls_visitedUrls;
        private List<string> ls_primeUrls;
        private List<string> ls_robotExcludes;

        internal System.IntPtr Hicon;

        // create and initialize a new Spider object
		internal Spider _Spider;
        private TabControl resultsTabControl;
        /// <summary>
        /// The one ProjectData instance the window works on: open, recent and new-project dialogs
        /// fill it, onStart and resume hand it to the static Spider.projectData, and only Delete
        /// replaces it.
        /// </summary>
        private ProjectData defProjectData;
        private TabPage tabPageSession;
        internal Label lblSitesProcessed;
        internal Label lblTime;
        /// <summary>
        /// Created again by every onStart; it calls upDateTime each second after a one-second
        /// delay.
        /// </summary>
        private System.Threading.Timer processTime;
        /// <summary>
        /// Seconds counted by upDateTime while spiderOn is true; neither clearDisplay nor onStart
        /// resets it, so the displayed time keeps adding across sessions.
        /// </summary>
        internal int counts = 0;
        /// <summary>
        /// Set by onStart just before the crawl thread starts and cleared in onReady; upDateTime
        /// counts only while it is true and runProjects loops on it.
        /// </summary>
        internal bool spiderOn = false;
        internal Label lblURLsProcessed;
        internal Label lblTrafficRecd;
        internal ProgressBar progressBar;
        public DataGridView sessionData;
        public DataGridView extractionData;
        internal Panel extractionPanel;
        internal Panel sessionPanel;
        internal Panel CSVTablePanel;
        private TabPage tabPageCSVTable;
        public DataGridView CSVTableData;

        private TabPage tabPageMeta;
        private TabPage tabPageEmail;
        private TabPage tabPagePhones;
        private TabPage tabPageFaxes;
        private TabPage tabPageAddresses;
        private TabPage tabPageMerged;
        private TabPage tabPageUrls;
        private TabPage tabPageInactive;
        /// <summary>
        /// Error log opened in the constructor with AutoFlush on; onClosing flushes and closes it
        /// before writing the recent-projects and state files.
        /// </summary>
        private StreamWriter errLog;
        /// <summary>
        /// Right-click menus of the session, table-data and extraction grids, built in
        /// createResultsTab; disableSave disables all three together with the Save menu item.
        /// </summary>
        private ContextMenuStrip cms;
        private ContextMenuStrip cms_csv;
        private ContextMenuStrip cms_ed;
        /// <summary>
        /// Copied from the Spider in onReady and shown in the status text.
        /// </summary>
        internal int emailIDsGot = 0;



        // Dispose
        protected override void Dispose( bool disposing )
        {
			// Only the designer's component container (which owns the tooltips) is released here
			// before the base Form releases its window.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

		#region Windows Form Designer generated code



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.recentProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlyOldLinksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.curURL2 = new System.Windows.Forms.Label();
            this.curURL1 = new System.Windows.Forms.Label();
            this.labelCurSpeed = new System.Windows.Forms.Label();
            this.lblMaxJobs = new System.Windows.Forms.Label();
            this.numericUpDownThreads = new System.Windows.Forms.NumericUpDown();
            this.buttonStopQ = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip5 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreads)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.actionToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(692, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.newProjectToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator3,
            this.recentProjectsToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            this.newProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.newProjectToolStripMenuItem.Text = "New Project";
            this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.ShiftKey)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.openToolStripMenuItem.Text = "Open..";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.saveToolStripMenuItem.Text = "Save..";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // recentProjectsToolStripMenuItem
            // 
            this.recentProjectsToolStripMenuItem.Name = "recentProjectsToolStripMenuItem";
            this.recentProjectsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.recentProjectsToolStripMenuItem.Text = "RecentProjects";
            this.recentProjectsToolStripMenuItem.Click += new System.EventHandler(this.recentProjectsToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(178, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.onlyOldLinksToolStripMenuItem,
            this.resumeToolStripMenuItem});
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            this.actionToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.actionToolStripMenuItem.Text = "Action";
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.startToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // onlyOldLinksToolStripMenuItem
            // 
            this.onlyOldLinksToolStripMenuItem.Name = "onlyOldLinksToolStripMenuItem";
            this.onlyOldLinksToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.onlyOldLinksToolStripMenuItem.Text = "OnlyOldLinks";
            this.onlyOldLinksToolStripMenuItem.Click += new System.EventHandler(this.onlyOldLinksToolStripMenuItem_Click);
            // 
            // resumeToolStripMenuItem
            // 
            this.resumeToolStripMenuItem.Name = "resumeToolStripMenuItem";
            this.resumeToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.resumeToolStripMenuItem.Text = "Resume";
            this.resumeToolStripMenuItem.Click += new System.EventHandler(this.resumeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.registerToolStripMenuItem,
            this.purchaseToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.contentsToolStripMenuItem.Text = "Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.registerToolStripMenuItem.Text = "About";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // purchaseToolStripMenuItem
            // 
            this.purchaseToolStripMenuItem.Name = "purchaseToolStripMenuItem";
            this.purchaseToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.purchaseToolStripMenuItem.Text = "Purchase";
            this.purchaseToolStripMenuItem.Click += new System.EventHandler(this.purchaseToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 290);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.statusStrip1.Size = new System.Drawing.Size(692, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(39, 17);
            this.statusLabel.Text = "Ready";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.curURL2);
            this.panel1.Controls.Add(this.curURL1);
            this.panel1.Controls.Add(this.labelCurSpeed);
            this.panel1.Controls.Add(this.lblMaxJobs);
            this.panel1.Controls.Add(this.numericUpDownThreads);
            this.panel1.Controls.Add(this.buttonStopQ);
            this.panel1.Controls.Add(this.buttonStop);
            this.panel1.Controls.Add(this.buttonStart);
            this.panel1.Controls.Add(this.buttonOpen);
            this.panel1.Controls.Add(this.buttonEdit);
            this.panel1.Location = new System.Drawing.Point(2, 24);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 39);
            this.panel1.TabIndex = 4;
            // 
            // curURL2
            // 
            this.curURL2.AutoSize = true;
            this.curURL2.Location = new System.Drawing.Point(366, 27);
            this.curURL2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.curURL2.Name = "curURL2";
            this.curURL2.Size = new System.Drawing.Size(52, 13);
            this.curURL2.TabIndex = 9;
            this.curURL2.Text = "Scanning";
            // 
            // curURL1
            // 
            this.curURL1.AutoSize = true;
            this.curURL1.Location = new System.Drawing.Point(366, 2);
            this.curURL1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.curURL1.Name = "curURL1";
            this.curURL1.Size = new System.Drawing.Size(52, 13);
            this.curURL1.TabIndex = 8;
            this.curURL1.Text = "Scanning";
            // 
            // labelCurSpeed
            // 
            this.labelCurSpeed.AutoSize = true;
            this.labelCurSpeed.Location = new System.Drawing.Point(229, 27);
            this.labelCurSpeed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurSpeed.Name = "labelCurSpeed";
            this.labelCurSpeed.Size = new System.Drawing.Size(57, 13);
            this.labelCurSpeed.TabIndex = 7;
            this.labelCurSpeed.Text = "CurSpeed ";
            this.labelCurSpeed.Click += new System.EventHandler(this.labelCurSpeed_Click);
            // 
            // lblMaxJobs
            // 
            this.lblMaxJobs.AutoSize = true;
            this.lblMaxJobs.Location = new System.Drawing.Point(229, 2);
            this.lblMaxJobs.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMaxJobs.Name = "lblMaxJobs";
            this.lblMaxJobs.Size = new System.Drawing.Size(52, 13);
            this.lblMaxJobs.TabIndex = 6;
            this.lblMaxJobs.Text = "Max Jobs";
            // 
            // numericUpDownThreads
            // 
            this.numericUpDownThreads.Location = new System.Drawing.Point(285, 2);
            this.numericUpDownThreads.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownThreads.Name = "numericUpDownThreads";
            this.numericUpDownThreads.Size = new System.Drawing.Size(37, 20);
            this.numericUpDownThreads.TabIndex = 10;
            this.numericUpDownThreads.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // buttonStopQ
            // 
            this.buttonStopQ.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonStopQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStopQ.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStopQ.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonStopQ.Location = new System.Drawing.Point(180, 0);
            this.buttonStopQ.Margin = new System.Windows.Forms.Padding(2);
            this.buttonStopQ.Name = "buttonStopQ";
            this.buttonStopQ.Size = new System.Drawing.Size(45, 40);
            this.buttonStopQ.TabIndex = 4;
            this.buttonStopQ.Text = "StopQ";
            this.toolTip5.SetToolTip(this.buttonStopQ, "Stop Adding Sites");
            this.buttonStopQ.UseVisualStyleBackColor = false;
            this.buttonStopQ.Click += new System.EventHandler(this.buttonStopQ_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStop.Image = global::brilaTro.Properties.Resources.stop5;
            this.buttonStop.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonStop.Location = new System.Drawing.Point(135, 0);
            this.buttonStop.Margin = new System.Windows.Forms.Padding(2);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(45, 40);
            this.buttonStop.TabIndex = 3;
            this.buttonStop.Text = "Stop";
            this.buttonStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip4.SetToolTip(this.buttonStop, " Stop Extraction Session");
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStart.Image = global::brilaTro.Properties.Resources.start3;
            this.buttonStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonStart.Location = new System.Drawing.Point(90, 0);
            this.buttonStart.Margin = new System.Windows.Forms.Padding(2);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(45, 40);
            this.buttonStart.TabIndex = 2;
            this.buttonStart.Text = "Start";
            this.buttonStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip3.SetToolTip(this.buttonStart, "Start Extraction Session");
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOpen.Image = global::brilaTro.Properties.Resources.Open242;
            this.buttonOpen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonOpen.Location = new System.Drawing.Point(45, 0);
            this.buttonOpen.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(45, 40);
            this.buttonOpen.TabIndex = 1;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip2.SetToolTip(this.buttonOpen, "Open Existing Project");
            this.buttonOpen.UseVisualStyleBackColor = false;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonEdit.Image = global::brilaTro.Properties.Resources.New241;
            this.buttonEdit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonEdit.Location = new System.Drawing.Point(0, 0);
            this.buttonEdit.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(45, 40);
            this.buttonEdit.TabIndex = 0;
            this.buttonEdit.Text = "New";
            this.buttonEdit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.buttonEdit, "New Project");
            this.buttonEdit.UseVisualStyleBackColor = false;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(692, 312);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormMain";
            this.Text = "SmartMove";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClosing);
            this.Load += new System.EventHandler(this.onLoad);
            this.Resize += new System.EventHandler(this.onResize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreads)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// The order matters: the log opens first so every later step can write to it,
        /// InitializeComponent builds the designer controls before the Spider receives this form,
        /// createResultsTab adds the grids the set* callbacks use, and the ticker starts last.
        /// </summary>
        public FormMain()
        {
            // The log path is ErrorLog.txt inside the application's folder under the user's
            // ApplicationData, created here on a first run; StreamWriter truncates any previous log.
            string logDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            System.IO.Directory.CreateDirectory(logDir + "\\ixviDor\\SmartMove");
            logDir = logDir + "\\ixviDor\\SmartMove\\ErrorLog.txt";
            errLog = new StreamWriter(logDir);
            
            // AutoFlush pushes each WriteLine to disk at once, so the log keeps what was written
            // even if the process ends abruptly.
            errLog.AutoFlush = true;

            errLog.WriteLine("Start Logging Errors!!");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            errLog.WriteLine("InitializeComponent o.k");
            
            errLog.AutoFlush = true;
            // create and initialize a new Spider object
            _Spider = new Spider(this);

            // All five lists must exist before any crawl callback or the close handler touches
            // them.
            recentProjs = new List<string>();
            curProjLinks = new List<string>();
            ls_visitedUrls = new List<string>();
            ls_primeUrls = new List<string>();
            ls_robotExcludes = new List<string>();
            ToolStripDropDown tsDropDown1 = new ToolStripDropDown();
            try
            {
                logDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                logDir += "\\ixviDor\\SmartMove\\lastProjs.dat";
                // On a first run lastProjs.dat does not exist; the reader throws, the catch logs
                // the message and the dropdown is left empty.
                using (StreamReader sr = new StreamReader(logDir))
                {

                    string line;
                    int i = 0;
                    while ((line = sr.ReadLine()) != null)
                    {

                        // The line index picks the handler: the third line read gets recentProject2_Click,
                        // which later opens recentProjs[2].
                        if (i == 0)
                        {
                            ToolStripMenuItem tmp0 = new ToolStripMenuItem(line);
                            tmp0.Click += new System.EventHandler(this.recentProject0_Click);
                            tsDropDown1.Items.Add(tmp0);
                        }
                        else if (i == 1)
                        {
                            ToolStripMenuItem tmp1 = new ToolStripMenuItem(line);
                            tmp1.Click += new System.EventHandler(this.recentProject1_Click);
                            tsDropDown1.Items.Add(tmp1);
                        }
                        else if (i == 2)
                        {
                            ToolStripMenuItem tmp2 = new ToolStripMenuItem(line);
                            tmp2.Click += new System.EventHandler(this.recentProject2_Click);
                            tsDropDown1.Items.Add(tmp2);
                        }
                        else if (i == 3)
                        {
                            ToolStripMenuItem tmp3 = new ToolStripMenuItem(line);
                            tmp3.Click += new System.EventHandler(this.recentProject3_Click);
                            tsDropDown1.Items.Add(tmp3);
                        }
                        // Only non-empty lines are kept in recentProjs; every line read, including
                        // ones past the fourth, is added to the list when not blank.
                        if (!line.Equals(""))
                        {
                            recentProjs.Add(line);
                        }
                        i++;
                    }
                }

                errLog.WriteLine("Recent Projs o.k");
            }
            catch (Exception e)
            {
                errLog.WriteLine("Recent Projs" + e.Message);
            }
            // Attaches the filled dropdown to the Recent Projects item and opens it straight away.
            recentProjectsToolStripMenuItem.DropDown = tsDropDown1;
            recentProjectsToolStripMenuItem.ShowDropDown();
            // The default ProjectData supplies insTallFolder, the folder the logo and toolbar
            // bitmaps are loaded from; a missing bitmap makes the Bitmap constructor throw here,
            // outside any try.
            defProjectData = new ProjectData();
            Bitmap iconBitMap = new Bitmap(Path.Combine(defProjectData.insTallFolder, "logo3.bmp"));

            // MakeTransparent with no colour clears the bitmap's lower-left pixel colour; GetHicon
            // then creates an icon handle kept in Hicon so the new-project dialog can reuse the
            // same icon.
            iconBitMap.MakeTransparent();
            Hicon = iconBitMap.GetHicon();

            Icon = Icon.FromHandle(Hicon);

            Bitmap newBitMap = new Bitmap(Path.Combine(defProjectData.insTallFolder, "New24.bmp"));
            newBitMap.MakeTransparent();
            ToolStripButton newBtn = new ToolStripButton("", newBitMap, new EventHandler(OnNew));
            newBtn.ToolTipText = "New Project";
            newBtn.TextAlign = ContentAlignment.BottomCenter;
            // Builds the session, extraction and table-data tabs; this must happen before the
            // crawl can report rows or onResize can size the grids.
            createResultsTab();
            // OS version, runtime version and working set in bytes are logged to help read later
            // error reports.
            string os = Environment.OSVersion.ToString();
            errLog.WriteLine("OSVersion = " + os);
            
            string netVer = Environment.Version.ToString();
            errLog.WriteLine("Version = " + netVer);
            
            string mem = Environment.WorkingSet.ToString();
            errLog.WriteLine("Memory = " + mem);

            errLog.WriteLine("FormMain constructor o.k");
            
            // Starts the once-a-second display ticker with no delay and no state object.
            ticker = new System.Threading.Timer(new System.Threading.TimerCallback(this.upDateDisplay), null, 0, 1000);
        }
		
		
		private void ParseArgs(string[] args)
		{
		}

        /// <summary>
        /// Turns off the three grid context menus and the Save menu item; nothing shown here turns
        /// them back on, so the change lasts for the rest of the run.
        /// </summary>
        private void disableSave()
        {
            cms.Enabled = false;
            cms_csv.Enabled = false;
            cms_ed.Enabled = false;
            saveToolStripMenuItem.Enabled=false;
        }

        /// <summary>
        /// Classifies a decoded key by marker: ':@$' is checked first and wins if both occur,
        /// setting asthayi true; '~#&amp;' alone sets it false; both cases return true. Any other
        /// text returns false and leaves asthayi as it was, and a null chabi throws
        /// NullReferenceException.
        /// </summary>
        private bool manchidi(string chabi)
        {
            if (chabi.IndexOf(":@$") != -1)
            {
                asthayi = true;
                return true;
            }
            else if (chabi.IndexOf("~#&") != -1)
            {
                asthayi = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records a link for the current project once, by exact case-sensitive match; onClosing
        /// writes these under the curProjLinks heading.
        /// </summary>
        public void AddToLinkSave(string lnk)
        {
            if (!curProjLinks.Contains(lnk))
            {
                curProjLinks.Add(lnk);
            }
           
        }
        /// <summary>
        /// Empties the state that onClosing saves, so it holds only what the crawl or resume that
        /// starts now finds.
        /// </summary>
        private void clearLinkSave()
        {
            curProjLinks.Clear();
            ls_visitedUrls.Clear();
            ls_primeUrls.Clear();
            ls_robotExcludes.Clear();
            ls_primeUrl = "";
            ls_finishedDepth = -1;
        }
        /// <summary>
        /// Overwrites both values on every call, so the last report before closing is the one
        /// saved.
        /// </summary>
        public void storeprimeUrl_finishedDepth(string url, int depth)
        {
            ls_primeUrl = url;
            ls_finishedDepth=depth;
        }
        /// <summary>
        /// Adds a visited URL once, ignoring exact repeats.
        /// </summary>
        public void storeVisitedUrls(string lnk)
        {
            if (!ls_visitedUrls.Contains(lnk))
            {
                ls_visitedUrls.Add(lnk);
            }

        }
        /// <summary>
        /// Adds a prime URL once, ignoring exact repeats.
        /// </summary>
        public void storePrimeUrls(string lnk)
        {
            if (!ls_primeUrls.Contains(lnk))
            {
                ls_primeUrls.Add(lnk);
            }

        }
        /// <summary>
        /// Adds a robot-exclude entry once, ignoring exact repeats; onClosing writes these under
        /// the robotExcludes heading.
        /// </summary>
        public void storeRobotExcludes(string lnk)
        {
            if (!ls_robotExcludes.Contains(lnk))
            {
                ls_robotExcludes.Add(lnk);
            }

        }
        public void upDateDisplay(object state)
        {
            // This method is executed by the timer delegate on a threadpool
            // thread.  The lone parameter is ignored.
        }
		/// <summary>
		/// Gives other classes a way to write into the same error log this form opened.
		/// </summary>
		public void logError(string msg)
		{
			errLog.WriteLine(msg);
		}
        /// <summary>
        /// Unlike the other setters, a failure while setting this label is caught and shown as a
        /// stack trace in a message box instead of reaching the caller.
        /// </summary>
        public void setDisplayLurl1(string url)
        {
            try
            {
                curURL1.Text=url;
            }
            catch (Exception e)
            {

                MessageBox.Show(e.StackTrace);
            }
        }
        public void setDisplayLurl2(string url)
        {

            curURL2.Text=url;
        }
        public void setSpeed(string speed)
        {

            // The prefix matches the text clearDisplay restores, so the label reads "CurSpeed "
            // followed by the speed.
            labelCurSpeed.Text="CurSpeed "+speed;
        }
        /// <summary>
        /// ProgressBar rejects values outside its 0..100 range, set in createResultsTab, by
        /// throwing ArgumentOutOfRangeException.
        /// </summary>
        public void setProgress(int prog)
        {
            progressBar.Value = prog;
        }
        /// <summary>
        /// Logs every status change before showing it; setStatus is the variant that does not log.
        /// </summary>
        public void setStatusLabel(string status)
        {
            errLog.WriteLine("update status "+ status);
            statusLabel.Text=status;
        }
        public void setTimeLabelOne(string time)
        {

            lblTime.Text=time;
        }
        public void setURLs(int urlCount)
        {
            lblURLsProcessed.Text="URLs: "+ Convert.ToString(urlCount);
        }
        public void setTraffic(float traffic)
        {

            lblTrafficRecd.Text="KBs Recd: "+ Convert.ToString(traffic);
        }
        /// <summary>
        /// Adds one url/size/status row. When the grid holds exactly 1000 rows, all of them are
        /// first appended to a dated session file and the grid is cleared, so the new row starts a
        /// fresh page.
        /// </summary>
        public void setSessionGrid(sessionData sd)
        {
            DataGridViewRowCollection dataGridRows = this.sessionData.Rows;
            int size = dataGridRows.Count;
            int maxSize = 1000;
            if (size == maxSize)
            {
                //Export to file and erase data
                DateTime today = DateTime.Today;
                string date = today.ToShortDateString();
                string fileName = "";
                // The base name strips the folder and a four-character extension. For projectName
                // C:\p\site.wrj, ind is 4 and Substring(5, 13-4-4-1 = 4) gives site, so the file
                // is site_Sesssion_ plus the date. A name too short for this makes Substring throw
                // ArgumentOutOfRangeException before any file is touched.
                int ind=defProjectData.projectName.LastIndexOfAny(new char[] { '\\', '/' });
                if (!defProjectData.dataFolder.Equals(""))
                {
                    fileName = defProjectData.dataFolder + "\\" + defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_Sesssion_";
                }
                else
                {
                    // Without a data folder the name is relative, so the file lands in the
                    // process's current directory.
                    fileName = defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_Sesssion_";
                }
            
                // Slashes in the culture's short date become underscores so the date can sit in a
                // file name; one file per day collects every trimmed batch.
                date = date.Replace('/', '_');
                fileName = fileName + date + ".txt";
                try
                {
                    // AppendText creates the file when missing and otherwise adds to its end, so
                    // several 1000-row batches on one day share one file.
                    StreamWriter sw = File.AppendText(fileName);
                    for (int i = 0; i < size; i++)
                    {
                        string csvLine = "";
                        DataGridViewRow dgr = dataGridRows[i];
                        DataGridViewCellCollection dgvCell = dgr.Cells;
                        for (int j = 0; j < dgvCell.Count; j++)
                        {
                            // Cells are read as strings; a null cell adds nothing, not even a
                            // separator.
                            string temp = (string)dgvCell[j].Value;
                            if (temp != null)
                            {

                                // A value with a comma is wrapped in double quotes and any other
                                // value is written bare. For example, cells a, b,c and d give
                                // a,"b,c",d. Quotes inside a value are written as they are.
                                if (temp.IndexOf(',') == -1)
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += temp + ",";
                                    }
                                    else
                                    {
                                        csvLine += temp;
                                    }
                                }
                                else
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += "\"" + temp + "\",";
                                    }
                                    else
                                    {
                                        csvLine += "\"" + temp + "\"";
                                    }
                                }
                            }
                        }
                        // A row whose cells were all null yields an empty string and is not
                        // written.
                        if (!csvLine.Equals(""))
                        {
                            sw.WriteLine(csvLine);
                        }
                    }
                    sw.Flush();
                    sw.Close();
                }
                catch (IOException e)
                {

                    MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
                }
                // The grid is cleared even after a write error has been reported, so those rows
                // then remain only wherever the failed write left them.
                dataGridRows.Clear();
                
            }
            object[] site = new Object[] { sd.url, sd.size, sd.status };
            dataGridRows.Add(site);
           
        }
        /// <summary>
        /// Takes fields joined by '^^~' and adds one Name/Value row per pair. For example,
        /// title^^~Home^^~lang^^~en gives rows (title, Home) and (lang, en). Trimming works as in
        /// setSessionGrid but triggers at 1000 or more rows into a _Results_ file.
        /// </summary>
        public void setResult(string sd)
        {
            DataGridViewRowCollection dataGridRows = extractionData.Rows;
            int size = dataGridRows.Count;
            int maxSize = 1000;
            if (size >= maxSize)
            {
                //Export to file and erase data
                DateTime today = DateTime.Today;
                string date = today.ToShortDateString();
                string fileName = "";
                int ind = defProjectData.projectName.LastIndexOfAny(new char[] { '\\', '/' });
                if (!defProjectData.dataFolder.Equals(""))
                {
                    fileName = defProjectData.dataFolder + "\\" + defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_Results_";
                }
                else
                {
                    fileName = defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_Results_";
                }

                date = date.Replace('/', '_');
                fileName = fileName + date + ".txt";
                try
                {
                    StreamWriter sw = File.AppendText(fileName);
                    for (int i = 0; i < size; i++)
                    {
                        string csvLine = "";
                        DataGridViewRow dgr = dataGridRows[i];
                        DataGridViewCellCollection dgvCell = dgr.Cells;
                        for (int j = 0; j < dgvCell.Count; j++)
                        {
                            string temp = (string)dgvCell[j].Value;
                            if (temp != null)
                            {

                                if (temp.IndexOf(',') == -1)
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += temp + ",";
                                    }
                                    else
                                    {
                                        csvLine += temp;
                                    }
                                }
                                else
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += "\"" + temp + "\",";
                                    }
                                    else
                                    {
                                        csvLine += "\"" + temp + "\"";
                                    }
                                }
                            }
                        }
                        if (!csvLine.Equals(""))
                        {
                            sw.WriteLine(csvLine);
                        }
                    }
                    sw.Flush();
                    sw.Close();
                }
                catch (IOException e)
                {

                    MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
                }
                dataGridRows.Clear();

            }
            object[] site = null;
            // RemoveEmptyEntries drops empty fields before pairing, so a^^~^^~b pairs a with b; an
            // odd last field starts a row that is never added.
            string[] temp1 = sd.Split(new string[]{"^^~"},StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp1.Length; i++)
            {
                if (i % 2 == 0)
                {
                    site = new object[2];
                    site[0] = temp1[i];
                }
                if (i % 2 == 1)
                {

                    site[1] = temp1[i];
                    dataGridRows.Add(site);
                }

            }
        }
        /// <summary>
        /// Sets the status text without writing to the error log.
        /// </summary>
        internal void setStatus(string sd)
        {
            statusLabel.Text = sd;
        }
        /// <summary>
        /// Adds one record to the table grid. The first record on a grid with no columns becomes
        /// the header: each field names a column, and the same values are then also added as the
        /// first row. Later records must match the column count or are refused with a message box.
        /// Trimming works as in setResult, into a _TableData_ file.
        /// </summary>
        public void setCSVResult(string sd)
        {
            DataGridViewRowCollection dataGridRows = CSVTableData.Rows;
            int size = dataGridRows.Count;
            int maxSize = 1000;
            if (size >= maxSize)
            {
                //Export to file and erase data
                DateTime today = DateTime.Today;
                string date = today.ToShortDateString();
                string fileName = "";
                int ind = defProjectData.projectName.LastIndexOfAny(new char[] { '\\', '/' });
                if (!defProjectData.dataFolder.Equals(""))
                {
                    fileName = defProjectData.dataFolder + "\\" + defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_TableData_";
                }
                else
                {
                    fileName = defProjectData.projectName.Substring(ind + 1, defProjectData.projectName.Length - ind - 4 - 1) + "_TableData_";
                }
                date = date.Replace('/', '_');
                fileName = fileName + date + ".txt";
                try
                {
                    StreamWriter sw = File.AppendText(fileName);

                    for (int i = 0; i < size; i++)
                    {
                        string csvLine = "";
                        DataGridViewRow dgr = dataGridRows[i];
                        DataGridViewCellCollection dgvCell = dgr.Cells;
                        for (int j = 0; j < dgvCell.Count; j++)
                        {
                            string temp = (string)dgvCell[j].Value;
                            if (temp != null)
                            {

                                if (temp.IndexOf(',') == -1)
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += temp + ",";
                                    }
                                    else
                                    {
                                        csvLine += temp;
                                    }
                                }
                                else
                                {
                                    if (j != dgvCell.Count - 1)
                                    {
                                        csvLine += "\"" + temp + "\",";
                                    }
                                    else
                                    {
                                        csvLine += "\"" + temp + "\"";
                                    }
                                }
                            }
                        }
                        if (!csvLine.Equals(""))
                        {
                            sw.WriteLine(csvLine);
                        }
                    }
                    sw.Flush();
                    sw.Close();
                }
                catch (IOException e)
                {

                    MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
                }
                dataGridRows.Clear();

            }

            object[] site = null;
            string[] temp1 = sd.Split(new string[] { "^^~" }, StringSplitOptions.RemoveEmptyEntries);
            
            // Columns exist only after the first record, and clearDisplay clears rows but keeps
            // them, so a later session's records must match the old header's field count.
            if(CSVTableData.ColumnCount==0)
            { 
                for (int i = 0; i < temp1.Length; i++)
                {
                    // Create the columns and add to the grid
                    DataGridViewColumn dgt = new DataGridViewColumn();
                    dgt.Name = temp1[i];
                    DataGridViewCell dgc= new DataGridViewTextBoxCell();
                    dgt.CellTemplate=dgc;
                    CSVTableData.Columns.Add(dgt);
                
                }
            }
            else if (CSVTableData != null)
            {
                if (CSVTableData.ColumnCount != temp1.Length)
                {
                    MessageBox.Show("Error different number of columns thab Header");
                    return;
                }
            }
            // An empty or separator-only sd gives no fields, so the loop never reaches the last
            // index and no row is added.
            site = new Object[temp1.Length];

            for (int i = 0; i < temp1.Length; i++)
            {
                site[i] = temp1[i];
                if (i == temp1.Length - 1)
                {
                    dataGridRows.Add(site);
                }
            }
        }
        
        public void setSitesProcessed(int count)
        {
             lblSitesProcessed.Text="Sites processed " + Convert.ToString(count);
        }
		private void stopToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			onStop();
		}

        /// <summary>
        /// Writes each line as-is and overwrites any existing file. An empty list returns before a
        /// file is created, which lets onReady skip empty grids. It catches every exception, while
        /// the _ed and _csv variants catch only IOException.
        /// </summary>
        private void saveAsCSV(string fileName, List<string> lines)
        {

           
            //check for (no valid data) in the line
            if (lines.Count == 0)
            {
                return;
            }
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                for (int count = 0; count < lines.Count; count++)
                {
                    sw.WriteLine(lines[count]);
                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Writes each line as a SessionDataType element with URL, Size and Status children. Lines
        /// are split on every comma with quotes ignored, so a quoted URL containing a comma gives
        /// more than three fields; a message box reports this and only the first three fields are
        /// written.
        /// </summary>
        private void saveSessionDatAsXML(string fileName, List<string> lines)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                sw.WriteLine("<SessionData>");
                for (int count = 0; count < lines.Count; count++)
                {
                    if (!lines[count].Equals(""))
                    {
                        char[] splitter = { ',' };
                        string[] fields = lines[count].Split(splitter);

                        sw.WriteLine("<SessionDataType>");
                        // A wrong field count is reported once per line, and writing then
                        // continues with that line's fields.
                        if (fields.Length != 3)
                        {
                            MessageBox.Show("Error in number of fields");
                        }
                        for (int i = 0; i < fields.Length; i++)
                        {

                            if (i == 0)
                            {
                                sw.WriteLine("<URL> " + System.Security.SecurityElement.Escape(fields[i]) + " </URL>");
                            }
                            else if (i == 1)
                            {
                                sw.WriteLine("<Size> " + System.Security.SecurityElement.Escape(fields[i]) + " </Size>");
                            }
                            else if (i == 2)
                            {
                                sw.WriteLine("<Status> " + System.Security.SecurityElement.Escape(fields[i]) + " </Status>");
                            }
                        }
                        sw.WriteLine("</SessionDataType>");
                    }
                }
                sw.WriteLine("</SessionData>");
                sw.Flush();
                sw.Close();
            }
            catch (IOException e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Builds CSV lines, quoted the same way as the trimming export, from the session grid's
        /// selected rows only; the order is that of SelectedRows, which need not match the display
        /// order.
        /// </summary>
        private List<string> getSelectedRowsSD()
        {
            List<string> lines = new List<string>();
            //for result selection
            DataGridViewSelectedRowCollection selectedRows = this.sessionData.SelectedRows;
            int size = selectedRows.Count;
            if (size > 0)
            {

                for (int i = 0; i < size; i++)
                {
                    string csvLine = "";
                    DataGridViewRow dgr = selectedRows[i];
                    DataGridViewCellCollection dgvCell = dgr.Cells;
                    for (int j = 0; j < dgvCell.Count; j++)
                    {
                        string temp = (string)dgvCell[j].Value;
                        if (temp != null)
                        {

                            if (temp.IndexOf(',') == -1)
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += temp + ",";
                                }
                                else
                                {
                                    csvLine += temp;
                                }
                            }
                            else
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += "\"" + temp + "\",";
                                }
                                else
                                {
                                    csvLine += "\"" + temp + "\"";
                                }
                            }
                        }
                    }
                    if (!csvLine.Equals(""))
                    {
                        lines.Add(csvLine);
                    }
                }
            }
            return lines;
        }
        /// <summary>
        /// The dialog's return value is not checked; an empty FileName is what marks a cancel here.
        /// The .txt suffix is added unless already present, so out becomes out.txt, and the file
        /// starts in the user's Documents folder.
        /// </summary>
        private void saveExcelMenu_Click( object sender, EventArgs e )
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.txt)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".txt"))
                {
                    fileName = saveFileDlg.FileName + ".txt";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getSelectedRowsSD();
                saveAsCSV(fileName, lines);
            }

        }
        /// <summary>
        /// Same flow as the session CSV save, but the .xml suffix is enforced and the selected rows
        /// go through saveSessionDatAsXML.
        /// </summary>
        private void exportXMLMenu_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.xml)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".xml"))
                {
                    fileName = saveFileDlg.FileName + ".xml";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getSelectedRowsSD();
                saveSessionDatAsXML(fileName, lines);
            }
        }
        /// <summary>
        /// Clears only the session grid's rows; its columns stay.
        /// </summary>
        private void clearDisplMenu_Click(object sender, EventArgs e)
        {
            DataGridViewRowCollection dataGridRows = this.sessionData.Rows;
                dataGridRows.Clear();
        }
        /// <summary>
        /// Same CSV line building as getSelectedRowsSD, applied to the extraction grid's selected
        /// rows.
        /// </summary>
        private List<string> getSelectedRows_ed()
        {
            List<string> lines = new List<string>();
            //for result selection
            DataGridViewSelectedRowCollection selectedRows = extractionData.SelectedRows;
            int size = selectedRows.Count;
            if (size > 0)
            {

                for (int i = 0; i < size; i++)
                {
                    string csvLine = "";
                    DataGridViewRow dgr = selectedRows[i];
                    DataGridViewCellCollection dgvCell = dgr.Cells;
                    for (int j = 0; j < dgvCell.Count; j++)
                    {
                        string temp = (string)dgvCell[j].Value;
                        if (temp != null)
                        {

                            if (temp.IndexOf(',') == -1)
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += temp + ",";
                                }
                                else
                                {
                                    csvLine += temp;
                                }
                            }
                            else
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += "\"" + temp + "\",";
                                }
                                else
                                {
                                    csvLine += "\"" + temp + "\"";
                                }
                            }
                        }
                    }
                    if (!csvLine.Equals(""))
                    {
                        lines.Add(csvLine);
                    }
                }
            }
            return lines;
        }
        /// <summary>
        /// Overwrites fileName with the given lines; unlike saveAsCSV, an empty list still creates
        /// an empty file.
        /// </summary>
        private void saveAsCSV_ed(string fileName, List<string> lines)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                for (int count = 0; count < lines.Count; count++)
                {
                    sw.WriteLine(lines[count]);
                }
                sw.Flush();
                sw.Close();
            }
            catch (IOException e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Each line becomes an element named after its first field, so title,Home is written as
        /// &lt;title&gt; Home&lt;/title&gt;. A line with no comma reports a field-count error and
        /// then fails on fields[1] with IndexOutOfRangeException, which this IOException catch does
        /// not handle.
        /// </summary>
        private void saveExtractionDatAsXML(string fileName, List<string> lines)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                sw.WriteLine("<nameValuePairs>");
                for (int count = 0; count < lines.Count; count++)
                {
                    if (!lines[count].Equals(""))
                    {
                        char[] splitter = { ',' };
                        string[] fields = lines[count].Split(splitter);
                        if (fields.Length != 2)
                        {
                            MessageBox.Show("Error in number of fields");
                        }
                        sw.WriteLine("<" + System.Xml.XmlConvert.EncodeName(fields[0]) + "> " + System.Security.SecurityElement.Escape(fields[1]) + "</" + System.Xml.XmlConvert.EncodeName(fields[0]) + "> ");

                    }
                }
                sw.WriteLine("</nameValuePairs>");
                sw.Flush();
                sw.Close();
            }
            catch (IOException e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Extraction exports start in the install folder rather than Documents; otherwise this
        /// mirrors the session CSV save.
        /// </summary>
        private void saveExcelMenu_ed_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.txt)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = defProjectData.insTallFolder;
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".txt"))
                {
                    fileName = saveFileDlg.FileName + ".txt";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getSelectedRows_ed();
                saveAsCSV_ed(fileName, lines);
            }

        }
        /// <summary>
        /// Mirrors saveExcelMenu_ed_Click with an .xml suffix and the name/value XML writer.
        /// </summary>
        private void exportXMLMenu_ed_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.xml)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = defProjectData.insTallFolder;
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".xml"))
                {
                    fileName = saveFileDlg.FileName + ".xml";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getSelectedRows_ed();
                saveExtractionDatAsXML(fileName, lines);
            }
        }
        private void clearDisplMenu_ed_Click(object sender, EventArgs e)
        {
            DataGridViewRowCollection dataGridRows = extractionData.Rows;
            dataGridRows.Clear();
        }
        /// <summary>
        /// Clears the table rows but keeps the header columns, so new records must still match
        /// them.
        /// </summary>
        private void clearDisplMenu_csv_Click(object sender, EventArgs e)
        {
            
            CSVTableData.Rows.Clear();
            
        }
        /// <summary>
        /// Called by onStart to empty all three grids and reset progress, speed, URL and traffic
        /// labels. The time label, the sites count, the status text and the seconds counter are
        /// left as they are.
        /// </summary>
        private void clearDisplay()
        {
            DataGridViewRowCollection dataGridRows = extractionData.Rows;
            dataGridRows.Clear();
            dataGridRows = this.sessionData.Rows;
            dataGridRows.Clear();
            CSVTableData.Rows.Clear();
            progressBar.Value = 0;
            

            labelCurSpeed.Text = "CurSpeed ";
            curURL1.Text = "";
            curURL2.Text = "";
            lblURLsProcessed.Text = "URLs: ";
            lblTrafficRecd.Text = "KBs Recd: ";
        }
        /// <summary>
        /// Overwrites fileName with the given lines; an empty list still creates an empty file.
        /// </summary>
        private void saveAsCSV_csv(string fileName, List<string> lines)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                for (int count = 0; count < lines.Count; count++)
                {
                    sw.WriteLine(lines[count]);
                }
                sw.Flush();
                sw.Close();
            }
            catch (IOException e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Splits on commas outside double quotes and removes the quote characters; a closing quote
        /// ends the field at once. Empty fields are dropped, so a,,b gives [a, b], and "x,y",z
        /// gives [x,y] and [z].
        /// </summary>
        private string[] ParseCSVLine(string line)
        {
            List<string> temp = new List<string>();
            char[] charLine = line.ToCharArray();
            int i = 0;
            bool isQuote = false;
            StringBuilder sb = new StringBuilder();
            for (; i < line.Length; i++)
            {

                char letter = charLine[i];
                if (letter.Equals('"'))
                {
                    if (!isQuote)
                    {
                        isQuote = true;
                    }
                    else
                    {
                        if (!sb.ToString().Equals(""))
                        {
                            temp.Add(sb.ToString());
                        }
                        // Removing the whole length empties the builder for the next field.
                        sb.Remove(0, sb.ToString().Length);
                        isQuote = false;
                    }
                }
                else if (!isQuote && letter.Equals(','))
                {
                    if (!sb.ToString().Equals(""))
                    {
                        temp.Add(sb.ToString());
                    }
                    sb.Remove(0, sb.ToString().Length);
                }
                else
                {
                    sb.Append(letter);
                }
            }
            if (!sb.ToString().Equals(""))
            {
                temp.Add(sb.ToString());
            }
            string[] set = new string[temp.Count];

            for (int j = 0; j < temp.Count; j++)
            {
                set[j] = temp[j];
            }
            return set;
        }
        /// <summary>
        /// Writes one unnamedTableDataRecord per line, naming elements after the header fields. For
        /// example, header Item Name,Count and row pen,3 give &lt;Item_Name&gt; pen
        /// &lt;/Item_Name&gt; and &lt;Count&gt; 3 &lt;/Count&gt;. Because the header is also the
        /// first row of the list, it is written as the first record.
        /// </summary>
        private void saveSessionDatAsXML_csv(string fileName, List<string> lines)
        {
            if (lines.Count == 0)
            {
                return;
            }
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                sw.WriteLine("<unnamedTableData>");
                char[] splitter = { ',' };
                string temp = "";
                // The lists built by the get* methods never hold empty strings, so from
                // exportXMLMenu_csv_Click the first line is always the header.
                if (!lines[0].Equals(""))
                {
                    temp = lines[0];
                }
                else
                {
                    temp = lines[1];
                } 
                // Header names are split on raw commas, and spaces become underscores so they can
                // serve as element names.
                string[] fields = temp.Split(splitter);
                // A header with one field is refused after the XML declaration and root tag have
                // already been written to the new file.
                if (fields.Length < 2)
                {
                    MessageBox.Show("Too few fields");
                    return;
                }
                for (int k = 0; k < fields.Length; k++)
                {
                    if (fields[k].IndexOf(' ')!=-1)
                    {
                        fields[k]=fields[k].Replace(' ','_');
                    }
                }
                for (int count = 0; count < lines.Count; count++)
                {
                    if (!lines[count].Equals(""))
                    {
                        
                        // Record fields go through ParseCSVLine, so quoted values keep their
                        // commas; a count that differs from the header is reported for each line.
                        string[] fields2 = ParseCSVLine(lines[count]);
                       

                        sw.WriteLine("<unnamedTableDataRecord>");
                        if (fields2.Length != fields.Length)
                        {
                            MessageBox.Show("Error in number of fields");
                        }
                        for (int i = 0; i < fields2.Length; i++)
                        {
                            sw.WriteLine("<" + System.Xml.XmlConvert.EncodeName(fields[i]) + "> " + System.Security.SecurityElement.Escape(fields2[i]) + " </" + System.Xml.XmlConvert.EncodeName(fields[i]) + "> ");
                        }
                        sw.WriteLine("</unnamedTableDataRecord>");
                    }
                }
                sw.WriteLine("</unnamedTableData>");
                sw.Flush();
                sw.Close();
            }
            catch (IOException e)
            {
                MessageBox.Show("Error Writing to " + fileName + "\r\n" + e.Message);
            }
        }
        /// <summary>
        /// Returns every session row as CSV lines regardless of selection; onReady uses it for the
        /// automatic _Se.csv export.
        /// </summary>
        private List<string> getAllRows_Session()
        {
            List<string> lines = new List<string>();
            DataGridViewRowCollection rows = this.sessionData.Rows;
            int size = rows.Count;
            if (size > 0)
            {

                for (int i = 0; i < size; i++)
                {
                    string csvLine = "";
                    DataGridViewRow dgr = rows[i];
                    DataGridViewCellCollection dgvCell = dgr.Cells;
                    for (int j = 0; j < dgvCell.Count; j++)
                    {
                        string temp = (string)dgvCell[j].Value;
                        if (temp != null)
                        {

                            if (temp.IndexOf(',') == -1)
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += temp + ",";
                                }
                                else
                                {
                                    csvLine += temp;
                                }
                            }
                            else
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += "\"" + temp + "\",";
                                }
                                else
                                {
                                    csvLine += "\"" + temp + "\"";
                                }
                            }
                        }
                    }
                    if (!csvLine.Equals(""))
                    {
                        lines.Add(csvLine);
                    }
                }
            }
            return lines;
        }
        /// <summary>
        /// Returns every extraction row as CSV lines; onReady writes them to _Ex.csv.
        /// </summary>
        private List<string> getAllRows_Ex()
        {
            List<string> lines = new List<string>();
            DataGridViewRowCollection rows = extractionData.Rows;
            int size = rows.Count;

            if (size > 0)
            {

                for (int i = 0; i < size; i++)
                {
                    string csvLine = "";
                    DataGridViewRow dgr = rows[i];
                    DataGridViewCellCollection dgvCell = dgr.Cells;
                    for (int j = 0; j < dgvCell.Count; j++)
                    {
                        string temp = (string)dgvCell[j].Value;
                        if (temp != null)
                        {

                            if (temp.IndexOf(',') == -1)
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += temp + ",";
                                }
                                else
                                {
                                    csvLine += temp;
                                }
                            }
                            else
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += "\"" + temp + "\",";
                                }
                                else
                                {
                                    csvLine += "\"" + temp + "\"";
                                }
                            }
                        }
                    }
                    if (!csvLine.Equals(""))
                    {
                        lines.Add(csvLine);
                    }
                }
            }
            return lines;
        }
        /// <summary>
        /// Returns every row of the table grid, not only the selected ones; since setCSVResult
        /// stores the header as the first row, the header line comes first.
        /// </summary>
        private List<string> getAllRows_csv()
        {
            List<string> lines = new List<string>();
            DataGridViewRowCollection rows = CSVTableData.Rows;
            int size = rows.Count;
            if (size > 0)
            {

                for (int i = 0; i < size; i++)
                {
                    string csvLine = "";
                    DataGridViewRow dgr = rows[i];
                    DataGridViewCellCollection dgvCell = dgr.Cells;
                    for (int j = 0; j < dgvCell.Count; j++)
                    {
                        string temp = (string)dgvCell[j].Value;
                        if (temp != null)
                        {

                            if (temp.IndexOf(',') == -1)
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += temp + ",";
                                }
                                else
                                {
                                    csvLine += temp;
                                }
                            }
                            else
                            {
                                if (j != dgvCell.Count - 1)
                                {
                                    csvLine += "\"" + temp + "\",";
                                }
                                else
                                {
                                    csvLine += "\"" + temp + "\"";
                                }
                            }
                        }
                    }
                    if (!csvLine.Equals(""))
                    {
                        lines.Add(csvLine);
                    }
                }
            }
            return lines;
        }
        /// <summary>
        /// Table-data CSV save starting in the install folder; it writes all rows, header included.
        /// </summary>
        private void saveExcelMenu_csv_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.txt)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = defProjectData.insTallFolder;
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".txt"))
                {
                    fileName = saveFileDlg.FileName + ".txt";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getAllRows_csv();
                saveAsCSV_csv(fileName, lines);
            }

        }
        /// <summary>
        /// Table-data XML export; the first returned line acts as the element-name header.
        /// </summary>
        private void exportXMLMenu_csv_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.xml)|";
            saveFileDlg.Title = "Save Session";
            saveFileDlg.InitialDirectory = defProjectData.insTallFolder;
            saveFileDlg.ShowDialog();
            string fileName = "";
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".xml"))
                {
                    fileName = saveFileDlg.FileName + ".xml";
                }
                else
                {
                    fileName = saveFileDlg.FileName;
                }
                List<string> lines = getAllRows_csv();
                saveSessionDatAsXML_csv(fileName, lines);
            }
        }



        /// <summary>
        /// Logs whether the Spider reports itself busy, then asks it to abort its processing.
        /// </summary>
        private void onStop()
        {

            errLog.WriteLine(" Stop Project called  " + defProjectData.projectName + " busy=" + _Spider.Busy);
           
            _Spider.AbortProcess();
             
            
        }
        /// <summary>
        /// Asks the Spider to stop all its threads from queuing more work; the StopQ button and
        /// OnlyOldLinks both route here.
        /// </summary>
        private void onStopQue()
        {
            errLog.WriteLine("StopQue called .. " + defProjectData.projectName);
            _Spider.stopQueAllThreads();
        }

        private void recentProjectsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

		private void setOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			
		}


		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			onStart();
		}

		private void startToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			onStart();
		}
        /// <summary>
        /// Starts a crawl session. The display is cleared and a new elapsed-time timer is created
        /// even when the Spider is busy, in which case no crawl thread starts. The jobs count is
        /// copied from the spinner into defProjectData, which is then assigned to the static
        /// Spider.projectData before the thread can read it.
        /// </summary>
        private void onStart()
        {
         
            clearDisplay(); 
            // The first tick comes one second after start, then every second; the last session's
            // timer stops, so one timer counts.
            if (processTime != null) processTime.Dispose();
            processTime = new System.Threading.Timer(new TimerCallback(upDateTime), null, 1000, 1000);
            // The spinner keeps NumericUpDown's default 0..100 range and starts at 10; its value
            // is passed through unchanged, zero included.
            defProjectData.numThreads = (int)numericUpDownThreads.Value;
            Spider.projectData=defProjectData;
            
            errLog.WriteLine(" StartNew " + defProjectData.projectName + " busy=" + _Spider.Busy);
            
            // spiderOn is set before the thread starts so the timer begins counting at once. The
            // new Thread is a foreground thread, so the process stays alive until switchOnSource
            // returns.
            if (!_Spider.Busy)
            {
                clearLinkSave();
                spiderOn=true;
                ThreadStart ts = new System.Threading.ThreadStart(_Spider.switchOnSource);
                Thread td = new Thread(ts);
                td.Start();
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread every second. It adds a second while spiderOn and shows
        /// minutes and seconds without zero padding; counts 125 gives Time 2:5 min. Invoke runs
        /// setTimeLabelOne on the UI thread, and nothing is shown while gui is false.
        /// </summary>
        private void upDateTime(object o)
        {
            if(spiderOn)
            {
                counts++;
            }
            int minutes = counts / 60;
            int seconds = counts % 60;
            string temp="Time "+ Convert.ToString(minutes) + ":" + Convert.ToString(seconds)+" min";
            if (gui)
            {
                lblTime.Invoke(new setTimeLabel(setTimeLabelOne), new object[] { temp });
            }
        }
        /// <summary>
        /// Ends a session: clears spiderOn so the timer stops counting, resets the Spider and
        /// reports its email count. When a data folder is set, the session, table and extraction
        /// grids are saved as three CSV files; an empty grid writes no file.
        /// </summary>
        internal void onReady()
        {
            spiderOn=false;
            _Spider.resetProcess();
            emailIDsGot=_Spider.emailIDsGot;
            setStatusLabel("Got "+Convert.ToString(emailIDsGot)+ " EmailIds. Ready!");
            if (!defProjectData.dataFolder.Equals(""))
            {
                string fileName = "";
                string fullFileName = defProjectData.projectName;
                int ind = fullFileName.LastIndexOfAny(new char[] { '\\', '/' });
                // For C:\p\site.wrj the name after the last separator is site.wrj, and dropping
                // four characters leaves site.
                fileName = fullFileName.Substring(ind + 1, fullFileName.Length - ind - 1);

                fileName = fileName.Substring(0, fileName.Length - 4);
                DateTime curTime = DateTime.Now;
                // The invariant g format gives MM/dd/yyyy HH:mm, and replacing slash, space and
                // colon with underscores gives MM_dd_yyyy_HH_mm. It is appended with no separator,
                // so files are named like siteMM_dd_yyyy_HH_mm_Se.csv.
                string now = curTime.ToString("g", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                now = now.Replace('/', '_');
                now = now.Replace(' ', '_');
                now = now.Replace(':', '_');
                fileName = fileName + now;
                //check if extractionResult table has any result if its empty dont write file
                fullFileName = defProjectData.dataFolder+"\\"+fileName+"_Se.csv";
                List<string> lines = getAllRows_Session();
                saveAsCSV(fullFileName, lines);
                // The table export takes all table rows, header row first.
                lines=getAllRows_csv();
                fullFileName = defProjectData.dataFolder + "\\" + fileName + "_CS.csv";
                saveAsCSV(fullFileName, lines);
                lines = getAllRows_Ex();
                fullFileName = defProjectData.dataFolder + "\\" + fileName + "_Ex.csv";
                saveAsCSV(fullFileName, lines);

            }
        }
		private void OnNew(object sender, EventArgs e)
		{  
            
		}

        private void labelCurSpeed_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The grid already has cms as its ContextMenuStrip; this right-click handler also calls
        /// Show on it.
        /// </summary>
        private void sessionData_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                sessionData.ContextMenuStrip.Show();
            }
        }
        private void extractionData_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                extractionData.ContextMenuStrip.Show();
            }
        }
        private void CSVTableData_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                CSVTableData.ContextMenuStrip.Show();
            }
        }

        /// <summary>
        /// Builds the result tabs in code: Session with progress labels and the URL/Size/State
        /// grid, Extraction Results with the Name/Value grid, and TableData, whose columns
        /// setCSVResult creates from its first record. Each grid gets full-row selection and a
        /// Save, Export As XML and ClearDisplay menu.
        /// </summary>
        private void createResultsTab()
        {
            resultsTabControl = new TabControl();
            tabPageSession = new TabPage();
            tabPageSession.Text = "Session";
            
            lblSitesProcessed = new Label();
            lblSitesProcessed.Text = "Sites processed";
            lblSitesProcessed.Location = new Point(5, 5);
            lblSitesProcessed.Size = new Size(240, 15);
            tabPageSession.Controls.Add(lblSitesProcessed);
            lblTime = new Label();
            lblTime.Text = "Time";
            lblTime.Location = new Point(250, 5);
            lblTime.Size = new Size(150, 15);
            tabPageSession.Controls.Add(lblTime);
            progressBar = new ProgressBar();
            progressBar.Location = new Point(5, 25);
            progressBar.Size = new Size(250, 15);
            // The 0..100 range is what setProgress values must stay within.
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            tabPageSession.Controls.Add(progressBar);
            lblURLsProcessed = new Label();
            lblURLsProcessed.Text = "URLs:";
            lblURLsProcessed.Location = new Point(500, 5);
            lblURLsProcessed.Size = new Size(200, 15);
            tabPageSession.Controls.Add(lblURLsProcessed);
            lblTrafficRecd = new Label();
            lblTrafficRecd.Text = "KBs Recd";
            lblTrafficRecd.Location = new Point(500, 25);
            lblTrafficRecd.Size = new Size(200, 15);
            tabPageSession.Controls.Add(lblTrafficRecd);

            //-------sessionPanel----------
            sessionPanel = new Panel();
            sessionPanel.Location = new Point(5, 55);
            sessionPanel.Size = new Size(680, 240);
            sessionPanel.AutoScroll = true;
            this.sessionData = new DataGridView();
            this.sessionData.Location = new Point(5, 5);
            this.sessionData.Size = new Size(640, 125);
            sessionData.ForeColor = Color.Black;
            sessionPanel.Controls.Add(this.sessionData);
            // Full-row selection makes SelectedRows hold whole rows, which the selected-row
            // exports read.
            this.sessionData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sessionData.MouseClick += new MouseEventHandler(this.sessionData_MouseClick);
            //-------Creating PopUp Menu-----------
            cms = new ContextMenuStrip();

            ToolStripMenuItem saveExcelMenu = new ToolStripMenuItem();
            saveExcelMenu.Text = "Save";
            saveExcelMenu.Click += new EventHandler(saveExcelMenu_Click);

            ToolStripMenuItem exportXMLMenu = new ToolStripMenuItem();
            exportXMLMenu.Text = "Export As XML";
            exportXMLMenu.Click += new EventHandler(exportXMLMenu_Click);

            ToolStripMenuItem clearDisplMenu = new ToolStripMenuItem();
            clearDisplMenu.Text = "ClearDisplay";
            clearDisplMenu.Click += new EventHandler(clearDisplMenu_Click);

            cms.Size = new Size(80, 50);
            cms.Items.Add(saveExcelMenu);
            cms.Items.Add(exportXMLMenu);
            cms.Items.Add(clearDisplMenu);
            // Assigning the strip to the grid makes it the menu that the right-click handler and
            // disableSave act on.
            this.sessionData.ContextMenuStrip = cms;
            //------session columns-----------
            DataGridViewColumn dc1 = new DataGridViewColumn();
            dc1.Name = "URL";
            dc1.Width = 215;
            DataGridViewColumn dc2 = new DataGridViewColumn();
            dc2.Name = "Size";
            dc2.Width = 215;
            DataGridViewColumn dc3 = new DataGridViewColumn();
            dc3.Name = "State";
            dc3.Width = 215;
            // One text-box cell template serves all three session columns; the grid creates cells
            // for new rows from it.
            DataGridViewCell dgc = new DataGridViewTextBoxCell();
            dc2.CellTemplate = dgc;
            dc1.CellTemplate = dgc;
            dc3.CellTemplate = dgc;

            this.sessionData.Columns.Add(dc1);
            this.sessionData.Columns.Add(dc2);
            this.sessionData.Columns.Add(dc3);

            tabPageSession.Controls.Add(sessionPanel);

            tabPageMerged = new TabPage();

            //-------extractionPanel----------
            extractionPanel = new Panel();
            extractionPanel.Location = new Point(5, 5);
            extractionPanel.Size = new Size(680, 240);
            extractionPanel.AutoScroll = true;
            extractionData = new DataGridView();
            extractionData.Location = new Point(5, 5);
            extractionData.Size = new Size(640, 175);
            extractionData.ForeColor = Color.Black;
            extractionPanel.Controls.Add(extractionData);
            extractionData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            extractionData.MouseClick += new MouseEventHandler(this.extractionData_MouseClick);
            cms_ed = new ContextMenuStrip();

            ToolStripMenuItem saveExcelMenu_ed = new ToolStripMenuItem();
            saveExcelMenu_ed.Text = "Save";
            saveExcelMenu_ed.Click += new EventHandler(saveExcelMenu_ed_Click);

            ToolStripMenuItem exportXMLMenu_ed = new ToolStripMenuItem();
            exportXMLMenu_ed.Text = "Export As XML";
            exportXMLMenu_ed.Click += new EventHandler(exportXMLMenu_ed_Click);
            cms_ed.Size = new Size(80, 50);
            ToolStripMenuItem clearDisplMenu_ed = new ToolStripMenuItem();
            clearDisplMenu_ed.Text = "ClearDisplay";
            clearDisplMenu_ed.Click += new EventHandler(clearDisplMenu_ed_Click);


            cms_ed.Items.Add(saveExcelMenu_ed);
            cms_ed.Items.Add(exportXMLMenu_ed);
            cms_ed.Items.Add(clearDisplMenu_ed);

            extractionData.ContextMenuStrip = cms_ed;
            //-------extraction columns-----------
            DataGridViewColumn dce1 = new DataGridViewColumn();
            dce1.Name = "Name";
            dce1.Width = 320;
            DataGridViewColumn dce2 = new DataGridViewColumn();
            dce2.Name = "Value";
            dce2.Width = 320;
            DataGridViewCell dgce = new DataGridViewTextBoxCell();
            dce1.CellTemplate = dgce;
            dce2.CellTemplate = dgce;

            extractionData.Columns.Add(dce1);
            extractionData.Columns.Add(dce2);
            tabPageMerged.Controls.Add(extractionPanel);
            tabPageUrls = new TabPage();
            tabPageInactive = new TabPage();
            tabPageMerged.Text = "Extraction Results";
            tabPageInactive.Text = "Inactive Sites";
            resultsTabControl.Controls.Add(tabPageSession);


            resultsTabControl.Controls.Add(tabPageMerged);

            // The tab control starts below the toolbar panel; onResize later gives it the full
            // client size.
            resultsTabControl.Location = new Point(0, 75);
            resultsTabControl.SelectedIndex = 0;
            resultsTabControl.Size = new Size(712, 360);
            resultsTabControl.TabIndex = 0;


            // The table grid starts with no columns so the first record can define them.
            tabPageCSVTable = new TabPage();
            tabPageCSVTable.Text = "TableData";

            //-------CSVTablePanel----------
            CSVTablePanel = new Panel();
            CSVTablePanel.Location = new Point(5, 5);
            CSVTablePanel.Size = new Size(680, 240);
            CSVTablePanel.AutoScroll = true;
            CSVTableData = new DataGridView();
            CSVTableData.Location = new Point(5, 5);
            CSVTableData.Size = new Size(640, 175);
            CSVTableData.ForeColor = Color.Black;
            CSVTablePanel.Controls.Add(CSVTableData);
            CSVTableData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            CSVTableData.MouseClick += new MouseEventHandler(this.CSVTableData_MouseClick);
            cms_csv = new ContextMenuStrip();

            ToolStripMenuItem saveExcelMenu_csv = new ToolStripMenuItem();
            saveExcelMenu_csv.Text = "Save";
            saveExcelMenu_csv.Click += new EventHandler(saveExcelMenu_csv_Click);

            ToolStripMenuItem exportXMLMenu_csv = new ToolStripMenuItem();
            exportXMLMenu_csv.Text = "Export As XML";
            exportXMLMenu_csv.Click += new EventHandler(exportXMLMenu_csv_Click);
            cms_csv.Size = new Size(80, 50);

            ToolStripMenuItem clearDisplMenu_csv = new ToolStripMenuItem();
            clearDisplMenu_csv.Text = "ClearDisplay";
            clearDisplMenu_csv.Click += new EventHandler(clearDisplMenu_csv_Click);
            
            cms_csv.Items.Add(saveExcelMenu_csv);
            cms_csv.Items.Add(exportXMLMenu_csv);
            cms_csv.Items.Add(clearDisplMenu_csv);

            CSVTableData.ContextMenuStrip = cms_csv;
            tabPageCSVTable.Controls.Add(CSVTablePanel);
            resultsTabControl.Controls.Add(tabPageCSVTable);
            this.Controls.Add(resultsTabControl);
        }
		

		#region form eventHandlers

		/// <summary>
		/// While the Spider is busy, closing is cancelled and all crawl threads are told to abort,
		/// so the user closes again after Ready. Otherwise the log is closed, the last four recent
		/// projects are written, and any recorded crawl state is appended to the current project
		/// file.
		/// </summary>
		private void onClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(_Spider.Busy)
			{
				MessageBox.Show("Please Wait for Ready Signal!");
				e.Cancel=true;
                _Spider.AbortAllThreads();
				return;

			}


			errLog.Flush();
			errLog.Close();
            // saving recentProjs
            using (StreamWriter outputFile = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\ixviDor\\SmartMove" + "\\lastProjs.dat"))
            {
                // With six entries, indexes 2 to 5 are written, so the newest four survive and
                // recentProject0_Click then maps to the oldest of them.
                if (recentProjs.Count <= 4)
                {
                    for (int i = 0; i < recentProjs.Count; i++)
                    {
                        outputFile.WriteLine(recentProjs[i]);
                    }
                }
                else 
                {
                    for (int i = recentProjs.Count - 4; i < recentProjs.Count; i++)
                    {
                        outputFile.WriteLine(recentProjs[i]);
                    }
                }
                outputFile.Flush();
                outputFile.Close();

            }
            
            // The state block is appended only when links were recorded and Open or Save has set
            // curProject; a project never opened or saved has no file to hold it.
            if (curProjLinks.Count > 0 && !curProject.Equals(""))
            {

                using (StreamWriter outputFile = File.AppendText(curProject)) {
                    // Each close appends a new block: the depth and prime URL lines, then the four
                    // lists, each after its own ############### heading line.
                    outputFile.WriteLine("ls_finishedDepth:=" + ls_finishedDepth);
                    outputFile.WriteLine("ls_primeUrl:=" + ls_primeUrl);
                    outputFile.WriteLine("############### curProjLinks");
                    for (int i = 0; i < curProjLinks.Count; i++)
                    {
                        outputFile.WriteLine(curProjLinks[i]);
                    }
                    outputFile.WriteLine("############### visitedUrls");

                    for (int i = 0; i < ls_visitedUrls.Count; i++)
                    {
                        outputFile.WriteLine(ls_visitedUrls[i]);
                    }
                    outputFile.WriteLine("############### primeUrls");
                    for (int i = 0; i < ls_primeUrls.Count; i++)
                    {
                        outputFile.WriteLine(ls_primeUrls[i]);
                    }
                    outputFile.WriteLine("############### robotExcludes Dict string:string");
                    for (int i = 0; i < ls_robotExcludes.Count; i++)
                    {
                        outputFile.WriteLine(ls_robotExcludes[i]);
                    }
                }
            }

		}
        /// <summary>
        /// Runs the key check at startup. With no hidden key file and no registry value it creates
        /// and stores an encrypted trial key. With no file but a registry value it demands a
        /// product key. With a file present it requires the file and registry values to match, then
        /// applies the 15-day trial limit to keys without the '~#&amp;' marker.
        /// </summary>
        private void onLoad(object sender, System.EventArgs e)
        {
            string dirStr = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string fileName = dirStr + "\\ixviDor\\SmartMove\\gurtu.abc";
            System.IO.FileInfo fi = new System.IO.FileInfo(fileName);

            string decodedKey = "";
            if (!fi.Exists)
            {
                try
                {
                    // Creating or writing keys under LocalMachine needs administrator rights; a
                    // failure there falls to the generic catch below, which writes only to the
                    // console.
                    Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                    Microsoft.Win32.RegistryKey sk = hklm.OpenSubKey(@"SOFTWARE\ixviDor\SmartMove");
                    if (sk != null)
                    {
                        // If the key exists without the gurtu value, GetValue returns null and
                        // ToString throws, ending in the generic catch.
                        decodedKey = sk.GetValue("gurtu").ToString();
                    }
                    
                    errLog.WriteLine("No GFile Reg = " + (decodedKey.Equals("") ? "none" : "present"));
                    if (decodedKey.Equals(""))
                    {
                       
                        string passPhrase = "<license-pass-phrase>";
                        string saltValue = "<license-salt-value>";
                        string hashAlgorithm = "SHA1";
                        int passwordIterations = 2;
                        string initVector = "@1B2c3D4e5F6g7H8";
                        int keySize = 128;


                          // The trial key text is today's short date, then the ':@$' marker, then
                          // the string form of no_of_keys. It goes through nna.Encrypt with the
                          // parameters above and is stored both in the registry and in the hidden
                          // file.
                          string secKey = "";
                         string temp = "";
                         DateTime today = DateTime.Today;
                         temp = today.ToShortDateString();
                         int no_of_keys = Convert.ToInt32("28");
                        secKey = temp + ":@$" + Convert.ToString(no_of_keys);
                        string prodKey = nna.Encrypt(secKey, passPhrase, saltValue,
                            hashAlgorithm, passwordIterations, initVector,
                             keySize);
                        sk = hklm.CreateSubKey(@"SOFTWARE\ixviDor\SmartMove");
                        if (sk == null)
                        {
                            errLog.WriteLine("Failed to add to registry");

                        }
                        else
                        {
                            errLog.WriteLine("add to registry is OK");

                        }
                        sk.SetValue("gurtu", prodKey);
                        

                        // The application folder is created here when missing, before the hidden
                        // key file is written into it.
                        DirectoryInfo directoryInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ixviDor\\SmartMove");
                        if (!directoryInfo.Exists)
                        {
                            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ixviDor\\SmartMove");
                            errLog.WriteLine("create directory = " + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ixviDor\\SmartMove");

                        }

                        StreamWriter sw = new StreamWriter(fileName);
                        // The file exists from the moment the StreamWriter opens it, so it can be
                        // marked hidden before the key is written.
                        System.IO.File.SetAttributes(fileName, System.IO.FileAttributes.Hidden);
                        sw.WriteLine(prodKey);
                        sw.Flush();
                        sw.Close();
                    }
                    else if (!decodedKey.Equals(""))
                    {
                        ProductKeyDialogue p = new ProductKeyDialogue(defProjectData);
                        p.lbl.Text = "Trial Period expired!! Please Purchase the Product and Enter a Valid Product Key!!";
                        p.ShowDialog();
                        Boolean flag = false;
                        for (int i = 0; i < 3; i++)
                        {


                            // Only the key that ProductKeyDialogue left in decodedKey is tested.
                            // An accepted key is saved, in the form the dialog returns as prodKey,
                            // to both the hidden file and the registry, and if none is accepted
                            // the form is disposed.
                            if (manchidi(p.decodedKey))
                            {

                                StreamWriter sw = new StreamWriter(fileName);
                                System.IO.File.SetAttributes(fileName, System.IO.FileAttributes.Hidden);
                                sw.WriteLine(p.prodKey);
                                sw.Flush();
                                sw.Close();
                                flag = true;
                                
                                hklm = Microsoft.Win32.Registry.LocalMachine;
                                sk = hklm.OpenSubKey(@"SOFTWARE\ixviDor\SmartMove", true);
                                sk.SetValue("gurtu", p.prodKey);

                                break;
                            }
                            else
                            {
                                MessageBox.Show("Please get a valid key");
                                this.Close();
                            }
                        }
                        if (flag == false)
                        {
                            Dispose();
                        }
                    }
                }
                catch (ArgumentNullException e1)
                {
                    Console.WriteLine(e1.Message);
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message); 
                }
            }
            else
            {
                // The file branch has no try, so read, registry or decrypt failures here propagate
                // out of onLoad.
                System.IO.StreamReader sr = new System.IO.StreamReader(fileName);
                string storedKey = sr.ReadLine();
                sr.Close();
                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey sk = hklm.OpenSubKey(@"SOFTWARE\ixviDor\SmartMove");
                if (sk != null)
                {
                    decodedKey = sk.GetValue("gurtu").ToString();
                }
                // A missing registry value leaves decodedKey empty, so it cannot match the stored
                // key and also ends in the corrupted-key message.
                if (!decodedKey.Equals(storedKey))
                {
                    MessageBox.Show("corrupted key");
                    Dispose();
                }
                string passPhrase = "<license-pass-phrase>";
                string saltValue = "<license-salt-value>";
                string hashAlgorithm = "SHA1";
                int passwordIterations = 2;
                string initVector = "@1B2c3D4e5F6g7H8";
                int keySize = 128;
                string plainText = nna.Decrypt(storedKey, passPhrase, saltValue,
                    hashAlgorithm, passwordIterations, initVector,
                     keySize);
                Boolean isTally = false;
                // A decrypted key without '~#&' is handled as a trial key, with asthayi true and
                // the date checked; one with it skips the date check and sets asthayi false.
                if (plainText.IndexOf("~#&") == -1)
                {
                    isTally = true;
                    asthayi = true;
                    
                }
                else
                {
                    isTally = false;
                    asthayi = false;
                }
                
                DateTime today = DateTime.Today;
                if (isTally)
                {
                    string[] temp1 = today.Date.ToString().Split(' ');
                    sdate = temp1[0];
                    char[] splitter = { ':' };
                    // The text before the first ':' is the start date, since the ':@$' marker
                    // begins with a colon. It is parsed with the current culture, the same culture
                    // ToShortDateString used, and a culture change that breaks parsing ends in the
                    // catch, which disposes the form.
                    string[] fields = plainText.Split(splitter);
                    string date = fields[0];
                    try
                    {
                        DateTime tempD = DateTime.Parse(date);
                        // A key made 20 days ago gives daysNetUsed 20, more than 15, and a product
                        // key is requested; 10 days gives the message that 5 days are left.
                        int daysNetUsed = (today - tempD.Date).Days;
                        int daysGiven = 15;
                        errLog.WriteLine("temporary key days left = " + Convert.ToString(daysNetUsed));
                        if (daysNetUsed > daysGiven)
                        {
                            // The key file is deleted before the dialog, so if no key is accepted
                            // the next start takes the no-file branch with the registry value
                            // present and asks again.
                            fi.Delete();
                            ProductKeyDialogue p = new ProductKeyDialogue(defProjectData);
                            p.lbl.Text = "Trial Period expired!! Please Purchase the Product and Enter a Valid Product Key!!";
                            p.ShowDialog();
                            Boolean flag = false;
                            for (int i = 0; i < 3; i++)
                            {


                                if (manchidi(p.decodedKey))
                                {

                                    StreamWriter sw = new StreamWriter(fileName);
                                    System.IO.File.SetAttributes(fileName, System.IO.FileAttributes.Hidden);
                                    sw.WriteLine(p.prodKey);
                                    sw.Flush();
                                    sw.Close();
                                    flag = true;
                                    
                                    hklm = Microsoft.Win32.Registry.LocalMachine;
                                    sk = hklm.OpenSubKey(@"SOFTWARE\ixviDor\SmartMove", true);
                                    sk.SetValue("gurtu", p.prodKey);

                                    break;
                                }
                                else
                                {
                                    MessageBox.Show("Please get a valid key");
                                    this.Close();
                                }
                            }
                            if (flag == false)
                            {
                                Dispose();
                            }
                        }
                        else
                        {
                            MessageBox.Show("You have " + Convert.ToString(daysGiven - daysNetUsed) + " days left for Evaluation.");
                        }
                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show("Error" + e1.Message);
                        Dispose();
                    }

                    if (decodedKey.Equals(""))
                    {
                        Dispose();
                    }
                }
            }
        }
		/// <summary>
		/// The dialog receives the install folder and the shared defProjectData, both by ref and
		/// through dlg.projectData, so it can work on the same instance that onStart later hands to
		/// the Spider.
		/// </summary>
		private void newProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            errLog.WriteLine("newProject dialog opening..");
            MyDlg dlg = new MyDlg(defProjectData.insTallFolder);

            dlg.setProjectData(ref defProjectData);
            dlg.projectData = defProjectData;
            // Reuses the icon handle made in the constructor so the dialog shows the same logo.
            dlg.Icon = Icon.FromHandle(Hicon);
			dlg.ShowDialog();
            errLog.WriteLine("newProject dialog closed..");
		}

        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            newProjectToolStripMenuItem_Click(sender,e);
        }

        /// <summary>
        /// Loads the first recent project in place; unlike Open it neither sets curProject nor adds
        /// the path to recentProjs, so the close handler will not append state to it.
        /// </summary>
        private void recentProject0_Click(object sender, System.EventArgs e)
        {
            defProjectData.projectName = recentProjs[0];
            defProjectData.loadProject();
        }

        private void recentProject1_Click(object sender, System.EventArgs e)
        {
            defProjectData.projectName = recentProjs[1];
            defProjectData.loadProject();
        }

        private void recentProject2_Click(object sender, System.EventArgs e)
        {
            defProjectData.projectName = recentProjs[2];
            defProjectData.loadProject();
        }

        private void recentProject3_Click(object sender, System.EventArgs e)
        {
            defProjectData.projectName = recentProjs[3];
            defProjectData.loadProject();
        }

        /// <summary>
        /// Appends .wrj unless present, saves through ProjectData.saveProject and records the path
        /// as current and recent. When asthayi is true, disableSave runs afterwards even if the
        /// dialog was cancelled, so saving is off for the rest of the run after the first attempt.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            errLog.WriteLine("Save Project dialog opening..");
            
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "WebProject (*.wrj)|";
            saveFileDlg.Title = "Save Project";
            saveFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDlg.ShowDialog();
            if (!saveFileDlg.FileName.Equals(""))
            {
                if (!saveFileDlg.FileName.EndsWith(".wrj"))
                {
                    defProjectData.projectName = saveFileDlg.FileName + ".wrj";
                }
                else
                {
                    defProjectData.projectName =saveFileDlg.FileName;

                }
                defProjectData.saveProject();
                recentProjs.Add(defProjectData.projectName);
                curProject = defProjectData.projectName;
                
            }
            if (asthayi)
            {
                disableSave();
            }
            errLog.WriteLine("Save Project dialog Closed curProject = " + curProject);
            
		}

        /// <summary>
        /// Only an OK result loads the file, adds it to the recent list and makes it the project
        /// that onClosing appends state to.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            errLog.WriteLine("Open Project dialog opening..");
            
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "WebProject (*.wrj)|*.wrj";
            openFileDlg.Title = "Select Project File";
            openFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                defProjectData.projectName = openFileDlg.FileName;
                defProjectData.loadProject();

                recentProjs.Add(openFileDlg.FileName);
            
                curProject = openFileDlg.FileName;
            }
            errLog.WriteLine("Open Project dialog clse file = " + curProject);
           
        }

        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            openToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Fits the results tab control to the whole client area and sizes each grid with fixed
        /// margins; a 692x312 client gives a 677x127 session grid and 677x177 extraction and table
        /// grids. Any exception, such as a resize before the grids exist, is logged instead of
        /// shown.
        /// </summary>
        private void onResize(object sender, System.EventArgs e)
        {
            try
            {
                Rectangle r = this.ClientRectangle;
                // Fill spreads the columns across each grid's width, replacing the fixed column
                // widths set in createResultsTab.
                sessionData.AutoSizeColumnsMode=DataGridViewAutoSizeColumnsMode.Fill;
                extractionData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                CSVTableData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                resultsTabControl.Size = new System.Drawing.Size(r.Width, r.Height);
                tabPageSession.Size = new System.Drawing.Size(r.Width, r.Height);
                sessionPanel.Size =new System.Drawing.Size(r.Width-5, r.Height-5);
                
                sessionData.Size = new Size(r.Width - 15, r.Height - 185);

                tabPageCSVTable.Size = new System.Drawing.Size(r.Width, r.Height);
                tabPageMerged.Size = new System.Drawing.Size(r.Width, r.Height);
                extractionPanel.Size = new System.Drawing.Size(r.Width-5, r.Height-5);
                extractionData.Size = new Size(r.Width - 15, r.Height - 135);
                CSVTablePanel.Size = new System.Drawing.Size(r.Width - 5, r.Height - 5);
                CSVTableData.Size = new Size(r.Width - 15, r.Height - 135);
            }
            catch (Exception e1)
            {
                errLog.WriteLine("onResize Error " + e1.Message);
            }
        }

        private void buttonStop_Click(object sender, System.EventArgs e)
        {
            onStop();
        }

        private void buttonStopQ_Click(object sender, EventArgs e)
        {
            onStopQue();
        }

        /// <summary>
        /// Application.Exit raises FormClosing, so onClosing's busy check and file writes still run
        /// and can cancel the exit.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// A fresh ProjectData replaces the loaded one before the current project's file is
        /// deleted; recentProjs and curProject still hold the path. An empty curProject makes
        /// File.Delete throw ArgumentException, which is shown and logged.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            errLog.WriteLine("Delete Project  opening..");
            defProjectData = new ProjectData();

            try
            {
                File.Delete(curProject);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
                errLog.WriteLine("Delete Project  error " + e1.Message);
            }
        }

        /// <summary>
        /// Has the same effect as the StopQ button: it stops the Spider's threads from queuing more
        /// work.
        /// </summary>
        private void onlyOldLinksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            errLog.WriteLine("onlyOldLinks clicked ..");
            onStopQue();
        }

        /// <summary>
        /// Resumes from the saved project state without clearing the display, starting the
        /// elapsed-time timer or setting spiderOn, so the time label does not count during a
        /// resumed crawl.
        /// </summary>
        private void resumeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            errLog.WriteLine("resume clicked ..");
            Spider.projectData = defProjectData;
            if (!_Spider.Busy)
            {
                clearLinkSave();
                ThreadStart ts = new System.Threading.ThreadStart(_Spider.ResumeCrawlSite);
                Thread td = new Thread(ts);
                td.Start();
            }
        }
        /// <summary>
        /// Marks the project finished at its retreivalDepth and empties the four state lists held
        /// in defProjectData before saving it; the form's own lists of the same names are separate
        /// fields and are not touched here.
        /// </summary>
        public void editProjectData()
        {
            defProjectData.ls_finishedDepth = defProjectData.retreivalDepth;
            defProjectData.ls_primeUrls.Clear();
            defProjectData.curProjLinks.Clear();
            defProjectData.ls_robotExcludes.Clear();
            defProjectData.ls_visitedUrls.Clear();
            defProjectData.saveProject();

        }

        /// <summary>
        /// The help file is looked up in the application's startup folder, not the install folder
        /// used for bitmaps.
        /// </summary>
        private void contentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            String appPath = System.Windows.Forms.Application.StartupPath;
            Help.ShowHelp(this, appPath + "\\smartMove.chm");
        }

        private void registerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // aboutdlg
            AboutDlg dlg = new AboutDlg();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens a plain window with an embedded WebBrowser on the purchase page; each call creates
        /// a new icon handle from logo3.bmp.
        /// </summary>
        private void purchaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            errLog.WriteLine("Purchase Product Called..");
            
            Form tempForm3 = new Form();
            tempForm3.Size = new Size(700, 346);
            
            Bitmap iconBitMap2 = new Bitmap(Path.Combine(defProjectData.insTallFolder, "logo3.bmp"));

            iconBitMap2.MakeTransparent();
            System.IntPtr Hicon2 = iconBitMap2.GetHicon();

            Icon icon = Icon.FromHandle(Hicon2);
            tempForm3.Icon = icon;
            WebBrowser webBrowser = new WebBrowser();
            webBrowser.Size = new Size(700, 500);
            tempForm3.Controls.Add(webBrowser);
            tempForm3.Show();
            webBrowser.Navigate("http://www.ixvidor.example/customers/purchase/");

        }
        internal void testMethod()
        {
            MessageBox.Show("Great Method t show");
        }
        /// <summary>
        /// Batch mode: project paths are read from args starting at index 3. Each project is
        /// loaded, form and Spider drawing is turned off, and onStart is repeated until spiderOn is
        /// true. While the Spider is busy, onStart leaves spiderOn false, so the loop keeps
        /// retrying.
        /// </summary>
        internal void runProjects(string[] args)
        {
            
            for (int i = 3; i < args.Length; i++)
            {
                string proj;
                proj = args[i];
                // The project before is loaded into the same defProjectData, so it must have
                // finished (onReady, Busy cleared) before the next is loaded.
                while (spiderOn || _Spider.Busy)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                defProjectData.projectName = proj;
                defProjectData.loadProject();
                
                _Spider.gui=false;
                gui = false;
                
                while (!spiderOn)
                {
                    onStart();
                }
            }
        }

        /// <summary>
        /// Delegate type used with Invoke in upDateTime so that setTimeLabelOne runs on the UI
        /// thread.
        /// </summary>
        public delegate void setTimeLabel(string sd);
    }
    #endregion
	

}
