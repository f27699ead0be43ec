/*
 * A dialog for naming a BaseErrorFormatter and saving it into the ErrorFormatters section of the
 * configuration. SetValues must be called before the form loads, because the Load handler reads
 * fValue's name and type. Save stays disabled until the trimmed name is non-empty. On Save, the
 * name is compared case-insensitively with the existing keys, and the user is asked before an
 * entry is overwritten. The formatter is then written under that name and the dialog closes with
 * OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaNia.DES
{
	public class SaveErrorFormatterForm : Form
	{
    private Label label2;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Button SaveBtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.ComponentModel.Container components = null;
    private Label TypeLabel;
    protected BaseErrorFormatter fValue;


    //***********************************************

    public SaveErrorFormatterForm( )
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

    //***************************************
    public void SetValues(BaseErrorFormatter pValue )
    {
      // Until this runs, fValue is null and the Load handler would fail when it dereferences it.
      fValue = pValue;
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) 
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
      this.TypeLabel = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.SaveBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // TypeLabel
      // 
      this.TypeLabel.Location = new System.Drawing.Point(10, 8);
      this.TypeLabel.Name = "TypeLabel";
      this.TypeLabel.Size = new System.Drawing.Size(404, 16);
      this.TypeLabel.TabIndex = 0;
      this.TypeLabel.Text = "Type: ";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(10, 28);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(110, 16);
      this.label2.TabIndex = 1;
      this.label2.Text = "Save with this &Name:";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(124, 26);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(294, 20);
      this.textBox1.TabIndex = 2;
      this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
      this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // SaveBtn
      // 
      this.SaveBtn.Location = new System.Drawing.Point(252, 54);
      this.SaveBtn.Name = "SaveBtn";
      this.SaveBtn.Size = new System.Drawing.Size(75, 23);
      this.SaveBtn.TabIndex = 3;
      this.SaveBtn.Text = "&Save";
      this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(342, 54);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(75, 23);
      this.CancelBtn.TabIndex = 4;
      this.CancelBtn.Text = "&Cancel";
      // 
      // SaveErrorFormatterForm
      // 
      this.AcceptButton = this.SaveBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(426, 84);
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.SaveBtn);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.TypeLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SaveErrorFormatterForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Save ErrorFormatter as a Skin";
      this.Load += new System.EventHandler(this.SaveErrorFormatterForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		#endregion

    //************************************

    private void SaveErrorFormatterForm_Load(object sender, System.EventArgs e)
    {
      // Save starts disabled. Assigning the text on the next line raises TextChanged, which
      // enables Save if the existing name is not blank.
      SaveBtn.Enabled = false;
      textBox1.Text = fValue.Name;
      TypeLabel.Text += this.fValue.GetType().Name;
    }

    private void textBox1_TextChanged(object sender, System.EventArgs e)
    {
      SaveBtn.Enabled = textBox1.Text.Trim().Length > 0;
    }

    private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Setting Handled to true swallows the key, so typing only accepts letters, digits, space,
      // underscore and backspace (char 8).
      if (Char.IsLetterOrDigit(e.KeyChar) ||
          e.KeyChar == ' ' ||
          e.KeyChar == '_' ||
          e.KeyChar == Convert.ToChar(8) )		// backspace
        e.Handled = false;
      else
        e.Handled = true;
    }

    //*************************************************
    /// <summary>
    /// Saves the ErrorFormatter to App.Config. Uses base name. If duplicate, asks if they want to overwrite.
    /// </summary>
    private void SaveBtn_Click(object sender, System.EventArgs e)
    {
      string ErrorFormatterName = textBox1.Text.Trim();
      
      // check for duplication and handle
      ErrorFormatterCollection errorFormatters = Globals.Config.ErrorFormatters;
      int i;
      string key;
      for (i = 0; i < errorFormatters.Count; i++)
      {
        key = errorFormatters.Keys[i].ToString();
        // For example, typing "myskin" when "MySkin" exists is a match. Answering Yes switches the
        // name to "MySkin", so the stored entry is replaced instead of being added again with
        // different casing. Answering No leaves the dialog open.
        if (System.Collections.CaseInsensitiveComparer.Default.Compare(ErrorFormatterName, key ) == 0)
        {
          if (MessageBox.Show("The name '" + ErrorFormatterName + "' is already defined. Would you like to overwrite it?", 
                              "Name Exists",
                              MessageBoxButtons.YesNo, 
                              MessageBoxIcon.Question) == DialogResult.No)
            return;
          // Otherwise, use the key's name which keep the cases the same.
          ErrorFormatterName = key;
        }
      }
      fValue.Name = ErrorFormatterName;
      ConfigFileEditor fileEditor = new ConfigFileEditor();
      // create or modify node in App.Config stored in the Admin directory.
      fileEditor.ModifyNamePropertiesNode(fileEditor.PrepNodePath("/ErrorFormatters"), 
        "ErrorFormatter",
        ErrorFormatterName, 
        fValue, 
        true);
      // close the form
      this.DialogResult = DialogResult.OK;
    }


	}
}
