/*
 * Dialog for editing a regular expression, testing it on sample text, picking one from the
 * configured patterns, or saving it there. The caller sets fExpression before showing the form.
 * Load copies it into the pattern box, and OK copies the box back, so fExpression holds the edited
 * value only after OK. Each edit of the pattern box, and each return from the choose or save
 * dialogs, runs UpdateName. UpdateName shows the matching stored name and decides whether Save is
 * enabled.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Diagnostics;

namespace GarlaNia.DES
{
	/// <summary>
	/// This is the dialog to both select and define regular expressions.
	/// </summary>
	public class RegExEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Button ChooseBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TestTextBox;
		private System.Windows.Forms.Button TestBtn;
		private System.Windows.Forms.Label TestResultsLabel;
		private System.Windows.Forms.TextBox ExpressionTextBox;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.CheckBox CaseInsCheckBox;
		private System.Windows.Forms.CheckBox MultiLineCheckBox;
		private System.Windows.Forms.Button HelpBtn;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The Regular Expression pattern to edit and test.
		/// </summary>
		public string	fExpression="";

		public RegExEditorForm()
		{
			// InitializeComponent must create the controls before Load, because Load writes into
			// ExpressionTextBox.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SaveBtn = new System.Windows.Forms.Button();
			this.ChooseBtn = new System.Windows.Forms.Button();
			this.NameLabel = new System.Windows.Forms.Label();
			this.ExpressionTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.MultiLineCheckBox = new System.Windows.Forms.CheckBox();
			this.CaseInsCheckBox = new System.Windows.Forms.CheckBox();
			this.TestResultsLabel = new System.Windows.Forms.Label();
			this.TestBtn = new System.Windows.Forms.Button();
			this.TestTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.HelpBtn = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.SaveBtn,
																					this.ChooseBtn,
																					this.NameLabel,
																					this.ExpressionTextBox,
																					this.label1});
			this.groupBox1.Location = new System.Drawing.Point(10, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(534, 108);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Build an expression";
			// 
			// SaveBtn
			// 
			this.SaveBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.SaveBtn.Location = new System.Drawing.Point(392, 80);
			this.SaveBtn.Name = "SaveBtn";
			this.SaveBtn.Size = new System.Drawing.Size(130, 23);
			this.SaveBtn.TabIndex = 4;
			this.SaveBtn.Text = "S&ave This Pattern...";
			this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// ChooseBtn
			// 
			this.ChooseBtn.Location = new System.Drawing.Point(10, 80);
			this.ChooseBtn.Name = "ChooseBtn";
			this.ChooseBtn.Size = new System.Drawing.Size(130, 23);
			this.ChooseBtn.TabIndex = 3;
			this.ChooseBtn.Text = "&Select A Pattern...";
			this.ChooseBtn.Click += new System.EventHandler(this.ChooseBtn_Click);
			// 
			// NameLabel
			// 
			this.NameLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.NameLabel.Location = new System.Drawing.Point(144, 86);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(242, 14);
			this.NameLabel.TabIndex = 2;
			// 
			// ExpressionTextBox
			// 
			this.ExpressionTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.ExpressionTextBox.Location = new System.Drawing.Point(10, 40);
			this.ExpressionTextBox.Multiline = true;
			this.ExpressionTextBox.Name = "ExpressionTextBox";
			this.ExpressionTextBox.Size = new System.Drawing.Size(512, 36);
			this.ExpressionTextBox.TabIndex = 1;
			this.ExpressionTextBox.Text = "";
			this.ExpressionTextBox.TextChanged += new System.EventHandler(this.ExpressionTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Pattern:";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.MultiLineCheckBox,
																					this.CaseInsCheckBox,
																					this.TestResultsLabel,
																					this.TestBtn,
																					this.TestTextBox,
																					this.label2});
			this.groupBox2.Location = new System.Drawing.Point(10, 126);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(534, 114);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Test the expression";
			// 
			// MultiLineCheckBox
			// 
			this.MultiLineCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.MultiLineCheckBox.Location = new System.Drawing.Point(446, 88);
			this.MultiLineCheckBox.Name = "MultiLineCheckBox";
			this.MultiLineCheckBox.Size = new System.Drawing.Size(76, 16);
			this.MultiLineCheckBox.TabIndex = 5;
			this.MultiLineCheckBox.Text = "&Multiline";
			// 
			// CaseInsCheckBox
			// 
			this.CaseInsCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.CaseInsCheckBox.Location = new System.Drawing.Point(334, 88);
			this.CaseInsCheckBox.Name = "CaseInsCheckBox";
			this.CaseInsCheckBox.Size = new System.Drawing.Size(108, 16);
			this.CaseInsCheckBox.TabIndex = 4;
			this.CaseInsCheckBox.Text = "Case &insensitive";
			// 
			// TestResultsLabel
			// 
			this.TestResultsLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.TestResultsLabel.Location = new System.Drawing.Point(96, 88);
			this.TestResultsLabel.Name = "TestResultsLabel";
			this.TestResultsLabel.Size = new System.Drawing.Size(224, 16);
			this.TestResultsLabel.TabIndex = 3;
			// 
			// TestBtn
			// 
			this.TestBtn.Location = new System.Drawing.Point(10, 84);
			this.TestBtn.Name = "TestBtn";
			this.TestBtn.TabIndex = 2;
			this.TestBtn.Text = "&Test";
			this.TestBtn.Click += new System.EventHandler(this.TestBtn_Click);
			// 
			// TestTextBox
			// 
			this.TestTextBox.Location = new System.Drawing.Point(10, 38);
			this.TestTextBox.Multiline = true;
			this.TestTextBox.Name = "TestTextBox";
			this.TestTextBox.Size = new System.Drawing.Size(512, 38);
			this.TestTextBox.TabIndex = 1;
			this.TestTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(206, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Valid text the user should enter:";
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(378, 252);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "&OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(468, 252);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "&Cancel";
			// 
			// HelpBtn
			// 
			this.HelpBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.HelpBtn.Location = new System.Drawing.Point(14, 252);
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.Size = new System.Drawing.Size(176, 23);
			this.HelpBtn.TabIndex = 2;
			this.HelpBtn.Text = "&Help With Regular Expresssions";
			this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// button1
			// 
			this.button1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.button1.Location = new System.Drawing.Point(204, 252);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(134, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "Rege&x Character Chart";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// RegExEditorForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(554, 284);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.HelpBtn,
																		  this.CancelBtn,
																		  this.OKBtn,
																		  this.groupBox2,
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(540, 318);
			this.Name = "RegExEditorForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Regular Expression Editor";
			this.Load += new System.EventHandler(this.RegExEditorForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// ===============================================================================
		private void RegExEditorForm_Load(object sender, System.EventArgs e)
		{
			ExpressionTextBox.Text = fExpression;
			// When fExpression is "", setting Text changes nothing and raises no TextChanged
			// event. This explicit call still clears the name and leaves Save disabled.
			UpdateName();
		}
		
		// ===============================================================================
		/// <summary>
		/// Shows the name of the stored pattern that matches the text box and enables
		/// the Save button only when there is no such pattern and the text box is not blank.
		/// </summary>
		private void UpdateName()
		{
			string uText = ExpressionTextBox.Text;
			NameValueCollection collection = GarlaNia.DES.Globals.Config.RegExPatterns;
			for (int I = 0; I < collection.Count; I ++ )
			{
				string Expression = collection[I].ToString();			
				// The comparison is case-insensitive over the whole string, so a stored pattern
				// that differs only in letter case, such as [a-z] against [A-Z], counts as the
				// same.
				if ( CaseInsensitiveComparer.Default.Compare(uText, Expression)==0)
				{
					// Keys[I] is the name stored at the same index as the matched value.
					NameLabel.Text = collection.Keys[I];
					SaveBtn.Enabled = false;
					// The first match wins, and Save stays disabled because the pattern is already
					// stored.
					return;
				}
			}
			NameLabel.Text = "";
			// Text made only of whitespace counts as blank, so "   " leaves Save disabled.
			SaveBtn.Enabled = (ExpressionTextBox.Text.Trim().Length > 0);
		}

		// ===============================================================================
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// The OK button's DialogResult closes the form after this handler runs. Cancel leaves
			// fExpression as the caller set it.
			fExpression = ExpressionTextBox.Text;
		}

		// ===============================================================================
		private void TestBtn_Click(object sender, System.EventArgs e)
		{
			RegexOptions opt = RegexOptions.None;
			if (CaseInsCheckBox.Checked)
			{
				if (opt == RegexOptions.None)
					opt = RegexOptions.IgnoreCase;
				else
					opt |= RegexOptions.IgnoreCase;
			}
			// Options accumulate from None, so with both boxes checked the result is IgnoreCase |
			// Multiline.
			if (MultiLineCheckBox.Checked)
			{
				if (opt == RegexOptions.None)
					opt = RegexOptions.Multiline;
				else
					opt |= RegexOptions.Multiline;
			}
			// The Regex constructor throws on an invalid pattern; the error is shown in the
			// results label instead of leaving the Test click.
			Regex Rex;
			try
			{
				Rex = new Regex (ExpressionTextBox.Text, opt);
			}
			catch (ArgumentException ex)
			{
				TestResultsLabel.Text = "Invalid pattern: " + ex.Message;
				return;
			}
			// IsMatch finds a match anywhere in the text unless the pattern is anchored. For
			// example, \d matches "ab1".
			if (Rex.IsMatch(TestTextBox.Text))
			{
				TestResultsLabel.Text = "Pattern matches the text";

			}
			else
			{
				TestResultsLabel.Text = "Pattern does not find a match";
			}
		}

		// ===============================================================================
		/// <summary>
		/// Select a pattern from the Globals.Config.RegExPatterns collection.
		/// </summary>
		private void ChooseBtn_Click(object sender, System.EventArgs e)
		{
			RegExListForm form = new RegExListForm();
			form.fExpression = ExpressionTextBox.Text;
			// The pattern box changes only when the list form is confirmed with OK.
			if (form.ShowDialog()== DialogResult.OK)
			{
				ExpressionTextBox.Text = form.fExpression;
				UpdateName();
			}
		}

		// ===============================================================================
		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
			// Process.Start with a URL hands it to the system's default handler.
			System.Diagnostics.Process.Start("http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconcomregularexpressions.asp");
		}

		// ===============================================================================
		private void button1_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("https://developer.mozilla.org/en/Core_JavaScript_1.5_Reference/Global_Objects/RegExp");
		}

		// ===============================================================================
		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			SaveRegExForm form  = new SaveRegExForm();
			form.fExpression = ExpressionTextBox.Text;
			if (form.ShowDialog() ==	DialogResult.OK)
			{
				// Rerunning UpdateName shows the new name and disables Save, provided the saved
				// entry now matches the text in the box.
				UpdateName();
			}
		}

		// ===============================================================================
		private void ExpressionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// This keeps the name label and the Save button in step with every keystroke.
			UpdateName();
		}
	}

}
