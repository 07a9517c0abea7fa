/*
 * Exercises saving and reopening .wrj project files through FormMain's menu handlers, and stopping
 * and resuming crawls against local PageServer sites. Menu answers each file dialog with a given
 * path. StopAfterOtherSite crawls a second site on the same form first, so the later save can be
 * checked for that site's data. The crawl tests stop with the StopQ handler while a slowed page is
 * still out, reopen the project and resume, then count server hits so that no page is fetched
 * twice. Spider.nextQ and Spider.robotExcludes are read through the class, not a form.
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
    public class ProjectTests
    {
        /// <summary>
        /// Runs a named menu handler and answers the file dialog it shows with file via
        /// TestEnv.AnswerFile.
        /// </summary>
        static void Menu(FormMain form, string handler, string file)
        {
            TestEnv.Answering(() => TestEnv.Call(form, handler, form, EventArgs.Empty), f => TestEnv.AnswerFile(f, file));
        }

        [Fact]
        public void SaveOpenRecentAndDeleteProject()
        {
            string path = Path.Combine(TestEnv.NewFolder(), "shop");
            FormMain form = TestEnv.NewForm();
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            pd.startUrl = "http://127.0.0.1:9/shop.html";
            pd.retreivalDepth = 4;
            pd.pageMustWords.Add("plumber");
            pd._chkMeta = true;
            // ContextInnerSt must keep both CRLF-separated lines through the save, as asserted
            // after reopening.
            pd.ContextInnerSt = "contact\r\nabout";
            // Saving to a path without extension writes path + ".wrj", the name the recent list
            // and projectName show below.
            Menu(form, "saveToolStripMenuItem_Click", path);
            TestEnv.Close(form);

            form = TestEnv.NewForm();
            ToolStripMenuItem recent = TestEnv.Get<ToolStripMenuItem>(form, "recentProjectsToolStripMenuItem");
            // Reopens through the recent-projects item whose text is the full .wrj path; the empty
            // list means no form needed answering while it opened.
            Assert.Empty(TestEnv.Answering(() => recent.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == path + ".wrj").PerformClick(), f => f.Close()));
            pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            Assert.Equal("contact\r\nabout", pd.ContextInnerSt);
            Assert.Equal(path + ".wrj", pd.projectName);
            Assert.Equal("http://127.0.0.1:9/shop.html", pd.startUrl);
            Assert.Equal(4, pd.retreivalDepth);
            Assert.Equal(new[] { "st", "plumber" }, pd.pageMustWords.ToArray());
            Assert.True(pd._chkMeta);

            Menu(form, "openToolStripMenuItem_Click", path + ".wrj");
            // Delete acts on the project just opened and removes its file.
            TestEnv.Call(form, "deleteToolStripMenuItem_Click", form, EventArgs.Empty);
            Assert.False(File.Exists(path + ".wrj"));
            TestEnv.Close(form);
        }

        [Fact]
        public void SecondOpenedProjectHoldsOnlyItsOwnLists()
        {
            string dir = TestEnv.NewFolder();
            foreach (string name in new[] { "one", "two" })
            {
                ProjectData saved = new ProjectData();
                saved.projectName = Path.Combine(dir, name + ".wrj");
                saved.urlList.Add("http://127.0.0.1:9/" + name);
                saved.keyWords.Add(name);
                saved.saveProject();
            }
            // Appends saved-crawl lines to one.wrj only (a finished depth, a prime URL and a
            // curProjLinks section), so opening two.wrj afterwards must clear them, as the empty
            // curProjLinks assert checks.
            File.AppendAllText(Path.Combine(dir, "one.wrj"), "ls_finishedDepth:=1\nls_primeUrl:=http://127.0.0.1:9/\n############### curProjLinks\nhttp://127.0.0.1:9/one/next\n");
            FormMain form = TestEnv.NewForm();
            Menu(form, "openToolStripMenuItem_Click", Path.Combine(dir, "one.wrj"));
            Menu(form, "openToolStripMenuItem_Click", Path.Combine(dir, "two.wrj"));
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            Assert.Equal(Path.Combine(dir, "two.wrj"), pd.projectName);
            // After the "st" head, the lists hold only two's entries, with nothing carried over
            // from one.
            Assert.Equal(new[] { "st", "http://127.0.0.1:9/two" }, pd.urlList.ToArray());
            Assert.Equal(new[] { "st", "two" }, pd.keyWords.ToArray());
            Assert.Empty(pd.curProjLinks);
            TestEnv.Close(form);
        }

        [Fact]
        public void CrawlStoppedWithStopQClosedReopenedAndResumed()
        {
            // Copies CrawlTests.Chain and extends it: contact2 links on to contact3, the root
            // gains an office link leading to desk, and robots.txt disallows /private.
            Dictionary<string, string> site = new Dictionary<string, string>(CrawlTests.Chain);
            site["/contact2.html"] += "<p><a href=\"contact3.html\">Contact three</a></p>";
            site["/"] = "<p><a href=\"office.html\">Contact office</a></p>" + site["/"];
            site["/office.html"] = "<p><a href=\"desk.html\">Contact desk</a></p>";
            site["/desk.html"] = "<p>Desk</p>";
            site["/robots.txt"] = "User-agent: *\nDisallow: /private\n";
            using (PageServer server = new PageServer(site))
            {
                string path = Path.Combine(TestEnv.NewFolder(), "chain.wrj");
                FormMain form = TestEnv.NewForm();
                ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
                pd.startUrl = server.Url;
                pd.dataFolder = "";
                Menu(form, "saveToolStripMenuItem_Click", path);
                // Slowing contact1.html lets the stop land while that page is still being fetched.
                server.Slow = "/contact1.html";
                TestEnv.Call(form, "onStart");
                // StopQ while contact1.html, slow, is still out and office.html has queued its link
                TestEnv.Pump(() => Spider.nextQ.Contains(server.Url + "desk.html"));
                // onlyOldLinksToolStripMenuItem_Click is the StopQ action; the next pump waits for
                // spiderOn to drop and the Spider to go idle.
                TestEnv.Call(form, "onlyOldLinksToolStripMenuItem_Click", form, EventArgs.Empty);
                TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                // contact2 and desk were queued but not yet fetched when the crawl stopped.
                Assert.DoesNotContain("/contact2.html", server.Hits);
                Assert.DoesNotContain("/desk.html", server.Hits);
                TestEnv.Close(form);
                // Closing the form wrote resume state into the project file, seen as the
                // ls_primeUrl line.
                Assert.Contains("ls_primeUrl:=" + server.Url, File.ReadAllText(path));

                form = TestEnv.NewForm();
                Menu(form, "openToolStripMenuItem_Click", path);
                pd = TestEnv.Get<ProjectData>(form, "defProjectData");
                Assert.Equal(path, pd.projectName);
                // Reopening restores a finished depth of 1, the prime URL and the two queued links
                // in order, contact2 then desk.
                Assert.Equal(1, pd.ls_finishedDepth);
                Assert.Equal(server.Url, pd.ls_primeUrl);
                Assert.Equal(new[] { server.Url + "contact2.html", server.Url + "desk.html" }, pd.curProjLinks.ToArray());
                List<string> seen = TestEnv.Answering(() =>
                {
                    TestEnv.Call(form, "resumeToolStripMenuItem_Click", form, EventArgs.Empty);
                    // Waits for the Spider to turn busy and then idle, so the resume is known to
                    // have started before completion is checked.
                    TestEnv.Pump(() => form._Spider.Busy);
                    TestEnv.Pump(() => !form._Spider.Busy);
                }, f => f.Close());
                Assert.Contains(seen, s => s.Contains("Done"));
                // robots.txt is read during the resume and leaves /private recorded for the site.
                Assert.Equal("/private", Spider.robotExcludes[server.Url]);
                Assert.Contains("E-Mail|two@chain-shop.com", TestEnv.Rows(form.extractionData));
                // contact3, reachable only through contact2, is never fetched, and each queued
                // page is fetched once across the stop and the resume.
                Assert.DoesNotContain("/contact3.html", server.Hits);
                Assert.Equal(1, server.Hits.Count(h => h == "/desk.html"));
                Assert.Equal(1, server.Hits.Count(h => h == "/contact2.html"));
                // Once the resume has finished, the resume line is gone from the project file.
                Assert.DoesNotContain("ls_primeUrl", File.ReadAllText(path));

                // a Start after the resume, on the same window, still records contacts
                server.Slow = "";
                TestEnv.Answering(() =>
                {
                    TestEnv.Call(form, "onStart");
                    TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
                }, f => f.Close());
                Assert.Equal("Got 2 EmailIds. Ready!", form.statusLabel.Text);
                TestEnv.Close(form);
            }
        }

        // Crawls another site on the form, then opens path and runs the job (Start or Resume) with
        // a StopQ once ready says so, and closes the form as Exit does.
        static void StopAfterOtherSite(PageServer other, string path, string job, Func<bool> ready)
        {
            FormMain form = TestEnv.NewForm();
            // Crawls other first so the form holds another site's data when path is opened; the
            // final assert checks none of it reached path's file.
            TestEnv.Crawl(form, pd => pd.startUrl = other.Url);
            Menu(form, "openToolStripMenuItem_Click", path);
            TestEnv.Answering(() =>
            {
                // job names the handler to call, the Start or the Resume click.
                TestEnv.Call(form, job, form, EventArgs.Empty);
                TestEnv.Pump(ready);
                TestEnv.Call(form, "onlyOldLinksToolStripMenuItem_Click", form, EventArgs.Empty);
                TestEnv.Pump(() => !form.spiderOn && !form._Spider.Busy);
            }, f => f.Close());
            TestEnv.Close(form);
            Assert.DoesNotContain(other.Url, File.ReadAllText(path));
        }

        [Fact]
        public void ResumeStoppedWithStopQResumesAgainAndSavesOnlyItsProject()
        {
            Dictionary<string, string> site = new Dictionary<string, string>
            {
                { "/", "<p><a href=\"a.html\">Contact a</a> <a href=\"b.html\">Contact b</a></p>" },
                { "/a.html", "<p><a href=\"c.html\">Contact c</a></p>" },
                { "/b.html", "<p><a href=\"d.html\">Contact d</a></p>" },
                { "/c.html", "<p>c</p>" },
                { "/d.html", "<p>d</p>" },
            };
            using (PageServer server = new PageServer(site))
            using (PageServer other = new PageServer(new Dictionary<string, string> { { "/", "<p><a href=\"x.html\">Contact x</a></p>" }, { "/x.html", "<p>x</p>" } }))
            {
                // The project is written directly with saveProject rather than through the form.
                ProjectData pd = new ProjectData();
                pd.projectName = Path.Combine(TestEnv.NewFolder(), "abcd.wrj");
                pd.startUrl = server.Url;
                pd.dataFolder = "";
                pd.saveProject();
                // Slowing the root lets the first stop land as soon as the root has been
                // requested.
                server.Slow = "/";
                StopAfterOtherSite(other, pd.projectName, "buttonStart_Click", () => server.Hits.Contains("/"));
                // the resume stops while b.html, slow, is out and a.html has queued its link
                server.Slow = "/b.html";
                // The second round resumes and stops with a.html fetched and c.html queued while
                // b.html is still slow.
                StopAfterOtherSite(other, pd.projectName, "resumeToolStripMenuItem_Click", () => Spider.nextQ.Contains(server.Url + "c.html"));

                FormMain form = TestEnv.NewForm();
                Menu(form, "openToolStripMenuItem_Click", pd.projectName);
                TestEnv.Answering(() =>
                {
                    TestEnv.Call(form, "resumeToolStripMenuItem_Click", form, EventArgs.Empty);
                    TestEnv.Pump(() => form._Spider.Busy);
                    TestEnv.Pump(() => !form._Spider.Busy);
                }, f => f.Close());
                TestEnv.Close(form);
                // Across the start, the two stopped rounds and the final resume, every page of the
                // site is fetched exactly once.
                foreach (string page in site.Keys)
                    Assert.Equal(1, server.Hits.Count(h => h == page));
            }
        }

        [Fact]
        public void BatchRunCrawlsEveryProjectGivenOnCommandLine()
        {
            using (PageServer a = new PageServer(new Dictionary<string, string> { { "/", "<p>Sales: sales@alpha-tools.com</p>" } }))
            using (PageServer b = new PageServer(new Dictionary<string, string> { { "/", "<p>Office: office@beta-bakery.com</p>" } }))
            {
                string dir = TestEnv.NewFolder();
                // The first three entries are "x" values and the project paths follow; args.Count
                // at each step names the files 3.wrj and 4.wrj.
                List<string> args = new List<string> { "x", "x", "x" };
                foreach (PageServer server in new[] { a, b })
                {
                    ProjectData pd = new ProjectData();
                    pd.projectName = Path.Combine(dir, args.Count + ".wrj");
                    pd.startUrl = server.Url;
                    pd.retreivalDepth = 1;
                    pd.dataFolder = "";
                    pd.saveProject();
                    args.Add(pd.projectName);
                }
                FormMain form = TestEnv.NewForm();
                form.runProjects(args.ToArray());
                // Waits for b's root to be hit and the crawl to stop, then checks that a was
                // crawled as well.
                TestEnv.Pump(() => b.Hits.Contains("/") && !form.spiderOn && !form._Spider.Busy);
                Assert.Contains("/", a.Hits);
                string contacts;
                // FileShare.ReadWrite lets the read succeed even while the form still has
                // contact.txt open for writing.
                using (StreamReader sr = new StreamReader(new FileStream(Path.Combine(TestEnv.IxviDor, "contact.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    contacts = sr.ReadToEnd();
                Assert.Contains("sales@alpha-tools.com", contacts);
                Assert.Contains("office@beta-bakery.com", contacts);
                TestEnv.Close(form);
            }
        }
    }
}
