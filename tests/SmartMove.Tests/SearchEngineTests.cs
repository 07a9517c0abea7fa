/*
 * Starts a Python script from the stubs folder on a free loopback port and makes it WebRequest's
 * default proxy for each test's lifetime, so engine queries are answered locally. One test runs a
 * Google search crawl through the form and checks both grids. The other calls each engine's
 * private result reader and page-count reader by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    // Runs with the search-engine stand-in of stubs/ as WebRequest's default proxy.
    public class SearchEngineTests : IDisposable
    {
        readonly Process stub;
        readonly IWebProxy before = WebRequest.DefaultWebProxy;
        readonly string proxy;

        public SearchEngineTests()
        {
            // Binding port 0 lets the OS pick a free port, which is read back and released for the
            // script to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string script = Path.GetFullPath(Path.Combine(TestEnv.Bin, "../../../../../stubs/searchengines.py"));
            ProcessStartInfo psi = new ProcessStartInfo("python3", script + " " + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            stub = Process.Start(psi);
            proxy = "http://127.0.0.1:" + port + "/";
            // Connects repeatedly until the script accepts; a refused connect throws
            // SocketException and counts as not ready yet.
            TestEnv.Pump(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 20);
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }

        public void Dispose()
        {
            // Restores the previous proxy before killing the script, so later tests do not route
            // through a closed port.
            WebRequest.DefaultWebProxy = before;
            stub.Kill();
        }

        [Fact]
        public void SearchEngineCrawlFillsGridsFromResultSites()
        {
            FormMain form = TestEnv.NewForm();
            TestEnv.Crawl(form, p =>
            {
                p._sourceType = ProjectData.sourceType.searchEngine;
                p.searchEngines.Add("Google");
                p.keyWords.Add("plumber");
                p.numPagesSelected = 1;
            });
            Assert.Contains(TestEnv.Rows(form.sessionData), r => r.StartsWith("http://www.acme-plumbing.test/contact.html|") && r.EndsWith("|OK"));
            Assert.Contains("E-Mail|service@acme-plumbing.com", TestEnv.Rows(form.extractionData));
            TestEnv.Close(form);
        }

        [Fact]
        public void EachEngineReaderTakesResultLinksAndTotal()
        {
            FormMain form = TestEnv.NewForm();
            Spider spider = form._Spider;
            WebClient web = new WebClient();
            web.Proxy = new WebProxy(proxy);
            Dictionary<string, string> first = new Dictionary<string, string>
            {
                { "Google", "http://www.google.com/search?hl=en&q=springfield" },
                { "Bing", "http://www.bing.com/search?q=springfield" },
                { "Yahoo", "http://search.yahoo.com/search?p=springfield" },
                { "Ask", "http://www.ask.com/web?q=springfield" },
            };
            foreach (KeyValuePair<string, string> engine in first)
            {
                // The private process method for each engine is called with 2 and the keyword, and
                // every engine must return the same three links.
                List<string> links = (List<string>)TestEnv.Call(spider, "process" + engine.Key, 2, "springfield");
                Assert.Equal(new List<string> { "http://www.acme-plumbing.test/contact.html", "http://www.acme-plumbing.test/", "http://www.springfield-bakery.test/" }, links);
                List<Token> toks = new HtmText(web.DownloadString(engine.Value)).getTokenList();
                // The getMaxPages method for each engine reads the total from the first result
                // page's tokens, and each must give 3.
                Assert.Equal(3, TestEnv.Call(spider, "getMaxPages" + engine.Key, toks));
            }
            TestEnv.Close(form);
        }
    }
}
