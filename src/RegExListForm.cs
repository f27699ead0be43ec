/*
 * Windows Forms dialog that lists named regular-expression patterns from
 * Globals.Config.RegExPatterns, shows the selected pattern's text, and lets the user pick one,
 * delete one, or restore a changed one to its factory default. On load it creates a
 * ConfigFileEditor and reads the files; the Restore and Delete handlers reuse that editor. Apply
 * or a double-click copies the chosen expression into fExpression, while Done leaves it unchanged.
 * Set fExpression before showing the dialog so the matching entry is preselected.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// An <b>internal</b> dialog to manage custom RegExPatterns.
  /// </summary>
  public class RegExListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button DeleteBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button RestoreBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label PatternLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// we have a ConfigFileEditor here so we can delete patterns, restore them to factory
		// contents and be sure they are unavailable in the control pick lists that load
		// afterward
		internal ConfigFileEditor fEditor = null;
		
		/// <summary>
		/// The Regular Expression selected or typed in. If canceled, it is unchanged.
		/// </summary>
		public string fExpression = "";
		public RegExListForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
    {
      this.listBox1 = new System.Windows.Forms.ListBox();
      this.DeleteBtn = new System.Windows.Forms.Button();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.RestoreBtn = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.PatternLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // listBox1
      // 
      this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.listBox1.Location = new System.Drawing.Point(8, 8);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(456, 199);
      this.listBox1.TabIndex = 0;
      this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
      this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
      // 
      // DeleteBtn
      // 
      this.DeleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.DeleteBtn.Location = new System.Drawing.Point(12, 238);
      this.DeleteBtn.Name = "DeleteBtn";
      this.DeleteBtn.TabIndex = 1;
      this.DeleteBtn.Text = "&Delete";
      this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(294, 238);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 3;
      this.OKBtn.Text = "&Apply";
      this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(388, 238);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 4;
      this.CancelBtn.Text = "Do&ne";
      // 
      // RestoreBtn
      // 
      this.RestoreBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.RestoreBtn.Location = new System.Drawing.Point(98, 238);
      this.RestoreBtn.Name = "RestoreBtn";
      this.RestoreBtn.Size = new System.Drawing.Size(134, 23);
      this.RestoreBtn.TabIndex = 2;
      this.RestoreBtn.Text = "&Restore To Default";
      this.RestoreBtn.Click += new System.EventHandler(this.RestoreBtn_Click);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label1.Location = new System.Drawing.Point(14, 212);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(44, 14);
      this.label1.TabIndex = 5;
      this.label1.Text = "Pattern:";
      // 
      // PatternLabel
      // 
      this.PatternLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PatternLabel.Location = new System.Drawing.Point(62, 212);
      this.PatternLabel.Name = "PatternLabel";
      this.PatternLabel.Size = new System.Drawing.Size(398, 14);
      this.PatternLabel.TabIndex = 6;
      // 
      // RegExListForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(472, 266);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.PatternLabel,
                                                                   this.label1,
                                                                   this.RestoreBtn,
                                                                   this.CancelBtn,
                                                                   this.OKBtn,
                                                                   this.DeleteBtn,
                                                                   this.listBox1});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(400, 200);
      this.Name = "RegExListForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Defined Regular Expressions";
      this.Load += new System.EventHandler(this.RegExListForm_Load);
      this.ResumeLayout(false);

    }
		#endregion

		/// <summary>
		/// The editor is created before the list is filled, because selecting an item fires
		/// listBox1_SelectedIndexChanged, which asks the editor whether the key is overridden.
		/// </summary>
		private void RegExListForm_Load(object sender, System.EventArgs e)
		{
			fEditor = new ConfigFileEditor();
			fEditor.ReadFiles();
			int index = 0;
			NameValueCollection patterns = Globals.Config.RegExPatterns;
			string expression;
			foreach (string key in patterns)
			{				
				listBox1.Items.Add(key);
				expression = patterns[key];
				// If several keys share the expression, the last match stays selected because each
				// match overwrites SelectedIndex.
				if (expression == fExpression)
					listBox1.SelectedIndex = index;
				index++;
			}
			// With no match the first entry is selected; with an empty list both edit buttons stay
			// disabled.
			if (listBox1.SelectedIndex == -1 && listBox1.Items.Count > 0)
				listBox1.SelectedIndex = 0;
			if (listBox1.Items.Count == 0)
			{
				DeleteBtn.Enabled = false;
				RestoreBtn.Enabled = false;
			}
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// OKBtn's DialogResult of OK closes the form after this handler runs, so only the
			// expression needs copying.
			if (listBox1.SelectedItem != null)
				fExpression = Globals.Config.RegExPatterns[listBox1.SelectedItem.ToString()];
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedIndex > -1)
			{
				string key = listBox1.SelectedItem.ToString();
				PatternLabel.Text = Globals.Config.RegExPatterns[key];
				DeleteBtn.Enabled = true;
				// Restore is enabled only for keys that the editor reports as overridden under the
				// /RegExPatterns node.
				if (fEditor != null)
					RestoreBtn.Enabled = fEditor.IsOverridden(fEditor.PrepNodePath("/RegExPatterns"),key);
			}
			else
			{
				PatternLabel.Text = "";
				DeleteBtn.Enabled = false;
				RestoreBtn.Enabled = false;
			}			
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem == null)
				return;
			fExpression = Globals.Config.RegExPatterns[listBox1.SelectedItem.ToString()];
			// Setting DialogResult closes the modal dialog exactly as Apply does.
			DialogResult = DialogResult.OK;
		}

		private void RestoreBtn_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("The pattern named '" + listBox1.SelectedItem.ToString() + "' was changed from its 'factory default'. Would you like to restore it to the 'factory default'?","Restore To Default",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
			{
				fEditor.RestoreToDefault(fEditor.PrepNodePath("/RegExPatterns"),listBox1.SelectedItem.ToString());
				// The label is read again from Globals.Config so it shows the value that is now in
				// effect.
				PatternLabel.Text = Globals.Config.RegExPatterns[listBox1.SelectedItem.ToString()];
				RestoreBtn.Enabled = false;
			}
		}

		private void DeleteBtn_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Are you sure that you want to delete the pattern named '" + listBox1.SelectedItem.ToString() + "'?","Delete",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The config node is deleted first, then the list entry, so later pick lists no
				// longer offer the pattern.
				fEditor.DeleteNode(fEditor.PrepNodePath("/RegExPatterns"),"RegExPattern",listBox1.SelectedItem.ToString());
				listBox1.Items.RemoveAt(listBox1.SelectedIndex);
				RestoreBtn.Enabled = false;
				DeleteBtn.Enabled = false;
			}
		}
  }
}
