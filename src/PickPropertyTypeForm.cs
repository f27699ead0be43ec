/*
 * Provides a modal picker dialog whose subclasses supply the choices. On load it shows or hides
 * the None button, has the subclass fill the list, enables OK only if an entry is selected, and
 * formats the title. Selecting an entry shows the DescriptionAttribute text of the object that
 * GetSelectedObject returns for that index. OK or a double-click runs AssignData, and None runs
 * ClearData. Both then set DialogResult.OK, so callers read the outcome from Instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  public abstract class PickPropertyTypeForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button NoneButton;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.ListBox ListOfTypes;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Read only in the Load handler, so it must be set before the form is shown.
    /// </summary>
    protected bool fUseNoneButton = true;
    /// <summary>
    /// The value being edited, set by the constructor and replaced by subclasses through Instance
    /// in AssignData or ClearData.
    /// </summary>
    protected object fInstance;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label Description;
    protected string fPropertyName="";

    protected abstract void FillInList(ListBox pListBox);
    protected abstract string GeneralTypeName();
    protected abstract void ClearData();
    protected abstract void AssignData(ListBox pListBox);
    /// <summary>
    /// Receives the list's selected index, which can be -1, and returns null when there is nothing
    /// to describe.
    /// </summary>
    protected abstract object GetSelectedObject(int pSelectedIndex);

    public virtual bool UseNoneButton
    {
      get
      {
        return fUseNoneButton;
      }
      set
      {
        fUseNoneButton = value;
      }
    }
    public virtual object Instance
    {
      get
      {
        return fInstance;
      }
      set
      {
        fInstance = value;
      }
    }
    public string PropertyName
    {
      get
      {
        return fPropertyName;
      }
      set
      {
        fPropertyName = value;
      }
    }

    public PickPropertyTypeForm(object pInstance, string pPropertyName)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      Instance = pInstance;
      PropertyName = pPropertyName;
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
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ListOfTypes = new System.Windows.Forms.ListBox();
      this.NoneButton = new System.Windows.Forms.Button();
      this.OKButton = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.Description = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      //
      // ListOfTypes
      //
      this.ListOfTypes.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      this.ListOfTypes.Location = new System.Drawing.Point(2, 2);
      this.ListOfTypes.Name = "ListOfTypes";
      this.ListOfTypes.Size = new System.Drawing.Size(288, 173);
      this.ListOfTypes.TabIndex = 0;
      this.ListOfTypes.DoubleClick += new System.EventHandler(this.ListOfTypes_DoubleClick);
      this.ListOfTypes.SelectedIndexChanged += new System.EventHandler(this.ListOfTypes_SelectedIndexChanged);
      //
      // NoneButton
      //
      this.NoneButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.NoneButton.Location = new System.Drawing.Point(10, 236);
      this.NoneButton.Name = "NoneButton";
      this.NoneButton.TabIndex = 1;
      this.NoneButton.Text = "&None";
      this.NoneButton.Click += new System.EventHandler(this.NoneButton_Click);
      //
      // OKButton
      //
      this.OKButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKButton.Location = new System.Drawing.Point(124, 236);
      this.OKButton.Name = "OKButton";
      this.OKButton.TabIndex = 2;
      this.OKButton.Text = "&OK";
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      //
      // CancelBtn
      //
      this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(212, 236);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 3;
      this.CancelBtn.Text = "&Cancel";
      //
      // panel1
      //
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this.Description});
      this.panel1.Location = new System.Drawing.Point(4, 180);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(282, 50);
      this.panel1.TabIndex = 4;
      //
      // Description
      //
      this.Description.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.Description.Location = new System.Drawing.Point(4, 4);
      this.Description.Name = "Description";
      this.Description.Size = new System.Drawing.Size(270, 40);
      this.Description.TabIndex = 0;
      //
      // PickPropertyTypeForm
      //
      this.AcceptButton = this.OKButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.panel1,
                                                                  this.CancelBtn,
                                                                  this.OKButton,
                                                                  this.NoneButton,
                                                                  this.ListOfTypes});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(200, 200);
      this.Name = "PickPropertyTypeForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Select a {1} for {0}";
      this.Load += new System.EventHandler(this.PickPropertyTypeForm_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void PickPropertyTypeForm_Load(object sender, System.EventArgs e)
    {
      NoneButton.Visible = UseNoneButton;
      FillInList(ListOfTypes);
      // FillInList may preselect an entry, and OK starts enabled only in that case.
      OKButton.Enabled = (ListOfTypes.SelectedIndex == -1 ? false : true);
      // For example, the designer title "Select a {1} for {0}" with property name Visible and type
      // name Condition becomes "Select a Condition for Visible".
      this.Text = string.Format(this.Text, PropertyName, GeneralTypeName());
    }

    private void NoneButton_Click(object sender, System.EventArgs e)
    {
      // Returning OK with cleared data lets callers tell None apart from Cancel, which returns
      // DialogResult.Cancel.
      ClearData();
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }
    private void OKButton_Click(object sender, System.EventArgs e)
    {
      AssignData( ListOfTypes);
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void ListOfTypes_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      OKButton.Enabled = (ListOfTypes.SelectedIndex == -1 ? false : true);

      object obj = GetSelectedObject(ListOfTypes.SelectedIndex);
      // The text is cleared first, so a deselection or an object type without a
      // DescriptionAttribute leaves the box blank. Inherited attributes count, and the first one
      // found is shown.
      Description.Text = "";
      if (obj != null)
      {
        object[] atrs = obj.GetType().GetCustomAttributes( typeof(DescriptionAttribute), true);
        if (atrs.Length > 0)
        {
          Description.Text = ((DescriptionAttribute) atrs[0]).Description;
        }
      }
    }

    private void ListOfTypes_DoubleClick(object sender, System.EventArgs e)
    {
      // The guard stops AssignData from running when no entry is selected, since AssignData
      // indexes by SelectedIndex.
      if (ListOfTypes.SelectedIndex != -1)
      {
        OKButton_Click(sender, e);
      }
    }
  }
}
