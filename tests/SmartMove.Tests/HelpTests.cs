/*
 * Checks the Help menu handlers. The contents test confirms the help file beside the program's
 * assembly starts with the ITSF signature, points MONO_HELP_VIEWER at a script that writes its
 * arguments to a file, and checks that file names the help file. The other test checks register
 * shows an AboutDlg and purchase opens one extra window holding a single WebBrowser.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    public class HelpTests
    {
        [Fact]
        public void ContentsOpensCompiledHelpFileInViewer()
        {
            string chm = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "smartMove.chm");
            Assert.Equal("ITSF", Encoding.ASCII.GetString(File.ReadAllBytes(chm), 0, 4));
            string dir = TestEnv.NewFolder();
            string viewer = Path.Combine(dir, "viewer.sh");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + Path.Combine(dir, "args") + "\n");
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            FormMain form = TestEnv.NewForm();
            TestEnv.Call(form, "contentsToolStripMenuItem_Click", form, EventArgs.Empty);
            // The viewer runs as a separate process, so the test waits for the args file to appear
            // instead of reading it at once.
            TestEnv.Pump(() => File.Exists(Path.Combine(dir, "args")), 20);
            Assert.Contains("smartMove.chm", File.ReadAllText(Path.Combine(dir, "args")));
            TestEnv.Close(form);
        }

        [Fact]
        public void AboutAndPurchaseOpenTheirWindows()
        {
            FormMain form = TestEnv.NewForm();
            Assert.Contains(TestEnv.Answering(() => TestEnv.Call(form, "registerToolStripMenuItem_Click", form, EventArgs.Empty), f => f.Close()), s => s.StartsWith("AboutDlg:"));
            TestEnv.Call(form, "purchaseToolStripMenuItem_Click", form, EventArgs.Empty);
            Form purchase = Application.OpenForms.Cast<Form>().Single(f => f != form);
            Assert.Single(purchase.Controls.OfType<WebBrowser>());
            purchase.Close();
            TestEnv.Close(form);
        }
    }
}
