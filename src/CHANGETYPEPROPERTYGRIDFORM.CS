using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.DES {
  ///<summary>
  /// For internal use.
  ///</summary>
  public class ChangeTypePropertyGridForm : System.Windows.Forms.Form {
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Button ChangeButton;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.PropertyGrid propertyGrid1;
    protected string fOrigLabel = "";
    protected bool fCanChangeButton = true;
    ///<summary>
    /// Determines if the Change Button is visible or not.
    ///</summary>
    public bool CanChangeButton {
      get { return fCanChangeButton; }
      set {
        fCanChangeButton = value;
      }
    }
    protected string fPropertyName = "";
    ///<summary>
    /// The PropertyName of the Property grid. Its saved so the form can
    /// be reused to display different condition types.
    ///</summary>
    public string PropertyName {
      get { return fPropertyName; }
      set {
        fPropertyName = value;
      }
    }
    protected object fInstance;
    ///<summary>
    /// The instance being edited.
    ///</summary>
    public virtual object Instance {
      get { return fInstance; }
      set {
        fInstance = value;
        if ( value != null ) {
          propertyGrid1.SelectedObject = value;
          label1.Text = String.Format( fOrigLabel, value.GetType().Name );
        }
      }
    }

    private System.ComponentModel.Container components = null;

    ///<summary>
    /// Pass in the instance to the constructor.
    ///</summary>
    public ChangeTypePropertyGridForm( object pInstance, string pPropertyName ) {
      // Required for Windows Form Designer support
      InitializeComponent();

      fOrigLabel = label1.Text;
      PropertyName = pPropertyName;
      Instance = pInstance;
    }

    ///<summary>
    /// Required Dispose method
    ///</summary>
    protected override void Dispose( bool disposing ) {
      if ( disposing ) {
        if ( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent() {
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.OKButton = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.ChangeButton = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();

      // propertyGrid1
      this.propertyGrid1.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
        | System.Windows.Forms.AnchorStyles.Left )
        | System.Windows.Forms.AnchorStyles.Right;
      this.propertyGrid1.CommandsVisibleIfAvailable = true;
      this.propertyGrid1.LargeButtons = false;
      this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
      this.propertyGrid1.Location = new System.Drawing.Point( 0, 28 );
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.Size = new System.Drawing.Size( 636, 262 );
      this.propertyGrid1.TabIndex = 0;
      this.propertyGrid1.Text = "propertyGrid1";
      this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
      this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;

      // OKButton
      this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.OKButton.Location = new System.Drawing.Point( 462, 300 );
      this.OKButton.Name = "OKButton";
      this.OKButton.TabIndex = 1;
      this.OKButton.Text = "&OK";
      this.OKButton.Click += new System.EventHandler( this.OKButton_Click );

      // CancelBtn
      this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point( 556, 300 );
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 2;
      this.CancelBtn.Text = "&Cancel";
      this.CancelBtn.Click += new System.EventHandler( this.CancelBtn_Click );

      // ChangeButton
      this.ChangeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.ChangeButton.Location = new System.Drawing.Point( 14, 300 );
      this.ChangeButton.Name = "ChangeButton";
      this.ChangeButton.Size = new System.Drawing.Size( 180, 23 );
      this.ChangeButton.TabIndex = 3;
      this.ChangeButton.Text = "&Select a different condition";
      this.ChangeButton.Click += new System.EventHandler( this.ChangeButton_Click );

      // label1
      this.label1.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
      this.label1.Location = new System.Drawing.Point( 6, 6 );
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size( 612, 20 );
      this.label1.TabIndex = 4;
      this.label1.Text = "Condition class: {0}";

      // ChangeTypePropertyGridForm
      this.AcceptButton = this.OKButton;
      this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size( 636, 330 );
      this.Controls.AddRange( new System.Windows.Forms.Control[] {
        this.label1,
        this.ChangeButton,
        this.CancelBtn,
        this.OKButton,
        this.propertyGrid1} );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size( 300, 250 );
      this.Name = "ChangeTypePropertyGridForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Properties for {0}";
      this.Load += new System.EventHandler( this.ChangeTypePropertyGridForm_Load );
      this.ResumeLayout( false );
    }

    private void OKButton_Click( object sender, System.EventArgs e ) {
      this.DialogResult = DialogResult.OK;
    }

    private void CancelBtn_Click( object sender, System.EventArgs e ) {
      this.DialogResult = DialogResult.Cancel;
    }

    private void ChangeButton_Click( object sender, System.EventArgs e ) {
      PickPropertyTypeForm frmPickPropertyType = GetPropertyTypeForm();

      if ( DialogResult.OK == frmPickPropertyType.ShowDialog() ) {
        this.Instance = frmPickPropertyType.Instance;
        if ( this.Instance != null ) {
          this.propertyGrid1.SelectedObject = this.Instance;
        } else {
          this.propertyGrid1.SelectedObject = null;
          this.DialogResult = DialogResult.OK;    // close the Form down
        }
      }
    }

    protected virtual PickPropertyTypeForm GetPropertyTypeForm() {
      throw new NotSupportedException( "You must define GetPropertyTypeForm method to use the Change button" );
    }

    private void ChangeTypePropertyGridForm_Load( object sender, System.EventArgs e ) {
      this.ChangeButton.Visible = CanChangeButton;
      this.Text = String.Format( this.Text, PropertyName, Instance.GetType().Name );
    }

  }
}
