/*
 * A modal dialog that asks for a name under which to save the regular expression held in
 * fExpression. The caller sets fExpression before the form loads; on load it is appended to the
 * prompt and Save stays disabled until a non-blank name is typed. Key presses are filtered to a
 * small character set. Save compares the name case-insensitively against
 * Globals.Config.RegExPatterns, asks before replacing a match, then writes the pair through
 * ConfigFileEditor and sets DialogResult to OK.
 */
namespace GarlaNia.DES
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections.Specialized;

	/// <summary>
  /// DES - Data Entry Suite
  /// Form used to save a Regular Expression pattern under a name.
	/// </summary>
	public class SaveRegExForm : System.Windows.Forms.Form
	{
		#region Fields
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Button CancelBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    /// <summary>
    /// Must be set before the form loads, because the load handler appends it to the prompt only
    /// then; Save writes it as the pattern value.
    /// </summary>
    public string fExpression = "";

    #endregion

		#region Constructors and Dispose
    public SaveRegExForm()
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
    { if( disposing )
      { if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.SaveBtn = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(8, 8);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(434, 16);
        this.label1.TabIndex = 0;
        this.label1.Text = "Save this pattern: ";
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(8, 30);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(80, 14);
        this.label2.TabIndex = 1;
        this.label2.Text = "&With this name:";
        // 
        // textBox1
        // 
        this.textBox1.Location = new System.Drawing.Point(94, 28);
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new System.Drawing.Size(348, 20);
        this.textBox1.TabIndex = 2;
        this.textBox1.Text = "";
        this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
        this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
        // 
        // SaveBtn
        // 
        this.SaveBtn.Location = new System.Drawing.Point(280, 60);
        this.SaveBtn.Name = "SaveBtn";
        this.SaveBtn.TabIndex = 3;
        this.SaveBtn.Text = "&Save";
        this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(367, 60);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "&Cancel";
        // 
        // SaveRegExForm
        // 
        this.AcceptButton = this.SaveBtn;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.CancelBtn;
        this.ClientSize = new System.Drawing.Size(450, 90);
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                    this.CancelBtn,
                                                                    this.SaveBtn,
                                                                    this.textBox1,
                                                                    this.label2,
                                                                    this.label1});
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SaveRegExForm";
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Save Regular Expression Pattern";
        this.Load += new System.EventHandler(this.SaveRegExForm_Load);
        this.ResumeLayout(false);

    }
    #endregion

    #region Event Handlers
    private void SaveRegExForm_Load(object sender, System.EventArgs e)
    {
      SaveBtn.Enabled = false;
      label1.Text += fExpression;
    }
  
    private void textBox1_TextChanged(object sender, System.EventArgs e)
    {
      // Because of Trim, a name of only spaces such as "   " keeps Save disabled.
      SaveBtn.Enabled = textBox1.Text.Trim().Length > 0;
    }

    private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Setting Handled to true swallows the key, so characters such as '-' or '.' never reach the
      // box.
      if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ' || e.KeyChar == '_' || 
        e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Back))
        e.Handled = false;
      else
        e.Handled = true;
    }

    private void SaveBtn_Click(object sender, System.EventArgs e)
    {
      // verify the name doesn't exist

      string lName = textBox1.Text.Trim();
      NameValueCollection lList = Globals.Config.RegExPatterns;
      string lOldName;
      for (int i = 0; i < lList.Count; i++)
      {
        lOldName = lList.Keys[i].ToString();
        // On Yes, lName takes the stored spelling, so typing "Phone" over an existing "phone"
        // writes under "phone".
        if ((CaseInsensitiveComparer.Default.Compare(lName, lOldName) == 0))
        {
          if (MessageBox.Show("The name '" + lName + "' is already defined. Would you like to replace it with this new pattern?",
            "Name Exists",  MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.No)
            return;
          else
            lName = lOldName;
        }
      }

      ConfigFileEditor lEditor = new ConfigFileEditor();
      lEditor.ModifyNameValueNode(lEditor.PrepNodePath("/RegExPatterns"),
        "RegExPattern", lName, fExpression, true);
      // On a modal form this closes it and returns OK to ShowDialog; the earlier return on No
      // leaves it open.
      DialogResult = DialogResult.OK;
    }
    #endregion


  }
}
