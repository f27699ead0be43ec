/*
 * A modal dialog that picks which property categories to show by reading and writing static flags
 * on OrderedPropertyTab. On Load the four check boxes take their state from those flags. OK writes
 * them back and returns DialogResult.OK, while Cancel returns DialogResult.Cancel and leaves the
 * flags as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  public class PropertiesAssistantForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox RequiredCB;
    private System.Windows.Forms.CheckBox RecommendedCB;
    private System.Windows.Forms.CheckBox SometimesCB;
    private System.Windows.Forms.CheckBox RarelyCB;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public PropertiesAssistantForm()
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
      this.label1 = new System.Windows.Forms.Label();
      this.RequiredCB = new System.Windows.Forms.CheckBox();
      this.RecommendedCB = new System.Windows.Forms.CheckBox();
      this.SometimesCB = new System.Windows.Forms.CheckBox();
      this.RarelyCB = new System.Windows.Forms.CheckBox();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(6, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(220, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "Show properties with these characteristics:";
      // 
      // RequiredCB
      // 
      this.RequiredCB.Location = new System.Drawing.Point(8, 34);
      this.RequiredCB.Name = "RequiredCB";
      this.RequiredCB.Size = new System.Drawing.Size(218, 24);
      this.RequiredCB.TabIndex = 1;
      this.RequiredCB.Text = "&Required";
      // 
      // RecommendedCB
      // 
      this.RecommendedCB.Location = new System.Drawing.Point(8, 63);
      this.RecommendedCB.Name = "RecommendedCB";
      this.RecommendedCB.Size = new System.Drawing.Size(218, 24);
      this.RecommendedCB.TabIndex = 1;
      this.RecommendedCB.Text = "&Commonly used";
      // 
      // SometimesCB
      // 
      this.SometimesCB.Location = new System.Drawing.Point(8, 92);
      this.SometimesCB.Name = "SometimesCB";
      this.SometimesCB.Size = new System.Drawing.Size(218, 24);
      this.SometimesCB.TabIndex = 1;
      this.SometimesCB.Text = "&Sometimes used";
      // 
      // RarelyCB
      // 
      this.RarelyCB.Location = new System.Drawing.Point(8, 121);
      this.RarelyCB.Name = "RarelyCB";
      this.RarelyCB.Size = new System.Drawing.Size(218, 24);
      this.RarelyCB.TabIndex = 1;
      this.RarelyCB.Text = "R&arely used";
      // 
      // OKBtn
      // 
      this.OKBtn.Location = new System.Drawing.Point(66, 158);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 2;
      this.OKBtn.Text = "&OK";
      this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(148, 158);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 3;
      this.CancelBtn.Text = "Ca&ncel";
      // 
      // PropertiesAssistantForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(232, 188);
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.OKBtn);
      this.Controls.Add(this.RequiredCB);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.RecommendedCB);
      this.Controls.Add(this.SometimesCB);
      this.Controls.Add(this.RarelyCB);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PropertiesAssistantForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Properties Assistant";
      this.Load += new System.EventHandler(this.PropertiesAssistantForm_Load);
      this.ResumeLayout(false);

    }
    #endregion

    private void OKBtn_Click(object sender, System.EventArgs e)
    {
      OrderedPropertyTab.gRequiredB = RequiredCB.Checked;
      OrderedPropertyTab.gRecommendedB = RecommendedCB.Checked;
      OrderedPropertyTab.gSometimesUsedB = SometimesCB.Checked;
      OrderedPropertyTab.gRarelyUsedB = RarelyCB.Checked;

      // gUnknownB is true only when all four boxes agree. For example, only Required checked gives
      // false, and all checked or none checked gives true.
      OrderedPropertyTab.gUnknownB = (RequiredCB.Checked && RecommendedCB.Checked && 
            SometimesCB.Checked && RarelyCB.Checked)
              ||
      (!RequiredCB.Checked && !RecommendedCB.Checked && 
            !SometimesCB.Checked && !RarelyCB.Checked);
      // When the form is shown with ShowDialog, setting DialogResult closes it, so the flags are
      // written first.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// gUnknownB is not read back here; it is only derived when OK is pressed.
    /// </summary>
    private void PropertiesAssistantForm_Load(object sender, System.EventArgs e)
    {
      RequiredCB.Checked = OrderedPropertyTab.gRequiredB;
      RecommendedCB.Checked = OrderedPropertyTab.gRecommendedB;
      SometimesCB.Checked = OrderedPropertyTab.gSometimesUsedB;
      RarelyCB.Checked = OrderedPropertyTab.gRarelyUsedB;
    }


  }
}
