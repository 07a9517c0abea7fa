/*
 * Builds a tabbed crawler-options form entirely in code and moves settings between its controls
 * and a ProjectData object. The constructor creates every tab with its default values and wires
 * the handlers that enable or disable dependent controls. setProjectData copies a saved
 * ProjectData into the controls and moves its email-filter qualifiers aside into tmpProjectData.
 * The caller must assign projectData before the user presses OK or the search-engine, email-filter
 * or folder buttons, because all of them dereference it. On OK the handler keeps the email
 * qualifiers, reinitialises projectData, checks the time and port fields, writes every tab back
 * and disposes the form. Most ProjectData lists hold a placeholder at index 0, so every read and
 * copy of them starts at index 1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace brilaTro
{
    /// 
    /// Summary description for MyDlg.
    /// 

    public class MyDlg : System.Windows.Forms.Form
    {

        /// <summary>
        /// Page limit field kept on the dialog; the OK handler writes the URL-list limits into
        /// projectData.
        /// </summary>
        public int ExactPages = 100;
        public bool noOffsite = true;
        /// <summary>
        /// Created in the constructor and shared by the date and time boxes.
        /// txtDate_TypeValidationCompleted also uses it to pop up validation messages beside the
        /// date box for five seconds.
        /// </summary>
        public ToolTip toolTip1;
        /// <summary>
        /// The object that the OK handler resets and refills. The search-engine, email-filter,
        /// folder and URL-list browse buttons also read it or write to it directly. The constructor
        /// leaves it null, so it must be assigned before any of those handlers run.
        /// </summary>
        internal ProjectData projectData;

        /// <summary>
        /// Outer tab control that holds one page per settings group. It is added to the form last,
        /// after the OK and Cancel buttons.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlExt;
        private System.Windows.Forms.TabPage sourcePage;
        /// <summary>
        /// Nested tab control on the Source page. The index of its selected tab (0 search engine, 1
        /// site, 2 URL list) decides which source block the OK handler runs.
        /// </summary>
        private System.Windows.Forms.TabControl sourceTabControl;
        private System.Windows.Forms.TabPage sourceSearchEnginePage;
        private System.Windows.Forms.TabPage sourceSitePage;
        private System.Windows.Forms.TabPage sourceURLPage;
        private System.Windows.Forms.TabPage offsitePage;
        private System.Windows.Forms.TabPage URLFilterPage;
        private System.Windows.Forms.TabPage LinkFilterPage;
        private System.Windows.Forms.TabPage TextFilterPage;
        private System.Windows.Forms.TabPage DataFilterPage;
        private System.Windows.Forms.TabPage ParserPage;
        private System.Windows.Forms.TabPage ConnectionPage;
        private System.Windows.Forms.TabPage OutputPage;
        private System.Windows.Forms.TabPage OthersPage;
        private System.Windows.Forms.Button dlgBtnOK;
        private System.Windows.Forms.Button dlgBtnCancel;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.Button searchBtn;
        private System.Windows.Forms.Button btn_BrowseList;
        /// <summary>
        /// Engines picked in SearchEngineDlg. searchBtn_Click appends to this list each time that
        /// dialog is accepted and never clears it. The OK handler copies the non-blank, trimmed
        /// entries into projectData.searchEngines, but only for the search-engine source.
        /// </summary>
        private System.Collections.Generic.List<string> SearchEngines;
        /// <summary>
        /// Page count returned by SearchEngineDlg. It starts at 0 and is copied to
        /// projectData.numPagesSelected on OK when the search-engine source is selected.
        /// </summary>
        private int numPages;

        public string sourceURL;
        /// <summary>
        /// Index of the chosen source sub-tab: 0 for search engine, 1 for site URL, 2 for URL-list
        /// file. The OK handler reads it again from sourceTabControl before using it, so the
        /// tab-click handler that also sets it only keeps it current while the dialog is open.
        /// </summary>
        public int SourceType;

        // URLSeect page element in sourcePAge
        private System.Windows.Forms.RadioButton radRetievalDepth;
        /// <summary>
        /// Depth spinner for the site source. It is enabled only while radRetievalDepth is checked,
        /// and its value is stored as projectData.retreivalDepth on OK.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownRetievalDepth;
        private System.Windows.Forms.TextBox txtStartURL;


        private System.Windows.Forms.RadioButton radExactPages;
        private System.Windows.Forms.NumericUpDown UpDownradExactPages;
        /// <summary>
        /// Stay-within-URL option for the site source. It is enabled only together with the depth
        /// choice and maps to projectData.stayInFullURL.
        /// </summary>
        private System.Windows.Forms.CheckBox chkInUrl;

        private System.Windows.Forms.RadioButton radRetievalDepth1;
        private System.Windows.Forms.NumericUpDown UpDownRetievalDepth1;
        private System.Windows.Forms.TextBox txtStartURLList;


        private System.Windows.Forms.RadioButton radExactPages1;
        private System.Windows.Forms.NumericUpDown UpDownradExactPages1;
        private System.Windows.Forms.CheckBox chkInUrl1;


        /// <summary>
        /// Depth field kept on the dialog; the OK handler writes the URL-list depth into
        /// projectData.
        /// </summary>
        public int RetievalDepth;



        //Offsite page elements
        private System.Windows.Forms.CheckBox chkFollowOffsiteLinks;
        /// <summary>
        /// Offsite crawl mode, Auto or Manual. The OK handler stores crawlModeAuto as true only
        /// when the combo's text equals "Auto" exactly.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSpiderMode;
        /// <summary>
        /// Offsite link handling, Once or Crawl. The OK handler stores offsitePageOnce as true only
        /// when the combo's text equals "Once" exactly.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbOffsiteLinks;
        private System.Windows.Forms.GroupBox grpSpider;
        private System.Windows.Forms.GroupBox grpSpider1;

        //offsite page
        private System.Windows.Forms.GroupBox grpSpiderOff;
        /// <summary>
        /// Maps to projectData.stopOnDataImmediete. Only the checkbox state is stored; the combo
        /// next to it sets the wording shown to the user.
        /// </summary>
        private System.Windows.Forms.CheckBox chkStopSite;
        private System.Windows.Forms.CheckBox chkBaseURL;
        private System.Windows.Forms.ComboBox cmbStopSite;
        private System.Windows.Forms.RadioButton radRetievalDepthOff;
        private System.Windows.Forms.NumericUpDown UpDownRetievalDepthOff;
        private System.Windows.Forms.CheckBox chkInUrlOff;
        private System.Windows.Forms.RadioButton radExactPagesOff;
        private System.Windows.Forms.NumericUpDown UpDownradExactPagesOff;


        // URL Filter elements  
        // in/out filters
        private System.Windows.Forms.TextBox txtURLMustKeywords;
        private System.Windows.Forms.TextBox txtURLNotKeywords;

        //valid URL - // only from valid domains and subdomains
        private System.Windows.Forms.CheckBox chkValidURL;
        private System.Windows.Forms.ListBox lbValidDomains;
        /// <summary>
        /// Domain names read from validDomains.txt in the constructor. They only fill
        /// lbValidDomains; what reaches projectData is the user's selection in that list.
        /// </summary>
        private System.Collections.Generic.List<string> validDomains;

        // last modified by date element
        private System.Windows.Forms.CheckBox chkLastMod;
        /// <summary>
        /// Masked date for the last-modified filter. On OK it is combined with the hours, minutes
        /// and seconds taken from txtTime.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox txtDate;
        private System.Windows.Forms.MaskedTextBox txtTime;

        // link filter
        private System.Windows.Forms.CheckBox chkContextEqual;
        private System.Windows.Forms.TextBox txtContextInner;
        private System.Windows.Forms.TextBox txtContextLeft;
        private System.Windows.Forms.TextBox txtContextRight;
        private System.Windows.Forms.CheckBox chkContextStart;
        private System.Windows.Forms.TextBox txtContextInnerSt;
        private System.Windows.Forms.TextBox txtContextLeftSt;
        private System.Windows.Forms.TextBox txtContextRightSt;
        private System.Windows.Forms.CheckBox chkContextContains;
        private System.Windows.Forms.TextBox txtContextInnerCo;
        private System.Windows.Forms.TextBox txtContextLeftCo;
        private System.Windows.Forms.TextBox txtContextRightCo;

        // text filter
        private System.Windows.Forms.TextBox txtPageText;
        /// <summary>
        /// Condition radios for the page text filter. Only radCondOR is read on OK; with neither
        /// radio checked, pageFilterTextConditionOr is stored as false.
        /// </summary>
        private System.Windows.Forms.RadioButton radCondOR;
        private System.Windows.Forms.RadioButton radCondAnd;

        // Data Filter
        private System.Windows.Forms.TextBox txtPhoneReq; // text box to say text phone must have
        private System.Windows.Forms.TextBox txtFaxReq;   // text box to say text fax must have
        private System.Windows.Forms.TextBox txtNoSiteExtract; //text box to say no extraction from this sites

        // Parser
        private System.Windows.Forms.TextBox txtPhonePrefix; // text that must be in phones to be accepted
        private System.Windows.Forms.TextBox txtFaxPrefix; // // text that must be in faxes to be accepted
        /// <summary>
        /// Comma-separated file extensions, unlike the other list boxes, which take one entry per
        /// line.
        /// </summary>
        private System.Windows.Forms.TextBox txtAvoidBinFile;

        private System.Windows.Forms.NumericUpDown UpDownMaxThreadTime; //
        private System.Windows.Forms.NumericUpDown UpDownMaxSpiderTime; //
        private System.Windows.Forms.ComboBox cmbAgent; //

        /// <summary>
        /// Holds the email qualifier lists and flags that setProjectData lifts out of the loaded
        /// ProjectData. btnEmailFilter_Click hands it to EmailFilterDlg so that dialog can show the
        /// saved qualifiers. It is created on the first setProjectData call and appended to on
        /// every later call.
        /// </summary>
        internal ProjectData tmpProjectData;

        // connection page elements
        private System.Windows.Forms.TextBox txtUser; //
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.RadioButton radDirect;
        private System.Windows.Forms.RadioButton radProxy;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.TextBox txtUserName;
        /// <summary>
        /// Proxy password. Like the login password, it is masked on screen but copied to
        /// projectData as plain text on OK.
        /// </summary>
        private System.Windows.Forms.TextBox mtxtPW;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox chkBasicAuth; //

        // output page element
        private System.Windows.Forms.TextBox txtDataFolder;  // folder to submit data to
        /// <summary>
        /// Selected extraction function. Its index, not the name shown, is saved as
        /// projectData.selectedFunction.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbFuncs; // selected index
        private System.Windows.Forms.RadioButton radUnStructured;
        private System.Windows.Forms.RadioButton radSemiStructured;
        private System.Windows.Forms.RadioButton radStructured;
        private System.Windows.Forms.RadioButton radNative;

        //Data Output toggles
        private System.Windows.Forms.CheckBox chkUrl; //
        private System.Windows.Forms.CheckBox chkEmail;
        private System.Windows.Forms.CheckBox chkMeta;
        private System.Windows.Forms.CheckBox chkFaxes;
        private System.Windows.Forms.CheckBox chkPhones;
        private System.Windows.Forms.CheckBox chkAddress;
        private System.Windows.Forms.CheckBox chkPageText;


        // others page
        private System.Windows.Forms.CheckBox chkFollowRobot; //

        /// <summary>
        /// Container for designer components. Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds every tab by hand. Order matters here. validDomains must be read before the URL
        /// Filter tab is built, because lbValidDomains is filled from it. Several CheckedChanged
        /// and SelectedValueChanged handlers are attached only after the defaults are assigned, so
        /// setting those defaults does not fire them.
        /// </summary>
        public MyDlg(string ha)
        {
            // InitializeComponent only sets scaling, the form name, the caption and the client
            // size. The explicit Size assigned next overrides the size it sets.
            this.InitializeComponent();
            this.Size = new System.Drawing.Size(700, 350);
            this.validDomains = new System.Collections.Generic.List<string>(); //Valid Domains
            string sPath;
            // The domain file is looked up in a fixed subfolder of the current user's roaming
            // application-data directory.
            sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            sPath += "\\ixviDor\\SmartMove\\";
            // A missing or unreadable file does not stop the dialog. The exception message is
            // shown and construction goes on with whatever lines were read, possibly none, so the
            // valid-domain list box may come up empty.
            try
            {
                //read the valid domains in this stream
                StreamReader sreader = new StreamReader(sPath + "\\validDomains.txt");
                string url;
                while ((url = sreader.ReadLine()) != null)
                {
                    // Each line is trimmed and then kept even if it is blank, so a blank line in
                    // the file becomes an empty item in the list box.
                    validDomains.Add(url.Trim());
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            this.toolTip1 = new ToolTip();
            // Tooltip timings are in milliseconds. A tip disappears after five seconds, appears
            // after one second and re-shows after half a second. ShowAlways lets tips appear even
            // when the form is not the active window.
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 500;
            this.toolTip1.ShowAlways = true;

            // Stays null until the caller assigns it. Nothing else in the constructor touches it.
            projectData = null; //	   
            // Create the controls
            MaximizeBox = false;
            // With both boxes off the form cannot be maximised or minimised, which suits the fixed
            // pixel layout built below.
            MinimizeBox = false;

            // Create the OK button.	
            dlgBtnOK = new System.Windows.Forms.Button();
            // The OK button's handler does all the work of writing settings back. The Cancel
            // handler only closes the form.
            dlgBtnOK.Text = "OK";
            this.dlgBtnOK.Click += new System.EventHandler(this.dlgBtnOK_Click);
            // OK and Cancel sit at x=620, to the right of the 600-pixel-wide tab control, inside
            // the 700-pixel-wide form.
            dlgBtnOK.Location = new Point(620, 135);
            dlgBtnOK.Size = new Size(60, 25);
            this.Controls.Add(dlgBtnOK);

            // Create the CANCEL button.		    

            dlgBtnCancel = new System.Windows.Forms.Button();
            dlgBtnCancel.Text = "Cancel";
            dlgBtnCancel.Location = new Point(620, 180);
            dlgBtnCancel.Size = new Size(60, 25);

            dlgBtnCancel.Click += new System.EventHandler(this.dlgBtnCancel_Click);
            this.Controls.Add(dlgBtnCancel);


            // The site URL sub-tab (index 1) is the default source until setProjectData or the
            // user picks another.
            this.SourceType = 1;

            //control for all tabs
            tabControlExt = new System.Windows.Forms.TabControl();
            tabControlExt.Size = new Size(600, 350);

            /// SourceProjectPage
            sourcePage = new System.Windows.Forms.TabPage("Source");

            sourceTabControl = new System.Windows.Forms.TabControl();
            // Clicking a sub-tab records its index in SourceType. The OK handler still re-reads
            // the index, so a tab change made with the keyboard is also honoured.
            sourceTabControl.Click += new System.EventHandler(this.sourceTabControl_Click);
            sourceTabControl.Size = new Size(600, 300);

            // SearchEngine Page
            sourceSearchEnginePage = new System.Windows.Forms.TabPage("Search Engine");
            sourceSitePage = new System.Windows.Forms.TabPage("Site/Directory/Group");
            sourceURLPage = new System.Windows.Forms.TabPage("URLList");
            sourceTabControl.SelectedIndex = SourceType;
            // Searchengine Source page
            Label labKey = new Label();
            labKey.Text = "Add Search Key words Here";
            labKey.Top = 0;
            labKey.Width = 250;
            sourceSearchEnginePage.Controls.Add(labKey);
            // Keywords are typed one per line. The OK handler splits on CR and LF and drops blank
            // pieces, so either line ending works.
            this.txtKeywords = new System.Windows.Forms.TextBox();
            txtKeywords.Multiline = true;
            txtKeywords.Top = 20;
            txtKeywords.Size = new Size(600, 200);
            sourceSearchEnginePage.Controls.Add(txtKeywords);

            searchBtn = new System.Windows.Forms.Button();
            // Opens SearchEngineDlg; the engines chosen there are kept in SearchEngines until OK.
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            searchBtn.Top = 235;
            searchBtn.Left = 200;
            searchBtn.Size = new Size(200, 30);
            searchBtn.Text = "Select Search Engine";
            sourceSearchEnginePage.Controls.Add(searchBtn);
            sourceTabControl.TabPages.Add(sourceSearchEnginePage);
            //Sitepge

            SearchEngines = new System.Collections.Generic.List<string>();
            // No engines and a page count of 0 until SearchEngineDlg returns OK.
            numPages = 0;

            //Source page

            labKey = new Label();

            labKey.Text = "Starting URL";
            labKey.Top = 5;
            labKey.Width = 100;
            sourceSitePage.Controls.Add(labKey);

            this.txtStartURL = new System.Windows.Forms.TextBox();
            // Pre-filled with a scheme prefix. The OK handler stores the text exactly as typed,
            // without any parsing.
            this.txtStartURL.Text = "http://";
            txtStartURL.Top = 5;
            txtStartURL.Left = 100;
            txtStartURL.Size = new Size(500, 20);
            sourceSitePage.Controls.Add(txtStartURL);
            //Group Box for Group Box 1
            this.grpSpider = new System.Windows.Forms.GroupBox();
            // Group box holding the two crawl limits for the site source: a retrieval depth or an
            // exact page count. Both radio buttons share this container, so checking one unchecks
            // the other.
            grpSpider.Location = new Point(5, 30);
            grpSpider.Size = new Size(590, 150);

            //grpSpider provides a temp group box for Spider, so parse can be 
            //independent of Site Source page
            grpSpider.Text = "Crawl SSP";

            //Radio Button for Retreival depth
            this.radRetievalDepth = new System.Windows.Forms.RadioButton();
            radRetievalDepth.Location = new System.Drawing.Point(16, 36);
            radRetievalDepth.Text = "Retreival depth";
            radRetievalDepth.Size = new System.Drawing.Size(150, 20);
            // radRetievalDepth_CheckedChanged switches which spinner is enabled. It also fires
            // when the radio is cleared because the exact-pages radio was checked.
            radRetievalDepth.CheckedChanged += new System.EventHandler(this.radRetievalDepth_CheckedChanged);
            grpSpider.Controls.Add(radRetievalDepth);


            //Updowncontrol for Retevial Depth
            this.UpDownRetievalDepth = new System.Windows.Forms.NumericUpDown();
            // This ValueChanged handler does nothing. The spinner value is read only in the OK
            // handler.
            this.UpDownRetievalDepth.ValueChanged += new System.EventHandler(this.UpDownRetievalDepth_ValueChanged);
            UpDownRetievalDepth.Location = new System.Drawing.Point(260, 36);
            UpDownRetievalDepth.Size = new System.Drawing.Size(40, 20);
            // Starts disabled because exact pages is the default limit. The CheckedChanged handler
            // enables it when depth is chosen.
            UpDownRetievalDepth.Enabled = false;
            grpSpider.Controls.Add(UpDownRetievalDepth);

            //Checkbox for Stay wihin URL
            this.chkInUrl = new System.Windows.Forms.CheckBox();
            // chkInUrl_Click runs after each click and leaves the box checked.
            this.chkInUrl.Click += new System.EventHandler(this.chkInUrl_Click);
            chkInUrl.Location = new System.Drawing.Point(400, 36);
            chkInUrl.Text = "Stay within URL";
            chkInUrl.Size = new System.Drawing.Size(200, 20);
            chkInUrl.Enabled = false;
            grpSpider.Controls.Add(chkInUrl);

            //radio button for exactnumber of pages
            radExactPages = new System.Windows.Forms.RadioButton();
            // The exact-pages radio is the second choice in the same group. Its Checked state is
            // the opposite of radRetievalDepth's whenever one of them is set.
            radExactPages.Location = new System.Drawing.Point(16, 76);
            radExactPages.Text = "Exact Number of pages";
            radExactPages.Size = new System.Drawing.Size(200, 20);
            // Exact page count is the default limit for the site source. The URL-list group sets
            // no default radio, so both of its radios start unchecked.
            radExactPages.Checked = true;
            grpSpider.Controls.Add(radExactPages);

            //updowncontrol for exact number of pages
            this.UpDownradExactPages = new System.Windows.Forms.NumericUpDown();
            this.UpDownradExactPages.ValueChanged += new System.EventHandler(this.UpDownradExactPages_ValueChanged);
            // NumericUpDown keeps its default range of 0 to 100 and default value 0 here.
            // setProjectData therefore needs stored page counts and depths within that range, or
            // the Value assignment throws.
            UpDownradExactPages.Location = new System.Drawing.Point(260, 76);
            UpDownradExactPages.Size = new System.Drawing.Size(40, 66);
            grpSpider.Controls.Add(UpDownradExactPages);
            sourceSitePage.Controls.Add(grpSpider);

            sourceTabControl.TabPages.Add(sourceSitePage);

            // 2. Second page URLResourceList

            // 2.1 basic setup
            labKey = new Label();

            // The URL-list sub-tab names a text file with one URL per line. The OK handler reads
            // that file through getURLList.
            labKey.Text = "URL List File";
            labKey.Top = 5;
            labKey.Width = 100;
            sourceURLPage.Controls.Add(labKey);
            // 2.2 use this page to browse for a file for the URL list
            this.txtStartURLList = new System.Windows.Forms.TextBox();
            // Holds the path chosen with Browse or typed by hand. The OK handler opens whatever
            // path is in the box at that time.
            txtStartURLList.Top = 5;
            txtStartURLList.Left = 100;
            txtStartURLList.Size = new Size(400, 20);
            sourceURLPage.Controls.Add(txtStartURLList);

            // Browse fills the path box and also appends the file's lines to projectData.urlList
            // at once; see btn_BrowseList_Click.
            this.btn_BrowseList = new System.Windows.Forms.Button();
            btn_BrowseList.Top = 5;
            btn_BrowseList.Left = 510;
            btn_BrowseList.Size = new Size(70, 25);
            btn_BrowseList.Text = "Browse";
            this.btn_BrowseList.Click += new System.EventHandler(this.btn_BrowseList_Click);
            sourceURLPage.Controls.Add(btn_BrowseList);


            // 2.1 .1 set up a group box
            this.grpSpider1 = new System.Windows.Forms.GroupBox();
            // Same layout as grpSpider, but for the URL-list source. The checkbox and radio write
            // to the same ProjectData fields, retreiveByDepth and stayInFullURL, while the
            // spinners go to the dialog's own fields.
            grpSpider1.Location = new Point(5, 30);
            grpSpider1.Size = new Size(590, 150);

            //grpSpider provides a temp group box for Spider, so parse can be 
            //independent of Site Source page
            grpSpider1.Text = "Crawl URL";

            //Radio Button for Retreival depth
            this.radRetievalDepth1 = new System.Windows.Forms.RadioButton();
            radRetievalDepth1.Location = new System.Drawing.Point(16, 36);
            radRetievalDepth1.Text = "Retreival depth";
            radRetievalDepth1.Size = new System.Drawing.Size(100, 20);
            // radRetievalDepth1_CheckedChanged toggles the spinners in this group the same way the
            // site group's handler does.
            radRetievalDepth1.CheckedChanged += new System.EventHandler(this.radRetievalDepth1_CheckedChanged);
            grpSpider1.Controls.Add(radRetievalDepth1);


            //Updowncontrol for Retevial Depth
            this.UpDownRetievalDepth1 = new System.Windows.Forms.NumericUpDown();
            this.UpDownRetievalDepth1.ValueChanged += new System.EventHandler(this.UpDownRetievalDepth1_ValueChanged);
            UpDownRetievalDepth1.Location = new System.Drawing.Point(260, 36);
            UpDownRetievalDepth1.Size = new System.Drawing.Size(40, 20);
            UpDownRetievalDepth1.Enabled = false;
            grpSpider1.Controls.Add(UpDownRetievalDepth1);

            //Checkbox for Stay wihin URL
            this.chkInUrl1 = new System.Windows.Forms.CheckBox();
            chkInUrl1.Location = new System.Drawing.Point(400, 36);
            chkInUrl1.Text = "Stay within URL";
            chkInUrl1.Size = new System.Drawing.Size(200, 20);
            // Disabled until depth is chosen. Unlike chkInUrl, this box has no click handler, so
            // it can be cleared normally.
            chkInUrl1.Enabled = false;
            grpSpider1.Controls.Add(chkInUrl1);

            //radio button for exactnumber of pages
            radExactPages1 = new System.Windows.Forms.RadioButton();
            radExactPages1.Location = new System.Drawing.Point(16, 76);
            radExactPages1.Text = "Exact Number of pages";
            radExactPages1.Size = new System.Drawing.Size(200, 20);
            grpSpider1.Controls.Add(radExactPages1);

            //updowncontrol for exact number of pages
            this.UpDownradExactPages1 = new System.Windows.Forms.NumericUpDown();
            // This ValueChanged handler is empty; the value is read only on OK.
            this.UpDownradExactPages1.ValueChanged += new System.EventHandler(this.UpDownradExactPages1_ValueChanged);
            UpDownradExactPages1.Location = new System.Drawing.Point(260, 76);
            UpDownradExactPages1.Size = new System.Drawing.Size(40, 66);
            grpSpider1.Controls.Add(UpDownradExactPages1);
            sourceURLPage.Controls.Add(grpSpider1);

            sourceTabControl.TabPages.Add(sourceURLPage);


            // The Source page is added to the outer tab control first and receives its nested
            // sub-tab control on the next line.
            tabControlExt.TabPages.Add(sourcePage);
            sourcePage.Controls.Add(sourceTabControl);

            //2 Setup the Offsite Tab
            offsitePage = new System.Windows.Forms.TabPage("Offsite");

            //Outer Group Box
            System.Windows.Forms.GroupBox grpSpiderOffSite = new GroupBox();
            // Outer group for the Offsite tab. Its caption is indented with spaces, and the
            // caption-less checkbox placed at x=10 on the border line sits in front of the caption
            // text.
            grpSpiderOffSite.Location = new System.Drawing.Point(5, 5);
            grpSpiderOffSite.Size = new Size(590, 290);
            grpSpiderOffSite.Text = "     Follow Offsite Links";
            //Checkbox for outer group box - so that spider can follow offsite links or not
            chkFollowOffsiteLinks = new System.Windows.Forms.CheckBox();
            chkFollowOffsiteLinks.Location = new Point(10, 0);
            chkFollowOffsiteLinks.Size = new System.Drawing.Size(20, 20);
            chkFollowOffsiteLinks.Text = "";
            // Checked by default, and set before the CheckedChanged handler is attached, so the
            // handler does not run during construction. The dependent controls keep the enabled
            // states assigned below until the user toggles this box.
            chkFollowOffsiteLinks.Checked = true;
            // chkFollowOffsiteLinks_chkChanged enables or disables every offsite control, whatever
            // mode the combo shows.
            chkFollowOffsiteLinks.CheckedChanged += new System.EventHandler(this.chkFollowOffsiteLinks_chkChanged);
            grpSpiderOffSite.Controls.Add(chkFollowOffsiteLinks);
            //Label for Type
            System.Windows.Forms.Label lblMode = new Label();
            lblMode.Location = new Point(5, 30);
            lblMode.Size = new Size(150, 20);
            lblMode.Text = "Crawling Mode";
            grpSpiderOffSite.Controls.Add(lblMode);
            //The type combobox for offsisite page should be auto
            cmbSpiderMode = new System.Windows.Forms.ComboBox();
            // Mode combo holding "Auto" and "Manual". The OK handler compares its Text with
            // "Auto", so only that exact text counts as Auto.
            cmbSpiderMode.Location = new Point(160, 30);
            cmbSpiderMode.Size = new Size(300, 20);
            cmbSpiderMode.Items.AddRange(new object[]
            {
                "Auto",
                "Manual"
            });
            // Sets the combo's edit text to Auto. setProjectData later assigns Text directly, and
            // the OK handler reads Text back the same way.
            cmbSpiderMode.SelectedText = "Auto";
            // Attached after the initial text is set, so that assignment does not fire it.
            // Choosing Auto (index 0) later disables the offsite crawl controls.
            cmbSpiderMode.SelectedValueChanged += new System.EventHandler(this.cmbSpiderMode_SelectedValueChanged);
            grpSpiderOffSite.Controls.Add(cmbSpiderMode);
            //Label for follow offsite links
            //The follow Offsite Link controlbox
            lblMode = new Label();
            lblMode.Location = new Point(5, 60);
            lblMode.Size = new Size(140, 20);
            lblMode.Text = "Follow Offsite Links";
            grpSpiderOffSite.Controls.Add(lblMode);
            cmbOffsiteLinks = new System.Windows.Forms.ComboBox();
            cmbOffsiteLinks.Location = new Point(160, 60);
            cmbOffsiteLinks.Size = new Size(300, 20);
            // Disabled at start to match the default Auto mode. It is enabled again by choosing
            // Manual or by re-checking the follow-offsite box.
            cmbOffsiteLinks.Enabled = false;
            cmbOffsiteLinks.Items.AddRange(new object[]
            {
                "Once",
                "Crawl"
            });
            // Starts as "Once". The OK handler stores offsitePageOnce as true only for that exact
            // text.
            cmbOffsiteLinks.SelectedText = "Once";

            grpSpiderOffSite.Controls.Add(cmbOffsiteLinks);

            // GroupBox For OffSite Spider
            grpSpiderOff = new System.Windows.Forms.GroupBox();
            // Crawl limits for pages reached through offsite links, with the same choice between
            // depth and exact count as the source groups.
            grpSpiderOff.Location = new Point(5, 90);
            grpSpiderOff.Size = new Size(590, 150);

            //grpSpiderOff provides a temp group box for Spider, so parse can be 
            //independent of Site Source page
            grpSpiderOff.Text = "Crawl";

            //Radio Button for Retreival depth
            this.radRetievalDepthOff = new System.Windows.Forms.RadioButton();
            radRetievalDepthOff.Location = new System.Drawing.Point(16, 36);
            radRetievalDepthOff.Text = "Retreival depth";
            this.radRetievalDepthOff.CheckedChanged += new System.EventHandler(this.radRetievalDepthOff_CheckedChanged);
            radRetievalDepthOff.Size = new System.Drawing.Size(150, 20);
            grpSpiderOff.Controls.Add(radRetievalDepthOff);
            // The whole group starts disabled, consistent with Auto mode; child controls inside a
            // disabled group cannot be used.
            grpSpiderOff.Enabled = false;

            //Updowncontrol for Retevial Depth
            this.UpDownRetievalDepthOff = new System.Windows.Forms.NumericUpDown();
            // Depth spinner for offsite crawling. It is enabled only while radRetievalDepthOff is
            // checked, through radRetievalDepthOff_CheckedChanged.
            UpDownRetievalDepthOff.Location = new System.Drawing.Point(260, 36);
            UpDownRetievalDepthOff.Size = new System.Drawing.Size(40, 20);
            UpDownRetievalDepthOff.Enabled = false;
            grpSpiderOff.Controls.Add(UpDownRetievalDepthOff);

            //Checkbox for Stay wihin URL
            this.chkInUrlOff = new System.Windows.Forms.CheckBox();
            chkInUrlOff.Location = new System.Drawing.Point(400, 36);
            chkInUrlOff.Text = "Stay within URL";
            chkInUrlOff.Size = new System.Drawing.Size(200, 20);
            chkInUrlOff.Enabled = false;
            grpSpiderOff.Controls.Add(chkInUrlOff);

            //radio button for exactnumber of pages
            radExactPagesOff = new System.Windows.Forms.RadioButton();
            radExactPagesOff.Location = new System.Drawing.Point(16, 76);
            radExactPagesOff.Text = "Exact Number of pages";
            radExactPagesOff.Size = new System.Drawing.Size(200, 20);
            radExactPagesOff.Checked = true;
            grpSpiderOff.Controls.Add(radExactPagesOff);

            //updowncontrol for exact number of pages
            this.UpDownradExactPagesOff = new System.Windows.Forms.NumericUpDown();
            UpDownradExactPagesOff.Location = new System.Drawing.Point(260, 76);
            UpDownradExactPagesOff.Size = new System.Drawing.Size(40, 66);
            // The offsite exact page count defaults to 1, while the source spinners start at the
            // control's default of 0.
            UpDownradExactPagesOff.Value = 1;
            grpSpiderOff.Controls.Add(UpDownradExactPagesOff);

            // Added directly to the tab page before the outer group box, so it comes earlier in
            // the page's control collection and is drawn in front of the outer box where the two
            // overlap.
            offsitePage.Controls.Add(grpSpiderOff);


            // The stop-site and base-URL options are created disabled. Checking follow-offsite
            // enables them, but switching the mode combo to Manual does not.
            chkStopSite = new System.Windows.Forms.CheckBox();
            chkStopSite.Location = new System.Drawing.Point(16, 245);
            chkStopSite.Text = "Stop Site if Data";
            chkStopSite.Size = new System.Drawing.Size(134, 20);
            chkStopSite.Enabled = false;
            grpSpiderOffSite.Controls.Add(chkStopSite);
            // The stop-site timing combo lists two choices. The OK handler reads only chkStopSite.
            cmbStopSite = new System.Windows.Forms.ComboBox();
            cmbStopSite.Location = new Point(150, 245);
            cmbStopSite.Size = new Size(300, 20);
            cmbStopSite.Items.AddRange(new object[]
            {
                "Immedietely",
                "After All Threads Done"
            });
            cmbStopSite.SelectedText = "After All Threads Done";
            cmbStopSite.Enabled = false;
            grpSpiderOffSite.Controls.Add(cmbStopSite);

            // Maps to projectData.crawlBaseURL, which the OK handler only ever sets to true.
            chkBaseURL = new System.Windows.Forms.CheckBox();
            chkBaseURL.Location = new System.Drawing.Point(16, 270);
            chkBaseURL.Text = "Start with Base URL";
            chkBaseURL.Size = new System.Drawing.Size(150, 20);
            chkBaseURL.Enabled = false;
            grpSpiderOffSite.Controls.Add(chkBaseURL);

            // The outer group box is added after grpSpiderOff, so the inner crawl group stays in
            // front of it.
            offsitePage.Controls.Add(grpSpiderOffSite);
            tabControlExt.TabPages.Add(offsitePage);

            //3. URLFilter
            URLFilterPage = new System.Windows.Forms.TabPage("URL Filter");
            // The URL Filter tab has two keyword boxes on the left and the valid-domain list on
            // the right.
            Label labFilter = new Label();
            labFilter.Location = new Point(5, 5);
            labFilter.Text = "URL must contain key words";
            labFilter.Size = new Size(200, 20);
            URLFilterPage.Controls.Add(labFilter);
            //url must contain text
            txtURLMustKeywords = new TextBox();
            // URL must-contain keywords, one per line. On OK each non-blank trimmed line becomes
            // an entry in projectData.urlInWords.
            txtURLMustKeywords.Multiline = true;
            txtURLMustKeywords.Location = new Point(5, 30);
            txtURLMustKeywords.Size = new Size(300, 100);
            URLFilterPage.Controls.Add(txtURLMustKeywords);
            //url must not contain text
            labFilter = new Label();
            labFilter.Location = new Point(5, 140);
            labFilter.Text = "URL must NOT contain key words";
            labFilter.Size = new Size(200, 20);
            URLFilterPage.Controls.Add(labFilter);
            // URL must-not-contain keywords, one per line, stored in projectData.urlOutWords in
            // the same way.
            txtURLNotKeywords = new TextBox();
            txtURLNotKeywords.Multiline = true;
            txtURLNotKeywords.Location = new Point(5, 165);
            txtURLNotKeywords.Size = new Size(300, 100);
            URLFilterPage.Controls.Add(txtURLNotKeywords);

            //2 Valid url such as root domains
            chkValidURL = new CheckBox();
            // When checked, OK sets hasValidRootDomain to true. The handler never sets it to
            // false, so with the box unchecked the field keeps whatever InitProjectData gave it.
            chkValidURL.Location = new Point(320, 10);
            chkValidURL.Text = "URL must have valid root domain";
            chkValidURL.Size = new Size(200, 20);
            URLFilterPage.Controls.Add(chkValidURL);

            labFilter = new Label();
            labFilter.Location = new Point(320, 50);
            labFilter.Text = "Valid domains";
            labFilter.Size = new Size(100, 20);
            URLFilterPage.Controls.Add(labFilter);

            // Lists the domains loaded from the file. The selection, not the whole list, is what
            // the OK handler saves.
            this.lbValidDomains = new ListBox();
            lbValidDomains.Location = new Point(320, 70);
            lbValidDomains.Size = new Size(260, 195);
            // MultiExtended allows selecting with Shift and Ctrl. On OK every selected item is
            // appended to projectData.validDomains.
            lbValidDomains.SelectionMode = SelectionMode.MultiExtended;
            // Fills the list from the domain file read at the top of the constructor; an empty
            // file or a failed read leaves the list empty.
            for (int i = 0; i < validDomains.Count; i++)
            {
                lbValidDomains.Items.Add(validDomains[i]);
            }
            URLFilterPage.Controls.Add(lbValidDomains);
            //3. Page Last modified By date URLFilter
            System.Windows.Forms.GroupBox grpDateTimeModified = new GroupBox();
            // Bottom strip of the URL Filter tab holding the last-modified date and time.
            grpDateTimeModified.Location = new Point(5, 270);
            grpDateTimeModified.Size = new Size(590, 50);

            // When checked, the OK handler sets lastPageMod from the date and time boxes. When
            // unchecked, lastPageMod keeps the value InitProjectData gave it.
            this.chkLastMod = new CheckBox();
            chkLastMod.Location = new Point(16, 16);
            chkLastMod.Text = "Page Last Modified Since";
            chkLastMod.Size = new Size(200, 20);
            grpDateTimeModified.Controls.Add(chkLastMod);

            labFilter = new Label();
            labFilter.Location = new Point(255, 16);
            labFilter.Text = "Date";
            labFilter.Size = new Size(45, 20);
            grpDateTimeModified.Controls.Add(labFilter);

            txtDate = new MaskedTextBox();
            txtDate.Location = new Point(300, 16);
            txtDate.Size = new Size(70, 20);
            // With a DateTime validating type, the masked box tries to convert its text when it is
            // validated and reports the result through TypeValidationCompleted.
            txtDate.ValidatingType = typeof(System.DateTime);
            // The validation handler rejects text that is not a date and dates later than now,
            // showing a tooltip in both cases.
            this.txtDate.TypeValidationCompleted += new System.Windows.Forms.TypeValidationEventHandler(this.txtDate_TypeValidationCompleted);
            this.txtDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDate_KeyDown);
            // '#' marks unfilled positions in the mask.
            txtDate.PromptChar = '#';
            // The mask takes two digits, two digits and four digits separated by slashes. The OK
            // handler parses the text with DateTime.Parse, so the order of day and month follows
            // the current culture.
            txtDate.Mask = "00/00/0000";
            toolTip1.SetToolTip(this.txtDate, "My txtDate");
            grpDateTimeModified.Controls.Add(txtDate);

            //time
            labFilter = new Label();
            labFilter.Location = new Point(405, 16);
            labFilter.Text = "Time";
            labFilter.Size = new Size(45, 20);
            grpDateTimeModified.Controls.Add(labFilter);

            txtTime = new MaskedTextBox();
            txtTime.Location = new Point(450, 16);
            txtTime.Size = new Size(70, 20);
            // Three two-digit parts separated by colons. On OK the text is split on ':' and each
            // part is range-checked before use.
            txtTime.Mask = "00:00:00";
            txtTime.Text = "00:00:00";
            toolTip1.SetToolTip(this.txtTime, "My checkBox1");
            grpDateTimeModified.Controls.Add(txtTime);
            URLFilterPage.Controls.Add(grpDateTimeModified);
            tabControlExt.TabPages.Add(URLFilterPage);



            //4 //Link Filter
            LinkFilterPage = new System.Windows.Forms.TabPage("LinkFilter");

            //1. LinkFilter - based on context around the link
            //a) context is equal to a certain string
            chkContextEqual = new CheckBox();
            // The three context checkboxes act as one exclusive choice. Each MouseClick handler
            // clears the other two boxes and enables only its own row of text boxes.
            chkContextEqual.Location = new Point(10, 10);
            chkContextEqual.Text = "Include Link if Context Equals";
            chkContextEqual.Size = new Size(300, 20);
            // MouseClick is raised only by real mouse clicks. Checked changes made in code, such
            // as those in setProjectData, do not run this handler or change which text boxes are
            // enabled.
            chkContextEqual.MouseClick += new MouseEventHandler(this.chkContextEqual_MouseClick);
            LinkFilterPage.Controls.Add(chkContextEqual);

            labFilter = new Label();
            labFilter.Location = new Point(10, 40);
            labFilter.Text = "ContextInner";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextInner = new TextBox();
            txtContextInner.Location = new Point(100, 40);
            txtContextInner.Size = new Size(90, 50);
            txtContextInner.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextInner);

            labFilter = new Label();
            labFilter.Location = new Point(200, 40);
            labFilter.Text = "ContextLeft";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextLeft = new TextBox();
            txtContextLeft.Location = new Point(300, 40);
            txtContextLeft.Size = new Size(90, 50);
            txtContextLeft.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextLeft);
            labFilter = new Label();
            labFilter.Location = new Point(400, 40);
            labFilter.Text = "ContextRight";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextRight = new TextBox();
            txtContextRight.Location = new Point(500, 40);
            txtContextRight.Size = new Size(90, 50);
            txtContextRight.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextRight);




            //b) context starts in a certain manner

            chkContextStart = new CheckBox();
            // Context Starts is the only context filter that starts out checked.
            chkContextStart.Location = new Point(10, 100);
            chkContextStart.Text = "Include Link if Context Starts";
            chkContextStart.Size = new Size(300, 20);
            chkContextStart.MouseClick += new MouseEventHandler(this.chkContextStart_MouseClick);
            LinkFilterPage.Controls.Add(chkContextStart);

            labFilter = new Label();
            labFilter.Location = new Point(10, 130);
            labFilter.Text = "ContextInner";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextInnerSt = new TextBox();
            txtContextInnerSt.Location = new Point(100, 130);
            txtContextInnerSt.Size = new Size(90, 50);
            txtContextInnerSt.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextInnerSt);

            labFilter = new Label();
            labFilter.Location = new Point(200, 130);
            labFilter.Text = "ContextLeft";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextLeftSt = new TextBox();
            txtContextLeftSt.Location = new Point(300, 130);
            txtContextLeftSt.Size = new Size(90, 50);
            txtContextLeftSt.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextLeftSt);
            labFilter = new Label();
            labFilter.Location = new Point(400, 130);
            labFilter.Text = "ContextRight";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextRightSt = new TextBox();
            txtContextRightSt.Location = new Point(500, 130);
            txtContextRightSt.Size = new Size(90, 50);
            txtContextRightSt.Multiline = true;
            LinkFilterPage.Controls.Add(txtContextRightSt);


            //c)context contains something that one inputs
            chkContextContains = new CheckBox();
            chkContextContains.Location = new Point(10, 190);
            chkContextContains.Text = "Include Link if Context Contains";
            chkContextContains.Size = new Size(300, 20);
            chkContextContains.MouseClick += new MouseEventHandler(this.chkContextContains_MouseClick);
            LinkFilterPage.Controls.Add(chkContextContains);

            labFilter = new Label();
            labFilter.Location = new Point(10, 220);
            labFilter.Text = "ContextInner";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextInnerCo = new TextBox();
            txtContextInnerCo.Multiline = true;
            txtContextInnerCo.Location = new Point(100, 220);
            txtContextInnerCo.Size = new Size(90, 50);
            LinkFilterPage.Controls.Add(txtContextInnerCo);

            labFilter = new Label();
            labFilter.Location = new Point(200, 220);
            labFilter.Text = "ContextLeft";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextLeftCo = new TextBox();
            txtContextLeftCo.Multiline = true;
            txtContextLeftCo.Location = new Point(300, 220);
            txtContextLeftCo.Size = new Size(90, 50);
            LinkFilterPage.Controls.Add(txtContextLeftCo);
            labFilter = new Label();
            labFilter.Location = new Point(400, 220);
            labFilter.Text = "ContextRight";
            labFilter.Size = new Size(90, 20);
            LinkFilterPage.Controls.Add(labFilter);
            txtContextRightCo = new TextBox();
            txtContextRightCo.Multiline = true;
            txtContextRightCo.Location = new Point(500, 220);
            txtContextRightCo.Size = new Size(90, 50);
            LinkFilterPage.Controls.Add(txtContextRightCo);

            // The initial enabled state matches the default Context Starts choice, so only the
            // Start row can be edited. Text in disabled rows is still saved on OK.
            txtContextInner.Enabled = false;
            txtContextLeft.Enabled = false;
            txtContextRight.Enabled = false;

            // Set in code, so the MouseClick handler does not run. That is why the enabled states
            // of the three rows are assigned explicitly around this line.
            chkContextStart.Checked = true;
            txtContextInnerSt.Enabled = true;
            txtContextLeftSt.Enabled = true;
            txtContextRightSt.Enabled = true;

            txtContextInnerCo.Enabled = false;
            txtContextLeftCo.Enabled = false;
            txtContextRightCo.Enabled = false;

            tabControlExt.TabPages.Add(LinkFilterPage);


            ///////////////////
            // 5. TextFilter
            // when text must be present
            //1. Text that must exist in the page for further analysis of a url to happen
            TextFilterPage = new System.Windows.Forms.TabPage("Text Filter");
            // The Text Filter tab holds the page text box on the left and the AND/OR condition on
            // the right.
            labFilter = new Label();
            labFilter.Location = new Point(5, 16);
            labFilter.Text = "Page must contain the following text to extract data";
            labFilter.Size = new Size(300, 20);
            TextFilterPage.Controls.Add(labFilter);

            // Required page text, one entry per line. On OK, only when this box is not empty, each
            // non-blank trimmed line goes to pageMustWords and the radio choice goes to
            // pageFilterTextConditionOr.
            txtPageText = new TextBox();
            txtPageText.Location = new Point(5, 36);
            txtPageText.Multiline = true;
            txtPageText.Size = new Size(300, 264);
            TextFilterPage.Controls.Add(txtPageText);

            GroupBox grpBoxFunction = new GroupBox();
            grpBoxFunction.Location = new Point(310, 30);
            grpBoxFunction.Text = "Condition";
            grpBoxFunction.Size = new Size(280, 100);

            // Neither condition radio is checked by default. With neither checked, OK stores
            // pageFilterTextConditionOr as false.
            radCondOR = new System.Windows.Forms.RadioButton();
            radCondOR.Location = new System.Drawing.Point(16, 16);
            radCondOR.Text = "OR (match any text)";
            radCondOR.Size = new System.Drawing.Size(250, 20);
            grpBoxFunction.Controls.Add(radCondOR);

            radCondAnd = new System.Windows.Forms.RadioButton();
            radCondAnd.Location = new System.Drawing.Point(16, 56);
            radCondAnd.Text = "AND (match all texts)";
            radCondAnd.Size = new System.Drawing.Size(250, 20);
            grpBoxFunction.Controls.Add(radCondAnd);
            TextFilterPage.Controls.Add(grpBoxFunction);

            tabControlExt.TabPages.Add(TextFilterPage);





            //5. DataFilter
            DataFilterPage = new System.Windows.Forms.TabPage("Data Filter");
            //1. emailFilter

            Label labEmailFilter = new Label();
            // The left half of the Data Filter tab is the email filter area. Its settings are
            // edited in EmailFilterDlg, which is opened by the button below.
            labEmailFilter.Location = new Point(5, 10);
            labEmailFilter.Text = "Email filter settings";
            labEmailFilter.Size = new Size(150, 20);
            DataFilterPage.Controls.Add(labEmailFilter);

            System.Windows.Forms.DataGridView dataGridView1 = new DataGridView();
            dataGridView1.Location = new Point(5, 30);
            dataGridView1.Text = "Email filter settings";
            dataGridView1.Size = new Size(290, 150);
            DataFilterPage.Controls.Add(dataGridView1);

            Button dataFilterBtn = new Button();
            dataFilterBtn.Location = new Point(80, 185);
            dataFilterBtn.Text = "Set Email Filter";
            dataFilterBtn.Size = new Size(150, 25);
            // Opens EmailFilterDlg. The qualifiers chosen there are appended to projectData's
            // lists when that dialog returns OK.
            dataFilterBtn.Click += new System.EventHandler(this.btnEmailFilter_Click);
            DataFilterPage.Controls.Add(dataFilterBtn);


            Label labPhoneFilter = new Label();
            labPhoneFilter.Location = new Point(305, 10);
            labPhoneFilter.Text = "Phone must contain";
            labPhoneFilter.Size = new Size(150, 20);
            DataFilterPage.Controls.Add(labPhoneFilter);

            // Words a phone entry must contain, one per line, stored in projectData.phoneMustWords
            // on OK.
            txtPhoneReq = new TextBox();
            txtPhoneReq.Location = new Point(305, 35);
            txtPhoneReq.Multiline = true;
            txtPhoneReq.Size = new Size(280, 80);
            DataFilterPage.Controls.Add(txtPhoneReq);

            Label labFaxFilter = new Label();
            labFaxFilter.Location = new Point(310, 120);
            labFaxFilter.Text = "Fax must contain";
            labFaxFilter.Size = new Size(150, 20);
            DataFilterPage.Controls.Add(labFaxFilter);

            // Words a fax entry must contain, one per line, stored in projectData.faxMustWords on
            // OK.
            txtFaxReq = new TextBox();
            txtFaxReq.Location = new Point(305, 145);
            txtFaxReq.Multiline = true;
            txtFaxReq.Size = new Size(280, 80);
            DataFilterPage.Controls.Add(txtFaxReq);

            Label labNoSiteExtract = new Label();
            labNoSiteExtract.Location = new Point(5, 230);
            labNoSiteExtract.Text = "Do not extract from these sites";
            labNoSiteExtract.Size = new Size(250, 20);
            DataFilterPage.Controls.Add(labNoSiteExtract);

            // Sites to exclude from extraction, one per line, stored in projectData.avoidSiteWords
            // on OK.
            txtNoSiteExtract = new TextBox();
            txtNoSiteExtract.Location = new Point(5, 255);
            txtNoSiteExtract.Multiline = true;
            txtNoSiteExtract.Size = new Size(580, 40);
            DataFilterPage.Controls.Add(txtNoSiteExtract);

            tabControlExt.TabPages.Add(DataFilterPage);


            //6. Parser 
            ParserPage = new System.Windows.Forms.TabPage("Parser");
            //1. phone and fax options
            GroupBox grpBoxPhone = new GroupBox();
            grpBoxPhone.Location = new Point(5, 10);
            grpBoxPhone.Text = "Phone And Fax Options";
            grpBoxPhone.Size = new Size(290, 190);

            Label labPhonePrefix = new Label();
            labPhonePrefix.Location = new Point(5, 20);
            labPhonePrefix.Text = "Phone Prefix";
            labPhonePrefix.Size = new Size(150, 20);
            grpBoxPhone.Controls.Add(labPhonePrefix);

            // Phone prefixes, one per line, stored in projectData.acceptablePhonePrefixes on OK.
            txtPhonePrefix = new System.Windows.Forms.TextBox();
            txtPhonePrefix.Location = new Point(5, 45);
            txtPhonePrefix.Multiline = true;
            // Default phone prefixes separated by CRLF. setProjectData replaces them with the
            // saved list, even when that list holds only its placeholder.
            txtPhonePrefix.Text = "Tel\r\nPhone\r\nTelephone\r\nPh\r\ntoll free\r\ntoll-free";
            txtPhonePrefix.Size = new Size(280, 40);
            grpBoxPhone.Controls.Add(txtPhonePrefix);

            Label labFaxPrefix = new Label();
            labFaxPrefix.Location = new Point(5, 85);
            labFaxPrefix.Text = "Fax Prefix";
            labFaxPrefix.Size = new Size(150, 20);
            grpBoxPhone.Controls.Add(labFaxPrefix);

            txtFaxPrefix = new System.Windows.Forms.TextBox();
            txtFaxPrefix.Location = new Point(5, 105);
            txtFaxPrefix.Multiline = true;
            // Default fax prefixes, saved on OK in the same way to
            // projectData.acceptableFaxPrefixes.
            txtFaxPrefix.Text = "Fx\r\nFax\r\nFacsimilie";
            txtFaxPrefix.Size = new Size(280, 40);
            grpBoxPhone.Controls.Add(txtFaxPrefix);

            Label labNumberLength = new Label();
            labNumberLength.Location = new Point(5, 150);
            labNumberLength.Text = "Number Length";
            labNumberLength.Size = new Size(150, 20);

            NumericUpDown txtNumberLength = new NumericUpDown();
            txtNumberLength.Location = new Point(200, 150);
            txtNumberLength.Size = new Size(40, 20);

            ParserPage.Controls.Add(grpBoxPhone);

            // 2. Extract Meta Options Option
            GroupBox metaOption = new GroupBox();
            metaOption.Location = new Point(310, 10);
            metaOption.Text = "Meta Tags Options";
            metaOption.Size = new Size(280, 200);

            Label labMaxTitle = new Label();
            labMaxTitle.Location = new Point(5, 20);
            labMaxTitle.Text = "Title chars max";
            labMaxTitle.Size = new Size(150, 20);
            metaOption.Controls.Add(labMaxTitle);

            NumericUpDown txtTitleMax = new NumericUpDown();
            txtTitleMax.Location = new Point(200, 20);
            txtTitleMax.Size = new Size(30, 20);
            metaOption.Controls.Add(txtTitleMax);

            Label labMaxMeta = new Label();
            labMaxMeta.Location = new Point(5, 45);
            labMaxMeta.Text = "Description Chars max";
            labMaxMeta.Size = new Size(150, 20);
            metaOption.Controls.Add(labMaxMeta);

            NumericUpDown txtMetaMax = new NumericUpDown();
            txtMetaMax.Location = new Point(200, 45);
            txtMetaMax.Size = new Size(30, 20);
            metaOption.Controls.Add(txtMetaMax);

            Label labMaxKeyword = new Label();
            labMaxKeyword.Location = new Point(5, 70);
            labMaxKeyword.Text = "Key Words Chars Max";
            labMaxKeyword.Size = new Size(150, 20);
            metaOption.Controls.Add(labMaxKeyword);

            NumericUpDown txtKeywordMax = new NumericUpDown();
            txtKeywordMax.Location = new Point(200, 70);
            txtKeywordMax.Size = new Size(30, 20);
            metaOption.Controls.Add(txtKeywordMax);

            Label labMaxBody = new Label();
            labMaxBody.Location = new Point(5, 95);
            labMaxBody.Text = "Body Text Chars Max";
            labMaxBody.Size = new Size(150, 20);
            metaOption.Controls.Add(labMaxBody);

            NumericUpDown txtBodyMax = new NumericUpDown();
            txtBodyMax.Location = new Point(200, 95);
            txtBodyMax.Size = new Size(30, 20);
            metaOption.Controls.Add(txtBodyMax);

            Label labPageSize = new Label();
            labPageSize.Location = new Point(5, 120);
            labPageSize.Text = "Page size";
            labPageSize.Size = new Size(100, 20);
            metaOption.Controls.Add(labPageSize);

            ComboBox cmbBoxPageSize = new ComboBox();
            cmbBoxPageSize.Location = new Point(125, 120);
            cmbBoxPageSize.Size = new Size(130, 20);
            cmbBoxPageSize.Items.AddRange(new object[]
            {
                "Bytes",
                "KBytes"
            });
            metaOption.Controls.Add(cmbBoxPageSize);

            Label labDateFormat = new Label();
            labDateFormat.Location = new Point(5, 145);
            labDateFormat.Text = "Date Format";
            labDateFormat.Size = new Size(100, 20);
            metaOption.Controls.Add(labDateFormat);

            ComboBox cmbDateFormat = new ComboBox();
            cmbDateFormat.Location = new Point(125, 145);
            cmbDateFormat.Size = new Size(130, 20);
            cmbDateFormat.Items.AddRange(new object[]
            {
                "mm/dd/yyyy",
                "dd/mm/yyyy",
                "mm-dd-yy",
                "dd-mm-yy",
                "mm.dd.yyyy",
                "dd.mm.yyyy"
            });
            metaOption.Controls.Add(cmbDateFormat);

            Label labMaxNote = new Label();
            labMaxNote.Location = new Point(5, 170);
            labMaxNote.Text = "Set 0 to use Maximum possible Chars";
            labMaxNote.Size = new Size(280, 20);
            metaOption.Controls.Add(labMaxNote);

            labMaxNote = new Label();
            labMaxNote.Location = new Point(5, 210);
            labMaxNote.Text = "Maximum PagesPer Site";
            labMaxNote.Size = new Size(200, 20);

            NumericUpDown txtpagesPerSite = new NumericUpDown();
            txtpagesPerSite.Location = new Point(210, 210);
            txtpagesPerSite.Size = new Size(30, 20);

            CheckBox chkWholePhrase = new CheckBox();
            chkWholePhrase.Location = new Point(260, 210);
            chkWholePhrase.Text = "KeyWord Density By Whole Phrase";
            chkWholePhrase.Size = new Size(250, 20);

            labMaxNote = new Label();
            labMaxNote.Location = new Point(5, 235);
            labMaxNote.Text = "Maximum Data Records";
            labMaxNote.Size = new Size(200, 20);

            NumericUpDown txtMaxRecords = new NumericUpDown();
            txtMaxRecords.Location = new Point(210, 235);
            txtMaxRecords.Size = new Size(30, 20);

            CheckBox chkSearchEngine = new CheckBox();
            chkSearchEngine.Location = new Point(260, 235);
            chkSearchEngine.Text = "Extract Data From Search Engine Host";
            chkSearchEngine.Size = new Size(290, 20);



            Label labBinFileTypes = new Label();
            labBinFileTypes.Location = new Point(5, 260);
            labBinFileTypes.Text = "Binary File Types Not To Be Parsed";
            labBinFileTypes.Size = new Size(300, 20);
            ParserPage.Controls.Add(labBinFileTypes);
            // Extensions of files that should not be parsed, written as one comma-separated line.
            this.txtAvoidBinFile = new TextBox();
            txtAvoidBinFile.Location = new Point(5, 285);
            txtAvoidBinFile.Size = new Size(580, 20);
            // Default list of extensions. The OK handler splits it on commas only and stores each
            // piece unchanged, so spaces around commas stay in the entries.
            this.txtAvoidBinFile.Text = "zip,exe,swf,pdf,gif,jpg,jpeg,png,bmp,tiff,tif,xbm,mpg,avi,ani,mpeg,mov,wav,riff,mp3,mid,mp2,arc,gz,z,arj,lha,bh,tar,jar,cab,rar,tar,ace,class,cla,js,css,ico,rmi,doc";
            ParserPage.Controls.Add(this.txtAvoidBinFile);
            tabControlExt.TabPages.Add(ParserPage);


            // 7 Connection
            ConnectionPage = new System.Windows.Forms.TabPage("Connection");
            // The Connection tab holds timing limits, the agent string, the login and the proxy
            // settings.
            Label labMaxThreadTime = new Label();
            labMaxThreadTime.Location = new Point(5, 10);
            labMaxThreadTime.Text = "Abort Thread if no Activity for more than";
            labMaxThreadTime.Size = new Size(265, 20);
            ConnectionPage.Controls.Add(labMaxThreadTime);

            // Idle limit in seconds; the value is saved as projectData.maxSleepTime.
            this.UpDownMaxThreadTime = new System.Windows.Forms.NumericUpDown();
            UpDownMaxThreadTime.Location = new Point(270, 10);
            UpDownMaxThreadTime.Size = new Size(50, 20);
            // setProjectData fills this spinner from maxSleepTime divided by 1000, so a stored
            // 5000 shows as 5.
            UpDownMaxThreadTime.Value = 1;
            ConnectionPage.Controls.Add(UpDownMaxThreadTime);

            labMaxThreadTime = new Label();
            labMaxThreadTime.Location = new Point(345, 10);
            labMaxThreadTime.Text = "Seconds";
            labMaxThreadTime.Size = new Size(300, 20);
            ConnectionPage.Controls.Add(labMaxThreadTime);


            labMaxThreadTime = new Label();
            labMaxThreadTime.Location = new Point(5, 35);
            labMaxThreadTime.Text = "                             Stop Crawling after";
            labMaxThreadTime.Size = new Size(265, 20);
            ConnectionPage.Controls.Add(labMaxThreadTime);

            this.UpDownMaxSpiderTime = new System.Windows.Forms.NumericUpDown();
            UpDownMaxSpiderTime.Location = new Point(270, 35);
            UpDownMaxSpiderTime.Size = new Size(50, 20);
            // Total crawl time in minutes, saved as projectData.maxCrawlTime. The stored value
            // must stay within the spinner's 0 to 100 range when it is loaded.
            UpDownMaxSpiderTime.Value = 2;
            ConnectionPage.Controls.Add(UpDownMaxSpiderTime);

            labMaxThreadTime = new Label();
            labMaxThreadTime.Location = new Point(345, 35);
            labMaxThreadTime.Text = "Minutes";
            labMaxThreadTime.Size = new Size(300, 20);
            ConnectionPage.Controls.Add(labMaxThreadTime);


            labMaxThreadTime = new Label();
            labMaxThreadTime.Location = new Point(5, 60);
            labMaxThreadTime.Text = "Act as Agent";
            labMaxThreadTime.Size = new Size(100, 20);
            ConnectionPage.Controls.Add(labMaxThreadTime);

            // Agent string sent while crawling. The combo is editable, and the OK handler stores
            // its Text, so a typed value is used just like a listed one.
            this.cmbAgent = new ComboBox();
            cmbAgent.Location = new Point(110, 60);
            cmbAgent.Size = new Size(200, 20);
            cmbAgent.Items.AddRange(new object[]
            {
                "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)",
                "MGET 1.0",
                "Netscape/4.5 (WindowsNT;8-bit)",
                "Opera/6.05 (Windows 2000; U)"
            });
            // Sets only the edit text shown at first. setProjectData later overwrites it with the
            // saved agent.
            cmbAgent.SelectedText = "Mozilla/4.0 (compatible; MSIE 5.01";
            ConnectionPage.Controls.Add(cmbAgent);

            //1. Authentification
            GroupBox grpBoxLogin = new GroupBox();
            // Login group for the sites being crawled.
            grpBoxLogin.Location = new Point(5, 85);
            grpBoxLogin.Text = "Login";
            grpBoxLogin.Size = new Size(580, 95);


            // Basic authentication flag. The user name and password are saved to projectData
            // whether or not this box is checked.
            this.chkBasicAuth = new CheckBox();
            chkBasicAuth.Location = new Point(5, 18);
            chkBasicAuth.Text = "Specify Authentication information. ";
            chkBasicAuth.Size = new Size(350, 20);
            chkBasicAuth.Checked = false;
            grpBoxLogin.Controls.Add(chkBasicAuth);

            Label loguser = new Label();
            loguser.Text = "User Name";
            loguser.Location = new Point(5, 43);
            loguser.Size = new Size(100, 20);
            grpBoxLogin.Controls.Add(loguser);

            this.txtUser = new TextBox();
            txtUser.Location = new Point(110, 43);
            txtUser.Size = new Size(100, 20);
            grpBoxLogin.Controls.Add(txtUser);

            Label loguser1 = new Label();
            loguser1.Text = "PassWord";
            loguser1.Location = new Point(5, 68);
            loguser1.Size = new Size(100, 20);
            grpBoxLogin.Controls.Add(loguser1);

            txtPassWord = new TextBox();
            txtPassWord.Location = new Point(110, 68);
            txtPassWord.Size = new Size(100, 20);
            // The password is masked with the system password character on screen only; its text
            // is copied unchanged on OK.
            txtPassWord.UseSystemPasswordChar = true;
            grpBoxLogin.Controls.Add(txtPassWord);


            ConnectionPage.Controls.Add(grpBoxLogin);

            //2. Proxy related things
            GroupBox grpBoxProxy = new GroupBox();
            grpBoxProxy.Location = new Point(5, 190);
            grpBoxProxy.Text = "Proxy";
            grpBoxProxy.Size = new Size(580, 120);

            // Direct connection and proxy radios share grpBoxProxy, so checking one unchecks the
            // other.
            radDirect = new System.Windows.Forms.RadioButton();
            radDirect.Location = new System.Drawing.Point(5, 20);
            radDirect.Text = "Direct Internet Connection (No Proxy)";
            radDirect.Size = new System.Drawing.Size(300, 20);
            // Direct connection is the default. OK stores noProxy as the opposite of
            // radProxy.Checked.
            radDirect.Checked = true;
            grpBoxProxy.Controls.Add(radDirect);

            Label logaddress = new Label();
            logaddress.Text = "Address";
            logaddress.Location = new Point(310, 20);
            logaddress.Size = new Size(85, 20);
            grpBoxProxy.Controls.Add(logaddress);

            this.txtAddress = new TextBox();
            txtAddress.Location = new Point(400, 20);
            txtAddress.Size = new Size(100, 20);
            grpBoxProxy.Controls.Add(txtAddress);


            // Proxy choice. The address, port and credentials beside it are stored whichever radio
            // is checked.
            radProxy = new System.Windows.Forms.RadioButton();
            radProxy.Location = new System.Drawing.Point(5, 45);
            radProxy.Text = "Use Proxy";
            radDirect.Size = new System.Drawing.Size(300, 20);
            grpBoxProxy.Controls.Add(radProxy);

            Label logport = new Label();
            logport.Text = "Port";
            logport.Location = new Point(310, 45);
            logport.Size = new Size(85, 20);
            grpBoxProxy.Controls.Add(logport);

            this.txtPort = new TextBox();
            txtPort.Location = new Point(400, 45);
            txtPort.Size = new Size(100, 20);
            // The port defaults to 80. It must parse as an integer or OK refuses to close the
            // dialog, but it is stored as text in PortProxy.
            txtPort.Text = "80";
            grpBoxProxy.Controls.Add(txtPort);


            Label loglogin = new Label();
            loglogin.Text = "User Name";
            loglogin.Location = new Point(310, 70);
            loglogin.Size = new Size(85, 20);
            grpBoxProxy.Controls.Add(loglogin);

            this.txtUserName = new TextBox();
            txtUserName.Location = new Point(400, 70);
            txtUserName.Size = new Size(100, 20);
            grpBoxProxy.Controls.Add(txtUserName);

            Label logpw = new Label();
            logpw.Text = "Password";
            logpw.Location = new Point(310, 95);
            logpw.Size = new Size(85, 20);
            grpBoxProxy.Controls.Add(logpw);

            this.mtxtPW = new TextBox();
            mtxtPW.Location = new Point(400, 95);
            mtxtPW.Size = new Size(100, 20);
            // Masks the proxy password on screen only.
            mtxtPW.UseSystemPasswordChar = true;
            grpBoxProxy.Controls.Add(mtxtPW);
            ConnectionPage.Controls.Add(grpBoxProxy);





            // The Connection tab is added after the Parser tab, so the tab order follows the order
            // of the Add calls.
            tabControlExt.TabPages.Add(ConnectionPage);

            /////////////8. OutputPage
            OutputPage = new System.Windows.Forms.TabPage("Output");
            // The Output tab holds the data folder on the left and the output choices on the
            // right.
            Label labOut = new System.Windows.Forms.Label();
            labOut.Location = new System.Drawing.Point(5, 10);
            labOut.Text = "Folder To Save Data";
            labOut.Size = new System.Drawing.Size(200, 20);
            OutputPage.Controls.Add(labOut);

            // Shows the chosen folder, which btnFolder_Click also writes to projectData.dataFolder;
            // the OK handler keeps what this box shows.
            txtDataFolder = new System.Windows.Forms.TextBox();
            txtDataFolder.Location = new Point(5, 35);
            txtDataFolder.Size = new Size(290, 20);
            OutputPage.Controls.Add(txtDataFolder);

            Button btnFolder = new System.Windows.Forms.Button();
            btnFolder.Location = new Point(100, 60);
            btnFolder.Size = new Size(100, 25);
            btnFolder.Text = "Browse";
            // The folder browser writes projectData.dataFolder at once, without waiting for OK.
            btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            OutputPage.Controls.Add(btnFolder);

            GroupBox grpBoxParams = new GroupBox();
            grpBoxParams.Location = new Point(5, 100);
            grpBoxParams.Size = new Size(290, 290);
            grpBoxParams.Text = "OpMode and Function selection";

            // Four exclusive output modes in one group box, with Contact Info as the default. OK
            // stores each radio's state in its own opMode flag, so only one flag ends up true.
            this.radNative = new System.Windows.Forms.RadioButton();
            // Contact Info is checked by default; setting another radio's Checked to true in
            // setProjectData clears it.
            this.radNative.Checked = true;
            this.radNative.Location = new Point(5, 20);
            this.radNative.Size = new Size(200, 20);
            this.radNative.Text = "Contact Info";
            grpBoxParams.Controls.Add(this.radNative);

            this.radStructured = new System.Windows.Forms.RadioButton();
            this.radStructured.Location = new Point(5, 45);
            this.radStructured.Size = new Size(200, 20);
            this.radStructured.Text = "Structured";
            grpBoxParams.Controls.Add(this.radStructured);

            this.radSemiStructured = new System.Windows.Forms.RadioButton();
            this.radSemiStructured.Location = new Point(5, 70);
            this.radSemiStructured.Size = new Size(200, 20);
            this.radSemiStructured.Text = "SemiStructured";
            grpBoxParams.Controls.Add(this.radSemiStructured);

            this.radUnStructured = new System.Windows.Forms.RadioButton();
            this.radUnStructured.Location = new Point(5, 95);
            this.radUnStructured.Size = new Size(200, 20);
            this.radUnStructured.Text = "UnStructured";
            grpBoxParams.Controls.Add(this.radUnStructured);


            cmbFuncs = new ComboBox();
            cmbFuncs.Location = new Point(5, 125);
            cmbFuncs.Size = new Size(200, 20);
            // Function names come from SpExtractor.getFunctionNames and are listed in the order
            // returned.
            System.Collections.Generic.List<string> ffNames = SpExtractor.getFunctionNames();
            for (int i = 0; i < ffNames.Count; i++)
            {
                cmbFuncs.Items.Add(ffNames[i]);
            }
            // Selecting index 0 requires getFunctionNames to return at least one name; on an empty
            // list the ComboBox throws.
            cmbFuncs.SelectedIndex = 0;
            grpBoxParams.Controls.Add(cmbFuncs);
            OutputPage.Controls.Add(grpBoxParams);


            // Frame for the output checkboxes, which are added to the page itself rather than to
            // this box.
            GroupBox grpBoxOutput = new GroupBox();
            grpBoxOutput.Location = new Point(305, 10);
            grpBoxOutput.Size = new Size(280, 290);
            grpBoxOutput.Text = "Select ContactInfo Outputs";

            // The output checkboxes are placed on the tab page in page coordinates. The group box
            // is added after them, so they are drawn in front of it and appear inside its frame.
            this.chkUrl = new System.Windows.Forms.CheckBox();
            chkUrl.Location = new Point(310, 30);
            chkUrl.Size = new Size(200, 20);
            chkUrl.Text = "URL";
            // URL, e-mail, fax, phone and address outputs are on by default; meta and body text
            // are off.
            chkUrl.Checked = true;
            OutputPage.Controls.Add(chkUrl);

            this.chkEmail = new System.Windows.Forms.CheckBox();
            chkEmail.Location = new Point(310, 55);
            chkEmail.Size = new Size(200, 20);
            chkEmail.Text = "E-Mail";
            chkEmail.Checked = true;
            OutputPage.Controls.Add(chkEmail);

            this.chkMeta = new System.Windows.Forms.CheckBox();
            chkMeta.Location = new Point(310, 80);
            chkMeta.Size = new Size(200, 20);
            chkMeta.Text = "Meta";
            // Meta output is off by default; its flag is projectData._chkMeta.
            chkMeta.Checked = false;
            OutputPage.Controls.Add(chkMeta);

            this.chkFaxes = new System.Windows.Forms.CheckBox();
            chkFaxes.Location = new Point(310, 105);
            chkFaxes.Size = new Size(200, 20);
            chkFaxes.Text = "Fax";
            chkFaxes.Checked = true;
            OutputPage.Controls.Add(chkFaxes);

            this.chkPhones = new System.Windows.Forms.CheckBox();
            chkPhones.Location = new Point(310, 130);
            chkPhones.Size = new Size(200, 20);
            chkPhones.Text = "Phones";
            chkPhones.Checked = true;
            OutputPage.Controls.Add(chkPhones);

            this.chkAddress = new System.Windows.Forms.CheckBox();
            chkAddress.Location = new Point(310, 155);
            chkAddress.Size = new Size(200, 20);
            chkAddress.Text = "Address";
            chkAddress.Checked = true;
            OutputPage.Controls.Add(chkAddress);

            this.chkPageText = new System.Windows.Forms.CheckBox();
            chkPageText.Location = new Point(310, 180);
            chkPageText.Size = new Size(200, 20);
            chkPageText.Text = "Body Text";
            chkPageText.Checked = false;
            OutputPage.Controls.Add(chkPageText);
            // Adding the group box last keeps it behind the checkboxes that overlap it.
            OutputPage.Controls.Add(grpBoxOutput);

            tabControlExt.TabPages.Add(OutputPage);




            //8. Others
            OthersPage = new System.Windows.Forms.TabPage("Others");
            // The Others tab has a single option. Robots exclusion is off by default and maps to
            // projectData.followRobotsProtocol.
            this.chkFollowRobot = new System.Windows.Forms.CheckBox();
            chkFollowRobot.Location = new Point(5, 10);
            chkFollowRobot.Text = "Follow Robots Exclusion Protocol";
            chkFollowRobot.Size = new Size(250, 20);
            OthersPage.Controls.Add(chkFollowRobot);
            tabControlExt.TabPages.Add(OthersPage);

            // The outer tab control goes onto the form after the OK and Cancel buttons it sits
            // beside.
            this.Controls.Add(tabControlExt);
        }



        //Get Lsit of urls froma file
        private System.Collections.Generic.List<string> getURLList(string fileName)
        {
            // Reads a text file into a list of trimmed lines, keeping blank lines as empty
            // strings. Any failure, including an empty path or a missing file, shows a message and
            // returns the lines read so far, possibly none, so the caller never receives an
            // exception.
            System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();
            try
            {
                System.IO.StreamReader sReader = new System.IO.StreamReader(fileName);
                string line;
                while ((line = sReader.ReadLine()) != null)
                {
                    // Trims each line, so "  a.com " becomes "a.com", but blank lines are not
                    // skipped.
                    retVal.Add(line.Trim());
                }

            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("Error!!" + exp.Message);
            }
            // On success the list holds one entry per line of the file; after a failure it holds
            // whatever was read first.
            return retVal;
        }

        /// <summary>
        /// Copies a saved ProjectData into the controls. Only the source block matching
        /// pd._sourceType runs, and it selects that sub-tab. The call also changes pd itself: the
        /// email qualifier lists and flags are appended to tmpProjectData and then reset on pd, so
        /// pd no longer carries them afterwards. Spinner values must fit the 0 to 100 range, and
        /// selectedFunction must be a valid cmbFuncs index or -1.
        /// </summary>
        public void setProjectData(ref ProjectData pd)
        {
            string txt;

            //1. Prepare the Source Page for display
            if (pd._sourceType == ProjectData.sourceType.searchEngine)
            {
                txt = "";
                // Starts at 1 to skip the placeholder. Each keyword gets its own CRLF-ended line,
                // so [st, shoes, boots] gives "shoes\r\nboots\r\n".
                for (int i = 1; i < pd.keyWords.Count; i++)
                {
                    txt = txt + pd.keyWords[i] + "\r\n";
                }
                txtKeywords.Text = txt;
                // Switches the nested tab control to the search-engine page so the loaded source
                // is the one shown.
                sourceTabControl.SelectedIndex = 0;
            }
            if (pd._sourceType == ProjectData.sourceType.URL)
            {
                if (pd.retreiveByDepth)
                {
                    // Checking the depth radio unchecks the exact-pages radio in the same group
                    // and fires radRetievalDepth_CheckedChanged, which enables the depth spinner.
                    radRetievalDepth.Checked = true;

                }
                else radRetievalDepth.Checked = false;
                if (pd.stayInFullURL)
                {
                    // Setting Checked in code bypasses chkInUrl_Click, which runs only on a click,
                    // so false here does clear the box.
                    chkInUrl.Checked = true;

                }
                else chkInUrl.Checked = false;
                txtStartURL.Text = pd.startUrl;
                // The casts assume the stored values lie within the spinners' 0 to 100 range.
                // Values outside it make the assignment throw.
                UpDownRetievalDepth.Value = pd.retreivalDepth;
                UpDownradExactPages.Value = pd.exactNumPages;
                // Shows the site sub-tab, which is the one the OK handler reads for this source.
                sourceTabControl.SelectedIndex = 1;
            }
            if (pd._sourceType == ProjectData.sourceType.URLList)
            {
                if (pd.retreiveByDepth)
                {
                    this.radRetievalDepth1.Checked = true;

                }
                else radRetievalDepth1.Checked = false;
                if (pd.stayInFullURL)
                {
                    this.chkInUrl1.Checked = true;

                }
                else chkInUrl1.Checked = false;
                // The same ProjectData limit fields as the site source, loaded into the URL-list
                // group's spinners.
                UpDownRetievalDepth1.Value = pd.retreivalDepth;
                UpDownradExactPages1.Value = pd.exactNumPages;
                sourceTabControl.SelectedIndex = 2;
            }


            //page 2 - offsite links
            //1. basic

            if (pd.followOffsiteLinks)
            {
                // Toggling this box fires chkFollowOffsiteLinks_chkChanged, which enables or
                // disables the whole set of offsite controls.
                chkFollowOffsiteLinks.Checked = true;
            }
            else chkFollowOffsiteLinks.Checked = false;
            //1.2 resource group box

            if (pd.retreiveByDepthOff)
            {
                // Firing radRetievalDepthOff_CheckedChanged here switches which offsite spinner is
                // enabled.
                radRetievalDepthOff.Checked = true;

            }
            else radRetievalDepthOff.Checked = false;
            if (pd.stayInFullURL)
            {
                // The single stayInFullURL field drives the site, URL-list and offsite checkboxes
                // alike.
                chkInUrlOff.Checked = true;

            }
            else chkInUrlOff.Checked = false;
            UpDownRetievalDepthOff.Value = pd.retreivalDepthOff;
            UpDownradExactPagesOff.Value = pd.exactNumPagesOff;
            //1.3 Combo type
            if (pd.crawlModeAuto)
            {
                // Text is set to the exact words the OK handler compares against. Setting it may
                // change the selected index and fire cmbSpiderMode_SelectedValueChanged.
                cmbSpiderMode.Text = "Auto";
            }
            else cmbSpiderMode.Text = "Manual";
            //1.4 combo sraping mode
            if (pd.offsitePageOnce)
            {
                // Restores "Once" or "Crawl" as the combo text; the OK handler reads Text back the
                // same way.
                cmbOffsiteLinks.Text = "Once";

            }
            else cmbOffsiteLinks.Text = "Crawl";
            //1.5 crawl base URL
            if (pd.crawlBaseURL)
            {
                // Restores the base-URL option, which is shown enabled only while follow-offsite
                // is checked.
                chkBaseURL.Checked = true;
            }
            else chkBaseURL.Checked = false;
            //1.6 Stopsite if Data
            if (pd.stopOnDataImmediete)
            {
                // Restores the stop-site checkbox from stopOnDataImmediete.
                chkStopSite.Checked = true;
            }
            else chkStopSite.Checked = false;

            //2. Url must contain
            if (pd.urlInWords.Count > 1)
            {
                // The box is filled only when the list holds more than its placeholder. Otherwise
                // it keeps its current text.
                txt = "";
                for (int i = 1; i < pd.urlInWords.Count; i++)
                {
                    txt = txt + pd.urlInWords[i].Trim() + "\r\n";
                }
                txtURLMustKeywords.Text = txt;
            }

            //3. URL must not contain
            if (pd.urlOutWords.Count > 1)
            {
                // Same rebuild for the must-not-contain words, one trimmed entry per line.
                txt = "";
                for (int i = 1; i < pd.urlOutWords.Count; i++)
                {
                    txt = txt + pd.urlOutWords[i].Trim() + "\r\n";
                }
                txtURLNotKeywords.Text = txt;
            }


            //4. URL must have valid domain
            for (int i = 1; i < pd.validDomains.Count; i++)
            {
                // Selects each saved domain that appears in the list box. A saved domain that is
                // not in the file-loaded list selects nothing.
                lbValidDomains.SelectedItem = pd.validDomains[i];
            }
            if (pd.hasValidRootDomain)
            {
                // Restores the valid-root-domain option from hasValidRootDomain.
                chkValidURL.Checked = true;
            }
            else chkValidURL.Checked = false;

            //5 URL lAst modified by date
            //Default min date value has been left for the project Data is not last modified
            if (pd.lastPageMod.Year != 2004 || pd.lastPageMod.Month != 1 || pd.lastPageMod.Day != 1)
            {
                // 1 January 2004 is the stored value meaning no date filter. Any other date fills
                // txtDate in the current culture's short date order, with the two-digit day and
                // month and four-digit year that its mask holds, and checks the box. The time of
                // day is not restored, so txtTime keeps its default.
                this.txtDate.Text = pd.lastPageMod.ToString(System.Text.RegularExpressions.Regex.Replace(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, "d+|M+|y+", m => m.Value[0] == 'y' ? "yyyy" : new string(m.Value[0], 2)));
                this.chkLastMod.Checked = true;
            }

            //URLFilter Done

            //1. LinkFilter

            //1.1 ContextEqual
            if (pd.ContextEqualOn)
            {
                // Checkbox states are set in code, which does not raise MouseClick, so the enabled
                // state of the context rows stays as the constructor left it.
                chkContextEqual.Checked = true;
            }
            else chkContextEqual.Checked = false;
            // The context texts are restored even when their filter is off, so switching filters
            // later shows the saved text.
            txtContextInner.Text = pd.ContextInner;
            txtContextLeft.Text = pd.ContextLeft;
            txtContextRight.Text = pd.ContextRight;

            //1.2 COntextStart
            if (pd.ContextStartOn)
            {
                chkContextStart.Checked = true;
            }
            else chkContextStart.Checked = false;
            // The Start row's saved texts are restored into its three boxes.
            txtContextInnerSt.Text = pd.ContextInnerSt;
            txtContextLeftSt.Text = pd.ContextLeftSt;
            txtContextRightSt.Text = pd.ContextRightSt;
            //1.3 COntexr contains
            if (pd.ContextContainsOn)
            {
                chkContextContains.Checked = true;
            }
            else chkContextContains.Checked = false;
            // The Contains row's saved texts are restored into its three boxes.
            txtContextInnerCo.Text = pd.ContextInnerCo;
            txtContextLeftCo.Text = pd.ContextLeftCo;
            txtContextRightCo.Text = pd.ContextRightCo;

            //2. TextFilter
            if (pd.pageMustWords.Count > 1)
            {
                // Restores the OR/AND choice and rebuilds the page text from pageMustWords, one
                // trimmed entry per line.
                if (pd.pageFilterTextConditionOr)
                {
                    radCondOR.Checked = true;
                }
                else
                    radCondOR.Checked = false;

                txt = "";
                for (int i = 1; i < pd.pageMustWords.Count; i++)
                {
                    txt = txt + pd.pageMustWords[i].Trim() + "\r\n";
                }
                txtPageText.Text = txt;

            }

            //3. Processing done

            //4 DataFilter
            //4.1 PhonetextFilter
            txt = "";
            // Each list is rebuilt as CRLF-ended lines from index 1, the reverse of the splitting
            // done on OK. An empty or placeholder-only list clears the box.
            for (int i = 1; i < pd.phoneMustWords.Count; i++)
            {
                txt = txt + pd.phoneMustWords[i].Trim() + "\r\n";
            }
            txtPhoneReq.Text = txt;

            //4.2 FaxTextfliter
            txt = "";
            // Fax must-contain words, rebuilt one per line.
            for (int i = 1; i < pd.faxMustWords.Count; i++)
            {
                txt = txt + pd.faxMustWords[i].Trim() + "\r\n";
            }
            txtFaxReq.Text = txt;

            //4.3 AvoidSitesArray
            txt = "";
            // Sites to skip, rebuilt one per line.
            for (int i = 1; i < pd.avoidSiteWords.Count; i++)
            {
                txt = txt + pd.avoidSiteWords[i].Trim() + "\r\n";

            }
            txtNoSiteExtract.Text = txt;
            //4. Set eMail filter Done

            //5. ParsrFilter	
            txt = "";
            // This overwrites the default prefixes set in the constructor, so a placeholder-only
            // list leaves the box empty.
            for (int i = 1; i < pd.acceptablePhonePrefixes.Count; i++)
            {
                txt = txt + pd.acceptablePhonePrefixes[i].Trim() + "\r\n";
            }
            txtPhonePrefix.Text = txt;

            //5.1 Fax preferences

            txt = "";
            // Fax prefixes replace the constructor defaults in the same way.
            for (int i = 1; i < pd.acceptableFaxPrefixes.Count; i++)
            {
                txt = txt + pd.acceptableFaxPrefixes[i].Trim() + "\r\n";
            }
            txtFaxPrefix.Text = txt;

            //6 other extract options

            txt = "";
            // Rebuilds the comma list with a trailing comma, so [st, zip, exe] gives "zip,exe,".
            for (int i = 1; i < pd.avoidBinFile.Count; i++)
            {
                txt = txt + pd.avoidBinFile[i].Trim() + ",";
            }
            txtAvoidBinFile.Text = txt;
            // maxSleepTime is held in milliseconds and shown in seconds, so 30000 shows as 30. The
            // result must lie between 0 and 100.
            UpDownMaxThreadTime.Value = pd.maxSleepTime / 1000;
            UpDownMaxSpiderTime.Value = pd.maxCrawlTime;
            // The saved agent string is set as editable text, whether or not it matches one of the
            // listed agents.
            cmbAgent.Text = pd.actAsAgent;

            // Restores the basic-authentication flag.
            if (pd.useBasicAuth)
            {
                chkBasicAuth.Checked = true;

            }
            else chkBasicAuth.Checked = false;
            // Credentials and proxy details are copied into their boxes as plain strings.
            txtUser.Text = pd.userName;
            txtPassWord.Text = pd.userPwd;
            txtUserName.Text = pd.userNameProxy;
            mtxtPW.Text = pd.userPwdProxy;
            txtAddress.Text = pd.AddressProxy;
            txtPort.Text = pd.PortProxy;
            // Checking radProxy unchecks radDirect in the same group box. Setting radProxy to
            // false leaves radDirect as it was, which is checked by default.
            if (pd.noProxy)
            {
                radProxy.Checked = false;
            }
            else radProxy.Checked = true;

            //3. Output Page
            txtDataFolder.Text = pd.dataFolder;

            //2. Function selected

            int selectedFunction = pd.selectedFunction;
            // pd.selectedFunction must index an existing entry of cmbFuncs, or be -1 to clear the
            // selection; other values throw.
            cmbFuncs.SelectedIndex = selectedFunction;
            // The mode radios are set in turn. Setting one to true unchecks the others in
            // grpBoxParams, so if several flags are true the last one assigned wins.
            if (pd.opModeUnStructured)
            {
                radUnStructured.Checked = true;
            }
            else radUnStructured.Checked = false;
            if (pd.opModeSemiStructured)
            {
                radSemiStructured.Checked = true;
            }
            else radSemiStructured.Checked = false;

            if (pd.opModeStructured)
            {
                radStructured.Checked = true;
            }
            else radStructured.Checked = false;
            if (pd.opModeNative)
            {
                radNative.Checked = true;
            }
            else radNative.Checked = false;

            // Each output checkbox is restored from its _chk flag.
            if (pd._chkAddress)
            {
                chkAddress.Checked = true;
            }
            else chkAddress.Checked = false;
            if (pd._chkEmail)
            {
                chkEmail.Checked = true;
            }
            else chkEmail.Checked = false;
            if (pd._chkFaxes)
            {
                chkFaxes.Checked = true;
            }
            else chkFaxes.Checked = false;
            if (pd._chkMeta)
            {
                chkMeta.Checked = true;
            }
            else chkMeta.Checked = false;
            if (pd._chkPageText)
            {
                chkPageText.Checked = true;
            }
            else chkPageText.Checked = false;
            if (pd.opModeUnStructured)
            {
                radUnStructured.Checked = true;
            }
            else radUnStructured.Checked = false;
            // Phones and URL outputs are restored like the others.
            if (pd._chkPhones)
            {
                chkPhones.Checked = true;
            }
            else chkPhones.Checked = false;
            if (pd._chkUrl)
            {
                chkUrl.Checked = true;
            }
            else chkUrl.Checked = false;
            // Restores the robots exclusion option.
            if (pd.followRobotsProtocol)
            {
                chkFollowRobot.Checked = true;
            }
            else chkFollowRobot.Checked = false;

            //Copy Qualifiers here and then reset them
            if (tmpProjectData == null)
                tmpProjectData = new ProjectData();
            // Moves the email qualifiers aside. copyList appends entries 1 onward to
            // tmpProjectData, so calling setProjectData twice puts them there twice.
            copyList(pd.exceptMailServices, tmpProjectData.exceptMailServices);
            copyList(pd.preferredWordsList, tmpProjectData.preferredWordsList);
            copyList(pd.noInDomainWords, tmpProjectData.noInDomainWords);
            copyList(pd.noInAddressWords, tmpProjectData.noInAddressWords);
            copyList(pd.AddressMustWords, tmpProjectData.AddressMustWords);
            copyList(pd.pageTitleWords, tmpProjectData.pageTitleWords);

            // The three email flags are carried over to tmpProjectData for EmailFilterDlg before
            // being cleared on pd.
            tmpProjectData.noDuplicateDomains = pd.noDuplicateDomains;
            tmpProjectData.emailToMatchUrlDomain = pd.emailToMatchUrlDomain;
            tmpProjectData.noDuplicateUrlDomains = pd.noDuplicateUrlDomains;

            //reset the value of pd
            pd.noDuplicateDomains = false;
            // Each qualifier list on pd is reduced to the single placeholder "st", which the
            // index-1 loops skip. EmailFilterDlg's OK then appends fresh entries after it.
            pd.exceptMailServices.Clear();
            pd.exceptMailServices.Add("st");

            pd.preferredWordsList.Clear();
            pd.preferredWordsList.Add("st");

            pd.noInDomainWords.Clear();
            pd.noInDomainWords.Add("st");

            pd.noInAddressWords.Clear();
            pd.noInAddressWords.Add("st");

            pd.AddressMustWords.Clear();
            pd.AddressMustWords.Add("st");

            pd.pageTitleWords.Clear();
            pd.pageTitleWords.Add("st");

            // Both URL-domain flags are cleared on pd as well; only a new pass through the email
            // filter dialog sets them again.
            pd.emailToMatchUrlDomain = false;
            pd.noDuplicateUrlDomains = false;
        }

        /// <summary>
        /// Appends fm[1] through the last element to the list to, skipping the placeholder at index
        /// 0 and leaving the existing entries of to in place. A source with zero or one element
        /// copies nothing. Example: fm [st, a, b] and to [st] give to [st, a, b].
        /// </summary>
        private void copyList(System.Collections.Generic.List<string> fm, System.Collections.Generic.List<string> to)
        {
            for (int i = 1; i < fm.Count; i++)
            {
                to.Add(fm[i]);

            }

        }



        //Set paramgter when ok button is clicked

        private void dlgBtnOK_Click(object sender, System.EventArgs e)
        {
            // Writes every tab back into projectData and then disposes the form. The source tab
            // index is read again here because it decides which source block below runs.
            SourceType = sourceTabControl.SelectedIndex;

            //1. validate all data and give error message if any data invalid
            //time should be in the format 24 hours : minute : seconds
            string timeValue = txtTime.Text;
            // Splits txtTime on colons, so "13:05:00" gives 13, 5 and 0. Those three numbers are
            // added to the date later if the last-modified filter is on.
            char[] ch = { ':' };
            string[] tvals = timeValue.Split(ch);
            int[] hrMinSec = new int[3];
            // Text that is not numeric, or that has fewer than three parts, ends up here: the
            // indexing or the conversion throws, the message is shown and the dialog stays open.
            try
            {
                hrMinSec[0] = System.Convert.ToInt32(tvals[0]);
                hrMinSec[1] = System.Convert.ToInt32(tvals[1]);
                hrMinSec[2] = System.Convert.ToInt32(tvals[2]);
            }
            catch (Exception)
            {
                MessageBox.Show("Please Enter in Format Hours:minutes:seconds");
                return;
            }

            // Range check: hours 0 to 24 inclusive, minutes and seconds 0 to 59. For example,
            // 25:00:00 or 10:60:00 is refused and the dialog stays open.
            if (tvals.Length < 3 || hrMinSec[0] > 24 || hrMinSec[1] >= 60 || hrMinSec[2] >= 60)
            {
                MessageBox.Show("Please Enter in Format Hours:minutes:seconds");
                return;
            }


            // The port is checked only for being an integer. It is stored afterwards as the
            // original text.
            string port = txtPort.Text;
            try
            {
                int myint = System.Convert.ToInt32(port);
            }
            catch (Exception)
            {
                MessageBox.Show("Port Number has to be a number");
                return;
            }
            // A ticked last-modified filter needs a whole date, which is parsed further down.
            DateTime modDate;
            if (this.chkLastMod.Checked && !DateTime.TryParse(this.txtDate.Text, out modDate))
            {
                MessageBox.Show("Please Enter a Valid Date");
                return;
            }

            // Snapshot of the email-filter qualifiers. After btnEmailFilter_Click they exist only
            // in projectData, and InitProjectData would otherwise wipe them.
            ProjectData tmpData = new ProjectData(); //this data is to hold the email filter selections
            copyList(projectData.exceptMailServices, tmpData.exceptMailServices);
            copyList(projectData.preferredWordsList, tmpData.preferredWordsList);
            copyList(projectData.noInDomainWords, tmpData.noInDomainWords);
            copyList(projectData.noInAddressWords, tmpData.noInAddressWords);
            copyList(projectData.AddressMustWords, tmpData.AddressMustWords);
            copyList(projectData.pageTitleWords, tmpData.pageTitleWords);

            tmpData.noDuplicateDomains = projectData.noDuplicateDomains;
            tmpData.emailToMatchUrlDomain = projectData.emailToMatchUrlDomain;
            tmpData.noDuplicateUrlDomains = projectData.noDuplicateUrlDomains;
            // Resets projectData before anything is written back, so every list below is appended
            // to a fresh object instead of growing on each OK. The qualifiers saved above are then
            // copied back, skipping index 0 as usual.
            projectData.InitProjectData(); //refresh... clean then copy back
            projectData.dataFolder = txtDataFolder.Text;
            copyList(tmpData.exceptMailServices, projectData.exceptMailServices);
            copyList(tmpData.preferredWordsList, projectData.preferredWordsList);
            copyList(tmpData.noInDomainWords, projectData.noInDomainWords);
            copyList(tmpData.noInAddressWords, projectData.noInAddressWords);
            copyList(tmpData.AddressMustWords, projectData.AddressMustWords);
            copyList(tmpData.pageTitleWords, projectData.pageTitleWords);

            // The three email flags saved before the reset are restored after it.
            projectData.noDuplicateDomains = tmpData.noDuplicateDomains;
            projectData.emailToMatchUrlDomain = tmpData.emailToMatchUrlDomain;
            projectData.noDuplicateUrlDomains = tmpData.noDuplicateUrlDomains;

            // Search-engine source: keywords and engines are appended to the freshly reset lists
            // with blank lines dropped, so "a\r\n\r\nb" adds a and b.
            if (SourceType == 0)
            {
                projectData._sourceType = ProjectData.sourceType.searchEngine;
                string strkey = txtKeywords.Text;
                char[] delims = { '\r', '\n' };
                foreach (string keyword in strkey.Split(delims))
                {
                    string key = keyword.Trim();
                    if (!key.Equals(""))
                    {
                        projectData.keyWords.Add(key);
                    }
                }

                for (int i = 0; i < SearchEngines.Count; i++)
                {
                    string str = SearchEngines[i].Trim();
                    if (!str.Equals(""))
                    {
                        projectData.searchEngines.Add(str);
                    }
                }
                // Page count chosen in SearchEngineDlg, or 0 if that dialog was never accepted.
                projectData.numPagesSelected = numPages;
                this.DialogResult = DialogResult.OK;
            }
            // Site source: stores the start URL, both limits and which limit applies. Spinner
            // values are stored even when their control is disabled.
            if (SourceType == 1) //siteMap 
            {
                if (this.radRetievalDepth.Checked)
                    projectData.retreiveByDepth = true;
                else projectData.retreiveByDepth = false;

                if (this.chkInUrl.Checked)
                {
                    projectData.stayInFullURL = true;
                }
                else
                {
                    projectData.stayInFullURL = false;
                }
                projectData._sourceType = ProjectData.sourceType.URL;
                projectData.startUrl = this.txtStartURL.Text;
                projectData.retreivalDepth = (int)UpDownRetievalDepth.Value;
                projectData.exactNumPages = (int)UpDownradExactPages.Value;
                // Marks the result as OK for a caller waiting on ShowDialog.
                this.DialogResult = DialogResult.OK;
            }
            // URL-list source: stores the flags and both limits, as the site source does.
            if (SourceType == 2) //
            {
                if (this.radRetievalDepth1.Checked)
                    projectData.retreiveByDepth = true;
                else projectData.retreiveByDepth = false;

                if (this.chkInUrl1.Checked)
                {
                    projectData.stayInFullURL = true;
                }
                else
                {
                    projectData.stayInFullURL = false;
                }
                projectData._sourceType = ProjectData.sourceType.URLList;

                projectData.retreivalDepth = (int)UpDownRetievalDepth1.Value;
                projectData.exactNumPages = (int)UpDownradExactPages1.Value;
                // The URLs are re-read from the file named in the text box and appended to
                // projectData.urlList. A bad path shows a message and adds nothing, but OK carries
                // on.
                System.Collections.Generic.List<string> urlLIst = this.getURLList(this.txtStartURLList.Text);
                for (int i = 0; i < urlLIst.Count; i++)
                {
                    projectData.urlList.Add(urlLIst[i]);
                }
                this.DialogResult = DialogResult.OK;
            }



            //8. follow offsite links  
            if (chkFollowOffsiteLinks.Checked)
            {
                // Only ever set to true here. When the box is unchecked, the field keeps the value
                // InitProjectData gave it.
                projectData.followOffsiteLinks = true;
            }
            // The offsite depth flag is set in both directions, whichever limit is chosen.
            if (radRetievalDepthOff.Checked)
            {
                projectData.retreiveByDepthOff = true;

            }
            else projectData.retreiveByDepthOff = false;
            // This runs after the source block; the offsite group's checkbox decides stayInFullURL
            // only while it is enabled, so the site or URL-list group's choice stands.
            if (chkInUrlOff.Enabled && chkInUrlOff.Checked)
            {
                projectData.stayInFullURL = true;

            }
            else if (chkInUrlOff.Enabled) projectData.stayInFullURL = false;
            // The offsite limits are stored even while their group is disabled.
            projectData.retreivalDepthOff = (int)UpDownRetievalDepthOff.Value;
            projectData.exactNumPagesOff = (int)UpDownradExactPagesOff.Value;
            //1.3 Combo type
            if (cmbSpiderMode.Text.Equals("Auto"))
            {
                // Auto only when the combo text is exactly "Auto"; a typed variant such as "auto"
                // counts as Manual.
                projectData.crawlModeAuto = true;
            }
            else projectData.crawlModeAuto = false;
            //1.4 combo sraping mode
            if (cmbOffsiteLinks.Text.Equals("Once"))
            {
                projectData.offsitePageOnce = true;

            }
            else projectData.offsitePageOnce = false;
            // Only ever set to true here, like followOffsiteLinks.
            if (chkBaseURL.Checked)
            {
                projectData.crawlBaseURL = true;
            }

            // Stop-site is stored in both directions; the timing combo is not read.
            if (chkStopSite.Checked)
            {
                projectData.stopOnDataImmediete = true;
            }
            else projectData.stopOnDataImmediete = false;





            //2. URL filter options
            //2.1 URL must contain words
            string str1;
            // URL filters are skipped entirely when the box is empty. Otherwise each non-blank
            // trimmed line is appended after whatever InitProjectData left in the list.
            if (!this.txtURLMustKeywords.Text.Equals(""))
            {
                str1 = this.txtURLMustKeywords.Text;
                char[] delim = { '\r', '\n' };
                foreach (string str in str1.Split(delim))
                {
                    string w = str.Trim();
                    if (!w.Equals(""))
                    {
                        projectData.urlInWords.Add(w);
                    }
                }
            }
            //2.2 URL must not contain words

            if (!this.txtURLNotKeywords.Text.Equals(""))
            {
                // Same splitting for the must-not-contain words.
                str1 = this.txtURLNotKeywords.Text;
                char[] delim = { '\r', '\n' };
                foreach (string str in str1.Split(delim))
                {
                    string w = str.Trim();
                    if (!w.Equals(""))
                    {
                        projectData.urlOutWords.Add(w);
                    }
                }
            }
            //2.3 Is valid URL
            for (int i = 0; i < lbValidDomains.SelectedItems.Count; i++)
            {
                // Each selected list item is appended. With nothing selected, the list keeps only
                // what InitProjectData gave it.
                projectData.validDomains.Add((string)this.lbValidDomains.SelectedItems[i]);

            }

            // Only ever set to true here.
            if (this.chkValidURL.Checked)
            {
                projectData.hasValidRootDomain = true;
            }

            //2.4 last modified by date time
            DateTime dtMod;
            // Date and time are combined: the date text is parsed in the current culture and the
            // checked hours, minutes and seconds are added. For example, 03/15/2010 with 13:05:00
            // gives 15 March 2010 13:05:00 under a month-first culture.
            if (this.chkLastMod.Checked)
            {
                dtMod = System.DateTime.Parse(this.txtDate.Text);
                dtMod = dtMod.AddHours(hrMinSec[0]);
                dtMod = dtMod.AddMinutes(hrMinSec[1]);
                dtMod = dtMod.AddSeconds(hrMinSec[2]);
                projectData.lastPageMod = dtMod;
            }


            //2. Link filter by Context
            //2.1 LinkFilter - based on context around the link
            //whether Checkeed or not 
            if (chkContextEqual.Checked)
            {
                // Each context filter's on flag and its three texts are stored whatever their
                // state, including the texts of disabled rows.
                projectData.ContextEqualOn = true;
            }
            else projectData.ContextEqualOn = false;
            projectData.ContextInner = this.txtContextInner.Text;
            projectData.ContextLeft = this.txtContextLeft.Text;
            projectData.ContextRight = this.txtContextRight.Text;


            //b) context starts in a certain manner
            if (chkContextStart.Checked)
            {
                // Context Starts flag and texts, stored the same way.
                projectData.ContextStartOn = true;
            }
            else projectData.ContextStartOn = false;
            projectData.ContextInnerSt = this.txtContextInnerSt.Text;
            projectData.ContextLeftSt = this.txtContextLeftSt.Text;
            projectData.ContextRightSt = this.txtContextRightSt.Text;



            //c)context contains something that one inputs
            if (chkContextContains.Checked)
            {
                // Context Contains flag and texts, stored the same way.
                projectData.ContextContainsOn = true;
            }
            else projectData.ContextContainsOn = false;
            projectData.ContextInnerCo = this.txtContextInnerCo.Text;
            projectData.ContextLeftCo = this.txtContextLeftCo.Text;
            projectData.ContextRightCo = this.txtContextRightCo.Text;



            //3. TextFilter

            if (!this.txtPageText.Text.Equals(""))
            {
                // Runs only when page text was entered, so with an empty box both the condition
                // and the word list keep their InitProjectData values.
                if (this.radCondOR.Checked)
                    projectData.pageFilterTextConditionOr = true;
                else projectData.pageFilterTextConditionOr = false;

                string pageTxt = this.txtPageText.Text;
                char[] delim = { '\r', '\n' };
                foreach (string str in pageTxt.Split(delim))
                {
                    string w = str.Trim();
                    if (!w.Equals(""))
                    {
                        projectData.pageMustWords.Add(w);
                    }
                }
            }

            //4. Data Filter
            //4.1 Phone Filter
            string dataTxt = this.txtPhoneReq.Text;
            // The data and parser lists share the CR/LF delimiters. Every non-blank trimmed line
            // is appended, and an empty box adds nothing.
            char[] delim1 = { '\r', '\n' };
            foreach (string str in dataTxt.Split(delim1))
            {
                string w = str.Trim();
                if (!w.Equals(""))
                {
                    projectData.phoneMustWords.Add(w);
                }
            }

            //4.2 Fax Filter
            dataTxt = this.txtFaxReq.Text;
            // The fax must-contain list reuses the same delimiters.
            foreach (string str in dataTxt.Split(delim1))
            {
                string w = str.Trim();
                if (!w.Equals(""))
                {
                    projectData.faxMustWords.Add(w);
                }
            }

            //4.3. Do not extract text
            dataTxt = this.txtNoSiteExtract.Text;

            // Sites to skip are split the same way.
            foreach (string str in dataTxt.Split(delim1))
            {
                string w = str.Trim();
                if (!w.Equals(""))
                {
                    projectData.avoidSiteWords.Add(w);
                }
            }

            //5. ParsertTabpage
            //1.1 Phone Prefixes
            dataTxt = this.txtPhonePrefix.Text;

            // Phone prefixes from the Parser tab, one entry per non-blank line.
            foreach (string str in dataTxt.Split(delim1))
            {
                string w = str.Trim();
                if (!w.Equals(""))
                {
                    projectData.acceptablePhonePrefixes.Add(w);
                }
            }

            //1.2.Fax Prefix
            dataTxt = this.txtFaxPrefix.Text;

            // Fax prefixes from the Parser tab, split the same way.
            foreach (string str in dataTxt.Split(delim1))
            {
                string w = str.Trim();
                if (!w.Equals(""))
                {
                    projectData.acceptableFaxPrefixes.Add(w);
                }
            }



            //Get the list of file types not to be parsed
            dataTxt = this.txtAvoidBinFile.Text;
            // Split on commas without trimming or dropping empty pieces, unlike the line lists.
            // "zip, exe," gives "zip", " exe" and an empty entry.
            char[] delim2 = { ',' };
            string[] pgNames = dataTxt.Split(delim2);
            for (int i = 0; i < pgNames.Length; i++)
            {
                projectData.avoidBinFile.Add(pgNames[i]);
            }

            //3. Conncetions TabPage (Max Thread time; Max Spidertime ; Agend, Name, Password)

            projectData.maxSleepTime = (int)(this.UpDownMaxThreadTime.Value) * 1000;
            // The idle limit is stored in milliseconds, the crawl time as its integer value.
            projectData.maxCrawlTime = (int)(this.UpDownMaxSpiderTime.Value);
            projectData.actAsAgent = this.cmbAgent.Text;
            // Basic authentication flag, stored in both directions.
            if (this.chkBasicAuth.Checked)
            {
                projectData.useBasicAuth = true;

            }
            else projectData.useBasicAuth = false;

            // Credentials and proxy details are copied as typed, whether or not authentication or
            // a proxy is selected.
            projectData.userName = this.txtUser.Text;
            projectData.userPwd = this.txtPassWord.Text;
            projectData.userNameProxy = this.txtUserName.Text;
            projectData.userPwdProxy = this.mtxtPW.Text;
            projectData.AddressProxy = this.txtAddress.Text;
            projectData.PortProxy = this.txtPort.Text;
            // noProxy is true unless the proxy radio is checked.
            if (this.radProxy.Checked)
            {
                projectData.noProxy = false;
            }
            else projectData.noProxy = true;


            /// Function Selected

            int selfunc = cmbFuncs.SelectedIndex;
            // The combo index is stored as it is, or -1 when nothing is selected.
            projectData.selectedFunction = selfunc;
            // Each mode flag mirrors its own radio. Since the radios share a group box, only one
            // flag is true.
            if (this.radUnStructured.Checked)
                projectData.opModeUnStructured = true;
            else projectData.opModeUnStructured = false;
            if (this.radSemiStructured.Checked)
                projectData.opModeSemiStructured = true;
            else projectData.opModeSemiStructured = false;
            if (this.radStructured.Checked)
                projectData.opModeStructured = true;
            else projectData.opModeStructured = false;
            if (this.radNative.Checked)
                projectData.opModeNative = true;
            else projectData.opModeNative = false;

            //Checked Values

            if (this.chkAddress.Checked)
            {
                projectData._chkAddress = true;
            }
            else projectData._chkAddress = false;

            // Each output checkbox maps one-to-one onto a _chk flag in projectData.
            if (this.chkEmail.Checked)
            {
                projectData._chkEmail = true;
            }
            else projectData._chkEmail = false;
            if (this.chkFaxes.Checked)
            {
                projectData._chkFaxes = true;
            }
            else projectData._chkFaxes = false;
            if (this.chkMeta.Checked)
            {
                projectData._chkMeta = true;
            }
            else projectData._chkMeta = false;
            if (this.chkPageText.Checked)
            {
                projectData._chkPageText = true;
            }
            else projectData._chkPageText = false;
            if (this.chkPhones.Checked)
            {
                projectData._chkPhones = true;
            }
            else projectData._chkPhones = false;
            if (this.chkUrl.Checked)
            {
                projectData._chkUrl = true;
            }
            else projectData._chkUrl = false;

            //6. Others

            if (chkFollowRobot.Checked)
            {
                // Robots exclusion flag, stored in both directions.
                projectData.followRobotsProtocol = true;
            }
            else projectData.followRobotsProtocol = false;
            // Disposing the form closes it. Its controls can no longer be read afterwards, so
            // projectData is the only result the caller gets.
            this.Dispose();

        }

        /// <summary>
        /// Closes without writing the tabs back. Changes already made by the browse, folder and
        /// email-filter buttons stay in projectData.
        /// </summary>
        private void dlgBtnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An exception during Close is written to the console instead of being shown to
                // the user.
                this.Close();
            }
            catch (Exception e1)
            { Console.WriteLine("Close myDlg =" + e1.Message); }
        }

        private void sourceTabControl_Click(object sender, System.EventArgs e)
        {
            // Keeps SourceType in step with the clicked sub-tab while the dialog is open.
            SourceType = sourceTabControl.SelectedIndex;
        }

        private void UpDownRetievalDepth_Validated(object sender, System.EventArgs e)
        {
            ;
        }

        /// <summary>
        /// Attached to the depth spinner's ValueChanged but does nothing. The value is read only on
        /// OK.
        /// </summary>
        private void UpDownRetievalDepth_ValueChanged(object sender, System.EventArgs e)
        {
            ;
        }

        private void UpDownradExactPages_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void UpDownRetievalDepth1_ValueChanged(object sender, System.EventArgs e)
        {
            ;
        }

        private void UpDownradExactPages1_ValueChanged(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Lets the user choose search engines. The dialog is preloaded with the engines and page
        /// count already in projectData. On OK the chosen engines are appended to SearchEngines and
        /// the page count replaces numPages. Both reach projectData only when the OK handler runs
        /// with the search-engine tab selected.
        /// </summary>
        private void searchBtn_Click(object sender, System.EventArgs e)
        {
            SearchEngineDlg seadlg = new SearchEngineDlg();
            // Loads logo3.bmp from the install folder for the dialog icon. MakeTransparent with no
            // colour makes the bitmap's lower-left pixel colour transparent. A missing file makes
            // the Bitmap constructor throw before the dialog opens.
            Bitmap bitMap1 = new Bitmap(Path.Combine(projectData.insTallFolder, "logo3.bmp"));
            bitMap1.MakeTransparent();
            // GetHicon creates an unmanaged icon handle, which Icon.FromHandle wraps for the
            // dialog's Icon property.
            IntPtr Hicon = bitMap1.GetHicon();
            Icon icon = Icon.FromHandle(Hicon);
            seadlg.Icon = icon;
            seadlg.setSearchEngineDialog(projectData.searchEngines, projectData.numPagesSelected);
            // Engines are taken only when the dialog returns OK; Cancel leaves SearchEngines and
            // numPages unchanged.
            if (seadlg.ShowDialog() == DialogResult.OK)
            {
                System.Collections.Generic.List<string> searchEngines = seadlg.getSelectedEngines();
                for (int j = 0; j < searchEngines.Count; j++)
                {
                    this.SearchEngines.Add(searchEngines[j]);
                }
                numPages = seadlg.numPagesSelected;
            }
        }

        /// <summary>
        /// Opens the email-filter dialog and appends its choices to projectData's qualifier lists.
        /// Pressing the button and accepting twice appends the same lines twice. The qualifiers
        /// survive the reset in the OK handler because that handler snapshots and restores them.
        /// </summary>
        private void btnEmailFilter_Click(object sender, System.EventArgs e)
        {
            // tmpProjectData is assigned before initDlg is called, so that call sees the
            // qualifiers lifted out by setProjectData. It is null if setProjectData was never
            // called.
            EmailFilterDlg emailDlg = new EmailFilterDlg(ref projectData);
            emailDlg.tmpProjectData = tmpProjectData;
            emailDlg.initDlg();
            Bitmap bitMap1 = new Bitmap(Path.Combine(projectData.insTallFolder, "logo3.bmp"));
            bitMap1.MakeTransparent();
            IntPtr Hicon = bitMap1.GetHicon();
            Icon icon = Icon.FromHandle(Hicon);
            emailDlg.Icon = icon;

            // On OK, the checkbox states decide which text boxes are read, and each non-blank
            // trimmed line is appended to the matching projectData list.
            if (emailDlg.ShowDialog() == DialogResult.OK)
            {
                char[] delim = { '\r', '\n' };
                string mydomain;
                // The mail-service exceptions and preferred words are read only under the
                // no-duplicate-domain option, and that flag is only ever set to true here.
                if (emailDlg.noDuplicateDomain.Checked)
                {
                    projectData.noDuplicateDomains = true;
                    if (emailDlg.noMailServices.Checked)
                    {
                        string ss = emailDlg.txtExceptedMailServices.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            mydomain = ss1.Trim();

                            if (!mydomain.Equals(""))
                            {
                                projectData.exceptMailServices.Add(mydomain);
                            }
                        }
                    }

                    if (emailDlg.usePreferred.Checked)
                    {
                        string ss = emailDlg.txtPreferredUser.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            mydomain = ss1.Trim();
                            if (!mydomain.Equals(""))
                            {
                                projectData.preferredWordsList.Add(mydomain);
                            }
                        }
                    }
                }
                // These two flags are set in both directions on every accepted dialog.
                if (emailDlg.emailToMatchURL.Checked)
                {
                    projectData.emailToMatchUrlDomain = true;
                }
                else projectData.emailToMatchUrlDomain = false;
                if (emailDlg.noDuplicateURL.Checked)
                {
                    projectData.noDuplicateUrlDomains = true;
                }
                else projectData.noDuplicateUrlDomains = false;

                {
                    // Domain and address word lists, each read only when its own checkbox in the
                    // email dialog is checked.
                    if (emailDlg.noAddressInDomaiins.Checked)
                    {
                        string ss = emailDlg.txtNoAddressInDomaiins.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            {
                                mydomain = ss1.Trim();
                                if (!mydomain.Equals(""))
                                {
                                    projectData.noInDomainWords.Add(mydomain);
                                }
                            }
                        }
                    }
                    if (emailDlg.removeAddressWords.Checked)
                    {
                        string ss = emailDlg.txtRemoveAddressWords.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            {
                                mydomain = ss1.Trim();
                                if (!mydomain.Equals(""))
                                {
                                    projectData.noInAddressWords.Add(mydomain);
                                }
                            }
                        }
                    }

                    if (emailDlg.useMustWords.Checked)
                    {
                        string ss = emailDlg.txtMustWords.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            {
                                mydomain = ss1.Trim();
                                if (!mydomain.Equals(""))
                                {
                                    projectData.AddressMustWords.Add(mydomain);
                                }
                            }
                        }
                    }

                    if (emailDlg.pageTitleMustWords.Checked)
                    {
                        string ss = emailDlg.txtPageTitleMustWords.Text;
                        foreach (string ss1 in ss.Split(delim))
                        {
                            {
                                mydomain = ss1.Trim();
                                if (!mydomain.Equals(""))
                                {
                                    projectData.pageTitleWords.Add(mydomain);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Writes the chosen folder straight into projectData when the browser returns OK, without
        /// waiting for this dialog's OK button. Cancelling the browser changes nothing.
        /// </summary>
        private void btnFolder_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                projectData.dataFolder = folderBrowserDialog1.SelectedPath;
                txtDataFolder.Text = projectData.dataFolder;

            }
        }

        /// <summary>
        /// Runs after each click on chkInUrl and leaves the box checked.
        /// </summary>
        private void chkInUrl_Click(object sender, System.EventArgs e)
        {
            chkInUrl.Checked = true;
        }

        /// <summary>
        /// Keeps the offsite group consistent: the spinner for the chosen limit is enabled and the
        /// other one disabled. chkInUrlOff is disabled when depth is turned off and left as it is
        /// when depth is turned on.
        /// </summary>
        private void radRetievalDepthOff_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radRetievalDepthOff.Checked)
            {
                UpDownRetievalDepthOff.Enabled = true;
                UpDownradExactPagesOff.Enabled = false;
            }
            else
            {
                UpDownRetievalDepthOff.Enabled = false;
                chkInUrlOff.Enabled = false;
                UpDownradExactPagesOff.Enabled = true;
            }
        }

        /// <summary>
        /// Fires both when the radio is checked and when checking the exact-pages radio clears it.
        /// The depth spinner and the stay-within checkbox are enabled only while depth is chosen,
        /// and the exact-pages spinner only while it is not.
        /// </summary>
        private void radRetievalDepth_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radRetievalDepth.Checked)
            {
                UpDownRetievalDepth.Enabled = true;
                chkInUrl.Enabled = true;
                UpDownradExactPages.Enabled = false;
            }
            else
            {
                UpDownRetievalDepth.Enabled = false;
                chkInUrl.Enabled = false;
                UpDownradExactPages.Enabled = true;
            }
        }

        /// <summary>
        /// Same toggling for the URL-list group. With neither radio checked at start, the
        /// exact-pages spinner stays enabled.
        /// </summary>
        private void radRetievalDepth1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radRetievalDepth1.Checked)
            {
                UpDownRetievalDepth1.Enabled = true;
                chkInUrl1.Enabled = true;
                UpDownradExactPages1.Enabled = false;
            }
            else
            {
                UpDownRetievalDepth1.Enabled = false;
                chkInUrl1.Enabled = false;
                UpDownradExactPages1.Enabled = true;
            }
        }

        /// <summary>
        /// Checking follow-offsite enables every offsite control whatever the mode combo shows;
        /// unchecking disables them all. Choosing Auto in the combo afterwards disables them again.
        /// </summary>
        private void chkFollowOffsiteLinks_chkChanged(object sender, System.EventArgs e)
        {
            if (this.chkFollowOffsiteLinks.CheckState.Equals(CheckState.Checked))

            {
                this.cmbSpiderMode.Enabled = true;
                grpSpiderOff.Enabled = true;
                this.cmbOffsiteLinks.Enabled = true;
                this.chkStopSite.Enabled = true;
                this.chkBaseURL.Enabled = true;
                this.cmbStopSite.Enabled = true;
            }
            else
            {
                this.cmbSpiderMode.Enabled = false;
                grpSpiderOff.Enabled = false;
                this.cmbOffsiteLinks.Enabled = false;
                this.chkStopSite.Enabled = false;
                this.chkBaseURL.Enabled = false;
                this.cmbStopSite.Enabled = false;
            }
        }

        /// <summary>
        /// Index 0 is Auto, which disables the crawl group and all the option controls. Any other
        /// index, including -1 when the text was typed rather than picked, enables only the crawl
        /// group and the offsite-links combo.
        /// </summary>
        private void cmbSpiderMode_SelectedValueChanged(object sender, System.EventArgs e)
        {
            int val = cmbSpiderMode.SelectedIndex;
            if (val == 0)
            {
                this.grpSpiderOff.Enabled = false;
                this.cmbOffsiteLinks.Enabled = false;
                this.chkStopSite.Enabled = false;
                this.chkBaseURL.Enabled = false;
                this.cmbStopSite.Enabled = false;
                return;
            }
            grpSpiderOff.Enabled = true;
            this.cmbOffsiteLinks.Enabled = true;

        }

        /// <summary>
        /// Lets the user pick the URL-list file. The dialog opens at the root of drive C with All
        /// files preselected, since filter index 2 is the second pair of the filter string.
        /// </summary>
        private void btn_BrowseList_Click(object sender, System.EventArgs e)
        {
            System.IO.Stream myStream;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 2;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so relative paths elsewhere are not affected.
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtStartURLList.Text = openFileDialog1.FileName;
                // Besides setting the path, every raw line of the file is appended to
                // projectData.urlList at once, untrimmed and including blanks. The OK handler
                // later reads the same file again through getURLList.
                if ((myStream = openFileDialog1.OpenFile()) != null)
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(myStream);

                    string line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        projectData.urlList.Add(line);
                    }
                    myStream.Close();
                }
            }
        }


        /// <summary>
        /// Called by the masked date box after it tries to convert its text to a DateTime. Text
        /// that does not convert shows a tooltip. A valid date later than now also shows one and
        /// sets Cancel, which keeps focus in the box until the date is corrected.
        /// </summary>
        private void txtDate_TypeValidationCompleted(object sender, System.Windows.Forms.TypeValidationEventArgs e)
        {
            if (!e.IsValidInput)
            {
                // Display the ToolTip for invalid input.
                this.toolTip1.ToolTipTitle = "Invalid Date";
                this.toolTip1.Show("The data you supplied must be a valid date in the format mm/dd/yyyy.",
                   this.txtDate, this.txtDate.Location.X, this.txtDate.Location.Y, 5000);

            }
            else
            {
                // ReturnValue holds the parsed DateTime only when IsValidInput is true, which is
                // why the cast sits in this branch.
                System.DateTime dt = (System.DateTime)e.ReturnValue;
                if (dt > System.DateTime.Now)
                {
                    // Display the ToolTip for a date in the future.

                    this.toolTip1.ToolTipTitle = "Invalid Date";
                    this.toolTip1.Show("The date in this field must be less than today's date.",
                       this.txtDate, this.txtDate.Location.X, this.txtDate.Location.Y, 5000);
                    // Cancel the event to prevent the typed input to be accepted.
                    e.Cancel = true;
                }

            }
        }

        /// <summary>
        /// Any key press hides the validation tooltip, so it does not stay up while the user
        /// corrects the date.
        /// </summary>
        private void txtDate_KeyDown(object sender, System.EventArgs e)
        {
            // Remove the ToolTip when the key is pressed.
            this.toolTip1.Hide(this.txtDate);
        }



        /// <summary>
        /// Raised after a mouse click has already toggled the box, so CheckState holds the new
        /// state. When checked, the other two context filters are cleared and only the Start row
        /// can be edited. When unchecked, only the Start row is disabled, which leaves no row
        /// editable.
        /// </summary>
        private void chkContextStart_MouseClick(object sender, System.EventArgs e)
        {
            if (this.chkContextStart.CheckState == CheckState.Unchecked)
                this.chkContextStart.Checked = false;
            else this.chkContextStart.Checked = true;

            if (this.chkContextStart.Checked)
            {
                chkContextContains.Checked = false;
                this.chkContextEqual.Checked = false;
                txtContextInner.Enabled = false;
                txtContextLeft.Enabled = false;
                txtContextRight.Enabled = false;

                txtContextInnerSt.Enabled = true;
                txtContextLeftSt.Enabled = true;
                txtContextRightSt.Enabled = true;

                txtContextInnerCo.Enabled = false;
                txtContextLeftCo.Enabled = false;
                txtContextRightCo.Enabled = false;

            }
            else
            {
                txtContextInnerSt.Enabled = false;
                txtContextLeftSt.Enabled = false;
                txtContextRightSt.Enabled = false;
            }

        }

        /// <summary>
        /// Same exclusive switch for Context Contains. Checking it clears Start and Equal and
        /// enables only the Contains row; unchecking it disables that row.
        /// </summary>
        private void chkContextContains_MouseClick(object sender, System.EventArgs e)
        {
            if (this.chkContextContains.CheckState == CheckState.Unchecked)
                this.chkContextContains.Checked = false;
            else this.chkContextContains.Checked = true;

            if (this.chkContextContains.Checked)
            {
                chkContextStart.Checked = false;
                chkContextContains.Checked = true;
                this.chkContextEqual.Checked = false;
                txtContextInner.Enabled = false;
                txtContextLeft.Enabled = false;
                txtContextRight.Enabled = false;

                txtContextInnerSt.Enabled = false;
                txtContextLeftSt.Enabled = false;
                txtContextRightSt.Enabled = false;

                txtContextInnerCo.Enabled = true;
                txtContextLeftCo.Enabled = true;
                txtContextRightCo.Enabled = true;

            }
            else
            {
                txtContextInnerCo.Enabled = false;
                txtContextLeftCo.Enabled = false;
                txtContextRightCo.Enabled = false;
            }

        }

        /// <summary>
        /// Same exclusive switch for Context Equals. When checked it clears Start and Contains and
        /// enables only the Equal row; when cleared, the Equal row is disabled.
        /// </summary>
        private void chkContextEqual_MouseClick(object sender, System.EventArgs e)
        {
            if (this.chkContextEqual.CheckState == CheckState.Unchecked)
                this.chkContextContains.Checked = false;
            else this.chkContextEqual.Checked = true;

            if (this.chkContextEqual.Checked)
            {
                chkContextStart.Checked = false;
                chkContextContains.Checked = false;
                this.chkContextEqual.Checked = true;
                txtContextInner.Enabled = true;
                txtContextLeft.Enabled = true;
                txtContextRight.Enabled = true;

                txtContextInnerSt.Enabled = false;
                txtContextLeftSt.Enabled = false;
                txtContextRightSt.Enabled = false;

                txtContextInnerCo.Enabled = false;
                txtContextLeftCo.Enabled = false;
                txtContextRightCo.Enabled = false;

            }
            else
            {
                txtContextInner.Enabled = false;
                txtContextLeft.Enabled = false;
                txtContextRight.Enabled = false;
            }

        }

        /// <summary>
        /// Releases the designer components when disposing. base.Dispose then disposes the form and
        /// its child controls, including those built in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only scaling, the form name, the caption and the client size. All the controls are
        /// built by hand in the constructor, which also overrides the size afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(703, 356);
            this.Name = "MyDlg";
            this.Text = "Options Dialogue";
            this.ResumeLayout(false);
        }


    }
}
