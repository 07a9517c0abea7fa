/*
 * Drives the new-project flow of FormMain through its menu handler and answers each form it opens,
 * then checks what reaches the form's defProjectData. The first test presses OK once with chkInUrl
 * ticked. It then reopens the dialog to see OK refused twice before Cancel leaves the project as
 * it was, and finally checks that a saved modification date survives a round trip under a fixed
 * culture. The second test walks through the search-engine and e-mail filter sub-dialogs and
 * checks the project's source type and lists. Rounds within a test share one form and project, so
 * later asserts build on earlier ones.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Invokes the private new-project handler by name; answer receives the forms that handler
        /// shows, so each caller decides which buttons are pressed.
        /// </summary>
        static void NewProject(FormMain form, Action<Form> answer)
        {
            TestEnv.Answering(() => TestEnv.Call(form, "newProjectToolStripMenuItem_Click", form, EventArgs.Empty), answer);
        }

        [Fact]
        public void OkWritesDialogSettingsIntoProjectAndCancelLeavesThem()
        {
            FormMain form = TestEnv.NewForm();
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            string folder = TestEnv.NewFolder();
            // Each value set here is asserted again after OK, so the dialog must carry them
            // through unchanged; only stayInFullURL is changed, by the chkInUrl box.
            pd.startUrl = "http://127.0.0.1:9/start.html";
            pd.retreivalDepth = 3;
            pd.pageMustWords.Add("plumber");
            pd.dataFolder = folder;
            pd.maxSleepTime = 30000;
            pd.stayInFullURL = false;
            NewProject(form, f =>
            {
                TestEnv.Get<CheckBox>(f, "chkInUrl").Checked = true;
                TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
            });
            Assert.Equal(ProjectData.sourceType.URL, pd._sourceType);
            Assert.Equal("http://127.0.0.1:9/start.html", pd.startUrl);
            Assert.Equal(3, pd.retreivalDepth);
            // The project's lists keep an "st" entry ahead of the added words, so every expected
            // array starts with it.
            Assert.Equal(new[] { "st", "plumber" }, pd.pageMustWords.ToArray());
            Assert.Equal(folder, pd.dataFolder);
            Assert.Equal(30000, pd.maxSleepTime);
            Assert.True(pd.stayInFullURL);

            // OK refused for a bad time, then for a ticked date left empty, then Cancel
            int step = 0;
            NewProject(form, f =>
            {
                // Because step++ runs on every MyDlg call, the first call sees 0 and tries a bad
                // time, the second leaves step at 2 and tries a ticked empty date, and the third
                // reaches Cancel; the assert of 3 shows exactly three calls.
                if (!(f is MyDlg))
                    f.Close();
                else if (step++ == 0)
                {
                    TestEnv.Get<TextBox>(f, "txtStartURL").Text = "http://127.0.0.1:9/other.html";
                    TestEnv.Get<MaskedTextBox>(f, "txtTime").Text = "25:00:00";
                    TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
                }
                else if (step == 2)
                {
                    TestEnv.Get<MaskedTextBox>(f, "txtTime").Text = "10:00:00";
                    TestEnv.Get<CheckBox>(f, "chkLastMod").Checked = true;
                    TestEnv.Get<MaskedTextBox>(f, "txtDate").Text = "";
                    TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
                }
                else
                    TestEnv.Call(f, "dlgBtnCancel_Click", f, EventArgs.Empty);
            });
            Assert.Equal(3, step);
            // The URL typed during the refused rounds never reached the project, and the
            // must-words list is as the first OK left it.
            Assert.Equal("http://127.0.0.1:9/start.html", pd.startUrl);
            Assert.Equal(new[] { "st", "plumber" }, pd.pageMustWords.ToArray());

            // a saved date fills the date box's 00/00/0000 mask in a culture that pads no digits
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Pins en-US so the date written into the masked box lines up with its mask; the
            // finally block restores the thread's culture for other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            pd.lastPageMod = new DateTime(2010, 3, 5);
            try
            {
                NewProject(form, f =>
                {
                    // MyDlg gets a valid time and OK; any form still visible afterwards is closed
                    // so the handler can return.
                    if (f is MyDlg)
                        TestEnv.Get<MaskedTextBox>(f, "txtTime").Text = "10:00:00";
                    if (f is MyDlg)
                        TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
                    if (f.Visible)
                        f.Close();
                });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The expected value is the saved day at the time typed into txtTime, so the date must
            // have gone through the box and back.
            Assert.Equal(new DateTime(2010, 3, 5, 10, 0, 0), pd.lastPageMod);
            TestEnv.Close(form);
        }

        [Fact]
        public void SearchEngineAndEmailFilterDialogsFillProject()
        {
            FormMain form = TestEnv.NewForm();
            ProjectData pd = TestEnv.Get<ProjectData>(form, "defProjectData");
            int step = 0;
            // MyDlg's first call picks tab 0, enters two keyword lines and opens both sub-dialogs;
            // its later calls press OK.
            NewProject(form, f =>
            {
                if (f is SearchEngineDlg)
                {
                    // Ticks the check cell of grid row 1; the assert below expects "Bing" in
                    // searchEngines.
                    TestEnv.Get<DataGridView>(f, "engineData").Rows[1].Cells[1].Value = true;
                    TestEnv.Get<RadioButton>(f, "radSinglePage").Checked = true;
                    TestEnv.Call(f, "ok_btn_Click", f, EventArgs.Empty);
                }
                else if (f is EmailFilterDlg)
                {
                    EmailFilterDlg mail = (EmailFilterDlg)f;
                    mail.removeAddressWords.Checked = true;
                    mail.txtRemoveAddressWords.Text = "noreply";
                    TestEnv.Call(f, "btnOK_Click", f, EventArgs.Empty);
                }
                else if (step++ == 0)
                {
                    TestEnv.Get<TabControl>(f, "sourceTabControl").SelectedIndex = 0;
                    // The two CRLF-separated lines become two keyword entries.
                    TestEnv.Get<TextBox>(f, "txtKeywords").Text = "plumber\r\nspringfield";
                    TestEnv.Call(f, "searchBtn_Click", f, EventArgs.Empty);
                    TestEnv.Call(f, "btnEmailFilter_Click", f, EventArgs.Empty);
                }
                else
                    TestEnv.Call(f, "dlgBtnOK_Click", f, EventArgs.Empty);
            });
            // The main form must be enabled again once the nested dialogs have closed.
            Assert.True(form.Enabled);
            Assert.Equal(ProjectData.sourceType.searchEngine, pd._sourceType);
            Assert.Equal(new[] { "st", "plumber", "springfield" }, pd.keyWords.ToArray());
            Assert.Equal(new[] { "st", "Bing" }, pd.searchEngines.ToArray());
            // radSinglePage gives numPagesSelected a value of 1.
            Assert.Equal(1, pd.numPagesSelected);
            Assert.Equal(new[] { "st", "noreply" }, pd.noInAddressWords.ToArray());
            TestEnv.Close(form);
        }
    }
}
