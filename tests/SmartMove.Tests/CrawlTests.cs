using System.Collections.Generic;
using System.IO;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    public class CrawlTests
    {
        internal static readonly Dictionary<string, string> Site = new Dictionary<string, string>
        {
            { "/", "<html><head><title>Acme Plumbing</title></head><body><h1>Acme Plumbing</h1><p>Welcome to Acme.</p><p><a href=\"contact.html\">Contact us</a></p></body></html>" },
            { "/contact.html", "<html><head><title>Contact</title></head><body><h2>Contact</h2><p>E-mail: service@acme-plumbing.com</p><p>Tel: 217-555-0142<br>Fax: 217-555-0143</p><p>12 Main St<br>Springfield, IL 62704<br>USA</p></body></html>" },
        };

        [Fact]
        public void SiteCrawlFillsGridsAndWritesCsvFiles()
        {
            using (PageServer server = new PageServer(Site))
            {
                FormMain form = TestEnv.NewForm();
                ProjectData pd = TestEnv.Crawl(form, p => p.startUrl = server.Url);
                List<string> session = TestEnv.Rows(form.sessionData);
                Assert.Contains(session, r => r.StartsWith(server.Url + "|") && r.EndsWith("|OK"));
                Assert.Contains(session, r => r.StartsWith(server.Url + "contact.html|") && r.EndsWith("|OK"));
                List<string> ex = TestEnv.Rows(form.extractionData);
                foreach (string pair in new[] { "E-Mail|service@acme-plumbing.com", "Phone|217-555-0142", "Fax|217-555-0143", "AddressLine|12 Main St", "Municipality|Springfield", "Region|IL", "PostalCode|62704" })
                    Assert.Contains(pair, ex);
                Assert.Equal("Got 1 EmailIds. Ready!", form.statusLabel.Text);
                Assert.Single(Directory.GetFiles(pd.dataFolder, "site*_Se.csv"));
                Assert.Contains("service@acme-plumbing.com", File.ReadAllText(Directory.GetFiles(pd.dataFolder, "site*_Ex.csv")[0]));
                TestEnv.Close(form);
            }
        }
    }
}
