/*
 * Builds a list holding an object and, depth first, every child object that its
 * IExpandedPropertiesEditor description exposes, then edits the chosen entry in a PropertyGrid.
 * The combo box, the toolbar buttons and fObjects are filled together, so one index means the same
 * object in each. Configure must run before ShowDialog. Picks from the combo, the toolbar or
 * SelectObject all go through ShowObject, which keeps those three in step. Choosing a grid item
 * shows that property's DefaultValueAttribute in a bottom panel, and Use Default resets the
 * property to it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Reflection;


namespace GarlaNia.DES
{
  /// <summary>
  /// This dialog editor is launched when the ... is clicked on the design-time property window.
  /// Its job is to assist in editing the control's properties more efficiently, with
  /// categories listed
  /// </summary>
  public class ExpandedPropertiesEditorForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ToolBar toolBar1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Panel DefaultValuePanel;
    private System.Windows.Forms.Button UseDefaultBtn;
    private System.Windows.Forms.Label DefaultValueLabel;
    private System.Windows.Forms.Button AssistantBtn;
    private System.Windows.Forms.Button CommonBtn;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Panel TopPanel;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Set by the constructor and cleared on Closing and in Dispose, so static callers and other
    /// editors can reach the open dialog; if two forms are built, the later one wins.
    /// </summary>
    internal static ExpandedPropertiesEditorForm gThisForm = null;
    /// <summary>
    /// Sort mode saved on entering the OrderedPropertyTab; until then it holds the enum default,
    /// NoSort, which the tab handler treats as nothing to restore.
    /// </summary>
    private PropertySort fOldPropertySort;

    private string fBaseClassName = "";

    /// <summary>
    /// Index 0 is the object passed to Configure, and entry i matches combo item i and toolbar
    /// button i.
    /// </summary>
    protected internal ArrayList fObjects = new ArrayList();
    /// <summary>
    /// -1 means no toolbar button has been pushed yet.
    /// </summary>
    protected int fLastSelectedIndex = -1;

    public ExpandedPropertiesEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
      gThisForm = this;
		}


    protected override void Dispose( bool disposing )
    {
      // Cleared before disposal so GetCurrentFormMainObject cannot return data from a disposed
      // form.
      gThisForm = null;
      if( disposing )
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// DO NOT USE THIS UNLESS IT HAS BEEN CONFIRMED THAT THE FORM IS DISPLAYED.
    /// It returns the object displayed in the upper left corner of the currently running form
    /// </summary>
    public static object GetCurrentFormMainObject()
    {
      if (gThisForm != null && gThisForm.fObjects != null && gThisForm.fObjects.Count > 0)
        return gThisForm.fObjects[0];
      return null;
    }

    /// <summary>
    /// Returns true only when the user closes with OK.
    /// </summary>
    public static bool RunForm(System.Web.UI.Control pControl, object pChildObjectToShow)
    {
      ExpandedPropertiesEditorForm lForm = new ExpandedPropertiesEditorForm();

      lForm.Configure(pControl);

      if (pChildObjectToShow != null)
      {
        lForm.SelectObject(pChildObjectToShow);
      }

      if (lForm.ShowDialog() == DialogResult.OK)
        return true;

      return false;

    }

    public void Configure(object pObject)
    {
      panel1.Visible = false;

      propertyGrid1.CommandsVisibleIfAvailable = false;

      fBaseClassName = GetFriendlyName(pObject);

      // Configure needs the root to implement IExpandedPropertiesEditor; otherwise fObjects stays
      // empty and ShowObject(0) fails on index 0.
      CreateObjectList(pObject, fBaseClassName);

      // if no tree is required, everything between the top of the control and the bottom of
      // the toolbar is removed.
      if (fObjects.Count == 1)
      {
        // With one object there is nothing to choose, so the top panel is hidden and the grid
        // grows into its space: top 92 becomes 0, and height 304 grows by the panel's 88.
        TopPanel.Visible = false;
        propertyGrid1.Top = 0;
        propertyGrid1.Height += TopPanel.Height;
        AssistantBtn.Top = 1;
        CommonBtn.Top = 1;
        panel1.Top = 1;
      }

      // Also selects combo item 0 and pushes the first toolbar button.
      ShowObject( 0 );

      UpdateTitle();

      OrderedPropertyTab.AllProperties();

    }

    protected void UpdateTitle()
    {
      // For a root Control the title reads "Property Editor for <friendly name> control ID=<ID>";
      // for any other root the last part is empty.
      string lFormat = "Property Editor for {0} {1}";
      string lName = "";
      if (fObjects[0] is System.Web.UI.Control)
        lName = "control ID=" + ((System.Web.UI.Control)fObjects[0]).ID;
      this.Text = String.Format(lFormat, fBaseClassName, lName);

    }
    /// <summary>
    /// Recursive function: This generates the list of objects with names.
    /// It walks the tree, including control children, until there are not more children
    /// to find.
    /// </summary>
    protected void CreateObjectList(object pObject, string pBaseName)
    {
      // Objects that do not implement the interface are skipped along with everything below them.
      // Children get dotted names, so base "Calendar" with child key "Header" gives
      // "Calendar.Header"; sibling order follows Hashtable enumeration.
      if (pObject is IExpandedPropertiesEditor)
      {
        ControlDescription lDesc = (pObject as IExpandedPropertiesEditor).GetExpandedPropertiesDescription();

        AddObjectToList(pObject, pBaseName, lDesc.FriendlyClassName, lDesc.IconName);
        foreach (string lChildName in lDesc.fChildProperties.Keys)
        {
          object lChild = lDesc.fChildProperties[lChildName];
          CreateObjectList(lChild, pBaseName + "." + lChildName);
        }
      }
    }

    protected string GetFriendlyName(object pObject)
    {
      if (pObject is IExpandedPropertiesEditor)
      {
        ControlDescription lDesc = (pObject as IExpandedPropertiesEditor).GetExpandedPropertiesDescription();
        return lDesc.FriendlyClassName;      
      }
      // Falls back to the CLR type name when the object gives no description.
      return pObject.GetType().Name;

    }

    protected void AddObjectToList(object pObject, string pComboBoxName, string pShortName, string pIconName)
    {
      fObjects.Add(pObject);
      comboBox1.Items.Add(pComboBoxName);
      // Loads an embedded icon resource named from pIconName, looked up through the object's type.
      Icon icon = new Icon(pObject.GetType(), "DesignMode.ControlIcons." + pIconName + ".ico");
      // The image list is created lazily on the first add, at 32x32 pixels and 4-bit colour.
      if (toolBar1.ImageList == null)
      {
        toolBar1.ImageList = new ImageList();
        toolBar1.ImageList.ImageSize = new Size(32, 32);
        toolBar1.ImageList.ColorDepth = ColorDepth.Depth4Bit;

      }
      toolBar1.ImageList.Images.Add(icon);
      ToolBarButton lButton = new ToolBarButton(pShortName);
      lButton.ToolTipText = pComboBoxName;
      // Each call adds one combo item, one image and one button, so the image index equals the
      // object's position; toolBar1_ButtonClick relies on this.
      lButton.ImageIndex = comboBox1.Items.Count - 1;
      toolBar1.Buttons.Add(lButton);

    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.toolBar1 = new System.Windows.Forms.ToolBar();
      this.label1 = new System.Windows.Forms.Label();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.OKBtn = new System.Windows.Forms.Button();
      this.DefaultValuePanel = new System.Windows.Forms.Panel();
      this.DefaultValueLabel = new System.Windows.Forms.Label();
      this.UseDefaultBtn = new System.Windows.Forms.Button();
      this.AssistantBtn = new System.Windows.Forms.Button();
      this.CommonBtn = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.TopPanel = new System.Windows.Forms.Panel();
      this.DefaultValuePanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.TopPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolBar1
      // 
      this.toolBar1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
      this.toolBar1.DropDownArrows = true;
      this.toolBar1.Location = new System.Drawing.Point(8, 8);
      this.toolBar1.Name = "toolBar1";
      this.toolBar1.ShowToolTips = true;
      this.toolBar1.Size = new System.Drawing.Size(704, 39);
      this.toolBar1.TabIndex = 0;
      this.toolBar1.Wrappable = false;
      this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 68);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(76, 16);
      this.label1.TabIndex = 1;
      this.label1.Text = "Object to &Edit:";
      // 
      // comboBox1
      // 
      this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.Location = new System.Drawing.Point(96, 64);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(600, 21);
      this.comboBox1.TabIndex = 2;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      // 
      // propertyGrid1
      // 
      this.propertyGrid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.propertyGrid1.CommandsVisibleIfAvailable = true;
      this.propertyGrid1.LargeButtons = false;
      this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
      this.propertyGrid1.Location = new System.Drawing.Point(0, 92);
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.Size = new System.Drawing.Size(712, 304);
      this.propertyGrid1.TabIndex = 3;
      this.propertyGrid1.Text = "propertyGrid1";
      this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
      this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
      this.propertyGrid1.PropertyTabChanged += new System.Windows.Forms.PropertyTabChangedEventHandler(this.propertyGrid1_PropertyTabChanged);
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
      this.propertyGrid1.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid1_SelectedGridItemChanged);
      this.propertyGrid1.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid1_SelectedObjectsChanged);
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(620, 404);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 5;
      this.CancelBtn.Text = "&Cancel";
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(530, 404);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 6;
      this.OKBtn.Text = "&OK";
      // 
      // DefaultValuePanel
      // 
      this.DefaultValuePanel.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.DefaultValuePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.DefaultValuePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.DefaultValueLabel,
                                                                                    this.UseDefaultBtn});
      this.DefaultValuePanel.Location = new System.Drawing.Point(2, 400);
      this.DefaultValuePanel.Name = "DefaultValuePanel";
      this.DefaultValuePanel.Size = new System.Drawing.Size(506, 32);
      this.DefaultValuePanel.TabIndex = 7;
      // 
      // DefaultValueLabel
      // 
      this.DefaultValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.DefaultValueLabel.Location = new System.Drawing.Point(86, 2);
      this.DefaultValueLabel.Name = "DefaultValueLabel";
      this.DefaultValueLabel.Size = new System.Drawing.Size(410, 26);
      this.DefaultValueLabel.TabIndex = 1;
      this.DefaultValueLabel.Text = "label2";
      this.DefaultValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.DefaultValueLabel.UseMnemonic = false;
      // 
      // UseDefaultBtn
      // 
      this.UseDefaultBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.UseDefaultBtn.Location = new System.Drawing.Point(6, 4);
      this.UseDefaultBtn.Name = "UseDefaultBtn";
      this.UseDefaultBtn.TabIndex = 0;
      this.UseDefaultBtn.Text = "&Use Default:";
      this.UseDefaultBtn.Click += new System.EventHandler(this.UseDefaultBtn_Click);
      // 
      // AssistantBtn
      // 
      this.AssistantBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.AssistantBtn.Location = new System.Drawing.Point(328, 94);
      this.AssistantBtn.Name = "AssistantBtn";
      this.AssistantBtn.Size = new System.Drawing.Size(134, 20);
      this.AssistantBtn.TabIndex = 8;
      this.AssistantBtn.Text = "&Properties Assistant...";
      this.AssistantBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.AssistantBtn.Click += new System.EventHandler(this.AssistantBtn_Click);
      // 
      // CommonBtn
      // 
      this.CommonBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.CommonBtn.Location = new System.Drawing.Point(164, 94);
      this.CommonBtn.Name = "CommonBtn";
      this.CommonBtn.Size = new System.Drawing.Size(154, 20);
      this.CommonBtn.TabIndex = 9;
      this.CommonBtn.Text = "&Recommended Properties";
      this.CommonBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.CommonBtn.Click += new System.EventHandler(this.CommonBtn_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.pictureBox1,
                                                                          this.label3,
                                                                          this.label2});
      this.panel1.Location = new System.Drawing.Point(164, 94);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(528, 20);
      this.panel1.TabIndex = 10;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Location = new System.Drawing.Point(50, 2);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(16, 16);
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(70, 4);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(206, 23);
      this.label3.TabIndex = 1;
      this.label3.Text = "for the most helpful property edit mode";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(6, 4);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(44, 23);
      this.label2.TabIndex = 0;
      this.label2.Text = "Choose";
      // 
      // TopPanel
      // 
      this.TopPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
      this.TopPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                            this.label1,
                                                                            this.toolBar1,
                                                                            this.comboBox1});
      this.TopPanel.Name = "TopPanel";
      this.TopPanel.Size = new System.Drawing.Size(712, 88);
      this.TopPanel.TabIndex = 11;
      // 
      // ExpandedPropertiesEditorForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(712, 436);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                   this.TopPanel,
                                                                   this.panel1,
                                                                   this.CommonBtn,
                                                                   this.AssistantBtn,
                                                                   this.DefaultValuePanel,
                                                                   this.OKBtn,
                                                                   this.CancelBtn,
                                                                   this.propertyGrid1});
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(400, 150);
      this.Name = "ExpandedPropertiesEditorForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Property Editors for the objects of {0}";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.ExpandedPropertiesEditorForm_Closing);
      this.Load += new System.EventHandler(this.ExpandedPropertiesEditorForm_Load);
      this.DefaultValuePanel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.TopPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ShowObject( comboBox1.SelectedIndex );
    }
    private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
      // The button's image index is used directly as the fObjects index.
      ShowObject ( e.Button.ImageIndex );
    }

    protected void ShowObject( int pIndex )
    {
      // Setting SelectedObject raises SelectedObjectsChanged, which hides the default panel and
      // registers the ordered tab type.
      propertyGrid1.SelectedObject = fObjects[pIndex];
      // Setting the index raises comboBox1_SelectedIndexChanged, which calls back here; on that
      // second call the indices match, so the recursion stops.
      if (comboBox1.SelectedIndex != pIndex)
      {
        comboBox1.SelectedIndex = pIndex;
      }
      if (fLastSelectedIndex != -1)    
      {
        toolBar1.Buttons[fLastSelectedIndex].Pushed = false;
      }
      toolBar1.Buttons[pIndex].Pushed = true;
      fLastSelectedIndex = pIndex;

      AssistantBtn.Visible = false;
      CommonBtn.Visible = false;
      panel1.Visible = false;


      // The final visibility rule: the ordered tab shows the two assistant buttons, and any other
      // tab shows the "Choose" prompt panel.
      AssistantBtn.Visible = false;
      CommonBtn.Visible = false;
      panel1.Visible = true;
      if (propertyGrid1.SelectedTab != null && propertyGrid1.SelectedTab is OrderedPropertyTab)
      {
        AssistantBtn.Visible = true;
        CommonBtn.Visible = true;
        panel1.Visible = false;
      }

    }

    public bool SelectObject (object pValue)
    {
      // Matches by reference, so a distinct but equal object is not found; then false is returned
      // and the current selection stays.
      for (int i =0; i < fObjects.Count; i++)
      {
        object o = fObjects[i];
        if (o == pValue)
        {
          ShowObject(i);
          return true;
        }
      }
      return false;

    }

    private void propertyGrid1_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
    {
      // Hidden first so that every early return leaves the panel hidden.
      DefaultValuePanel.Visible = false;
      if (e.NewSelection != null && e.NewSelection.PropertyDescriptor != null)
      {
        string lName = e.NewSelection.PropertyDescriptor.Name;
        object lValue = propertyGrid1.SelectedObject;
        // For a sub-property the attributes are read from the parent value's type, not from the
        // selected object's type.
        if (e.NewSelection.Parent.GridItemType == GridItemType.Property)
          // goes here when highlighting a sub-property of an expanded property
          lValue = e.NewSelection.Parent.Value;
        if (lValue == null) return;
        // Reflection finds only real public properties; a property supplied only by a descriptor
        // returns null and gets no panel.
        PropertyInfo lInfo = lValue.GetType().GetProperty(lName);
        if (lInfo != null)
        {
          object[] lAtts = lInfo.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true);
          if (lAtts.Length > 0)
          {
            if ((lAtts[0] as DesignerSerializationVisibilityAttribute).Visibility == DesignerSerializationVisibility.Hidden)
              return;  // we don't want to support hidden properties
          }
          lAtts = lInfo.GetCustomAttributes(typeof(DefaultValueAttribute), true);
          if (lAtts.Length > 0)
          {
            // A null default is shown as "null"; DateTime.MinValue, TimeSpan.MinValue, Color.Empty
            // and blank strings get placeholder wording. All of these show in italics.
            object lDefaultValue = (lAtts[0] as DefaultValueAttribute).Value;
            bool lShowItalic = false;
            string lTextValue;
            if (lDefaultValue == null)
            {
              lTextValue = "null";
              lShowItalic = true;
            }
            else
            {
              lTextValue = lDefaultValue.ToString();
              // Other DateTime defaults show as a short date, and other values use ToString.
              if (lDefaultValue is DateTime)
              {
                if ((DateTime)lDefaultValue == DateTime.MinValue)
                {
                  lTextValue = "no date assigned";
                  lShowItalic =true;
                }
                else
                  lTextValue = ((DateTime)lDefaultValue).ToShortDateString();
              } else if (lDefaultValue is TimeSpan)
              {
                if ((TimeSpan)lDefaultValue == TimeSpan.MinValue)
                {
                  lTextValue = "no timespan assigned";
                  lShowItalic =true;
                }
              } else if (lDefaultValue is Color)
              {
                if (((Color)lDefaultValue).IsEmpty)
                {
                  lTextValue = "no color assigned";
                  lShowItalic =true;
                }
              } else if (lDefaultValue is String)
              {
                if (lTextValue.Trim().Length == 0)
                {
                  lTextValue = "empty string";
                  lShowItalic = true;
                }
              }
            }
            DefaultValueLabel.Text = lTextValue;
            // A new Font is built each time, italic for placeholder wording and regular for
            // literal values.
            if (lShowItalic)
              DefaultValueLabel.Font = new Font(DefaultValueLabel.Font, DefaultValueLabel.Font.Style | FontStyle.Italic);
            else
              DefaultValueLabel.Font = new Font(DefaultValueLabel.Font, FontStyle.Regular);
            DefaultValuePanel.Visible = true;
          }
        }
      }
    }

    private void propertyGrid1_SelectedObjectsChanged(object sender, System.EventArgs e)
    {
      DefaultValuePanel.Visible = false;
      // Runs on every selection change, so the ordered tab is offered for each newly shown object.
      propertyGrid1.PropertyTabs.AddTabType(typeof(OrderedPropertyTab));
    }

    private void UseDefaultBtn_Click(object sender, System.EventArgs e)
    {
      if (DefaultValuePanel.Visible)
      { // should be impossible for it to be visible if its disabled but be save
        object lObj = propertyGrid1.SelectedObject;
        // Uses the same parent rule as the grid-item handler; lObj only guards against a null
        // owner.
        if (propertyGrid1.SelectedGridItem.Parent.GridItemType == GridItemType.Property)
          lObj = propertyGrid1.SelectedGridItem.Parent.Value;
        if (lObj == null) return;
        // we use this because PropertyDescriptors support DefaultValueAttribute.
        // If you call ResetX on a propertyGrid.SelectedObject, many properties can't
        // support ResetX  (usually because the author says, "Default property just means empty or 0
        propertyGrid1.ResetSelectedProperty();
      }
    }

    private void ExpandedPropertiesEditorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Cleared on Closing so the type editor opens a new form instead of redirecting to this one.
      gThisForm = null;
    }

    private void propertyGrid1_PropertyTabChanged(object s, System.Windows.Forms.PropertyTabChangedEventArgs e)
    {
      AssistantBtn.Visible = false;
      CommonBtn.Visible = false;
      panel1.Visible = true;
      if (e.NewTab is OrderedPropertyTab)
      {
        // The ordered tab needs categorized sorting, so the user's current sort is saved first.
        fOldPropertySort = propertyGrid1.PropertySort;
        propertyGrid1.PropertySort = PropertySort.Categorized;

        AssistantBtn.Visible = true;
        CommonBtn.Visible = true;
        panel1.Visible = false;
      } else if (fOldPropertySort != PropertySort.NoSort)
      {
        // Restores the saved sort on leaving the ordered tab.
        propertyGrid1.PropertySort = fOldPropertySort;
      }

    }

    private void AssistantBtn_Click(object sender, System.EventArgs e)
    {
      PropertiesAssistantForm lForm = new PropertiesAssistantForm();
      if (lForm.ShowDialog() == DialogResult.OK)
        propertyGrid1.Refresh();
    }

    private void ExpandedPropertiesEditorForm_Load(object sender, System.EventArgs e)
    {
      // All three bitmaps load from one embedded resource found through the form's type; the
      // buttons stay hidden until ShowObject or a tab change shows them.
      AssistantBtn.Image = new Bitmap(this.GetType(), "DesignMode.OrderedEditor.bmp");
      AssistantBtn.Visible = false;
      CommonBtn.Image = new Bitmap(this.GetType(), "DesignMode.OrderedEditor.bmp");
      CommonBtn.Visible = false;
      pictureBox1.Image = new Bitmap(this.GetType(), "DesignMode.OrderedEditor.bmp");
    }

    private void CommonBtn_Click(object sender, System.EventArgs e)
    {
      OrderedPropertyTab.ImportantProperties();
      // Refresh makes the grid show the ordered tab's new property set.
      propertyGrid1.Refresh();
    }

    private void propertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
    {
      // Rebuilt on every edit because the root control's ID may have changed.
      UpdateTitle();
    }

    /// <summary>
    /// Provides the information the Properties Window Editor Window needs for purposes of making
    /// it easier to use.
    /// </summary>
    public class ControlDescription
    {
      /// <summary>
      /// Returned by IExpandedPropertiesEditor. The friendly name feeds the title, combo and
      /// buttons, the icon name feeds the resource path, and the child properties drive
      /// CreateObjectList's recursion.
      /// </summary>
      protected string fFriendlyClassName = "";
      protected string fIconName = "";
      internal Hashtable fChildProperties = new Hashtable();

      public ControlDescription()
      {
      }
      public ControlDescription(string pFriendlyClassName, string pIconName)
      {
        FriendlyClassName = pFriendlyClassName;
        IconName = pIconName;
      }
      public string FriendlyClassName
      {
        get { return fFriendlyClassName; }
        // Trim runs on every assignment, so a null value throws.
        set { fFriendlyClassName = value.Trim(); }
      }
      public string IconName
      {
        get { return fIconName; }
        set { fIconName = value.Trim(); }
      }

      public void AddChildProperty(string pPropertyName, object pObject)
      {
        // Hashtable.Add throws on a duplicate key, so each child name must be unique within one
        // description.
        fChildProperties.Add(pPropertyName, pObject);
      }


    }
  }
}
