using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// Shown by the ErrorFormatterUITypeEditor when ErrorFormatterSkinID names an existing skin.
  /// It tells that the skin, not the ErrorFormatter property, formats the errors, and lists the
  /// named skins of Globals.Config.ErrorFormatters with that skin selected. OK goes on to edit the
  /// ErrorFormatter property; Cancel leaves it alone.
  /// </summary>
  public class ErrorFormatterSkinForm : System.Windows.Forms.Form
  {
    #region form controls
    private System.Windows.Forms.Label MessageLabel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListBox SkinsListBox;
    private System.Windows.Forms.Label Description;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// The skin that ErrorFormatterSkinID names.
    /// </summary>
    protected BaseErrorFormatter fErrorFormatter;

    /// <summary>
    /// pErrorFormatter is the skin that ErrorFormatterSkinID names. It must not be null.
    /// </summary>
    public ErrorFormatterSkinForm(BaseErrorFormatter pErrorFormatter)
    {
      InitializeComponent();
      fErrorFormatter = pErrorFormatter;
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
    private void InitializeComponent()
    {
      this.MessageLabel = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.SkinsListBox = new System.Windows.Forms.ListBox();
      this.Description = new System.Windows.Forms.Label();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // MessageLabel
      // 
      this.MessageLabel.Location = new System.Drawing.Point(8, 8);
      this.MessageLabel.Name = "MessageLabel";
      this.MessageLabel.Size = new System.Drawing.Size(424, 56);
      this.MessageLabel.TabIndex = 0;
      this.MessageLabel.Text = "The ErrorFormatterSkinID property uses the skin '{0}' ({1}). While it is set, that skin formats the errors and the ErrorFormatter property is not used.\n\nClick OK to edit the ErrorFormatter property anyway.";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 70);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(424, 14);
      this.label1.TabIndex = 1;
      this.label1.Text = "&Skins:";
      // 
      // SkinsListBox
      // 
      this.SkinsListBox.Location = new System.Drawing.Point(8, 86);
      this.SkinsListBox.Name = "SkinsListBox";
      this.SkinsListBox.Size = new System.Drawing.Size(424, 95);
      this.SkinsListBox.TabIndex = 2;
      this.SkinsListBox.SelectedIndexChanged += new System.EventHandler(this.SkinsListBox_SelectedIndexChanged);
      // 
      // Description
      // 
      this.Description.Location = new System.Drawing.Point(8, 186);
      this.Description.Name = "Description";
      this.Description.Size = new System.Drawing.Size(424, 42);
      this.Description.TabIndex = 3;
      // 
      // OKBtn
      // 
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(276, 234);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.Size = new System.Drawing.Size(75, 23);
      this.OKBtn.TabIndex = 4;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(357, 234);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(75, 23);
      this.CancelBtn.TabIndex = 5;
      this.CancelBtn.Text = "&Cancel";
      // 
      // ErrorFormatterSkinForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(440, 266);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.Description,
                                                                  this.SkinsListBox,
                                                                  this.label1,
                                                                  this.MessageLabel});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ErrorFormatterSkinForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ErrorFormatterSkinID is set";
      this.Load += new System.EventHandler(this.ErrorFormatterSkinForm_Load);
      this.ResumeLayout(false);
    }
    #endregion

    private void ErrorFormatterSkinForm_Load(object sender, System.EventArgs e)
    {
      MessageLabel.Text = string.Format(MessageLabel.Text, fErrorFormatter.Name, fErrorFormatter.GetType().Name);

      // Skins are matched by name, without regard to case, as the configuration lookup does.
      ErrorFormatterCollection lErrorFormatters = Globals.Config.ErrorFormatters;
      for (int lIndex = 0; lIndex < lErrorFormatters.Count; lIndex++)
      {
        SkinsListBox.Items.Add(lErrorFormatters.Keys[lIndex]);
        if (SkinsListBox.SelectedIndex == -1 &&
          string.Compare(lErrorFormatters.Keys[lIndex], fErrorFormatter.Name, true) == 0)
          SkinsListBox.SelectedIndex = lIndex;
      }
      ActiveControl = OKBtn;
    }

    private void SkinsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Shows the type and the class description of the selected skin.
      Description.Text = "";
      if (SkinsListBox.SelectedIndex == -1)
        return;
      BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter)Globals.Config.ErrorFormatters[SkinsListBox.SelectedIndex];
      Description.Text = lErrorFormatter.GetType().Name;
      object[] lAttributes = lErrorFormatter.GetType().GetCustomAttributes(typeof(DescriptionAttribute), true);
      if (lAttributes.Length > 0)
        Description.Text += ": " + ((DescriptionAttribute)lAttributes[0]).Description;
    }
  }
}
