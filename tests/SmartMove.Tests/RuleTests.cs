/*
 * Tests the page worker, the HTML-to-text converter and the contact rules directly, without the
 * main window. Fetch builds a Spider and gives a myHTTPWR its contact rule and filters, processes
 * one page, then closes the Spider's writers before returning. Rules writes a small word
 * dictionary and a single address rule to a temp folder, loads them together with the bin folder's
 * phone rules, and returns a ContactRule. getContacts output is compared as a ^^~-separated
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    // The page reader, contact and address rules that the crawl jobs rest on.
    public class RuleTests
    {
        // A worker set up by the Spider as crawlSite sets it up, fetching one page.
        static myHTTPWR Fetch(string url)
        {
            Directory.SetCurrentDirectory(TestEnv.Bin);
            // Spider.projectData is set through the class and replaced on each call, so every
            // fetch starts from a fresh project.
            Spider.projectData = new ProjectData();
            Spider spider = new Spider(null);
            myHTTPWR worker = new myHTTPWR();
            worker.url = url;
            worker.contactRule = spider.contactRule;
            worker._chkUrl = true;
            worker.logger = TextWriter.Null;
            // fillContext and fillTextFilterWords are private Spider steps called by name to fill
            // the worker's filters before processWebPage runs.
            TestEnv.Call(spider, "fillContext", worker);
            TestEnv.Call(spider, "fillTextFilterWords", worker);
            worker.processWebPage();
            // Closes the contact rule's fo and the Spider's rfo so the files they hold are
            // released before the next Fetch.
            spider.contactRule.fo.Close();
            TestEnv.Get<StreamWriter>(spider, "rfo").Close();
            return worker;
        }

        [Fact]
        public void PageGivesContactsAndFollowsContactLinkUnlessRobotsMetaSaysNo()
        {
            using (PageServer server = new PageServer(new Dictionary<string, string>
            {
                { "/", "<html><head><title>Acme</title></head><body><p>Mail: info@acme-tools.com, sales@acme-tools.com</p><p>Phone: <b>217-555-0150</b></p><a href=\"contact.html\">Contact us</a> <a href=\"/jobs.html\">Jobs</a></body></html>" },
                { "/closed.html", "<html><head><meta name=\"robots\" content=\"noindex,nofollow\"></head><body><p>Mail: info@acme-tools.com</p><a href=\"contact.html\">Contact us</a></body></html>" },
                { "/quoted.html", "<html><head><meta name='robots' content='noindex,nofollow'></head><body><a href='contact.html'>Contact us</a></body></html>" },
                { "/links.html", "<a href=\"team/contact.html?x=1\">Contact team</a> <a href=\"../up.html\">Contact up</a> <a href=\"https://127.0.0.1/contact.html\">Contact secure</a> <a href=\"//127.0.0.1/desk.html\">Contact desk</a>" },
            }))
            {
                myHTTPWR page = Fetch(server.Url);
                Assert.True(page.doneOK);
                // Contacts come back as label and value pairs, each followed by ^^~, in page
                // order.
                Assert.Contains("E-Mail^^~info@acme-tools.com^^~E-Mail^^~sales@acme-tools.com^^~", page.trans);
                Assert.Contains("Phone^^~217-555-0150^^~", page.trans);
                // Only the link whose text mentions contact is kept, resolved against the page
                // URL; the Jobs link is dropped.
                Assert.Equal(new List<string> { server.Url + "contact.html" }, page.alinks);
                Assert.Equal("Acme", page.pageTitle);

                // a start URL without the slash after the host is the site's root
                Assert.Equal(new List<string> { server.Url + "contact.html" }, Fetch(server.Url.TrimEnd('/')).alinks);
                // The relative path, the ../ path and the scheme-relative link are resolved
                // against the page, the https link stays as given, and the query string is kept.
                Assert.Equal(new List<string> { server.Url + "team/contact.html?x=1", server.Url + "up.html", "https://127.0.0.1/contact.html", "http://127.0.0.1/desk.html" }, Fetch(server.Url + "links.html").alinks);

                // A noindex,nofollow robots meta, in either quote style, gives a page processed OK
                // but with trans null and no links.
                foreach (string closedPage in new[] { "closed.html", "quoted.html" })
                {
                    myHTTPWR closed = Fetch(server.Url + closedPage);
                    Assert.True(closed.doneOK);
                    Assert.Null(closed.trans);
                    Assert.Empty(closed.alinks);
                }
            }
        }

        [Fact]
        public void PageTextKeepsScriptOutAndBreaksLinesAtBlocks()
        {
            HtmText htm = new HtmText("<html><head><title>T</title><script>var a = 'x@y.com';</script></head><body><p>Tel: <b>217-555-0150</b> &amp; more</p><div>12 Main St<br>Springfield</div><!-- hidden --></body></html>");
            // Script text and comments are dropped, the entity is decoded, inline tags are joined
            // into the line, and p, div and br start new lines with no trailing newline.
            Assert.Equal("Tel: 217-555-0150 & more\r\n12 Main St\r\nSpringfield", htm.convertToTextBB());
            // text before the first tag, and text with no tag at all
            Assert.Equal("Welcome\r\nTel: 217-555-0150", new HtmText("\nWelcome<p>Tel: 217-555-0150</p>").convertToTextBB());
            Assert.Equal("Tel: 217-555-0150", new HtmText("Tel: 217-555-0150").convertToTextBB());
        }

        static ContactRule Rules(string rule)
        {
            string dir = TestEnv.NewFolder();
            // Each dictionary section holds one word, so springfield is the only known city; the
            // second address assert depends on that.
            File.WriteAllText(Path.Combine(dir, "words.txt"), "words\n################## street\nst\n################## unit\nsuite\n################## directions\nnorth\n################## cities\nspringfield\n################## states\nil\n################## countries\nusa\n");
            File.WriteAllText(Path.Combine(dir, "paRules.rua"), rule + "\n");
            ContactRule rules = new ContactRule();
            rules.loadAddresDictionaries(Path.Combine(dir, "words.txt"));
            rules.loadPhoneRules(Path.Combine(TestEnv.Bin, "phones.rup"));
            // loadPOAddressRules reads paRules.rua from the current directory, so the temp folder
            // is made current for that call only and the bin folder is restored even if it throws.
            Directory.SetCurrentDirectory(dir);
            try
            {
                rules.loadPOAddressRules();
            }
            finally
            {
                Directory.SetCurrentDirectory(TestEnv.Bin);
            }
            rules.setProject(new ProjectData());
            return rules;
        }

        [Fact]
        public void AddressOfRuleShapeIsFoundAndOtherCityIsNot()
        {
            ContactRule rules = Rules("<Street>12 Main St</Street> , <City>Springfield</City> , <State>IL</State> , <Country>USA</Country>");
            try
            {
                // The text fits the rule's street, city, state and country shape; the output
                // labels them AddressLine, Municipality, Region and Country with the text's own
                // values, not the rule's.
                Assert.Equal("AddressLine^^~450 Oak St^^~Municipality^^~Springfield^^~Region^^~IL^^~Country^^~USA^^~", rules.getContacts(null, "Acme\r\n450 Oak St\r\nSpringfield, IL, USA"));
                // Springfield Heights is not a dictionary city, so no address is found and the
                // result is empty.
                Assert.Equal("", rules.getContacts(null, "Acme\r\n450 Oak St\r\nSpringfield Heights, IL, USA"));
            }
            finally
            {
                rules.fo.Close();
            }
        }

        [Fact]
        public void FaxLineIsLabelledFaxWhateverElseItHolds()
        {
            ContactRule rules = Rules("<Street>12 Main St</Street> , <City>Springfield</City>");
            try
            {
                // The line holds a fax label, a number and trailing text, and only the Fax pair
                // comes back.
                Assert.Equal("Fax^^~217-555-0143^^~", rules.getContacts(null, "Fax: 217-555-0143 Customer desk"));
            }
            finally
            {
                rules.fo.Close();
            }
        }
    }
}
