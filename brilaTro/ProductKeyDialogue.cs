/*
 * Shows a small window where the user pastes a product key, which is decrypted with fixed
 * parameters when OK is clicked. A successful decryption stores the result in decodedKey and
 * closes the window. The caller reads prodKey and decodedKey afterwards; decodedKey stays empty if
 * no attempt succeeded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace brilaTro
{
    class ProductKeyDialogue : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        internal Label lbl;
        internal string prodKey;
        internal string decodedKey;
        public ProjectData projectData;
        private int nTries;
        internal ProductKeyDialogue(ProjectData projectData)
        {
            InitializeComponent();
            this.projectData = projectData;

            // The window icon comes from logo3.bmp in the install folder. MakeTransparent with no
            // argument treats the bitmap's lower-left pixel colour as transparent.
            Bitmap bmp2 = new Bitmap(System.IO.Path.Combine(this.projectData.insTallFolder, "logo3.bmp"));
            bmp2.MakeTransparent();
            IntPtr ptr = bmp2.GetHicon();
            System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(ptr);
            this.Icon = icon;

            prodKey = "";
            nTries = 0;
            decodedKey = "";
        }
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl
            // 
            this.lbl.Location = new System.Drawing.Point(22, 20);
            this.lbl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lbl.Text = "Paste the Product Key";
            this.lbl.Size = new System.Drawing.Size(416,20);

            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(22, 55);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(416, 20);
            this.textBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(193, 89);
            this.button1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 25);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
           
            // 
            // ProductKeyDialogue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 132);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lbl);

            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "ProductKeyDialogue";
            this.Text = "Please Enter the ProductKey";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Returns true when the key text contains either of two fixed markers, and false
        /// otherwise.
        /// </summary>
        private bool manchidi(String chabi)
        {
            if (chabi.IndexOf(":@$") != -1)
            {
                return true;
            }
            if (chabi.IndexOf("Sthayi") != -1)
            {
                return true;
            }
            return false;
        }
        private void button1_Click(object sender,EventArgs e)
        {
            // nTries counts failed decryptions; once two have been counted, a click also calls
            // Close.
            if (nTries >= 2)
            {
                this.Close();
            }

            try
            {
                // prodKey keeps the raw text as typed, whether or not the decryption that follows
                // succeeds.
                prodKey = textBox1.Text;
                
                         
                
                string passPhrase = "PASS_PHRASE_PLACEHOLDER";
                string saltValue = "SALT_PLACEHOLDER";
                string hashAlgorithm = "SHA1";
                int passwordIterations = 2;
                string initVector = "IV_PLACEHOLDER16";
                int keySize = 128;
                // Any exception from this call is treated as an invalid key: a message is shown
                // and the try is counted, and decodedKey keeps its earlier value.
                decodedKey = nna.Decrypt( prodKey,
                                                 passPhrase,
                                                 saltValue,
                                                 hashAlgorithm,
                                                 passwordIterations,
                                                 initVector,
                                                 keySize);
                this.Close();
            }
            catch (Exception eq)
            {
                MessageBox.Show("Invalid key!!");
                nTries++;
            }
        }
        private void label1_Click(object sender,EventArgs e)
        {
        }

    }
}
