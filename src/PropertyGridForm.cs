/*
 * A modal dialog that shows any object in a PropertyGrid with OK and Cancel buttons, above a
 * bordered panel holding the text of the object's DescriptionAttribute. Configure fills the title
 * pattern and then sets Instance. The Instance setter loads the grid, and if no description text
 * is found it hides the panel and stretches the grid to the top. After ShowDialog, the caller
 * reads DialogResult and takes the edited value from Instance.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using System.ComponentModel; 

namespace GarlaNia.DES
{ 
    public class PropertyGridForm : Form 
    { 
        public object Instance 
        { 
            get 
            { 
                return this.propertyGrid1.SelectedObject; 
            } 
            set 
            { 
                this.propertyGrid1.SelectedObject = value;

                // Cleared first so that a description from an earlier value is not left behind
                // when the new type has no attribute.
                Description.Text = "";
                if ( value != null )
                {
                    // Passing true also finds the attribute on base classes, and only the first
                    // one returned is shown.
                    object[] attributes = value.GetType().GetCustomAttributes( typeof( DescriptionAttribute ), true );
                    if ( attributes.Length > 0 )
                    {
                        Description.Text = ( attributes[0] as DescriptionAttribute ).Description;
                    } // end if
                } // end if
                // With the designer sizes the grid moves from top 46 to 0 and grows from height
                // 248 to 286, gaining the panel's 38 pixels.
                if ( Description.Text.Length == 0 )
                {
                    panel1.Visible = false;
                    propertyGrid1.Top = 0;
                    propertyGrid1.Height += panel1.Height;
                } // end if
            } 
        } 
 
        public PropertyGridForm() 
        { 
            InitializeComponent(); 
        } 
 
        protected override void Dispose( bool disposing ) 
        { 
            if( disposing && components != null ) 
            { 
                components.Dispose(); 
            } 
            base.Dispose( disposing ); 
        } 
 
        public void Configure( object pValue, string pPropertyName )
        {
            // Text must still hold the designer pattern "Properties for {0} (class: {1})", and
            // pValue must not be null because GetType is called on it.
            Text = string.Format( Text, pPropertyName, pValue.GetType().Name );
            this.Instance = pValue;
        }
 
        #region Windows Form Designer generated code 
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Description = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.propertyGrid1.CommandsVisibleIfAvailable = true;
            this.propertyGrid1.LargeButtons = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 46);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(636, 248);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.Text = "propertyGrid1";
            this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(462, 304);
            this.OKButton.Name = "OKButton";
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "&OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(556, 304);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "&Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.Description });
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(630, 38);
            this.panel1.TabIndex = 3;
            // 
            // Description
            // 
            this.Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Description.Location = new System.Drawing.Point(4, 4);
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size(618, 28);
            this.Description.TabIndex = 0;
            // 
            // PropertyGridForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(636, 334);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel1, this.CancelBtn, this.OKButton, this.propertyGrid1 });
            this.Name = "PropertyGridForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Properties for {0} (class: {1})";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion 
 
        #region data members 
        private PropertyGrid propertyGrid1; 
        private System.Windows.Forms.Button OKButton; 
        private System.Windows.Forms.Button CancelBtn; 
        private Container components = null; 
        #endregion

        private Panel panel1;
        private void OKButton_Click( object sender, EventArgs e )
        {
            // Assigning DialogResult closes the modal dialog and gives the caller its result.
            DialogResult = DialogResult.OK;
        }

        private void CancelBtn_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
        }

        private Label Description;
    } 
}
