using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

namespace GarlaNia.DES
{
	/// <summary>
	/// Based class for all designers for classes that perform Date or Date and Time entry.
	/// </summary>
	public class BaseDateAndTimeTextBoxDesigner : BaseTextBoxDesigner
	{
    // used to store the value of ShowPanelInDesignMode per control type
		private static Hashtable fShowPanelInDesignModeByControl = new Hashtable();
		/// <summary>
		/// Renders the control with its popup panel optionally visible. Column settings, panel
		/// width, alignment and style are captured before the base rendering and always put back in
		/// the finally block, so design-time rendering leaves the control's persisted values as
		/// they were.
		/// </summary>
		public override string GetDesignTimeHtml()
		{
			BaseDateAndTimeTextBoxes lControl = (BaseDateAndTimeTextBoxes) GetControl();
			// tell the popup control to hide its popup panel
			BasePopupPanel lPanel = null;
			BasePopupToggle lPC = lControl.GetPopupControl();
			if (lPC != null)
			{
				// The flag is the inverse of ShowPanelInDesignMode, so with the default of false
				// the popup stays hidden in Design View.
				lPC.fDesignModeHidesPopupsB = !ShowPanelInDesignMode;
				lPanel = (BasePopupPanel) lPC.PopupPanel;
				// A control whose popup toggle has no panel skips clearing and, below, skips
				// saving and restoring panel state.
				if (lPanel != null)
					lPanel.Controls.Clear();	// force the TimePicker to recreate its own controls - and not use any control values.
			}

			// The base text box removes the width of the popup panel from the column calculation,
			// because the popup panel isn't displayed until onmouseover.  Well, in this case,
			// its displayed, so we want its width included.  We fix this with a kludge.
			Unit lSaveUnit = Unit.Empty;
			// Holds whatever Globals.SaveStyleCollection returns so the same object can be handed
			// back to RestoreStyleCollection; it stays null when there is no panel.
			object lSaveStyle = null;
      HorizontalAlign lSaveAlign = HorizontalAlign.NotSet;
			if (lPanel != null)
			{
				lSaveUnit = lPanel.Width;
				lSaveStyle = Globals.SaveStyleCollection(lPanel, true);
        lSaveAlign = lPanel.HorizontalAlign;
      }

      
      // Special case: The popping out stuff distorts the values. It messes up SmartColumns and smart healing.
      bool lSmartColumns = lControl.SmartColumns;
      // Columns and SmartColumns are saved because base rendering can change them; restoring both
      // keeps the markup from picking up values that exist only for the design view.
      int lColumns = lControl.Columns;

			// Restoration runs in finally so the control and panel get their saved values back
			// even when the base rendering throws.
			try
			{
        return base.GetDesignTimeHtml();
			}
			finally
			{
        // Columns is restored before SmartColumns, the reverse of the order they were read in.
        lControl.Columns = lColumns;
        lControl.SmartColumns = lSmartColumns;
        if (lPanel != null)
        {
          // The panel values are restored only when a panel was found, matching the guarded save
          // above.
          lPanel.Width = lSaveUnit;
          lPanel.HorizontalAlign = lSaveAlign;
          Globals.RestoreStyleCollection(lPanel, lSaveStyle);
        }
      }
		}

		/// <summary>
		/// Same license ID as QuickDateMenuDesigner.
		/// </summary>
		public override int GetProductLicenseID(Control pControl)
		{
			return 6;
		}
		/// <summary>
		/// Controls if the popup control should be displayed in Design Mode.
		/// Use for assistance with editing.
		/// Default: false.</summary>
		public virtual bool ShowPanelInDesignMode
		{
			get
			{
				// The setting is keyed by the component's full type name in a static table. It is
				// shared by every instance of the same control type for the life of the designer
				// process, and different control types never affect each other.
				string lcKey = this.Component.GetType().FullName;
				// A type with no stored entry reads as false.
				if (fShowPanelInDesignModeByControl[lcKey] == null)	
					return false;
				return (bool) fShowPanelInDesignModeByControl[lcKey];
			}
			set
			{
				string lcKey = this.Component.GetType().FullName;
				fShowPanelInDesignModeByControl[lcKey] = value;
			}
		}

