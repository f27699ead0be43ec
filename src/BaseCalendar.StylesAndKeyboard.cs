namespace GarlaNia.DES
{
  using System;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Design;
  // BaseCalendar - a calendar control
  // This is abstract and all of the shared features are put here. 
  // Properties that apply to a specific design go in specific sub-classes.

  /// <summary>
  /// Outputs an HTML table that is formatted as a month calendar, 
  /// allowing the user to select a date up to a month at a time. 
  /// Includes features to select dates, blackout dates, style the dates, 
  /// create templates for popup information and insert draggable HTML.
  /// </summary>
  /// <remarks> 
  /// The base class for the calendar controls
  /// </remarks>
  public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
  {

    #region Styles

    /// <summary>direction for all text of the calendar</summary>
    [
      Category("Overall Appearance")
    ]
    public override ContentDirection Direction
    { 
      //...................................................
      get { return base.Direction; }
      // This override only forwards to the base class. It exists so the property can carry this
      // class's designer category.
      set { base.Direction = value; }
    }

    /// <summary>Points to the image in the background</summary>
	[
	  NotifyParentProperty(true),
	  CategoryAttribute("Overall Appearance"),
	  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70)
    ]
    public override string BackImageUrl
    { 
      //...................................................
      get { return base.BackImageUrl; }
      // This override only forwards to the base class. It exists so the property can carry the
      // ordering and category attributes above.
      set { base.BackImageUrl = value; }
    }

    /// <summary>font information for all text of the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
      DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)      
    ]
    public override FontInfo Font
    {
      //...................................................
      get { return base.Font; }
    }

    /// <summary>background color for all text of the calendar</summary>
	    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
  	  DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
  	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110) 
    ]
    public override Color BackColor
    { 
      //...................................................
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }

    /// <summary>foreground color for all text of the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
  	  DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
  	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120) 
    ]
    public override Color ForeColor
    { 
      //...................................................
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }
    
    /// <summary>border style for the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
  	  DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
  	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130) 
    ]
    public override BorderStyle BorderStyle
    { 
      //...................................................
      get { return base.BorderStyle; }
      set { base.BorderStyle = value; }
    }
    /// <summary>border color for the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
  	  DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
  	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131) 
    ]
    public override Color BorderColor
    { 
      //...................................................
      get { return base.BorderColor; }
      set { base.BorderColor = value; }
    }


        /// <summary>border width for the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
  	  DescriptionAttribute("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
	  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 132) 
    ]
    public override Unit BorderWidth
    { 
      //...................................................
      get { return base.BorderWidth; }
      set { base.BorderWidth = value; }
    }

    /// <summary>text to display as a tooltip on the calendar</summary>
    [
      NotifyParentProperty(true),
      CategoryAttribute("Overall Appearance"),
	  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140)      
    ]
    public override string ToolTip
    { 
      //...................................................
      get { return base.ToolTip; }
      set { base.ToolTip = value; }
    }
    
    
    /// <summary>
    /// Sets the ToolTip and ToolTipUsesPopupView properties as one operation
    /// </summary>
    [
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 145)      
    ]
    public override string ToolTipUsesPopupViewName
    { 
      //...................................................
      get { return base.ToolTipUsesPopupViewName; }
      set { base.ToolTipUsesPopupViewName = value; }
    }
    
	/// <summary>alignment for the text for widths smaller than calendar.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(HorizontalAlign.NotSet),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("This property is no longer supported.")]
    public override HorizontalAlign HorizontalAlign
    { 
      //...................................................
       get { return HorizontalAlign.NotSet; }
	   // Assigned values are discarded, and the getter always reports NotSet. This keeps old
	   // markup that sets HorizontalAlign parsing without changing the output.
	   set {}
    }
    


    /// <summary>
    /// Establishes a gap between the left and right margins and its edges.
    /// </summary>
    [DefaultValue(1),
     NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300), 
     CategoryAttribute("Overall Appearance"),
     Description("Establishes a gap between the left and right sides of the calendar and its inner contents.") ]
    public virtual int SideGaps
    { 
      //...................................................
      get { return fSideGaps; }
      set {
        // Zero is allowed and means no gap. Only negative values are rejected, and they leave
        // fSideGaps unchanged.
        if ( value < 0 ) throw new System.ArgumentException("Must be 0 or a positive number.");
        fSideGaps = value; 
      }
    } // SideGaps

   	/// <summary>
   	/// Here for compatibility with older control versions, do not use.
   	/// </summary>
	[
       BrowsableAttribute(false),
       DefaultValueAttribute(1),
       EditorBrowsableAttribute(EditorBrowsableState.Never)
     ]
	[System.Obsolete("New property name: SideGaps. This name still works for SET but not for GET.")]
	public int xSideGaps {
	  // The getter always returns the old default of 1, never the current SideGaps. Reading this
	  // after setting it does not give back the value that was set.
	  get { return 1; }
	  // The value is forwarded through SideGaps, so the same non-negative check applies to the old
	  // name.
	  set { SideGaps = value; }
	}

    /// <summary>establishes a gap between the content of the calendar and the top border.</summary>
    [DefaultValue(0),
     NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 310), 
     CategoryAttribute("Overall Appearance"),
     Description("Establishes a gap between the top border and the content of the calendar.") ]
    public virtual int TopGap
    { 
      //...................................................
      get { return fTopGap; }
      set {
		// Zero is allowed. Negative values throw and leave fTopGap unchanged.
		if ( value < 0 ) throw new System.ArgumentException("Must be 0 or a positive number.");
		fTopGap = value; 
      }
    } // TopGap

   	/// <summary>
   	/// Here for compatibility with older control versions, do not use.
   	/// </summary>
	[
      DefaultValueAttribute(0),
      BrowsableAttribute(false),      
       EditorBrowsableAttribute(EditorBrowsableState.Never) 
     ]
	[System.Obsolete("New property name: TopGap. This name still works for SET but not for GET.")]
	public int xTopGap {
	  // This always returns 0, the declared default, whatever TopGap holds.
	  get { return 0; }
	  // The value is routed through TopGap, so a negative number throws here as well.
	  set { TopGap = value; } 
	}

    /// <summary>establishes a gap between the content of the calendar and the bottom border.</summary>
    [DefaultValue(1),
     NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 320), 
     CategoryAttribute("Overall Appearance"),
     Description("Establishes a gap between the bottom border and the content of the calendar.") ]
    public virtual int BottomGap
    { 
      //...................................................
      get { return fBottomGap; }
      set {
		// Zero is allowed. Negative values throw and leave fBottomGap unchanged.
		if ( value < 0 ) throw new System.ArgumentException("Must be 0 or a positive number.");
		fBottomGap = value; 
      }
    } // BottomGap

   	/// <summary>
   	/// Here for compatibility with older control versions, do not use.
   	/// </summary>
	[
       BrowsableAttribute(false),
       DefaultValueAttribute(1),
       EditorBrowsableAttribute(EditorBrowsableState.Never)
     ]
	[System.Obsolete("New property name: BottomGap. This name still works for SET but not for GET.")]
	public int xBottomGap {
	  // This always returns 1, the declared default, whatever BottomGap holds.
	  get { return 1; }
	  // The value is routed through BottomGap, so a negative number throws here as well.
	  set { BottomGap = value; }
	}

    /// <summary>enables the effect when changing months</summary>
    [DefaultValue(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 400),
     CategoryAttribute("Overall Appearance"),
     DescriptionAttribute("When using Internet Explorer 5 and higher for Windows, this applies an animation to the moving through months.")]
    public virtual bool UseMonthChangeEffect
    { 
      //...................................................
      get { return fUseMonthChangeEffect; }
      set { fUseMonthChangeEffect = value; }
    } // UseMonthChangeEffect

	/// <summary>
	/// Here for compatibility with older version of the product.
	/// Do not use this.
	/// </summary>
	[
	  BrowsableAttribute(false),
       DefaultValueAttribute(true),
       EditorBrowsableAttribute(EditorBrowsableState.Never)
     ]
	[System.Obsolete("New property name: UseMonthChangeEffect. This name still works for SET but not for GET.")]
	public bool xUseMonthChangeEffectB {
	  // This always returns true. Read UseMonthChangeEffect to get the real setting.
	  get { return true; }
	  set { UseMonthChangeEffect = value; }
	}

    /// <summary>enables the shadow effect on the control</summary>
    [DefaultValue(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 410),
     CategoryAttribute("Overall Appearance"),
     DescriptionAttribute("When using Internet Explorer 5 and higher for Windows, this applies shadow effect to the control.")]
    public virtual bool UseShadowEffect
    { 
      //...................................................
      get { return fUseShadowEffect; }
      set { fUseShadowEffect = value; }
    } // UseShadowEffect

	/// <summary>
	/// Here for compatibility with older version of the product.
	/// Do not use this.
	/// </summary>
	[
	  BrowsableAttribute(false),
       DefaultValueAttribute(true),
       EditorBrowsableAttribute(EditorBrowsableState.Never)
     ]
	[System.Obsolete("New property name: UseShadowEffect. This name still works for SET but not for GET.")]
	public bool xUseShadowEffectB {
	  // This always returns true. Read UseShadowEffect to get the real setting.
	  get { return true; }
	  set { UseShadowEffect = value; }
	}
	
	#endregion
    #region Keyboard

    /// <summary>
    /// Enables Keyboard Controls for the DatePicker and Calendar when they have focus.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
      DefaultValue(true),
      CategoryAttribute("Keyboard"),
      DescriptionAttribute("The user can use the keyboard to edit the calendar when focus is on the calendar.")
    ]
    public virtual bool KeyboardControl
    { 
      //...................................................
      get { return fKeyboardControl; }
      set { fKeyboardControl = value; }
    }
    
	/// <summary>
	/// Here for compatibility with older version of the product.
	/// Do not use this.
	/// </summary>
	[
	  BrowsableAttribute(false),
       DefaultValueAttribute(true),
       EditorBrowsableAttribute(EditorBrowsableState.Never)
     ]
	[System.Obsolete("New property name: KeyboardControl. This name still works for SET but not for GET.")]
	public bool xKeyboardControlB {
	  // This always returns true. Read KeyboardControl to get the real setting.
	  get { return true; }
	  set { KeyboardControl = value; }
	}

    /// <summary>
    /// Enables Left/Right arrow keys to move to the next or previous date when 
    /// KeyboardControl is enabled and the control has focus.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
      NotifyParentProperty(true),
      DefaultValue(ArrowKeyMode.ChangeAtBorders),
      CategoryAttribute("Keyboard"),
      DescriptionAttribute("Determines if and how the left and right arrow keys operate when the calendar has focus.")
    ]
    public ArrowKeyMode LeftRightArrowKeyMode
    { 
      //...................................................
      get { return fLeftRightArrowKeyMode; }
      set { fLeftRightArrowKeyMode = value; }
    }

    /// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(ArrowKeyMode.ChangeAtBorders),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: LeftRightArrowKeyMode. This name still works for SET but not for GET.")]
	public ArrowKeyMode xLeftRightArrowKeyMode
	{
	  // This always returns ChangeAtBorders, matching its DefaultValue, whatever
	  // LeftRightArrowKeyMode holds.
	  get { return ArrowKeyMode.ChangeAtBorders; }
	  set { LeftRightArrowKeyMode = value; }
	}

    /// <summary>
    /// Enables Up/Down arrow keys to move to the next or previous week when 
    /// KeyboardControl is enabled and the control has focus.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
      NotifyParentProperty(true),
      DefaultValue(ArrowKeyMode.StopAtBorders),
      CategoryAttribute("Keyboard"),
      DescriptionAttribute("Determines if and how the up and down arrow keys operate when the calendar has focus.")
    ]
    public ArrowKeyMode UpDownArrowKeyMode
    { 
      //...................................................
      get { return fUpDownArrowKeyMode; }
      set { fUpDownArrowKeyMode = value; }
    }
    /// <summary>Here for compatibility, do not use.</summary>

	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(ArrowKeyMode.StopAtBorders),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: UpDownArrowKeyMode. This name still works for SET but not for GET.")]
	public ArrowKeyMode xUpDownArrowKeyMode
	{
	  // This always returns StopAtBorders, matching its DefaultValue, whatever UpDownArrowKeyMode
	  // holds.
	  get { return ArrowKeyMode.StopAtBorders; }
	  set { UpDownArrowKeyMode = value; }
	}

    #endregion

    #region commands
    /// <summary>The name of the command that will traverse to the previous month.</summary>
    /// <remarks>
    /// It is referenced within PrevMonthButtonText and PrevMonthButtonToolTip using the {0} token.
    /// 
    /// Default value is "Previous Month", localized in the class.
    /// 
    /// When looking up the text from a resource, database or file instead of explicitly defining it, set this to "".
    /// </remarks>    
    [Localizable(true),
    NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("Previous Month"),
    DescriptionAttribute("The name for the Previous Month command. It replaces the token {0} in PrevMonthButtonText and PrevMonthButtonToolTip."),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))
	]
    public string PrevMonthCommandName
    {
      get { return fPrevMonthCommandName; }
      // Trim() is called on the value, so assigning null throws a NullReferenceException; use ""
      // for an empty name. Leading and trailing spaces are removed, so "  Previous Month " is
      // stored as "Previous Month".
      set { fPrevMonthCommandName = value.Trim(); }
	}

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: PrevMonthCommandName. This name still works for SET but not for GET.")]
	public string xPrevMonthCommandName
	{
	  // This always returns "", so the designer treats it as equal to its "" default and does not
	  // persist it. Setting it forwards to PrevMonthCommandName, so a null value throws there.
	  get { return ""; }
	  set { PrevMonthCommandName = value; }
	}

	/// <summary>
    /// Alternative to PrevMonthCommandName used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's text from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in PrevMonthCommandName.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to PrevMonthCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1),
     EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string PrevMonthCommandNameLookupID
    {
      get { return fPrevMonthCommandNameLookupID; }
      // The lookup ID is stored as given, with no trimming and no null check. Any change after
      // GetLookedUpPrevMonthCommandName has run has no effect on the cached text.
      set { fPrevMonthCommandNameLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System, by the derived classes.  It's
	/// not here for programmer use.
	/// </summary>
	public virtual string GetLookedUpPrevMonthCommandName() {
	  // A null cache means the lookup has not run yet. If StringIDLookup itself returns null, the
	  // cache stays null and the lookup runs again on every call.
	  if (fLookedupPrevMonthCommandName == null) {
	    // The looked-up name is computed once and cached in fLookedupPrevMonthCommandName. Later
	    // changes to PrevMonthCommandNameLookupID or PrevMonthCommandName are not reflected once
	    // the cache is filled. The lookup ID is passed first and PrevMonthCommandName second, as
	    // the text used alongside it.
	    fLookedupPrevMonthCommandName = StringLookup.StringIDLookup(PrevMonthCommandNameLookupID, PrevMonthCommandName, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupPrevMonthCommandName;
	}

	/// <summary>The keystrokes needed to run the Previous Month Command.</summary>
    [NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("PAGEDOWN"),
    DescriptionAttribute("One or more keystrokes that will invoke the Previous Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable(true),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 5),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))
	]
    public string PrevMonthCommandKeys
    {
      get { return fPrevMonthCommandKeys; }
      // The keys are trimmed and upper-cased so that "pagedown" and " PageDown " both become
      // "PAGEDOWN" and match the key terms listed in the description. A null value throws here.
      // ToUpper() uses the current culture.
      set { fPrevMonthCommandKeys = value.Trim().ToUpper(); }
    }

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: PrevMonthCommandKeys. This name still works for SET but not for GET.")]
	public string xPrevMonthCommandKeys
	{
	  // This always returns "". Setting it forwards to PrevMonthCommandKeys, where the value is
	  // trimmed and upper-cased.
	  get { return ""; }
	  set { PrevMonthCommandKeys = value; }
	}

	/// <summary>
    /// Alternative to PrevMonthCommandKeys used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's keys from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in PrevMonthCommandKeys.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to PrevMonthCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 6),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))
	]
    public virtual string PrevMonthCommandKeysLookupID
    {
      get { return fPrevMonthCommandKeysLookupID; }
      // The value is stored without trimming. Any change after GetLookedUpPrevMonthCommandKeys has
      // run is not seen, because the result is already cached.
      set { fPrevMonthCommandKeysLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System.
	/// </summary>
	public virtual string GetLookedUpPrevMonthCommandKeys() {
	  if (fLookedupPrevMonthCommandKeys == null) {
	    // The result is cached on the first call, so later edits to PrevMonthCommandKeys or its
	    // lookup ID are not seen. The value is stored as StringIDLookup returns it, and is not
	    // passed back through the trim and upper-case step of PrevMonthCommandKeys.
	    fLookedupPrevMonthCommandKeys = StringLookup.StringIDLookup(PrevMonthCommandKeysLookupID, PrevMonthCommandKeys, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupPrevMonthCommandKeys;
	}

    /// <summary>The name of the command that will traverse to the next month.</summary>
    /// <remarks>
    /// It is referenced within NextMonthButtonText and NextMonthButtonToolTip using the {0} token.
    /// 
    /// Default value is "Next Month", localized in the class.
    /// 
    /// When looking up the text from a resource, database or file instead of explicitly defining it, set this to "".
    /// </remarks>    
    [Localizable(true),
    NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("Next Month"),
    DescriptionAttribute("The name for the Next Month command. It replaces the token {0} in NextMonthButtonText and NextMonthButtonToolTip."),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string NextMonthCommandName
    {
      get { return fNextMonthCommandName; }
      // Trim() is called on the value, so a null value throws a NullReferenceException.
      // Surrounding spaces are dropped before the name is stored.
      set { fNextMonthCommandName = value.Trim(); }
	}

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: NextMonthCommandName. This name still works for SET but not for GET.")]
	public string xNextMonthCommandName
	{
	  // This always returns "". Setting it forwards to NextMonthCommandName, so a null value
	  // throws there.
	  get { return ""; }
	  set { NextMonthCommandName = value; }
	}

	/// <summary>
    /// Alternative to NextMonthCommandName used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's text from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in NextMonthCommandName.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to NextMonthCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 11),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string NextMonthCommandNameLookupID
    {
      get { return fNextMonthCommandNameLookupID; }
      set { fNextMonthCommandNameLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System, by the derived classes.  It's
	/// not here for programmer use.
	/// </summary>
	public virtual string GetLookedUpNextMonthCommandName() {
	  if (fLookedupNextMonthCommandName == null) {
	    // This is cached after the first call, like the previous-month name. Any change to
	    // NextMonthCommandNameLookupID or NextMonthCommandName made after that is not reflected.
	    fLookedupNextMonthCommandName = StringLookup.StringIDLookup(NextMonthCommandNameLookupID, NextMonthCommandName, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupNextMonthCommandName;
	}

	/// <summary>The keystrokes needed to run the Next Month Command.</summary>
    [NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("PAGEUP"),
    DescriptionAttribute("One or more keystrokes that will invoke the Next Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable(true),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string NextMonthCommandKeys
    {
      get { return fNextMonthCommandKeys; }
      // The keys are normalised to trimmed upper case, so " pageup" is stored as "PAGEUP". A null
      // value throws here.
      set { fNextMonthCommandKeys = value.Trim().ToUpper(); }
    }

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: NextMonthCommandKeys. This name still works for SET but not for GET.")]
	public string xNextMonthCommandKeys
	{
	  // This always returns "". Setting it forwards to NextMonthCommandKeys for normalisation.
	  get { return ""; }
	  set { NextMonthCommandKeys = value; }
	}

	/// <summary>
    /// Alternative to NextMonthCommandKeys used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's keys from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in NextMonthCommandKeys.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to NextMonthCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 16),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string NextMonthCommandKeysLookupID
    {
      get { return fNextMonthCommandKeysLookupID; }
      set { fNextMonthCommandKeysLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System.
	/// </summary>
	public virtual string GetLookedUpNextMonthCommandKeys() {
	  if (fLookedupNextMonthCommandKeys == null) {
	    // This is cached after the first call. Changes to NextMonthCommandKeys or
	    // NextMonthCommandKeysLookupID made afterwards are not reflected.
	    fLookedupNextMonthCommandKeys = StringLookup.StringIDLookup(NextMonthCommandKeysLookupID, NextMonthCommandKeys, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupNextMonthCommandKeys;
	}

    /// <summary>The name of the command that traverse backwards more than one month.</summary>
    /// <remarks>
    /// It is referenced within JumpBackButtonText and JumpBackButtonToolTip using the {0} token.
    /// The {1} token refers to the value in JumpMonthsCount.
    /// 
    /// When looking up the text from a resource, database or file instead of explicitly defining it, set this to "".
    /// </remarks>    
    [Localizable(true),
    NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("Back {1} months"),
    DescriptionAttribute("The name for the Jump Back command. It replaces the token {0} in JumpBackButtonText and JumpBackButtonToolTip."),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string JumpBackCommandName
    {
      get { return fJumpBackCommandName; }
      // Trim() is called on the value, so a null value throws a NullReferenceException. The {1}
      // token inside the name is kept unchanged.
      set { fJumpBackCommandName = value.Trim(); }
	}
  	
	/// <summary>Here for compatibility, do not use.</summary>

	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: JumpBackCommandName. This name still works for SET but not for GET.")]
	public string xJumpBackCommandName
	{
	  // This always returns "". Setting it forwards to JumpBackCommandName.
	  get { return ""; }
	  set { JumpBackCommandName = value; }
	}

	/// <summary>
    /// Alternative to JumpBackCommandName used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's text from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in JumpBackCommandName.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to JumpBackCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 21),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string JumpBackCommandNameLookupID
    {
      get { return fJumpBackCommandNameLookupID; }
      set { fJumpBackCommandNameLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System, by the derived classes.  It's
	/// not here for programmer use.
	/// </summary>
	public virtual string GetLookedUpJumpBackCommandName() {
	  if (fLookedupJumpBackCommandName == null) {
	    // This is cached after the first call. The default name "Back {1} months" keeps its {1}
	    // token here, because no JumpMonthsCount substitution happens in this method.
	    fLookedupJumpBackCommandName = StringLookup.StringIDLookup(JumpBackCommandNameLookupID, JumpBackCommandName, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupJumpBackCommandName;
	}

	/// <summary>The keystrokes needed to run the Jump Back Command.</summary>
    [NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("END"),
    DescriptionAttribute("One or more keystrokes that will invoke the Jump Back command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable(true),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string JumpBackCommandKeys
    {
      get { return fJumpBackCommandKeys; }
      // The keys are normalised to trimmed upper case, so "end" is stored as "END". A null value
      // throws here.
      set { fJumpBackCommandKeys = value.Trim().ToUpper(); }
    }

	/// <summary>Here for compatibility, do not use.</summary>

	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: JumpBackCommandKeys. This name still works for SET but not for GET.")]
	public string xJumpBackCommandKeys
	{
	  // This always returns "". Setting it forwards to JumpBackCommandKeys.
	  get { return ""; }
	  set { JumpBackCommandKeys = value; }
	}

	/// <summary>
    /// Alternative to JumpBackCommandKeys used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's keys from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in JumpBackCommandKeys.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to JumpBackCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 26),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string JumpBackCommandKeysLookupID
    {
      get { return fJumpBackCommandKeysLookupID; }
      set { fJumpBackCommandKeysLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System.
	/// </summary>
	public virtual string GetLookedUpJumpBackCommandKeys() {
	  if (fLookedupJumpBackCommandKeys == null) {
	    // This is cached after the first call. Changes to JumpBackCommandKeys or
	    // JumpBackCommandKeysLookupID made afterwards are not reflected.
	    fLookedupJumpBackCommandKeys = StringLookup.StringIDLookup(JumpBackCommandKeysLookupID, JumpBackCommandKeys, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupJumpBackCommandKeys;
	}
    /// <summary>The name of the command that traverse forward more than one month.</summary>
    /// <remarks>
    /// It is referenced within JumpForwardButtonText and JumpForwardButtonToolTip using the {0} token.
    /// The {1} token refers to the value in JumpMonthsCount.
    /// 
    /// When looking up the text from a resource, database or file instead of explicitly defining it, set this to "".
    /// </remarks>
    [Localizable(true),
    NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("Forward {1} months"),
    DescriptionAttribute("The name for the Jump Forward command. It replaces the token {0} in JumpForwardButtonText and JumpForwardButtonToolTip."),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string JumpForwardCommandName
    {
      get { return fJumpForwardCommandName; }
      // Trim() is called on the value, so a null value throws a NullReferenceException. The {1}
      // token inside the name is kept unchanged.
      set { fJumpForwardCommandName = value.Trim(); }
	}

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: JumpForwardCommandName. This name still works for SET but not for GET.")]
	public string xJumpForwardCommandName
	{
	  // This always returns "". Setting it forwards to JumpForwardCommandName.
	  get { return ""; }
	  set { JumpForwardCommandName = value; }
	}

	/// <summary>
    /// Alternative to JumpForwardCommandName used to lookup from resources, database or files using the key defined here.
    /// </summary>
    /// <remarks>
	/// Define this when you need to lookup the button's text from somewhere else, such as a resource, database 
	/// or file.  To do that, define a String Lookup System Group and install an object to lookup the text given the keyword.
	/// Define the keyword here.  Setting this will override any text defined in JumpForwardCommandName.
    /// </remarks>
    [NotifyParentProperty(true),
     Category("Commands"),
     DefaultValueAttribute(""),
     DescriptionAttribute("Alternative to JumpForwardCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 31),
	 EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string JumpForwardCommandNameLookupID
    {
      get { return fJumpForwardCommandNameLookupID; }
      set { fJumpForwardCommandNameLookupID = value; }
    }

	/// <summary>
	/// Here to retrieve the value from the String Lookup System, by the derived classes.  It's
	/// not here for programmer use.
	/// </summary>
	public virtual string GetLookedUpJumpForwardCommandName() {
	  if (fLookedupJumpForwardCommandName == null) {
	    // This is cached after the first call. The {1} token in the default name is left as is,
	    // because no JumpMonthsCount substitution happens here.
	    fLookedupJumpForwardCommandName = StringLookup.StringIDLookup(JumpForwardCommandNameLookupID, JumpForwardCommandName, StringLookup.StringLookupGroup.DateTime);
	  }
	  return fLookedupJumpForwardCommandName;
	}

	/// <summary>The keystrokes needed to run the Jump Forward Command.</summary>
    [NotifyParentProperty(true),
    Category("Commands"),
    DefaultValueAttribute("HOME"),
    DescriptionAttribute("One or more keystrokes that will invoke the Jump Forward command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable(true),
	OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35),
	EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string JumpForwardCommandKeys
    {
      get { return fJumpForwardCommandKeys; }
      // The keys are normalised to trimmed upper case, so "home" is stored as "HOME". A null value
      // throws here.
      set { fJumpForwardCommandKeys = value.Trim().ToUpper(); }
    }

	/// <summary>Here for compatibility, do not use.</summary>
	[
	  BrowsableAttribute(false),
	  DefaultValueAttribute(""),
	  EditorBrowsableAttribute(EditorBrowsableState.Never)
	]
	[System.Obsolete("New property name: JumpForwardCommandKeys. This name still works for SET but not for GET.")]
	public string xJumpForwardCommandKeys
	{
	  // This always returns "". Setting it forwards to JumpForwardCommandKeys.
	  get { return ""; }
	  set { JumpForwardCommandKeys = value; }
	}

	#endregion


  } // abstract BaseCalendar
}
