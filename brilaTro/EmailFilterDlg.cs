/*
 * Builds a fixed-layout dialog whose checkboxes and multiline text boxes show email filter
 * settings taken from a ProjectData. The constructor creates every control in code and wires
 * CheckedChanged handlers so each option's text box is usable only while its checkbox is ticked.
 * initDlg then copies tmpProjectData into the controls, writing each word list one entry per line.
 * It must run after tmpProjectData has been assigned, otherwise it changes nothing. The OK button
 * only sets DialogResult, and nothing shown here writes control values back into either
 * ProjectData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brilaTro
{
	public class EmailFilterDlg : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// noDuplicateDomain is the master switch for the four controls from noMailServices to
		/// txtPreferredUser. They start disabled, and only its handler enables them.
		/// </summary>
		internal System.Windows.Forms.CheckBox noDuplicateDomain;
		internal System.Windows.Forms.CheckBox noMailServices;
		internal System.Windows.Forms.TextBox txtExceptedMailServices;
		internal System.Windows.Forms.CheckBox usePreferred;
		internal System.Windows.Forms.TextBox txtPreferredUser;
		internal System.Windows.Forms.CheckBox noDuplicateURL;
		internal System.Windows.Forms.CheckBox emailToMatchURL;
		internal System.Windows.Forms.CheckBox noAddressInDomaiins;
		internal System.Windows.Forms.TextBox txtNoAddressInDomaiins;
		internal System.Windows.Forms.TextBox txtMustWords;
		internal System.Windows.Forms.CheckBox removeAddressWords;
		internal System.Windows.Forms.TextBox txtRemoveAddressWords;
		internal System.Windows.Forms.CheckBox useMustWords;
		internal System.Windows.Forms.CheckBox pageTitleMustWords;
		internal System.Windows.Forms.TextBox txtPageTitleMustWords;
		
		
		/// <summary>
		/// projectData is the reference passed to the constructor. initDlg reads tmpProjectData
		/// instead, so the two can point to different objects.
		/// </summary>
		internal ProjectData projectData;
		internal ProjectData tmpProjectData;
		
		public EmailFilterDlg(ref ProjectData projectData)
		{
			
			//---data initialization
			this.projectData = projectData;
			
			//------set the window properties
			System.Drawing.Point p = new System.Drawing.Point(0, 0);
			// Layout uses absolute pixel positions in a 600 by 480 window: a left column at x 15
			// or 30, a right column at x 315, and OK centred at x 260 to 340 near the bottom.
			this.Location = p;
			this.Size = new System.Drawing.Size(600, 480);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Set Email Filter";

			//--filter duplicate domains
			this.noDuplicateDomain = new System.Windows.Forms.CheckBox();
			this.noDuplicateDomain.Location = new System.Drawing.Point(15, 5);
			this.noDuplicateDomain.Text = "No duplicate domains";
			this.noDuplicateDomain.Size = new System.Drawing.Size(200, 20);
			// Starting unchecked matches the disabled state of the dependent controls below, so no
			// handler has to run at construction.
			this.noDuplicateDomain.Checked = false;
			this.noDuplicateDomain.CheckedChanged += new System.EventHandler(noDuplicateDomain_CheckedChanged);
			this.Controls.Add(this.noDuplicateDomain);
			
			this.noMailServices = new System.Windows.Forms.CheckBox();
			this.noMailServices.Location = new System.Drawing.Point(30, 30);
			this.noMailServices.Text = "Except mail services";
			this.noMailServices.Size = new System.Drawing.Size(200, 20);
			// noMailServices has no handler of its own, so its Enabled state is driven only by
			// noDuplicateDomain.
			this.noMailServices.Enabled = false;
			this.Controls.Add(this.noMailServices);
			this.txtExceptedMailServices  = new System.Windows.Forms.TextBox();
			this.txtExceptedMailServices.Location = new System.Drawing.Point(30, 55);
			// Multiline boxes hold one list entry per line, matching the "\r\n" joining done in
			// initDlg.
			this.txtExceptedMailServices.Multiline = true;
			this.txtExceptedMailServices.Enabled = false;
			this.txtExceptedMailServices.Size = new System.Drawing.Size(255, 75);
			this.Controls.Add(this.txtExceptedMailServices);
			
			this.usePreferred = new System.Windows.Forms.CheckBox();
			this.usePreferred.Location = new System.Drawing.Point(30, 135);
			this.usePreferred.Text = "Preference";
			this.usePreferred.Size = new System.Drawing.Size(200, 20);
			// usePreferred, like noMailServices, is enabled and disabled only through
			// noDuplicateDomain_CheckedChanged.
			this.usePreferred.Enabled = false;
			this.Controls.Add(this.usePreferred);
			this.txtPreferredUser  = new System.Windows.Forms.TextBox();
			this.txtPreferredUser.Location = new System.Drawing.Point(30, 160);
			this.txtPreferredUser.Multiline = true;
			this.txtPreferredUser.Enabled = false;
			this.txtPreferredUser.Size = new System.Drawing.Size(255, 75);
			this.Controls.Add(this.txtPreferredUser);
			
			//--filter with URL Domains

			this.noDuplicateURL = new System.Windows.Forms.CheckBox();
			this.noDuplicateURL.Location = new System.Drawing.Point(15, 240);
			this.noDuplicateURL.Text = "No duplicate URL domains";
			this.noDuplicateURL.Size = new System.Drawing.Size(200, 20);
			// noDuplicateURL and emailToMatchURL have no dependent text box and no handler, so
			// they are independent on/off options.
			this.Controls.Add(this.noDuplicateURL);
			
			this.emailToMatchURL = new System.Windows.Forms.CheckBox();
			this.emailToMatchURL.Location = new System.Drawing.Point(15, 265);
			this.emailToMatchURL.Text = "Each email must match URL domain";
			this.emailToMatchURL.Size = new System.Drawing.Size(200, 20);
			this.Controls.Add(this.emailToMatchURL);
			//---remove addresses in specific domains
			this.noAddressInDomaiins = new System.Windows.Forms.CheckBox();
			this.noAddressInDomaiins.Location = new System.Drawing.Point(15, 290);
			this.noAddressInDomaiins.Text = "Remove address in these domains";
			this.noAddressInDomaiins.Size = new System.Drawing.Size(270, 20);
			// Each checkbox from here on is paired with one text box through its own handler, and
			// that box starts disabled.
			this.noAddressInDomaiins.CheckedChanged += new System.EventHandler(noAddressInDomaiins_CheckedChanged);
			this.Controls.Add(this.noAddressInDomaiins);
			this.txtNoAddressInDomaiins  = new System.Windows.Forms.TextBox();
			this.txtNoAddressInDomaiins.Location = new System.Drawing.Point(15, 315);
			this.txtNoAddressInDomaiins.Multiline = true;
			this.txtNoAddressInDomaiins.Size = new System.Drawing.Size(270, 75);
			this.txtNoAddressInDomaiins.Enabled = false;
			this.Controls.Add(this.txtNoAddressInDomaiins);
			
			//---remove address in specific words
			this.removeAddressWords = new System.Windows.Forms.CheckBox();
			this.removeAddressWords.Location = new System.Drawing.Point(315, 5);
			this.removeAddressWords.Text = "Remove address if it contains words";
			this.removeAddressWords.Size = new System.Drawing.Size(270, 20);
			this.removeAddressWords.CheckedChanged += new System.EventHandler(removeAddressWords_CheckedChanged);
			this.Controls.Add(this.removeAddressWords);
			this.txtRemoveAddressWords = new System.Windows.Forms.TextBox();
			this.txtRemoveAddressWords.Location = new System.Drawing.Point(315, 30);
			this.txtRemoveAddressWords.Multiline = true;
			this.txtRemoveAddressWords.Size = new System.Drawing.Size(270, 85);
			this.txtRemoveAddressWords.Enabled = false;
			this.Controls.Add(this.txtRemoveAddressWords);
			Button btnSpam = new Button();
			btnSpam.Location = new System.Drawing.Point(410, 140);
			btnSpam.Text = "Spam";
			btnSpam.Click += new System.EventHandler(btnSpam_Click);
			btnSpam.Size = new System.Drawing.Size(80, 25);

			//
			// improve email detection
			//
			this.useMustWords = new System.Windows.Forms.CheckBox();
			this.useMustWords.Location = new System.Drawing.Point(315, 185);
			this.useMustWords.Text = "Include address only if it contains words";
			this.useMustWords.Size = new System.Drawing.Size(270, 20);
			this.useMustWords.CheckedChanged += new System.EventHandler(useMustWords_CheckedChanged);
			this.Controls.Add(this.useMustWords);
			this.txtMustWords = new System.Windows.Forms.TextBox();
			this.txtMustWords.Location = new System.Drawing.Point(315, 210);
			this.txtMustWords.Multiline = true;
			this.txtMustWords.Size = new System.Drawing.Size(270, 75);
			this.txtMustWords.Enabled = false;
			this.Controls.Add(this.txtMustWords);
			
			
			this.pageTitleMustWords = new System.Windows.Forms.CheckBox();
			this.pageTitleMustWords.Location = new System.Drawing.Point(315, 290);
			this.pageTitleMustWords.Text = "Include address only if page title contains words";
			this.pageTitleMustWords.Size = new System.Drawing.Size(200, 20);
			this.pageTitleMustWords.CheckedChanged += new System.EventHandler(pageTitleMustWords_CheckedChanged);
			this.Controls.Add(this.pageTitleMustWords);
			this.txtPageTitleMustWords = new System.Windows.Forms.TextBox();
			this.txtPageTitleMustWords.Location = new System.Drawing.Point(315, 315);
			this.txtPageTitleMustWords.Multiline = true;
			this.txtPageTitleMustWords.Size = new System.Drawing.Size(270, 75);
			this.txtPageTitleMustWords.Enabled = false;
			this.Controls.Add(this.txtPageTitleMustWords);
			
			
			//------add a command button 

			//--------OK Button
			Button btnOK = new Button();
			btnOK.Location = new System.Drawing.Point(260, 400);
			btnOK.Text = "OK";
			// btnOK_Click sets DialogResult.OK, which closes the form when it is shown with
			// ShowDialog.
			btnOK.Click += new System.EventHandler(btnOK_Click);
			btnOK.Size = new System.Drawing.Size(80, 25);
			this.Controls.Add(btnOK);
		}
		
		
		private void btnSpam_Click(System.Object sender, System.EventArgs e)
		{
		}
		
		internal void initDlg()
		{
			
			string strTmp = "";
			
			// With no data assigned, every control keeps its constructor default: unchecked, empty
			// and mostly disabled.
			if (tmpProjectData == null)
			{
				return ;
			}
			
			//---1 -- duplicate domains
			if (tmpProjectData.noDuplicateDomains)
			{
				// Checked raises CheckedChanged only when the value actually changes. So this line
				// also runs noDuplicateDomain_CheckedChanged, which enables the mail-service and
				// preference controls to match.
				this.noDuplicateDomain.Checked = true;
			}
			else
			{
				this.noDuplicateDomain.Checked = false;
			}

			//--emails must match url Domain
			if (tmpProjectData.emailToMatchUrlDomain)
			{
			this.emailToMatchURL.Checked = true;
			}
			else
			{
				this.emailToMatchURL.Checked = false;
			}
			
			//--no duplicate urls
			if(tmpProjectData.noDuplicateUrlDomains)
			{
				this.noDuplicateURL.Checked = true;
			}
			else
			{
				this.noDuplicateURL.Checked = false;
			}
			
			//--use exept mail services
			if (tmpProjectData.noDuplicateDomains)
			{
				// Every list here is read from index 1 onward, so element 0 is never shown, and
				// Count > 1 means at least one entry is displayable. For example, a three-item
				// list ticks the box and fills the text box with items 1 and 2, each trimmed and
				// followed by "\r\n".
				if (tmpProjectData.exceptMailServices.Count > 1)
				{
					this.noMailServices.Checked = true;
				}
				else
				{
					this.noMailServices.Checked = false;
				}
				//--excepted mail services
				for (int i = 1; i < tmpProjectData.exceptMailServices.Count; i++)
				{
					strTmp = strTmp + tmpProjectData.exceptMailServices[i].Trim() + "\r\n";
				}
				
				// The trailing "\r\n" after the last entry leaves an empty final line in the box.
				this.txtExceptedMailServices.Text = strTmp;
				// strTmp is shared by every section, so it must be cleared before the next list is
				// appended, or entries from one list would appear in the next box.
				strTmp = "";
				
				//--use prefereed and prefered words
				if (tmpProjectData.preferredWordsList.Count > 1)
				{
					this.usePreferred.Checked = true;
				}
				else
				{
					this.usePreferred.Checked = false;
				}
				for (int i = 1; i < tmpProjectData.preferredWordsList.Count; i++)
				{
					
					strTmp = strTmp + tmpProjectData.preferredWordsList[i].Trim() + "\r\n";
				}
				this.txtPreferredUser.Text = strTmp;
				strTmp = "";
			}
			//--2 --No email ASDDRESS in these domains 
			if (tmpProjectData.noInDomainWords.Count > 1)
			{
				this.noAddressInDomaiins.Checked = true;
			}
			else
			{
				this.noAddressInDomaiins.Checked = false;
			}
			// When Count is 0 or 1 the loop adds nothing, so the text box is set to empty and its
			// checkbox is left unchecked.
			for (int i = 1; i < tmpProjectData.noInDomainWords.Count; i++)
			{
				strTmp = strTmp + tmpProjectData.noInDomainWords[i].Trim() + "\r\n";
			}
			this.txtNoAddressInDomaiins.Text = strTmp;
			strTmp = "";
			//--3---remove address words
			if (tmpProjectData.noInAddressWords.Count > 1)
			{
				this.removeAddressWords.Checked = true;
			}
			else
			{
				this.removeAddressWords.Checked = false;
			}
			for (int i = 1; i < tmpProjectData.noInAddressWords.Count; i++)
			{
				strTmp = strTmp + tmpProjectData.noInAddressWords[i].Trim() + "\r\n";
			}
			this.txtRemoveAddressWords.Text = strTmp;
			
			strTmp = "";
			
			//---4-address must contain words
			
			if (tmpProjectData.AddressMustWords.Count > 1)
			{
				this.useMustWords.Checked = true;
			}
			else
			{
				this.useMustWords.Checked = false;
			}
			for (int i = 1; i < tmpProjectData.AddressMustWords.Count; i++)
			{
				strTmp = strTmp + tmpProjectData.AddressMustWords[i].Trim() + "\r\n";
			}
			this.txtMustWords.Text = strTmp;
			
			strTmp = "";
			//--page title words...
			if (tmpProjectData.pageTitleWords.Count > 1)
			{
				this.pageTitleMustWords.Checked = true;
			}
			else
			{
				this.pageTitleMustWords.Checked = false;
			}
			for (int i = 1; i < tmpProjectData.pageTitleWords.Count; i++)
			{
				strTmp = strTmp + tmpProjectData.pageTitleWords[i].Trim() + "\r\n";
			}
			this.txtPageTitleMustWords.Text = strTmp;
			strTmp = "";
		}
		
		
		
		//--------OK Button
		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		
		
		
		/// <summary>
		/// All four dependent controls are switched together. This means txtExceptedMailServices
		/// and txtPreferredUser can be edited even while noMailServices or usePreferred is
		/// unticked.
		/// </summary>
		private void noDuplicateDomain_CheckedChanged(System.Object sender, System.EventArgs e)
		{

			if (noDuplicateDomain.Checked)
			{
				this.noMailServices.Enabled = true;
				this.txtExceptedMailServices.Enabled = true;
				this.usePreferred.Enabled = true;
				this.txtPreferredUser.Enabled = true;
			}
			else
			{
				this.noMailServices.Enabled = false;
				this.txtExceptedMailServices.Enabled = false;
				this.usePreferred.Enabled = false;
				this.txtPreferredUser.Enabled = false;
			}
		}
		
		private void noAddressInDomaiins_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Mirrors the checkbox onto its text box. The text is kept while the box is disabled,
			// so it reappears if the option is ticked again.
			if (this.noAddressInDomaiins.Checked)
			{
				this.txtNoAddressInDomaiins.Enabled = true;
			}
			else
			{
				this.txtNoAddressInDomaiins.Enabled = false;
			}
		}
		private void removeAddressWords_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Same pattern as the other handlers: only txtRemoveAddressWords is affected.
			if (this.removeAddressWords.Checked)
			{
				this.txtRemoveAddressWords.Enabled = true;
			}
			else
			{
				this.txtRemoveAddressWords.Enabled = false;
			}
		}
		
		private void useMustWords_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Only txtMustWords follows this checkbox.
			if (this.useMustWords.Checked)
			{
				this.txtMustWords.Enabled = true;
			}
			else
			{
				this.txtMustWords.Enabled = false;
			}
		}
		private void pageTitleMustWords_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Only txtPageTitleMustWords follows this checkbox.
			if (this.pageTitleMustWords.Checked)
			{
				this.txtPageTitleMustWords.Enabled = true;
			}
			else
			{
				this.txtPageTitleMustWords.Enabled = false;
			}
		}
		

	}
}