		/// <summary>
		/// Without the InteractivePagesFound license, the context menu, Help button and
		/// ToolTipUsesPopupViewName properties are added to the hidden list. The names must match
		/// the control's property names exactly.
		/// </summary>
		protected override void DesignTimePropertiesToHide(ArrayList pProperties)
		{
			base.DesignTimePropertiesToHide (pProperties);
			if (!ProductLicensing.InteractivePagesFound)
			{
				// all the context menu stuff
				pProperties.Add ("EnableContextMenu");
				pProperties.Add ("ContextMenu");

				// Help Button
				pProperties.Add("ShowHelpButton");
				pProperties.Add("HelpButtonImageUrl");
				pProperties.Add("HelpButtonImageAlign");
				pProperties.Add("HelpButtonToolTip");
				pProperties.Add("HelpButtonToolTipLookupID");
				pProperties.Add("HelpButtonText");
				pProperties.Add("HelpButtonTextLookupID");
				pProperties.Add("HelpButtonCssClass");
				pProperties.Add("HelpPopupOnMouseOver");
				pProperties.Add("HelpPopupOnMouseOverDelay");
				pProperties.Add("HelpCommandKeys");
				pProperties.Add("HelpCommandKeysLookupID");
				pProperties.Add("HelpCommandName");
				pProperties.Add("HelpCommandNameLookupID");

        // only needed for Interactive Data Controls
        pProperties.Add("ToolTipUsesPopupViewName");
			}
		}
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new BaseDateAndTimeTextBoxDesignerActionList(pDesigner);
		}

		/// <summary>
		/// Provides Tags for various links needed by both BaseTimeTextBoxDesigner and 
    /// BaseDateTextBoxDesigner.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never) ]
		public class BaseDateAndTimeTextBoxDesignerActionList : DESDesignerActionList
		{
			protected BaseDateAndTimeTextBoxes fBaseDateAndTimeTextBoxes;
			/// <summary>
			/// The designer's component must be a BaseDateAndTimeTextBoxes, or the cast throws when
			/// the action list is built.
			/// </summary>
			public BaseDateAndTimeTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
			{
				fBaseDateAndTimeTextBoxes = (BaseDateAndTimeTextBoxes) pDesigner.Component;
			}
			/// <summary>
			/// Return the friendly control name to used in the Popup::ShowPanelInDesignMode property.
			/// </summary>
			/// <returns></returns>
			protected virtual string GetFriendlyControlName()
			{
				return "Popup";
			}
			protected override void AddCategoryNames(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
        base.AddCategoryNames(pItems);
        // The second argument is the category key. "Editing" and "Other" are the keys used by the
        // items added in AddPropertyItems here and in subclasses.
        pItems.Add(new System.ComponentModel.Design.DesignerActionHeaderItem("Editing", "Editing"));        
        pItems.Add(new System.ComponentModel.Design.DesignerActionHeaderItem("Other controls", "Other"));
      }
			protected override void AddPropertyItems(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
        base.AddPropertyItems(pItems);
				string lcControlToTest = GetFriendlyControlName();
        // The design-view toggle is offered only while the popup is turned on; otherwise there is
        // nothing to show.
        if (fBaseDateAndTimeTextBoxes.ShowPopupControl())
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("ShowPanelInDesignMode",
						"Display the " + lcControlToTest + " control in Design View", "", "Display the " + lcControlToTest + " control in Design View to assist with editing."));
				// With a popup control present, the smart tag offers "Edit" when the popup is
				// shown and "Add" when it is not, so exactly one of the two commands appears.
				if (fBaseDateAndTimeTextBoxes.GetPopupControl() != null)
				{
					if (fBaseDateAndTimeTextBoxes.ShowPopupControl())
						pItems.Add(new System.ComponentModel.Design.DesignerActionMethodItem(this,
							"EditPopupPanel", 
							"Edit the " + lcControlToTest,
							GetPopupCategory(), "Customize the look and behavior of the " + lcControlToTest + ".", true));
					else
						pItems.Add(new System.ComponentModel.Design.DesignerActionMethodItem(this,
							"AddPopupPanel", 
							"Add the " + fBaseDateAndTimeTextBoxes.GetPopupPropertyName(),
							GetPopupCategory(), "Add the " + fBaseDateAndTimeTextBoxes.GetPopupPropertyName() + ".", false));
				}

