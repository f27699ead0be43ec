using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// Modal dialog of the StringTypeEditor. Shows the property's name and description above a
  /// multi-line box that holds its value. The Default button puts back the default value when
  /// the property has one. The edited text is in MessageData after OK.
  /// </summary>
  public class StringEditorForm : System.Windows.Forms.Form
  {
    #region form controls
    private System.Windows.Forms.Label NameLabel;
    private System.Windows.Forms.Label DescriptionLabel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox ValueTextBox;
    private System.Windows.Forms.Button DefaultBtn;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// The property's default value, or null when it has none.
    /// </summary>
    protected string fDefaultValue = null;

    /// <summary>
    /// Creates the form. Call Configure before showing it.
    /// </summary>
    public StringEditorForm()
    {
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

    /// <summary>
    /// Sets up the form for one property: its name, its current value, its description and its
    /// default value. Pass null for pDefaultValue when the property has no default; the Default
    /// button is then hidden.
    /// </summary>
    public void Configure(string pPropertyName, string pValue, string pDescription, string pDefaultValue)
    {
      Text = "Edit Property: " + pPropertyName;
      NameLabel.Text = pPropertyName;
      DescriptionLabel.Text = pDescription;
      ValueTextBox.Text = pValue;
      fDefaultValue = pDefaultValue;
      DefaultBtn.Visible = pDefaultValue != null;
    }

    /// <summary>
    /// The text in the value box.
    /// </summary>
    public string MessageData
    {
      get { return ValueTextBox.Text; }
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.NameLabel = new System.Windows.Forms.Label();
      this.DescriptionLabel = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.ValueTextBox = new System.Windows.Forms.TextBox();
      this.DefaultBtn = new System.Windows.Forms.Button();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // NameLabel
      // 
      this.NameLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.NameLabel.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
      this.NameLabel.Location = new System.Drawing.Point(8, 8);
      this.NameLabel.Name = "NameLabel";
      this.NameLabel.Size = new System.Drawing.Size(484, 16);
      this.NameLabel.TabIndex = 0;
      // 
      // DescriptionLabel
      // 
      this.DescriptionLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.DescriptionLabel.Location = new System.Drawing.Point(8, 28);
      this.DescriptionLabel.Name = "DescriptionLabel";
      this.DescriptionLabel.Size = new System.Drawing.Size(484, 42);
      this.DescriptionLabel.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 74);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 14);
      this.label1.TabIndex = 2;
      this.label1.Text = "&Value:";
      // 
      // ValueTextBox
      // 
      this.ValueTextBox.AcceptsReturn = true;
      this.ValueTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.ValueTextBox.Location = new System.Drawing.Point(8, 90);
      this.ValueTextBox.Multiline = true;
      this.ValueTextBox.Name = "ValueTextBox";
      this.ValueTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.ValueTextBox.Size = new System.Drawing.Size(484, 176);
      this.ValueTextBox.TabIndex = 3;
      // 
      // DefaultBtn
      // 
      this.DefaultBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.DefaultBtn.Location = new System.Drawing.Point(8, 276);
      this.DefaultBtn.Name = "DefaultBtn";
      this.DefaultBtn.Size = new System.Drawing.Size(75, 23);
      this.DefaultBtn.TabIndex = 4;
      this.DefaultBtn.Text = "&Default";
      this.DefaultBtn.Click += new System.EventHandler(this.DefaultBtn_Click);
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(336, 276);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.Size = new System.Drawing.Size(75, 23);
      this.OKBtn.TabIndex = 5;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(417, 276);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(75, 23);
      this.CancelBtn.TabIndex = 6;
      this.CancelBtn.Text = "&Cancel";
      // 
      // StringEditorForm
      // 
      // Enter in the value box starts a new line; elsewhere it chooses OK.
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(500, 308);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.DefaultBtn,
                                                                  this.ValueTextBox,
                                                                  this.label1,
                                                                  this.DescriptionLabel,
                                                                  this.NameLabel});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(360, 240);
      this.Name = "StringEditorForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Edit Property";
      this.ResumeLayout(false);
    }
    #endregion

    private void DefaultBtn_Click(object sender, System.EventArgs e)
    {
      ValueTextBox.Text = fDefaultValue;
      ValueTextBox.Focus();
    }
  }
}
