/*
 * xUnit tests that drive FormMain end to end against local PageServer sites, each given as a map
 * from path to page HTML. TestEnv builds a form and runs a crawl after a lambda has changed the
 * project data, then returns that project data. It also lets the tests compare grid rows as
 * strings whose cells are joined by '|'. It can call handlers by name, answer the dialog an action
 * opens, and pump messages until a condition holds. The tests check the extraction grids and
 * output files, the options, the parser modes and the grid menus, then stop, restart and close the
 * form while a crawl is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    public class CrawlTests
    {
        /// <summary>
        /// The start page links to a contact page. That page holds one e-mail, a phone, a fax and a
        /// three-line address, which the tests expect as separate rows.
        /// </summary>
        internal static readonly Dictionary<string, string> Site = new Dictionary<string, string>
        {
            { "/", "<html><head><title>Acme Plumbing</title></head><body><h1>Acme Plumbing</h1><p>Welcome to Acme.</p><p><a href=\"contact.html\">Contact us</a></p></body></html>" },
            { "/contact.html", "<html><head><title>Contact</title></head><body><h2>Contact</h2><p>E-mail: service@acme-plumbing.com</p><p>Tel: 217-555-0142<br>Fax: 217-555-0143</p><p>12 Main St<br>Springfield, IL 62704<br>USA</p></body></html>" },
        };

        /// <summary>
        /// Each contact page links to the next one, so a crawl stopped early must never request the
        /// later pages.
        /// </summary>
        internal static readonly Dictionary<string, string> Chain = new Dictionary<string, string>
        {
            { "/", "<p><a href=\"contact1.html\">Contact one</a></p>" },
            { "/contact1.html", "<p>E-mail: one@chain-shop.com</p><p><a href=\"contact2.html\">Contact two</a></p>" },
            { "/contact2.html", "<p>E-mail: two@chain-shop.com</p>" },
        };

        [Fact]
        public void SiteCrawlFillsGridsAndWritesCsvFiles()
        {
            using (PageServer server = new PageServer(Site))
            {
                FormMain form = TestEnv.NewForm();
                ProjectData pd = TestEnv.Crawl(form, p => p.startUrl = server.Url);
                List<string> session = TestEnv.Rows(form.sessionData);
                // Both pages must show in the session grid with OK status, which shows that the
                // link was followed.
                Assert.Contains(session, r => r.StartsWith(server.Url + "|") && r.EndsWith("|OK"));
                Assert.Contains(session, r => r.StartsWith(server.Url + "contact.html|") && r.EndsWith("|OK"));
                List<string> ex = TestEnv.Rows(form.extractionData);
                foreach (string pair in new[] { "E-Mail|service@acme-plumbing.com", "Phone|217-555-0142", "Fax|217-555-0143", "AddressLine|12 Main St", "Municipality|Springfield", "Region|IL", "PostalCode|62704" })
                    Assert.Contains(pair, ex);
                Assert.Equal("Got 1 EmailIds. Ready!", form.statusLabel.Text);
                // The session and extraction CSV files are written into the project's dataFolder
                // and are found by their site*_Se and site*_Ex name patterns.
                Assert.Single(Directory.GetFiles(pd.dataFolder, "site*_Se.csv"));
                Assert.Contains("service@acme-plumbing.com", File.ReadAllText(Directory.GetFiles(pd.dataFolder, "site*_Ex.csv")[0]));
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void MetaTickedOnPagesWithoutMetaKeepsPairsAndAddressFilter()
        {
            using (PageServer server = new PageServer(Site))
            {
                FormMain form = TestEnv.NewForm();
                // With meta ticked and "service" added to noInAddressWords, the Url and fax rows
                // must stay, while the e-mail whose local part is that word must be left out.
                TestEnv.Crawl(form, p => { p.startUrl = server.Url; p._chkMeta = true; p.noInAddressWords.Add("service"); p.noInAddressWords.Add("sales"); });
                List<string> ex = TestEnv.Rows(form.extractionData);
                Assert.Contains("Url|" + server.Url + "contact.html", ex);
                Assert.Contains("Fax|217-555-0143", ex);
                Assert.DoesNotContain(ex, r => r.Contains("service@"));
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void UrlListCrawlVisitsEveryListedUrl()
        {
            using (PageServer a = new PageServer(new Dictionary<string, string> { { "/", "<p>Sales: sales@alpha-tools.com</p>" } }))
            using (PageServer b = new PageServer(new Dictionary<string, string> { { "/", "<p>Office: office@beta-bakery.com</p>" } }))
            {
                string list = Path.Combine(TestEnv.NewFolder(), "urls.txt");
                File.WriteAllLines(list, new[] { a.Url, b.Url });
                FormMain form = TestEnv.NewForm();
                // Answering runs the first action, and the second one fills the new-project dialog
                // it opens: the URL-list tab at index 2, the list file, and depth 1, after which
                // OK is pressed.
                TestEnv.Answering(() => TestEnv.Call(form, "newProjectToolStripMenuItem_Click", form, EventArgs.Empty), f =>
                {
                    TestEnv.Get<TabControl>(f, "sourceTabControl").SelectedIndex = 2;
                    TestEnv.Get<TextBox>(f, "txtStartURLList").Text = list;
                    TestEnv.Get<RadioButton>(f, "radRetievalDepth1").Checked = true;
                    TestEnv.Get<NumericUpDown>(f, "UpDownRetievalDepth1").Value = 1;
                    TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
                });
                // The lambda changes nothing here. It only checks that the dialog's depth of 1
                // reached the project data.
                TestEnv.Crawl(form, p => Assert.Equal(1, p.retreivalDepth));
                List<string> ex = TestEnv.Rows(form.extractionData);
                Assert.Contains("E-Mail|sales@alpha-tools.com", ex);
                Assert.Contains("E-Mail|office@beta-bakery.com", ex);
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void ParserModeFillsTableDataGridAndExportsIt()
        {
            string page = "<html><body><h1>Price list</h1><table><tr><th>Name</th><th>Phone</th></tr><tr><td>Acme</td><td>217-555-0142</td></tr></table></body></html>";
            using (PageServer server = new PageServer(new Dictionary<string, string> { { "/", page } }))
            {
                FormMain form = TestEnv.NewForm();
                // With native mode off, structured mode on and selectedFunction 3, the table's
                // header row and data row come back as grid rows and as one _CS.csv file.
                ProjectData pd = TestEnv.Crawl(form, p => { p.startUrl = server.Url; p.opModeNative = false; p.opModeStructured = true; p.selectedFunction = 3; });
                Assert.Equal(new List<string> { "Name|Phone", "Acme|217-555-0142" }, TestEnv.Rows(form.CSVTableData));
                Assert.Single(Directory.GetFiles(pd.dataFolder, "site*_CS.csv"));
                string xml = Path.Combine(pd.dataFolder, "table.xml");
                // The export dialog is given the file path, and the Name column becomes an element
                // whose value has a space on each side.
                TestEnv.Answering(() => TestEnv.Call(form, "exportXMLMenu_csv_Click", form, EventArgs.Empty), f => TestEnv.AnswerFile(f, xml));
                Assert.Contains("<Name> Acme </Name>", File.ReadAllText(xml));
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void ParserRecordFunctionsWriteTheLastRecord()
        {
            string file = Path.Combine(TestEnv.NewFolder(), "records.txt");
            HtmText listings = new HtmText("<p>Featured Items</p><table><tr><td>1</td><td>2</td><td>Drill</td><td>$20</td></tr></table><table><tr><td>1</td><td>2</td><td>Saw</td><td>$15</td></tr></table><p>Picture size:</p>");
            // Function 6 runs over two listing tables, and the last record's final cells come back
            // joined by "^^~". The same text must also be written to the file.
            Assert.Contains("Saw^^~$15", SpExtractor.Extract(listings.getTokenList(), listings.convertToTextBB(), 6, file));
            Assert.Contains("Saw^^~$15", File.ReadAllText(file));
            HtmText records = new HtmText("<p>End of intro</p><h2><a href=\"/1\">Drill</a></h2><span class=\"itemcolor\">Red</span><h2><a href=\"/2\">Saw</a></h2><span class=\"itemcolor\">Blue</span><p>Pages: 1</p>");
            // Function 5 takes records from heading links and itemcolor spans, so the last record
            // is the link text followed by its colour.
            Assert.Contains("Saw^^~Blue^^~", SpExtractor.Extract(records.getTokenList(), records.convertToTextBB(), 5, file));
            Assert.Contains("Saw^^~Blue^^~", File.ReadAllText(file));
        }

        [Fact]
        public void GridMenusSaveExportAndClearCrawledRows()
        {
            using (PageServer server = new PageServer(Site))
            {
                FormMain form = TestEnv.NewForm();
                string dir = TestEnv.Crawl(form, p => p.startUrl = server.Url).dataFolder;
                form.sessionData.SelectAll();
                form.extractionData.SelectAll();
                // The dialog is answered with "session" and the test reads "session.txt", so the
                // saved file carries that extension and has comma-separated cells.
                TestEnv.Answering(() => TestEnv.Call(form, "saveExcelMenu_Click", form, EventArgs.Empty), f => TestEnv.AnswerFile(f, Path.Combine(dir, "session")));
                Assert.Contains(server.Url + "contact.html,", File.ReadAllText(Path.Combine(dir, "session.txt")));
                TestEnv.Answering(() => TestEnv.Call(form, "exportXMLMenu_ed_Click", form, EventArgs.Empty), f => TestEnv.AnswerFile(f, Path.Combine(dir, "results.xml")));
                Assert.Contains("<E-Mail> service@acme-plumbing.com</E-Mail>", File.ReadAllText(Path.Combine(dir, "results.xml")));
                // The clear menu must leave the extraction grid with no rows.
                TestEnv.Call(form, "clearDisplMenu_ed_Click", form, EventArgs.Empty);
                Assert.Empty(TestEnv.Rows(form.extractionData));
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void ResultRowsPast1000GoToDatedFileNamedAfterProject()
        {
            FormMain form = TestEnv.NewForm();
            // The form's defProjectData is taken by field name and given a fresh folder and the
            // project name shop.wrj, and no crawl is run.
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            pd.dataFolder = TestEnv.NewFolder();
            pd.projectName = Path.Combine(pd.dataFolder, "shop.wrj");
            for (int i = 0; i < 1001; i++)
                form.setResult("E-Mail^^~user" + i + "@shop.com^^~");
            Assert.True(TestEnv.Rows(form.extractionData).Count < 1000);
            Assert.Contains("E-Mail,user0@shop.com", File.ReadAllText(Directory.GetFiles(pd.dataFolder, "shop_Results_*.txt").Single()));
            TestEnv.Close(form);
        }

        // Starts a crawl of server's slow start page from the Start handler and waits until that
        // page is asked for.
        static FormMain StartSlowCrawl(PageServer server)
        {
            // The start page is made slow and onStart is called directly. The test then pumps
            // until "/" has been requested, so the first page is still loading when the helper
            // returns.
            server.Slow = "/";
            FormMain form = TestEnv.NewForm();
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            pd.startUrl = server.Url;
            pd.dataFolder = "";
            TestEnv.Call(form, "onStart");
            TestEnv.Pump(() => server.Hits.Contains("/"));
            return form;
        }

        [Fact]
        public void CrawlTimeLimitCountsFromEachCrawlsOwnStart()
        {
            // 60 slow pages, each linking on to the next: 90 s and more unless the limit cuts it
            Dictionary<string, string> chain = Enumerable.Range(0, 60).ToDictionary(i => i == 0 ? "/" : "/" + i + "/", i => "<p><a href=\"/" + (i + 1) + "/\">Contact next</a></p>");
            using (PageServer site = new PageServer(Site))
            using (PageServer slow = new PageServer(chain))
            {
                FormMain form = TestEnv.NewForm();
                // A full crawl runs first, so the time limit of the second crawl cannot count from
                // the form's first start.
                TestEnv.Crawl(form, p => p.startUrl = site.Url);
                slow.Slow = "/";
                DateTime start = DateTime.Now;
                // With depth 100 and maxCrawlTime 1, the crawl must end after 58 to 75 seconds and
                // never request page 59.
                TestEnv.Crawl(form, p => { p.startUrl = slow.Url; p.retreivalDepth = 100; p.maxCrawlTime = 1; });
                Assert.InRange((DateTime.Now - start).TotalSeconds, 58, 75);
                Assert.DoesNotContain("/59/", slow.Hits);
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void StopEndsCrawlWhileFirstPageLoads()
        {
            using (PageServer server = new PageServer(Chain))
            {
                FormMain form = StartSlowCrawl(server);
                // Stop is pressed while the first page is still loading. The test waits until
                // spiderOn is false and the spider is no longer Busy, and the linked page must
                // never be requested.
                TestEnv.Call(form, "buttonStop_Click", form, EventArgs.Empty);
                TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                Assert.DoesNotContain("/contact1.html", server.Hits);
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void StartAfterStopWhilePagesLoadFetchesTheSiteAgain()
        {
            Dictionary<string, string> offices = Enumerable.Range(1, 4).ToDictionary(i => "/" + i + "/", i => "<p>E-mail: office" + i + "@slow-site.com</p>");
            offices["/"] = string.Concat(offices.Keys.Select(k => "<p><a href=\"" + k + "\">Contact office</a></p>"));
            using (PageServer server = new PageServer(offices))
            {
                FormMain form = StartSlowCrawl(server);
                TestEnv.Answering(() =>
                {
                    // Paths three characters long are the "/n/" office pages, so the crawl is
                    // stopped after two of them were requested. Any dialog the stop raises is
                    // closed.
                    TestEnv.Pump(() => { lock (server.Hits) return server.Hits.Count(h => h.Length == 3) == 2; });
                    TestEnv.Call(form, "buttonStop_Click", form, EventArgs.Empty);
                    TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                }, f => f.Close());
                // The new crawl must fetch the start page and office 4 again with OK rows and
                // extract office 4's e-mail.
                TestEnv.Crawl(form, p => p.startUrl = server.Url);
                List<string> session = TestEnv.Rows(form.sessionData);
                Assert.Contains(session, r => r.StartsWith(server.Url + "|") && r.EndsWith("|OK"));
                Assert.Contains(session, r => r.StartsWith(server.Url + "4/|") && r.EndsWith("|OK"));
                Assert.Contains("E-Mail|office4@slow-site.com", TestEnv.Rows(form.extractionData));
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void ClosingDuringCrawlWaitsForReady()
        {
            using (PageServer server = new PageServer(Chain))
            {
                FormMain form = StartSlowCrawl(server);
                // Closing during a crawl must show the wait-for-ready message and leave the form
                // alive until the crawl ends.
                List<string> seen = TestEnv.Answering(() => { form.Close(); Application.DoEvents(); }, f => f.Close());
                Assert.Contains(seen, s => s.Contains("Please Wait for Ready Signal!"));
                Assert.False(form.IsDisposed);
                TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                TestEnv.Close(form);
            }
        }

        [Fact]
        public void ExitAfterStopQOnProjectNeverSavedCloses()
        {
            using (PageServer server = new PageServer(Chain))
            {
                FormMain form = StartSlowCrawl(server);
                TestEnv.Answering(() =>
                {
                    // This menu item stops the crawl while the first page loads, and the project's
                    // link list must still hold links afterwards.
                    TestEnv.Call(form, "onlyOldLinksToolStripMenuItem_Click", form, EventArgs.Empty);
                    TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                }, f => f.Close());
                Assert.NotEmpty(TestEnv.Get<List<string>>(form, "curProjLinks"));
                // The project was never saved, yet Close must dispose the form at once.
                form.Close();
                Assert.True(form.IsDisposed);
                TestEnv.Close(form);
            }
        }
    }
}
