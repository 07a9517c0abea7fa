/*
 * Lets the user tick any of four search engines in a two-column grid and pick one of six page
 * counts, then hands both back through getSelectedEngines and numPagesSelected after OK. The
 * constructor builds every control in code. setSearchEngineDialog can then preload an earlier
 * choice. ok_btn_Click reads the grid and radio buttons back, fills the shared engineSelection
 * list and numPagesSelected, and sets DialogResult to OK. The engine names and their row order are
 * hard-coded in two places and must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace brilaTro
{
    public class SearchEngineDlg : Form
    {
        Button ok_btn = new Button();
        DataGridView engineData = new DataGridView();
        /// <summary>
        /// Filled only by ok_btn_Click; getSelectedEngines hands out this same list, so a caller
        /// holding it sees it cleared and refilled on every OK.
        /// </summary>
        private List<string> engineSelection;

        /// <summary>
        /// Page count chosen at the last OK: 1, 5, 10, 100, 1000 or 5000, or 0 if no radio button
        /// was checked. setSearchEngineDialog does not change it.
        /// </summary>
        public int numPagesSelected;

        public List<string> getSelectedEngines()
        {
            return engineSelection;
        }

        /// <summary>
        /// The six page-count choices share one GroupBox, so checking one unchecks the others.
        /// </summary>
        RadioButton radFiveThousandPage;
        RadioButton radThousandPage;
        RadioButton radHundredPage;
        RadioButton radTenPage;
        RadioButton radFivePage;
        RadioButton radSinglePage;

        public SearchEngineDlg()
            : base()
        {

            this.Location = new Point(0, 0);
            // Grid on the left (x 10 to 290), page choices on the right (x 310 to 590), OK button
            // centred below them at y 220.
            this.Size = new Size(600, 300);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Select Search Engine";
            engineSelection = new List<string>();

            engineData.Location = new Point(10, 10);
            engineData.Size = new Size(280, 200);
            engineData.AllowUserToAddRows = false;
            engineData.AllowUserToDeleteRows = false;
            engineData.CellClick += new DataGridViewCellEventHandler(engineData_CellClick);

            // Column 0 holds the engine name as text; column 1, the check box column added below,
            // is what every other method reads as Cells[1].
            DataGridViewColumn newColumn = new DataGridViewColumn();
            newColumn.Name = "SearchEngine";
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            newColumn.CellTemplate = cell;
            engineData.Columns.Add(newColumn);
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            check.HeaderText = "Use";

            // This order fixes each engine's row index; setSearchEngineDialog matches rows 0 to 3
            // against these same names, so both must change together.
            List<String> engines = new List<string>();
            engines.Add("Google");
            engines.Add("Bing");
            engines.Add("Yahoo");
            engines.Add("Ask");
            

            // The check column must exist before rows are added so each row gets a check box cell;
            // the object arrays below fill only column 0.
            engineData.Columns.Add(check);

            DataGridViewRowCollection rows = engineData.Rows;

            for (int i = 0; i < engines.Count; i++)
            {
                object[] row = { engines[i] };
                rows.Add(row);
            }

            // A new check box cell starts with a null value; setting false here lets ok_btn_Click
            // unbox Cells[1].Value as bool without meeting null.
            for (int i = 0; i < rows.Count; i++)
            {
                DataGridViewCell stat = rows[i].Cells[1];
                stat.Value = false;
            }


           





            // pages selection
            GroupBox pages = new GroupBox();
            pages.Location = new Point(310, 10);
            pages.Text = "Select Number of pages";
            pages.Size = new Size(280, 200);
            this.Controls.Add(pages);


            // Single Page starts checked, so OK yields 1 unless the user or setSearchEngineDialog
            // picks another.
            radSinglePage = new RadioButton();
            radSinglePage.Location = new Point(20, 30);
            radSinglePage.Text = "Single Page";
            radSinglePage.Checked = true;
            radSinglePage.Size = new Size(250, 20);
            pages.Controls.Add(radSinglePage);

            radFivePage = new RadioButton();
            radFivePage.Location = new Point(20, 60);
            radFivePage.Text = "Five Pages";
            radFivePage.Size = new Size(250, 20);
            pages.Controls.Add(radFivePage);


            radTenPage = new RadioButton();
            radTenPage.Location = new Point(20, 90);
            radTenPage.Text = "Ten Pages";
            radTenPage.Size = new Size(250, 20);
            pages.Controls.Add(radTenPage);

            radHundredPage = new RadioButton();
            radHundredPage.Location = new Point(20, 120);
            radHundredPage.Text = "Hundred Pages";
            radHundredPage.Size = new Size(250, 20);
            pages.Controls.Add(radHundredPage);

            radThousandPage = new RadioButton();
            radThousandPage.Location = new Point(20, 150);
            radThousandPage.Text = "Thousand Pages";
            radThousandPage.Size = new Size(250, 20);
            pages.Controls.Add(radThousandPage);

            radFiveThousandPage = new RadioButton();
            radFiveThousandPage.Location = new Point(20, 180);
            radFiveThousandPage.Text = "Five Thousand Pages";
            radFiveThousandPage.Size = new Size(250, 20);
            pages.Controls.Add(radFiveThousandPage);


            
            
            

            ok_btn.Location = new Point(260, 220);
            ok_btn.Size = new Size(80, 25);
            ok_btn.Text = "OK";
            ok_btn.Click += new EventHandler(ok_btn_Click);

            this.Controls.Add(ok_btn);
            this.Controls.Add(engineData);
        }

        private void engineData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Preloads the dialog before it is shown. Each row's check box is set from whether engines
        /// contains that row's name, matched by position: row 0 Google, 1 Bing, 2 Yahoo, 3 Ask.
        /// Names compare exactly, so "google" leaves row 0 unticked. The numPagesSelected parameter
        /// only picks a radio button; the field of the same name is left untouched.
        /// </summary>
        internal void setSearchEngineDialog(List<string> engines, int numPagesSelected)
        {

            DataGridViewRowCollection rows = engineData.Rows;
            bool useEngine = false;

            for (int i = 0; i < rows.Count; i++)
            {
                useEngine = false;
                if (i == 0)
                {
                    if (engines.Contains("Google"))
                    {
                        useEngine = true;
                    }
                }
                if (i == 1)
                {
                    if (engines.Contains("Bing"))
                    {
                        useEngine = true;
                    }
                }
                if (i == 2)
                {
                    if (engines.Contains("Yahoo"))
                    {
                        useEngine = true;
                    }
                }
                if (i == 3)
                {
                    if (engines.Contains("Ask"))
                    {
                        useEngine = true;
                    }
                }

                DataGridViewCell stat = rows[i].Cells[1];
                if (useEngine)
                {
                    stat.Value = true;
                }
                else
                {
                    stat.Value = false;
                }
            }

            // Each radio button is checked only on an exact match; a value such as 20 unchecks all
            // six, and OK then returns 0.
            if (numPagesSelected == 1)
            {
                radSinglePage.Checked = true;
            }
            else
            {
                radSinglePage.Checked = false;
            }

            if (numPagesSelected == 5)
            {
                radFivePage.Checked = true;
            }
            else
            {
                radFivePage.Checked = false;
            }

            if (numPagesSelected == 10)
            {
                radTenPage.Checked = true;
            }
            else
            {
                radTenPage.Checked = false;
            }

            if (numPagesSelected == 100)
            {
                radHundredPage.Checked = true;
            }
            else
            {
                radHundredPage.Checked = false;
            }

            if (numPagesSelected == 1000)
            {
                radThousandPage.Checked = true;
            }
            else
            {
                radThousandPage.Checked = false;
            }

            if (numPagesSelected == 5000)
            {
                radFiveThousandPage.Checked = true;
            }
            else
            {
                radFiveThousandPage.Checked = false;
            }
        }

        /// <summary>
        /// Rebuilds the result from the controls: engineSelection is cleared, then refilled with
        /// ticked names in grid order, e.g. Bing and Ask ticked gives [Bing, Ask].
        /// </summary>
        private void ok_btn_Click(Object sender, EventArgs e)
        {
            engineSelection.Clear();
            DataGridViewRowCollection rows = engineData.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                DataGridViewCell cell = rows[i].Cells[1];
                DataGridViewCell newEngine = rows[i].Cells[0];
                if ((bool)cell.Value == true)
                {
                    engineSelection.Add((string)newEngine.Value);
                }
            }

            // The first checked radio button wins; with none checked the count falls to 0.
            if (radSinglePage.Checked == true)
            {
                numPagesSelected = 1;
            }
            else if (radFivePage.Checked == true)
            {
                numPagesSelected = 5;
            }
            else if (radTenPage.Checked == true)
            {
                numPagesSelected = 10;
            }
            else if (radHundredPage.Checked == true)
            {
                numPagesSelected = 100;
            }
            else if (radThousandPage.Checked == true)
            {
                numPagesSelected = 1000;
            }
            else if (radFiveThousandPage.Checked == true)
            {
                numPagesSelected = 5000;
            }
            else
                numPagesSelected = 0;
            // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to the
            // caller, which then reads the results.
            this.DialogResult = DialogResult.OK;

        }
    }
}
