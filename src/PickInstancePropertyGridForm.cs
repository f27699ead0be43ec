/*
 * Lets a user pick one configured instance from a drop-down list and edit a copy of it in a
 * property grid. The abstract base owns the controls and the selection flow, while subclasses
 * supply the list entries through FillInList and the object for a chosen entry through
 * GetSelectedInstance. Each selection change is routed through the Instance setter, which updates
 * the grid and the description label together. The error formatter subclass adds save, revert and
 * delete buttons. The condition subclass puts a None entry at index 0, which shifts its list
 * indexes by one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	/// <summary>
	/// Provides a form interface for the PickInstanceEditor to select 
	/// an existing instance as a template, or select the base
	/// type, and edit the properties of the reference.
	/// </summary>
	public abstract class PickInstancePropertyGridForm : System.Windows.Forms.Form
	{
    #region form controls
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox AvailableTypes;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    protected System.Windows.Forms.Button SaveBtn;
    private System.Windows.Forms.Button RevertBtn;
    private System.Windows.Forms.Button DeleteBtn;
    private System.Windows.Forms.Label Description;
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
 
		/// <summary>
		/// InitializeComponent must run before Instance is assigned, because the Instance setter
		/// writes to propertyGrid1 and Description. A null pInstance throws ArgumentException
		/// unless AllowNone is true.
		/// </summary>
		public PickInstancePropertyGridForm(object pInstance, string pPropertyName)
		{
      InitializeComponent();

			this.Instance = pInstance;
			this.PropertyName = pPropertyName;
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

    #region formInstance
		/// <summary>
		/// The actual instance of the property being edited.
		/// </summary>
    protected object fInstance;

		/// <summary>
		/// Ask implementing class to fill the list with the items of its type.
		/// Its allows the parent class to keep handling
		/// the code responsible for selecting the actual Instance.
		/// </summary>
		protected abstract void FillInList(ComboBox pListBox);

		/// <summary>
		/// Ask implementing class to return a new instance of whatever is in the 
		/// the list at the selected index.
		/// Its allows the parent class to keep handling
		/// the code responsible for selecting the actual Instance.
		/// </summary>
		protected abstract Object GetSelectedInstance(ComboBox pListBox);

		/// <summary>
		/// Returns the actual instance for the property.
		/// </summary>
		public virtual object Instance
		{
			get { return this.fInstance; }
			set
			{
				// Null is accepted only when the form offers a None choice.
				if (!this.AllowNone && value == null)
					throw new System.ArgumentException("Cannot assign null.");
				this.fInstance = value;
				this.propertyGrid1.SelectedObject = value;
				this.Description.Text="";
        if (value != null) 
        {
          // Inherited attributes are included, and only the first DescriptionAttribute found is
          // shown; a type without one leaves the label empty.
          Object[] attributes = value.GetType().GetCustomAttributes(typeof(DescriptionAttribute), true);
          if (attributes.Length > 0)
            this.Description.Text = ((DescriptionAttribute)attributes[0]).Description;
        }
      }
    }
    #endregion

		#region property name
		/// <summary>
		/// The name of the property being edited.
		/// </summary>
		protected string fPropertyName = "";
		public string PropertyName
		{
			get { return this.fPropertyName; }
			set { this.fPropertyName = value;	}
		}
		#endregion

		/// <summary>
		/// Return the type name of the instance being edited.
		/// </summary>
		public virtual string TypeName
		{
			get { return ""; }
		}

		/// <summary>
		/// When true, include None as an allowed selection.
		/// </summary>
		public virtual bool AllowNone
		{
			get { return false; }
		}

    #region formInit
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.Description = new System.Windows.Forms.Label();
      this.AvailableTypes = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SaveBtn = new System.Windows.Forms.Button();
      this.RevertBtn = new System.Windows.Forms.Button();
      this.DeleteBtn = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                            this.Description,
                                                                            this.AvailableTypes,
                                                                            this.label1});
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Location = new System.Drawing.Point(4, 4);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(480, 80);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Select the {0} to use";
      // 
      // Description
      // 
      this.Description.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      this.Description.Location = new System.Drawing.Point(6, 46);
      this.Description.Name = "Description";
      this.Description.Size = new System.Drawing.Size(468, 28);
      this.Description.TabIndex = 2;
      // 
      // AvailableTypes
      // 
      this.AvailableTypes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      this.AvailableTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.AvailableTypes.FormattingEnabled = true;
      this.AvailableTypes.Location = new System.Drawing.Point(98, 18);
      this.AvailableTypes.Name = "AvailableTypes";
      this.AvailableTypes.Size = new System.Drawing.Size(376, 21);
      this.AvailableTypes.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 22);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(31, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "label1";
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                            this.propertyGrid1});
      this.groupBox2.Location = new System.Drawing.Point(4, 88);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(480, 339);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Properties";
      // 
      // propertyGrid1
      // 
      this.propertyGrid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
      this.propertyGrid1.Location = new System.Drawing.Point(6, 20);
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.Size = new System.Drawing.Size(468, 313);
      this.propertyGrid1.TabIndex = 0;
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(318, 438);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.Size = new System.Drawing.Size(75, 23);
      this.OKBtn.TabIndex = 10;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(406, 438);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.Size = new System.Drawing.Size(75, 23);
      this.CancelBtn.TabIndex = 11;
      this.CancelBtn.Text = "&Cancel";
      // 
      // SaveBtn
      // 
      this.SaveBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.SaveBtn.Location = new System.Drawing.Point(10, 438);
      this.SaveBtn.Name = "SaveBtn";
      this.SaveBtn.Size = new System.Drawing.Size(75, 23);
      this.SaveBtn.TabIndex = 4;
      this.SaveBtn.Text = "&Save...";
      this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
      // 
      // RevertBtn
      // 
      this.RevertBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.RevertBtn.Location = new System.Drawing.Point(98, 438);
      this.RevertBtn.Name = "RevertBtn";
      this.RevertBtn.Size = new System.Drawing.Size(75, 23);
      this.RevertBtn.TabIndex = 5;
      this.RevertBtn.Text = "&Revert";
      this.RevertBtn.Click += new System.EventHandler(this.RevertBtn_Click);
      // 
      // DeleteBtn
      // 
      this.DeleteBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.DeleteBtn.Location = new System.Drawing.Point(186, 438);
      this.DeleteBtn.Name = "DeleteBtn";
      this.DeleteBtn.Size = new System.Drawing.Size(75, 23);
      this.DeleteBtn.TabIndex = 6;
      this.DeleteBtn.Text = "&Delete";
      this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
      // 
      // PickInstancePropertyGridForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(492, 466);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.DeleteBtn,
                                                                  this.RevertBtn,
                                                                  this.SaveBtn,
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.groupBox2,
                                                                  this.groupBox1});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(450, 300);
      this.Name = "PickInstancePropertyGridForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Edit Property: {0}";
      this.Load += new System.EventHandler(this.PickInstancePropertyGridForm_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

		private void PickInstancePropertyGridForm_Load(object sender, System.EventArgs e)
		{
			// Text and groupBox1.Text hold {0} placeholders from InitializeComponent; for example,
			// a PropertyName of Skin turns "Edit Property: {0}" into "Edit Property: Skin".
			this.Text = string.Format(Text, this.PropertyName);
			this.label1.Text = this.TypeName;
			this.groupBox1.Text = string.Format(groupBox1.Text, this.TypeName);
			// The handler is attached here rather than in InitializeComponent, so that index
			// changes made while the form is being built do not replace the Instance passed to the
			// constructor.
			this.AvailableTypes.SelectedIndexChanged += new System.EventHandler(this.AvailableTypes_SelectedIndexChanged);
			SetupList();

			this.SaveBtn.Visible = UseSaveSystem();
			this.RevertBtn.Visible = UseSaveSystem();
			this.DeleteBtn.Visible = UseSaveSystem();
		}

		/// <summary>
		/// While false, SelectedIndexChanged leaves Instance alone; SetupList clears it so that
		/// preselecting an entry does not overwrite the current Instance with a fresh copy.
		/// </summary>
		protected bool fSelectedIndexChangedOn = true;

		/// <summary>
		/// Appends entries to the combo box, so callers must clear Items first when rebuilding the
		/// list.
		/// </summary>
		protected void SetupList()
		{
			this.fSelectedIndexChangedOn = false;

			if (this.AllowNone)
			{
				this.AvailableTypes.Items.Add("None");
			}
			FillInList(this.AvailableTypes);
			// With no current instance, index 0 is selected, which is None when AllowNone is true;
			// the flag keeps Instance null.
			if (this.Instance == null)
			  this.AvailableTypes.SelectedIndex = 0;

			this.fSelectedIndexChangedOn = true;
		}

		/// <summary>
		/// Controls whether the Save, Revert and Delete buttons are shown; the base form hides
		/// them.
		/// </summary>
		protected virtual bool UseSaveSystem() 
    {
      return false;
    }


		/// <summary>
		/// Returns true only when the list should be cleared and rebuilt.
		/// </summary>
		protected virtual bool Save()
		{
      return false;
    }

		private void AvailableTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (fSelectedIndexChangedOn)
			{
				// Index 0 is the None entry whenever AllowNone is true, so it maps to a null
				// Instance without calling GetSelectedInstance.
				if (this.AllowNone && this.AvailableTypes.SelectedIndex == 0)
				{
					Instance = null;
					return;
				}
        Instance = GetSelectedInstance(this.AvailableTypes);
      }
		}

    #region saving methods
		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			if (Save())
			{
				// Rebuilding picks up a newly saved name, and FillInList reselects the entry whose
				// name matches the saved Instance.
				this.AvailableTypes.Items.Clear();
				SetupList();
			}
		}

		private void RevertBtn_Click(object sender, System.EventArgs e)
		{
			// Revert replaces the grid's edited object with a fresh one from GetSelectedInstance
			// for the current entry, which discards unsaved edits.
			if (this.AvailableTypes.SelectedItem == null)
				return;
			if (MessageBox.Show("Would you like to revert all the settings to those saved under the name '" + this.AvailableTypes.SelectedItem.ToString() + "'?",
				"Revert", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Instance = GetSelectedInstance(this.AvailableTypes);
			}
		}

		private void DeleteBtn_Click(object sender, System.EventArgs e)
		{
			if (this.AvailableTypes.SelectedItem == null)
				return;
			// A list with fewer than two entries keeps its last entry.
			if (this.AvailableTypes.Items.Count < 2)
			{
				MessageBox.Show("You cannot delete the last item in the list", "Cannot delete", MessageBoxButtons.OK);
				return;
			}
			if (MessageBox.Show("Are you sure that you want to delete the skin named '" + this.AvailableTypes.SelectedItem.ToString() + "'?"
				+ "\n\nWARNING: Do not delete a skin already in use in a validator's ErrorFormatterSkinID property or it will generate errors."

				,
				"Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Removes the matching ErrorFormatter node from the configuration by name, then
				// removes the entry from the combo box.
				ConfigFileEditor lEditor = new ConfigFileEditor();
				lEditor.DeleteNode(lEditor.PrepNodePath("/ErrorFormatters"), "ErrorFormatter", this.AvailableTypes.SelectedItem.ToString());
				this.AvailableTypes.Items.RemoveAt(this.AvailableTypes.SelectedIndex);
				// This fires SelectedIndexChanged with the flag on, so Instance becomes the object
				// for the first remaining entry.
				this.AvailableTypes.SelectedIndex = 0;
			}

		}
		#endregion

  }

	/// <summary>
	/// Provides a standard form interface for the designer run-time to edit one type of instance
	/// These forms each contain a combobox with the list of objects when opened.
	/// These forms can also return a clone of the selected instance of the group,
	/// as well as the base instance to use as a template.
	/// The code required is extremely repetitive, but its how Microsoft is writing this
	/// code, so its the best
	/// </summary>
	public class ErrorFormatterPropertyGridForm : PickInstancePropertyGridForm
  {
 		/// <summary>
 		/// The base constructor has already built the controls, so SaveBtn exists when its text is
 		/// changed.
 		/// </summary>
 		public ErrorFormatterPropertyGridForm(BaseErrorFormatter pInstance
			, string pPropertyName) : base(pInstance, pPropertyName)
		{
			this.SaveBtn.Text = "&Save Skin...";
		}

		public BaseErrorFormatter ErrorFormatter
		{
			get { return (BaseErrorFormatter) this.Instance; }
			set { this.Instance = value; }
		}
		public override string TypeName
		{
			get { return "ErrorFormatter"; }
		}

		/// <summary>
		/// The first pass selects the first entry whose Name matches the current formatter. If no
		/// name matches, the second pass selects the first formatter of the same runtime type. Loop
		/// counters equal item indexes here because this form adds no None entry. For example, with
		/// entries A, B and C and an unnamed instance of C's type, index 2 is selected. If neither
		/// pass matches, nothing is selected.
		/// </summary>
		protected override void FillInList(ComboBox pListBox)
		{
			ErrorFormatterCollection lErrorFormatters = Globals.Config.ErrorFormatters;
			bool lFound = false;
			for (int lCounter=0; lCounter < lErrorFormatters.Count; lCounter++)
			{
				BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter) lErrorFormatters[lCounter];
				pListBox.Items.Add(lErrorFormatter.Name);
				if (this.ErrorFormatter != null && lErrorFormatter.Name == this.ErrorFormatter.Name && !lFound)
				{
					pListBox.SelectedIndex = pListBox.Items.Count -1;
					lFound = true;
				}
			}

			if (!lFound && this.ErrorFormatter != null)
			{
				for (int lCounter=0; lCounter < lErrorFormatters.Count; lCounter++)
				{
					BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter) lErrorFormatters[lCounter];
					if (lErrorFormatter.GetType() == this.ErrorFormatter.GetType())
					{
						pListBox.SelectedIndex = lCounter;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The grid receives the result of Clone() rather than the configured entry itself.
		/// </summary>
		protected override object GetSelectedInstance(ComboBox pListBox)
		{
   		BaseErrorFormatter lFormatter = (BaseErrorFormatter) Globals.Config.ErrorFormatters[pListBox.SelectedIndex];
			return lFormatter.Clone();
		}

		protected override bool UseSaveSystem()
		{ return true; }


		/// <summary>
		/// The save dialog works on a clone. Only on OK does the clone become Instance, and the
		/// true result makes the base form rebuild the list. Cancel leaves Instance unchanged.
		/// </summary>
		protected override bool Save()
		{
    	BaseErrorFormatter lFormatter = (BaseErrorFormatter) this.ErrorFormatter.Clone();
			SaveErrorFormatterForm lForm = new SaveErrorFormatterForm();
			lForm.SetValues(lFormatter);
			if (lForm.ShowDialog() == DialogResult.OK
			)
			{
				this.ErrorFormatter = lFormatter;
				return true;
			}
			return false;
		}
	}

	// Provides a standard form interface for the designer run-time to edit one type of instance
	public class EnablerConditionPropertyGridForm : PickInstancePropertyGridForm
	{
		public EnablerConditionPropertyGridForm(BaseCondition pInstance
			, string pPropertyName) : base(pInstance, pPropertyName)
		{
		}

		/// <summary>
		/// Adds None at index 0 and permits a null Condition.
		/// </summary>
		public override bool AllowNone
		{
			get{ return true; }
		}

		public BaseCondition Condition
		{
			get { return (BaseCondition) this.Instance; }
			set { this.Instance = value; }
		}
		public override string TypeName
		{
			get { return "Condition"; }
		}

		/// <summary>
		/// SetupList has already added None, so Items.Count - 1 already points past it. The type
		/// fallback adds 1 instead; for example, with entries None, P and Q, a match on Q at
		/// lCounter 1 selects index 2.
		/// </summary>
		protected override void FillInList(ComboBox pListBox)
		{
			NamedConditionsCollection lConditions = Globals.Config.Conditions;
			bool lFound = false;

			for (int lCounter=0; lCounter < lConditions.Count; lCounter++)
			{
				BaseCondition lCondition = (BaseCondition) lConditions[lCounter];
				pListBox.Items.Add(lCondition.Name);
				if (this.Condition != null  && lCondition.Name == this.Condition.Name && !lFound)
				{
					pListBox.SelectedIndex = pListBox.Items.Count -1;
					lFound = true;
				}
			}

			if (!lFound && this.Condition != null)
			{
				for (int lCounter=0; lCounter < lConditions.Count; lCounter++)
				{
					BaseCondition lCondition = (BaseCondition) lConditions[lCounter];
					if (lCondition.GetType() == this.Condition.GetType())
					{
						pListBox.SelectedIndex = lCounter+1; // skip None
						break;
					}
				}
			}
		}
		protected override object GetSelectedInstance(ComboBox pListBox)
		{
			// Subtracting 1 maps a combo index back to the Conditions collection past the None
			// entry. The change handler returns on index 0 before reaching this call.
			BaseCondition lCondition = (BaseCondition) Globals.Config.Conditions[pListBox.SelectedIndex-1];
			return lCondition.Clone();
		}
	}
}
