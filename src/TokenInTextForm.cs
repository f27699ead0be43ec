using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// Modal dialog of the TokenInTextTypeEditor. Edits text that may hold tokens like {NEWLINE}.
  /// Shows the property's name and description, a multi-line box with the text, and one button
  /// per token that the IDescribeTokens object lists; a token button inserts its token at the caret.
  /// The Default button puts back the default value when the property has one.
  /// </summary>
  public class TokenInTextForm : System.Windows.Forms.Form
  {
    #region form controls
    private System.Windows.Forms.Label NameLabel;
    private System.Windows.Forms.Label DescriptionLabel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox ValueTextBox;
    private System.Windows.Forms.Label TokenLabel;
    private System.Windows.Forms.FlowLayoutPanel TokensPanel;
    private System.Windows.Forms.ToolTip TokenToolTip;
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
    /// Creates the form. Set MessageData and call Configure before showing it.
    /// </summary>
    public TokenInTextForm()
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
    /// Sets up the form for one property: its name, the object that describes its tokens, its
    /// description, the label above the token buttons and its default value. The text itself is
    /// set through MessageData. pDescribeTokens may be null (no token buttons); an empty
    /// pTokenDescriptionLabel keeps the standard label; a null pDefaultValue hides the Default button.
    /// </summary>
    public void Configure(string pPropertyName, IDescribeTokens pDescribeTokens, string pDescription,
      string pTokenDescriptionLabel, string pDefaultValue)
    {
      Text = "Edit Property: " + pPropertyName;
      NameLabel.Text = pPropertyName;
      DescriptionLabel.Text = pDescription;
      if (!string.IsNullOrEmpty(pTokenDescriptionLabel))
        TokenLabel.Text = pTokenDescriptionLabel;
      fDefaultValue = pDefaultValue;
      DefaultBtn.Visible = pDefaultValue != null;

      TokensPanel.Controls.Clear();
      if (pDescribeTokens != null)
      {
        // The keys are the tokens, the values describe them.
        NameValueCollection lTokens = new NameValueCollection();
        pDescribeTokens.DescribeTokens(lTokens);
        for (int lIndex = 0; lIndex < lTokens.Count; lIndex++)
        {
          System.Windows.Forms.Button lButton = new System.Windows.Forms.Button();
          lButton.AutoSize = true;
          lButton.Text = lTokens.Keys[lIndex].Replace("&", "&&");
          lButton.Tag = lTokens.Keys[lIndex];
          lButton.Click += new System.EventHandler(this.TokenBtn_Click);
          TokenToolTip.SetToolTip(lButton, lTokens[lIndex]);
          TokensPanel.Controls.Add(lButton);
        }
      }
      if (TokensPanel.Controls.Count == 0)
        TokenLabel.Text = "No tokens are available.";
    }

    /// <summary>
    /// The text in the value box.
    /// </summary>
    public string MessageData
    {
      get { return ValueTextBox.Text; }
      set { ValueTextBox.Text = value; }
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.NameLabel = new System.Windows.Forms.Label();
      this.DescriptionLabel = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.ValueTextBox = new System.Windows.Forms.TextBox();
      this.TokenLabel = new System.Windows.Forms.Label();
      this.TokensPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.TokenToolTip = new System.Windows.Forms.ToolTip(this.components);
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
      this.NameLabel.Size = new System.Drawing.Size(504, 16);
      this.NameLabel.TabIndex = 0;
      // 
      // DescriptionLabel
      // 
      this.DescriptionLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.DescriptionLabel.Location = new System.Drawing.Point(8, 28);
      this.DescriptionLabel.Name = "DescriptionLabel";
      this.DescriptionLabel.Size = new System.Drawing.Size(504, 42);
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
      this.ValueTextBox.HideSelection = false;
      this.ValueTextBox.Location = new System.Drawing.Point(8, 90);
      this.ValueTextBox.Multiline = true;
      this.ValueTextBox.Name = "ValueTextBox";
      this.ValueTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.ValueTextBox.Size = new System.Drawing.Size(504, 140);
      this.ValueTextBox.TabIndex = 3;
      // 
      // TokenLabel
      // 
      this.TokenLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.TokenLabel.Location = new System.Drawing.Point(8, 238);
      this.TokenLabel.Name = "TokenLabel";
      this.TokenLabel.Size = new System.Drawing.Size(504, 16);
      this.TokenLabel.TabIndex = 4;
      this.TokenLabel.Text = "Click a token to insert it at the caret:";
      // 
      // TokensPanel
      // 
      this.TokensPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.TokensPanel.AutoScroll = true;
      this.TokensPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.TokensPanel.Location = new System.Drawing.Point(8, 256);
      this.TokensPanel.Name = "TokensPanel";
      this.TokensPanel.Size = new System.Drawing.Size(504, 84);
      this.TokensPanel.TabIndex = 5;
      // 
      // DefaultBtn
      // 
      this.DefaultBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.DefaultBtn.Location = new System.Drawing.Point(8, 350);
      this.DefaultBtn.Name = "DefaultBtn";
      this.DefaultBtn.Size = new System.Drawing.Size(75, 23);
      this.DefaultBtn.TabIndex = 6;
      this.DefaultBtn.Text = "&Default";
      this.DefaultBtn.Click += new System.EventHandler(this.DefaultBtn_Click);
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(356, 350);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.Size = new System.Drawing.Size(75, 23);
      this.OKBtn.TabIndex = 7;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(437, 350);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(75, 23);
      this.CancelBtn.TabIndex = 8;
      this.CancelBtn.Text = "&Cancel";
      // 
      // TokenInTextForm
      // 
      // Enter in the value box starts a new line; elsewhere it chooses OK.
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(520, 382);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.DefaultBtn,
                                                                  this.TokensPanel,
                                                                  this.TokenLabel,
                                                                  this.ValueTextBox,
                                                                  this.label1,
                                                                  this.DescriptionLabel,
                                                                  this.NameLabel});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(380, 320);
      this.Name = "TokenInTextForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Edit Property";
      this.Shown += new System.EventHandler(this.TokenInTextForm_Shown);
      this.ResumeLayout(false);
    }
    #endregion

    private void TokenInTextForm_Shown(object sender, System.EventArgs e)
    {
      // Focus on showing selects the whole text; the caret goes to the end instead so that
      // a token button does not replace the text.
      ValueTextBox.Select(ValueTextBox.TextLength, 0);
    }

    private void TokenBtn_Click(object sender, System.EventArgs e)
    {
      // Replaces the selection, if any, and leaves the caret after the token.
      ValueTextBox.SelectedText = (string)((Control)sender).Tag;
      ValueTextBox.Focus();
    }

    private void DefaultBtn_Click(object sender, System.EventArgs e)
    {
      ValueTextBox.Text = fDefaultValue;
      ValueTextBox.Focus();
    }
  }
}
