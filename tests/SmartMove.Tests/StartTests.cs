/*
 * Tests FormMain's start-up checks against the files under TestEnv.IxviDor. A first run, with that
 * folder deleted, must create the key file and show the expected menus and tabs. A later start
 * reports the evaluation days left. With the key file removed, start-up asks for a product key,
 * and a wrong key leaves the form disposed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartStoresTrialKeyAndShowsMainWindow()
        {
            // a first run: the program's folder under ApplicationData does not exist yet
            string domains = Path.Combine(TestEnv.Root, "validDomains.txt");
            // validDomains.txt is kept aside because deleting the folder removes it.
            File.Copy(Path.Combine(TestEnv.IxviDor, "validDomains.txt"), domains, true);
            Directory.Delete(TestEnv.IxviDor, true);
            FormMain form = TestEnv.NewForm();
            // Copies validDomains.txt back once the form has recreated the folder.
            File.Copy(domains, Path.Combine(TestEnv.IxviDor, "validDomains.txt"));
            Assert.False(form.IsDisposed);
            Assert.True(File.Exists(Path.Combine(TestEnv.IxviDor, "gurtu.abc")));
            MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
            Assert.Equal(new[] { "&File", "Action", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            TabControl tabs = form.Controls.OfType<TabControl>().Single();
            Assert.Equal(new[] { "Session", "Extraction Results", "TableData" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
            TestEnv.Close(form);
        }

        [Fact]
        public void LaterStartReportsEvaluationDaysLeft()
        {
            // Opening and closing one form first creates the key file, so the next start counts as
            // a later one.
            TestEnv.Close(TestEnv.NewForm());
            FormMain form = new FormMain();
            List<string> seen = TestEnv.Answering(() => { form.Show(); Application.DoEvents(); }, f => f.Close());
            Assert.Contains(seen, s => s.Contains("You have 15 days left for Evaluation."));
            Assert.False(form.IsDisposed);
            TestEnv.Close(form);
        }

        [Fact]
        public void RemovedKeyAsksForProductKeyAndRefusesWrongOne()
        {
            TestEnv.Close(TestEnv.NewForm());
            // Deleting the key file after a first start makes the next start ask for a product
            // key.
            File.Delete(Path.Combine(TestEnv.IxviDor, "gurtu.abc"));
            FormMain form = new FormMain();
            List<string> seen = TestEnv.Answering(() => { form.Show(); Application.DoEvents(); }, f =>
            {
                if (f is ProductKeyDialogue)
                {
                    TestEnv.Get<TextBox>(f, "textBox1").Text = "not-a-product-key";
                    TestEnv.Get<Button>(f, "button1").PerformClick();
                }
                else
                    f.Close();
            });
            Assert.Contains(seen, s => s.StartsWith("ProductKeyDialogue:") );
            Assert.Contains(seen, s => s.Contains("Invalid key!!"));
            Assert.Contains(seen, s => s.Contains("Please get a valid key"));
            // A refused key ends with the form disposed and no key file written.
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(Path.Combine(TestEnv.IxviDor, "gurtu.abc")));
            TestEnv.Close(form);
        }
    }
}
