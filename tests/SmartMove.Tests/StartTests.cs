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
            FormMain form = TestEnv.NewForm();
            Assert.False(form.IsDisposed);
            Assert.True(File.Exists(Path.Combine(TestEnv.IxviDor, "gurtu.abc")));
            MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
            Assert.Equal(new[] { "&File", "Action", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            TabControl tabs = form.Controls.OfType<TabControl>().Single();
            Assert.Equal(new[] { "Session", "Extraction Results", "TableData" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
            TestEnv.Close(form);
        }
    }
}