				// These items are added only with the license that also keeps their properties
				// visible in DesignTimePropertiesToHide.
				if (ProductLicensing.InteractivePagesFound)
				{
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("EnableContextMenu",	"Enable the Context Menu", "Other",	"User can select commands from a right click menu."));
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("ShowHelpButton",	"Show the Help button", "Other",	"User can select commands a menu after clicking the Help button."));
				}
			}
			
			/// <summary>
			/// Return the category name used for the EditPopupPanel.
			/// </summary>
			/// <returns></returns>
			protected virtual string GetPopupCategory()
			{
				return "Other";
			}
			public bool ShowPanelInDesignMode {
				get {
					return ((BaseDateAndTimeTextBoxDesigner) fDesigner).ShowPanelInDesignMode;
				}
				set {
					// The change is applied only when BeforePropertyChange returns true, and
					// AfterPropertyChange runs only in that case, so every Before is paired with
					// one After.
					if (BeforePropertyChange(null))
					{
						((BaseDateAndTimeTextBoxDesigner) fDesigner).ShowPanelInDesignMode = value;
						AfterPropertyChange(null);
					}
				}
			}	

			/// <summary>
			/// Turn on the popup part of the control.
			/// </summary>
			public void AddPopupPanel()
			{
				// The property name is built as "Show" plus GetPopupPropertyName(). The control
				// must expose a boolean property with exactly that name.
				SetPropertyValue(fBaseDateAndTimeTextBoxes, "Show" + fBaseDateAndTimeTextBoxes.GetPopupPropertyName(), true);
			}

      /// <summary>
      /// Edit the popup panel.
      /// </summary>
			public void EditPopupPanel()
			{
				// Call this only when a popup control exists; AddPropertyItems offers this command
				// only in that case.
				BasePopupPanel lChild = (BasePopupPanel) fBaseDateAndTimeTextBoxes.GetPopupControl().PopupPanel;
				ExpandedPropertiesEditorComponentEditor l = new ExpandedPropertiesEditorComponentEditor();
				l.ChildObjectToShow = lChild;
				l.EditComponent(fBaseDateAndTimeTextBoxes);
			}	

			/// <summary>
			/// Controls the use of the ContextMenu object on the client's browser to cause popup menus
			/// with commands.  Requires Browser::FullClient.             
			/// Requires InteractiveDataSuite license.
			/// </summary>
			public bool EnableContextMenu
			{
				get { return fBaseDateAndTimeTextBoxes.EnableContextMenu; }
				set { 
					// Calendar-based controls also pass the value to their popup calendar, so the
					// text box and the calendar's context menu stay in step.
					SetPropertyValue(fControl, "EnableContextMenu", value); 
          if (fBaseDateAndTimeTextBoxes is BaseDateTextBoxWithPopupCalendar)
            SetPropertyValue(((BaseDateTextBoxWithPopupCalendar) fBaseDateAndTimeTextBoxes).PopupCalendar.Calendar, "EnableContextMenu", value);

				}
			}
			/// <summary>
			/// When true, the Help Button is displayed.  The Help button displays a list of commands.
			/// Requires InteractiveDataSuite license.
			/// </summary>
			public bool ShowHelpButton {
				get { return fBaseDateAndTimeTextBoxes.ShowHelpButton; }
				set { SetPropertyValue(fControl, "ShowHelpButton", value); }
			}


		}
	}


}
