using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
#if NET45
using System.Web.ModelBinding;
#endif

namespace GarlaNia.DES
{
  #region BaseCalendar
  /// <summary>
  /// The abstract ancestor of CalendarPopup and Calendar
  /// </summary>
  public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
  {

    #region Properties: ShowSelectionCommandName*

    [
    Category("Commands"),
    NotifyParentProperty(true),
    DefaultValue(""),
    Description("Alternative to ShowSelectionCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 231),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public virtual string ShowSelectionCommandNameLookupID
    {
      get
      {
        return fShowSelectionCommandNameLookupID;
      }
      set
      {
        fShowSelectionCommandNameLookupID = value;
      }
    }
    public virtual string GetLookedUpShowSelectionCommandName()
    {
      if (fLookedupShowSelectionCommandName == null)
      {
        fLookedupShowSelectionCommandName = StringLookup.StringIDLookup(ShowSelectionCommandNameLookupID, ShowSelectionCommandName,
          StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupShowSelectionCommandName;
    }

    /// <summary>
    /// The keystrokes that will invoke the show selection command. Required. (Defaults to SPACEBAR)
    /// Unicode-capable. To lookup the keys based on keys, use ShowSelectionCommandKeysLookupID.
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty (true),
    DefaultValue("SPACE"),
    Description("One or more keystrokes that will invoke the Show Selection command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 235),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string ShowSelectionCommandKeys
    {
      get
      {
        return fShowSelectionCommandKeys;
      }
      set
      {
        fShowSelectionCommandKeys = value.Trim().ToUpper();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to ShowSelectionCommandKeys.
    /// </summary>
    [
    Obsolete("New property name: ShowSelectionCommandKeys. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xShowSelectionCommandKeys
    {
      get
      {
        return "";
      }
      set
      {
        ShowSelectionCommandKeys = value;
      }
    }

    /// <summary>
    /// Used to lookup the show selection command keys from resources, database or files.
    /// The String ID set here, and then you get the value from GetLookedUpShowSelectionCommandKeys()
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty (true),
    DefaultValue(""),
    Description("Alternative to ShowSelectionCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 236),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public virtual string ShowSelectionCommandKeysLookupID
    {
      get
      {
        return fShowSelectionCommandKeysLookupID;
      }
      set
      {
        fShowSelectionCommandKeysLookupID = value;
      }
    }
    public virtual string GetLookedUpShowSelectionCommandKeys()
    {
      if (fLookedupShowSelectionCommandKeys == null)
      {
        fLookedupShowSelectionCommandKeys = StringLookup.StringIDLookup(ShowSelectionCommandKeysLookupID, ShowSelectionCommandKeys,
        StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupShowSelectionCommandKeys;
    }

    #endregion

    #region Properties: ApplyButton*

    /// <summary>
    /// The Apply button and context menu name
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty (true),
    DefaultValue("Apply"),
    Description("The Name shown of the Apply command. Used in the Context menu. It replaces the {0} token in ApplyButtonText and ApplyButtonToolTip."),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 240),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string ApplyCommandName
    {
      get
      {
        return fApplyCommandName;
      }
      set
      {
        fApplyCommandName = value.Trim ();
      }
    }

    /// <summary>
    /// Alternative to use the Resources, Database or file to get the name for this command.
    /// </summary>
    [
    Category("Commands"),
    Description("Alternative to ApplyCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    DefaultValue(""),
    NotifyParentProperty(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 241),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public virtual string ApplyCommandNameLookupID
    {
      get
      {
        return fApplyCommandNameLookupID;
      }
      set
      {
        fApplyCommandNameLookupID = value;
      }
    }
    public virtual string GetLookedUpApplyCommandName()
    {
      if (fLookedupApplyCommandName == null)
      {
        fLookedupApplyCommandName = StringLookup.StringIDLookup(ApplyCommandNameLookupID, ApplyCommandName,
          StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupApplyCommandName;
    }

    /// <summary>
    /// Obsolete. Renamed to ApplyCommandName.
    /// </summary>
    [
    Obsolete("New property name: ApplyCommandName. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xApplyCommandName
    {
      get
      {
        return "";
      }
      set
      {
        ApplyCommandName = value;
      }
    }

    /// <summary>
    /// The keystrokes that will invoke the Apply Selection command. Required. (Defaults to ENTER)
    /// Unicode-capable. To lookup the keys based on keys, use ApplyCommandKeysLookupID.
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty (true),
    DefaultValue("ENTER"),
    Description("One or more keystrokes that will invoke the Apply command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 245),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string ApplyCommandKeys
    {
      get
      {
        return fApplyCommandKeys;
      }
      set
      {
        fApplyCommandKeys = value.Trim().ToUpper();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to ApplyCommandKeys.
    /// </summary>
    [
    Obsolete("New property name: ApplyCommandKeys. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xApplyCommandKeys
    {
      get
      {
        return "";
      }
      set
      {
        ApplyCommandKeys = value;
      }
    }
    /// <summary>
    /// Used to lookup the Apply command keys from resources, database or files.
    /// The String ID set here, and then you get the value from GetLookedUpApplyCommandKeys()
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty(true),
    DefaultValue(""),
    Description("Alternative to ApplyCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 246),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public virtual string ApplyCommandKeysLookupID
    {
      get
      {
        return fApplyCommandKeysLookupID;
      }
      set
      {
        fApplyCommandKeysLookupID = value;
      }
    }
    public virtual string GetLookedUpApplyCommandKeys()
    {
      if (fLookedupApplyCommandKeys == null)
      {
        fLookedupApplyCommandKeys = StringLookup.StringIDLookup(ApplyCommandKeysLookupID, ApplyCommandKeys,
        StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupApplyCommandKeys;
    }
    #endregion

    #region Properties: KeyToolTipTemplate

    /// <summary>
    /// Provides the popup details for the keys info. Used in Calendar and Calendar Popup.
    /// </summary>
    [
    Category("Commands"),
    NotifyParentProperty (true),
    DefaultValue("{1}(Keyboard shortcut: {0})"),
    Description ("Provides a tooltip on each button command to easily document the various keys supported by the commands of this control.. Use {0} for the keyboard shortcut property and {1} to be a return or space depending on the browser."),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 300),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string KeyToolTipTemplate
    {
      get
      {
        return fKeyToolTipTemplate;
      }
      set
      {
        fKeyToolTipTemplate = value.Trim ();
      }
    }
    /// <summary>
    /// Formatter of the keyboard info tooltip
    /// </summary>
    [
    Obsolete("New property name: KeyToolTipTemplate. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xKeyToolTipTemplate
    {
      get
      {
        return "";
      }
      set
      {
        KeyToolTipTemplate = value;
      }
    }

    /// <summary>
    /// Used to lookup the Key Tool Tip template from resources, database or files.
    /// The String ID set here, and then you get the value from GetLookedUpKeyToolTipTemplate()
    /// </summary>
    [
    Category("Commands"),
    Description("Alternative to KeyToolTipTemplate used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    DefaultValue(""),
    NotifyParentProperty(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 301),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public virtual string KeyToolTipTemplateLookupID
    {
      get
      {
        return fKeyToolTipTemplateLookupID;
      }
      set
      {
        fKeyToolTipTemplateLookupID = value;
      }
    }
    public virtual string GetLookedUpKeyToolTipTemplate()
    {
      if (fLookedupKeyToolTipTemplate == null)
      {
        fLookedupKeyToolTipTemplate = StringLookup.StringIDLookup(KeyToolTipTemplateLookupID, KeyToolTipTemplate,
            StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupKeyToolTipTemplate;
    }
    #endregion

    #region Properties: CommandArea*

    /// <summary>
    /// The css class applied to the command area row and cells. Defaults to DES_CalCommands
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue("DES_CalCommands"),
    Description("The Cascading Style Sheet name that is applied to the Command Area. The default \"DES_CalCommands\" is in Calendar.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 0)
    ]
    public string CommandAreaCssClass
    {
      get
      {
        return fCommandAreaCssClass;
      }
      set
      {
        fCommandAreaCssClass = value.Trim ();
      }
    }
    /// <summary>
    /// The css class applied to the command area row and cells. Defaults to DES_CalCommands
    /// </summary>
    [
    Obsolete("New property name: CommandAreaCssClass. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterCSSClass
    {
      get
      {
        return "";
      }
      set
      {
        CommandAreaCssClass = value;
      }
    }
    /// <summary>
    /// The width of each command button cell. Defaults to 60px
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue("60px"),
    Description("Determines a width of all Buttons shown in the Command Area. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\"."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
    ]
    public string CommandButtonCellWidth
    {
      get
      {
        return fCommandButtonCellWidth;
      }
      set
      {
        fCommandButtonCellWidth = value;
      }
    }

    /// <summary>
    /// The width of each command button cell. Defaults to 60px
    /// </summary>
    [
    Obsolete("New property name: CommandButtonCellWidth. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterButtonCellWidth
    {
      get
      {
        return "";
      }
      set
      {
        CommandButtonCellWidth = value;
      }
    }

    /// <summary>
    /// The css class applied to all command buttons in the command area.
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue("DES_CalCommandButton"),
    Description("The Cascading Style Sheet name that is applied to all Buttons in the Command Area. The default \"DES_CalCommandButton\" is in Calendar.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)
    ]
    public string CommandButtonCssClass
    {
      get
      {
        return fCommandButtonCssClass;
      }
      set
      {
        fCommandButtonCssClass = value.Trim ();
      }
    }

    /// <summary>
    /// The css class applied to all command buttons in the command area.
    /// </summary>
    [
    Obsolete("New property name: CommandButtonCssClass. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterButtonCSSClass
    {
      get
      {
        return "";
      }
      set
      {
        CommandButtonCssClass = value;
      }
    }


    /// <summary>
    /// The css class applied to all command buttons in the command area when pressed. Obsolete.
    /// </summary>
    [
    Obsolete ("This property is ignored. Replaced by additional functionality associated with the CommandButtonCssClass property, which defaults to \"DES_CalCommandButton\" in the file Calendar.css. Create another class of the same name + \"Pressed\" for the pressed effect and the same name + \"MouseOver\" for the mouseover effect."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterButtonPressedCSSClass
    {
      get
      {
        return "";
      }
      set
      {
      }
    }

    /// <summary>
    /// The width from the edge of the command area and the buttons within.
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue("3px"),
    Description("Determines the width between the left or right edge of the Command Area and the nearest Button object to it. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\"."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130)
    ]
    public string CommandButtonInset
    {
      get
      {
        return fCommandButtonInset;
      }
      set
      {
        fCommandButtonInset = value.Trim ();
      }
    }
    /// <summary>
    /// The width from the edge of the command area and the buttons within.
    /// </summary>
    [
    Obsolete ("New property name: CommandButtonInset. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterButtonInset
    {
      get
      {
        return "";
      }
      set
      {
        CommandButtonInset = value;
      }
    }

    /// <summary>
    /// Provides the ability to fix the footer row's height. Default is autosize as large as needed to fit buttons, according to buttoneffect settings.
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue(""),
    Description("Determines a minimum Height of a row of buttons in the Command Area. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\"."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
    ]
    public string CommandAreaRowHeight
    {
      get
      {
        return fCommandAreaRowHeight;
      }
      set
      {
        fCommandAreaRowHeight = value.Trim ();
      }
    }
    /// <summary>
    /// Provides the ability to fix the footer row's height. Default is autosize as large as needed to fit buttons, according to buttoneffect settings.
    /// </summary>
    [
    Obsolete ("New property name: CommandAreaRowHeight. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xFooterRowHeight
    {
      get
      {
        return "";
      }
      set
      {
        CommandAreaRowHeight = value;
      }
    }

    /// <summary>
    /// The vertical alignment of the button.
    /// </summary>
    [
    Category("Command Area Appearance"),
    NotifyParentProperty (true),
    DefaultValue(VerticalAlign.Middle),
    Description("The vertical alignment for a Button within a row of the Command Area."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 250)
    ]
    public VerticalAlign CommandButtonVerticalAlign
    {
      get
      {
        return fCommandButtonVerticalAlign;
      }
      set
      {
        fCommandButtonVerticalAlign = value;
      }
    }
    /// <summary>
    /// The vertical alignment of the button.
    /// </summary>
    [
    Obsolete ("New property name: CommandButtonVerticalAlign. This name still works for SET but not for GET."),
    DefaultValue(VerticalAlign.Middle),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public VerticalAlign xFooterVerticalAlign
    {
      get
      {
        return VerticalAlign.Middle;
      }
      set
      {
        CommandButtonVerticalAlign = value;
      }
    }

    #endregion

    #region Properties: TodayButton*
    /// <summary>
    /// Determines if the Today button is shown in the footer and where. Default is None.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue(FooterRowPlacement.None),
    Description("Adds and positions the Today Button is shown in the footer."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
    ]
    public FooterRowPlacement TodayButtonPlacement
    {
      get
      {
        return fTodayButtonPlacement;
      }
      set
      {
        fTodayButtonPlacement = value;
      }
    }
    /// <summary>
    /// Determines if the Today button is shown in the footer and where. Default is None.
    /// </summary>
    [
    Obsolete ("New property name: TodayButtonPlacement. This name still works for SET but not for GET."),
    DefaultValue(FooterRowPlacement.None),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public FooterRowPlacement xTodayButtonPlacement
    {
      get
      {
        return FooterRowPlacement.None;
      }
      set
      {
        TodayButtonPlacement = value;
      }
    }

    /// <summary>
    /// The text shown on the Today button. {0} is replaced by the TodayCommandName.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue("&nbsp;{0}&nbsp;"),
    Description("The text shown of the Today Button. TodayCommandName will replace the token {0}."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)
    ]
    public string TodayButtonText
    {
      get
      {
        return fTodayButtonText;
      }
      set
      {
        fTodayButtonText = value.Trim ();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to TodayButtonText.
    /// </summary>
    [
    Obsolete ("New property name: TodayButtonText. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xTodayButtonText
    {
      get
      {
        return "";
      }
      set
      {
        TodayButtonText = value;
      }
    }
    /// <summary>
    /// Alternative to get from the ResourceManager
    /// </summary>
    [
    Category("Command Area Buttons"),
    Description("Alternative to TodayButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    DefaultValue(""),
    NotifyParentProperty (true),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 111)
    ]
    public virtual string TodayButtonTextLookupID
    {
      get
      {
        return fTodayButtonTextLookupID;
      }
      set
      {
        fTodayButtonTextLookupID = value;
      }
    }
    public virtual string GetLookedUpTodayButtonText()
    {
      if (fLookedupTodayButtonText == null)
      {
        fLookedupTodayButtonText = StringLookup.StringIDLookup(TodayButtonTextLookupID, TodayButtonText,
            StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupTodayButtonText;
    }

    /// <summary>
    /// A URL to use in the today button, overriding the text and styles.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue(""),
    Description("The Url to an image for the Today Button. Overrides TodayButtonText."),
    Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
    UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)
    ]
    public string TodayButtonImageUrl
    {
      get
      {
        return fTodayButtonImageUrl;
      }
      set
      {
        fTodayButtonImageUrl = value.Trim ();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to TodayButtonImageUrl.
    /// </summary>
    [
    Obsolete ("New property name: TodayButtonImageUrl. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xTodayButtonImageUrl
    {
      get
      {
        return "";
      }
      set
      {
        TodayButtonImageUrl = value;
      }
    }

    /// <summary>
    /// Tooltip to support the Today button. Replaces {0} with the TodayCommandName
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue("Select today's date"),
    Description("The tooltip for the Today Button. TodayCommandName will replace the token {0}."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)
    ]
    public string TodayButtonToolTip
    {
      get
      {
        return fTodayButtonToolTip;
      }
      set
      {
        fTodayButtonToolTip = value.Trim ();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to TodayButtonToolTip.
    /// </summary>
    [
    Obsolete ("New property name: TodayButtonToolTip. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xTodayButtonToolTip
    {
      get
      {
        return "";
      }
      set
      {
        TodayButtonToolTip = value;
      }
    }

    /// <summary>
    /// Alternative to get from the ResourceManager
    /// </summary>
    [
    Category("Command Area Buttons"),
    Description("Alternative to TodayButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    NotifyParentProperty (true),
    DefaultValue(""),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)
    ]
    public virtual string TodayButtonToolTipLookupID
    {
      get
      {
        return fTodayButtonToolTipLookupID;
      }
      set
      {
        fTodayButtonToolTipLookupID = value;
      }
    }
    public virtual string GetLookedUpTodayButtonToolTip()
    {
      if (fLookedupTodayButtonToolTip == null)
      {
        fLookedupTodayButtonToolTip = StringLookup.StringIDLookup(TodayButtonToolTipLookupID, TodayButtonToolTip,
            StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupTodayButtonToolTip;
    }
    #endregion

    #region Properties: SpecialButton*

    /// <summary>
    /// Determines if the Special button is shown in the footer and where. Default is None.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue(FooterRowPlacement.None),
    Description("Adds and positions the Special Button is shown in the footer."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)
    ]
    public FooterRowPlacement SpecialButtonPlacement
    {
      get
      {
        return fSpecialButtonPlacement;
      }
      set
      {
        fSpecialButtonPlacement = value;
      }
    }
    /// <summary>
    /// Determines if the Special button is shown in the footer and where. Default is None.
    /// </summary>
    [
    Obsolete ("New property name: SpecialButtonPlacement. This name still works for SET but not for GET."),
    DefaultValue(FooterRowPlacement.None),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public FooterRowPlacement xSpecialButtonPlacement
    {
      get
      {
        return FooterRowPlacement.None;
      }
      set
      {
        SpecialButtonPlacement = value;
      }
    }

    /// <summary>
    /// The special text shown on the button. {0} is replaced by the SpecialCommandName.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue("&nbsp;{0}&nbsp;"),
    Description("The text shown of the Special Button. SpecialCommandName will replace the token {0}."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 210)
    ]
    public string SpecialButtonText
    {
      get
      {
        return fSpecialButtonText;
      }
      set
      {
        fSpecialButtonText = value.Trim ();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to SpecialButtonText.
    /// </summary>
    [
    Obsolete ("New property name: SpecialButtonText. This name still works for SET but not for GET."),
    DefaultValue (""),
    EditorBrowsable (EditorBrowsableState.Never),
    Browsable (false)
    ]
    public string xSpecialButtonText
    {
      get
      {
        return "";
      }
      set
      {
        SpecialButtonText = value;
      }
    }

    /// <summary>
    /// Alternative to get from the ResourceManager
    /// </summary>
    [
    Category("Command Area Buttons"),
    Description("Alternative to SpecialButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    DefaultValue(""),
    NotifyParentProperty (true),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 211)
    ]
    public virtual string SpecialButtonTextLookupID
    {
      get
      {
        return fSpecialButtonTextLookupID;
      }
      set
      {
        fSpecialButtonTextLookupID = value;
      }
    }
    public virtual string GetLookedUpSpecialButtonText()
    {
      if (fLookedupSpecialButtonText == null)
      {
        fLookedupSpecialButtonText = StringLookup.StringIDLookup(SpecialButtonTextLookupID, SpecialButtonText, 
          StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupSpecialButtonText;
    }

    /// <summary>
    /// When set, an IMG tag used instead of the text.
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue(""),
    Description("The Url to an image for the Special Button. Overrides SpecialButtonText."),
    Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
    UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)
    ]
    public string SpecialButtonImageUrl
    {
      get
      {
        return fSpecialButtonImageUrl;
      }
      set
      {
        fSpecialButtonImageUrl = value.Trim ();
      }
    }
    /// <summary>
    /// Obsolete. Renamed to SpecialButtonImageUrl.
    /// </summary>
    [
    Obsolete ("New property name: SpecialButtonImageUrl. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)
    ]
    public string xSpecialButtonImageUrl
    {
      get
      {
        return "";
      }
      set
      {
        SpecialButtonImageUrl = value;
      }
    }
    /// <summary>
    /// Tooltip to use with the special button. {0} is replaced by the SpecialCommandName
    /// </summary>
    [
    Category("Command Area Buttons"),
    NotifyParentProperty (true),
    DefaultValue("Select the {0} date"),
    Description("The tooltip for the Special Button. SpecialCommandName will replace the token {0}."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable (true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 230)
    ]
    public string SpecialButtonToolTip
    {
      get
      {
        return fSpecialButtonToolTip;
      }
      set
      {
        fSpecialButtonToolTip = value.Trim ();
      }
    }
    #endregion

  }
  #endregion
}
