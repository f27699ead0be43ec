/*
 * Defines three row or cell items for a time picker: a filler that shows text or a time that can't
 * be selected, a title row across all columns, and a "no selection" entry built on the time-value
 * item. Each item returns its item-type ID, fills a TableCell for server rendering and registers
 * short keys such as "T" and "HA" with a ScriptBuilder for the client script. Display text comes
 * from StringLookup, keyed by a lookup ID with the plain text as fallback. The first lookup result
 * is cached in a field, so later changes to the text or lookup ID don't change what is returned.
 * The x-prefixed obsolete properties pass writes on to the current properties but return fixed
 * defaults when read.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  //-------------
  public class TimePickerTimeFiller : BaseTimePickerItem
  {
    /// <summary>
    /// The default is "&amp;nbsp;" rather than empty, so a filler created with no text still
    /// renders a non-empty cell.
    /// </summary>
    protected string fText = "&nbsp;";
    protected string fLookedupText;
    protected string fTextLookupID = "";
    protected HorizontalAlign fHorizontalAlign = HorizontalAlign.NotSet;
    /// <summary>
    /// TimeSpan.MinValue marks "no time value". Every method below checks against it to choose
    /// between showing the time and showing text.
    /// </summary>
    protected TimeSpan fTimeValue = TimeSpan.MinValue;

    public TimePickerTimeFiller() : base() { }
    /// <summary>
    /// Assigning through Text rather than fText applies the trim and the "&amp;nbsp;" substitution.
    /// </summary>
    public TimePickerTimeFiller(string pText) : this()
    {
      Text = pText;
    }
    public TimePickerTimeFiller(string pText, HorizontalAlign pHorizontalAlign) : this()
    {
      Text = pText;
      HorizontalAlign = pHorizontalAlign;
    }
    public TimePickerTimeFiller(TimeSpan pTimeValue) : this()
    {
      TimeValue = pTimeValue;
    }
    public TimePickerTimeFiller(DateTime pDateTime) : this()
    {
      TimeValue = pDateTime.TimeOfDay;
    }

    [DefaultValue("&nbsp;"),
    Category("Overall Appearance"),
    Localizable(true),
    Description("The text to show in a filler cell. If \"\" is assigned, it will be converted to &nbsp; because a \"\" in a cell will have a strange appearance."),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string Text
    {
      // Text is trimmed and an empty result becomes "&nbsp;", so the filler's Text is never empty.
      // Passing null throws here, because Trim is called on it.
      set { fText = value.Trim(); if (fText.Length == 0) fText = "&nbsp;"; }
      get { return fText; }
    }
    
    /// <exclude/>
    [DefaultValue(""),
    Browsable(false),
    Obsolete("New property name: Text. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xText
    {
      set
      {
        Text = value;
      }
      // Reads always return "", whatever was assigned, so only the write path is kept.
      get { return ""; }
    }

    /// <summary>
    /// Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [DefaultValue(""),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1),
    Description("Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    public virtual string TextLookupID
    {
      set { fTextLookupID = value;  }
      get { return fTextLookupID; }
    }


    /// <summary>
    /// Computed once. The null check means an empty string from the lookup is cached as well, and
    /// it is returned on later calls without another lookup.
    /// </summary>
    public virtual string GetLookedUpText()
    {
      if (fLookedupText == null)
      {
        fLookedupText = StringLookup.StringIDLookup(TextLookupID, Text, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupText;
    }



    [DefaultValue(HorizontalAlign.NotSet),
    Category("Overall Appearance"),
    Description("Alignment of the text inside the cell.")]
    public HorizontalAlign HorizontalAlign
    {
      set { fHorizontalAlign = value; }
      get { return fHorizontalAlign; }
    }


    /// <exclude/>
    [DefaultValue(HorizontalAlign.NotSet),
    Browsable(false),
    Obsolete("New property name: HorizontalAlign. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public HorizontalAlign xHorizontalAlign
    {
      set
      {
        HorizontalAlign = value;
      }
      get { return HorizontalAlign.NotSet; }
    }

    /// <summary>
    /// A time value to show on the TimePicker. It will not be selectable. 
    /// It must be between 0 and 9999:59:59, although a time of day should be limited to 23:59:59.
    /// </summary>
    [DefaultValue(typeof(TimeSpan), ""),
    Category("Overall Appearance"),
    TypeConverter(typeof(DurationConverter)),
    Description("A time value to show on the TimePicker. It will not be selectable. It must be between 0 and 9999:59:59, although a time of day should be limited to 23:59:59.")
    ]
    public TimeSpan TimeValue
    {
      set
      {
        // MinValue is negative, so it must be accepted before the negative check. Otherwise the
        // item could not be reset to the "no time" state.
        if (value == TimeSpan.MinValue)
        {
          fTimeValue = value;
        }
        else if (value < TimeSpan.Zero)
        {
          // Any other value below zero throws. Zero itself and values of a day or more pass
          // through.
          throw new ArgumentException("Cannot add a TimeSpan value below 0:00:00 to a TimePickerFiller class.");
        }
        else
        {
          fTimeValue = value;
        }
      }
      get { return fTimeValue; }
    }


    /// <exclude/>
    [Browsable(false),
    DefaultValue(typeof(TimeSpan), "0:00:00"),
    TypeConverter(typeof(DurationConverter)),
    Obsolete("New property name: TimeValue. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public TimeSpan xTimeSpan
    {
      set
      {
        TimeValue = value; 
      }
      get { return TimeSpan.Zero; }
    }

       
    public override int GetItemID()
    {
      return (int)TimePickerItemType.Filler;
    }



    /// <summary>
    /// Picks one of three sources in order: a set TimeValue, then non-empty looked-up text, then
    /// the picker's default filler. The CSS class and width are applied in every case.
    /// </summary>
    public override void ApplyCellProperties(TableCell pCell, TimePicker pTimePicker, Unit pColWidth)
    {
      if (TimeValue != TimeSpan.MinValue)
      {
        // The seconds and milliseconds flags are needed only to satisfy PrepareTimePattern's out
        // parameters and are not read afterwards.
        bool pHasSeconds, pHasMilliseconds;
        // The picker's TimeFormat decides the rendering. Duration uses FormatAsDuration, and any
        // other format uses FormatAsTime with the picker's prepared pattern.
        pCell.Text = pTimePicker.TimeFormat == TimePickerTimeFormat.Duration ? pTimePicker.FormatAsDuration(TimeValue) :
          pTimePicker.FormatAsTime(TimeValue, pTimePicker.PrepareTimePattern(out pHasSeconds, out pHasMilliseconds));
        // Time fillers are always right-aligned and ignore this item's HorizontalAlign, which
        // applies only to the text case.
        pCell.HorizontalAlign = HorizontalAlign.Right;
      }
      else if (GetLookedUpText().Length > 0)
      {
        pCell.Text = GetLookedUpText();
        pCell.HorizontalAlign = HorizontalAlign;
      }
      else
      {
        // Alignment is left untouched here, so the cell keeps whatever alignment it already had.
        pCell.Text = pTimePicker.GetLookedUpDefaultFiller();
      }
      pCell.CssClass = pTimePicker.FillerCssClass;
      pCell.Width = pColWidth;
    }

    /// <summary>
    /// Follows the same choice as ApplyCellProperties but has no default-filler fallback. When
    /// neither a time nor text applies, nothing is registered.
    /// </summary>
    public override void AddPropertiesToScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      // On the server-side pass nothing is registered.
      if (pServerSide)
        return;

      string lText = "";
      HorizontalAlign lHorizontalAlign = HorizontalAlign.NotSet;
      if (TimeValue != TimeSpan.MinValue)
      {
        bool pHasSeconds, pHasMilliseconds;

        lText = pTimePicker.TimeFormat == TimePickerTimeFormat.Duration ? pTimePicker.FormatAsDuration(TimeValue) :
          pTimePicker.FormatAsTime(TimeValue, pTimePicker.PrepareTimePattern(out pHasSeconds, out pHasMilliseconds));
        lHorizontalAlign = HorizontalAlign.Right;
      }
      else if (GetLookedUpText().Length > 0)
      {
        lText = GetLookedUpText();
        lHorizontalAlign = HorizontalAlign;
      }
      if (lText.Length > 0) pScript.RegisterValue("T", lText);
      // The enum name is lowercased, so HorizontalAlign.Right is sent as "right". NotSet is never
      // sent.
      if (lHorizontalAlign != HorizontalAlign.NotSet) pScript.RegisterValue("HA", lHorizontalAlign.ToString().ToLower());
    }



    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string Name
    {
      // Shows only hours and zero-padded minutes. For example, TimeValue 9:05:30 gives "Filler:
      // 9:05", and the seconds are dropped.
      get
      {
        string tAns = "Filler: ";
        if (TimeValue != TimeSpan.MinValue)
          tAns += TimeValue.Hours.ToString() + ":" + (TimeValue.Minutes < 10 ? "0" : "") + TimeValue.Minutes.ToString();
        else if (fText.Length > 0)
          tAns += fText;
        else
          tAns += "[Text unassigned]";

        return tAns;
      }
    }
  }

  //--------------
  public class TimePickerTitle : BaseTimePickerItem
  {
    protected string fText = "";
    protected string fLookedupText;
    protected string fTextLookupID = "";
    

    public TimePickerTitle() : base() { }
    public TimePickerTitle(string pText) : this()
    {
      Text = pText;
    }


    [DefaultValue(""),
    Category("Overall Appearance"),
    Localizable(true),
    Description("The text to show in a filler cell. If \"\" is assigned, it will be converted to &nbsp; because a \"\" in a cell will have a strange appearance."),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string Text
    {
      // Trims but does not substitute "&nbsp;", so a title can hold an empty string. A null value
      // throws on Trim.
      set { fText = value.Trim(); }
      get { return fText; }
    }
    
    /// <exclude/>
    [DefaultValue(""),
    Browsable(false),
    Obsolete("New property name: Text. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xText
    {
      set
      {
        Text = value;
      }
      get { return ""; }
    }

    /// <summary>
    /// Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [DefaultValue(""),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1),
    Description("Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    public virtual string TextLookupID
    {
      set { fTextLookupID = value; }
      get { return fTextLookupID; }
    }


    public virtual string GetLookedUpText()
    {
      if (fLookedupText == null)
      {
        fLookedupText = StringLookup.StringIDLookup(TextLookupID, Text, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupText;
    }


    
    public override int GetItemID()
    {
      return (int)TimePickerItemType.Title;
    }



    /// <summary>
    /// The title's alignment and CSS class come from the picker, not from the item. The cell spans
    /// NumColumns at 100% width, so it fills the whole row.
    /// </summary>
    public override void ApplyCellProperties(TableCell pCell, TimePicker pTimePicker, Unit pColWidth)
    {
      pCell.Text = GetLookedUpText();
      pCell.ColumnSpan = pTimePicker.NumColumns;
      pCell.Width = new Unit(100, UnitType.Percentage);
      pCell.CssClass = pTimePicker.TitleCssClass;
      pCell.HorizontalAlign = pTimePicker.TitleHorizontalAlign;
    }

    /// <summary>
    /// Checks the raw Text, not the looked-up text. A title whose Text is empty therefore emits no
    /// script, even if TextLookupID is set.
    /// </summary>
    public override void AddScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      if (fText.Length > 0)
        base.AddScript(pTimePicker, pScript, pServerSide);
    }
    public override void AddPropertiesToScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      if (pServerSide) return;
      // Registers "T" even when the looked-up text is empty, unlike the filler, which skips empty
      // text.
      pScript.RegisterValue("T", GetLookedUpText());
    }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string Name
    {
      get
      {
        string tAns = "Title: ";
        if (fText.Length > 0)
          tAns += fText;
        else
          tAns += "[Text unassigned]";

        return tAns;
      }
    }
  }

  //------
  public class TimePickerNoSelection : TimePickerTimeValue
  {
    /// <summary>
    /// Also used as the DefaultValue attribute argument, so the designer's default and the field's
    /// starting value stay the same.
    /// </summary>
    protected const string cNoSelectionText = "None";

    protected string fNoSelectionText = cNoSelectionText;
    protected string fLookedupNoSelectionText;
    protected string fNoSelectionTextLookupID = "";


    public TimePickerNoSelection() : base() { }
    public TimePickerNoSelection(string pNoSelectionText) : this()
    {
      NoSelectionText = pNoSelectionText;
    }

    [DefaultValue(cNoSelectionText),
    Category("Overall Appearance"),
    Localizable(true),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    Description("The label for the cell.")]
    public string NoSelectionText
    {
      // Unlike the filler's Text, a blank value stays empty here. The "&nbsp;" substitute comes
      // only from the lookup getter.
      set { fNoSelectionText = value.Trim(); }
      get { return fNoSelectionText; }
    }

    /// <summary>
    /// Alternative to NoSelectionText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [DefaultValue(""),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1),
    Description("Alternative to NoSelectionText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    public virtual string NoSelectionTextLookupID
    {
      set { fNoSelectionTextLookupID = value; }
      get { return fNoSelectionTextLookupID; }
    }


    /// <summary>
    /// The lookup uses NoSelectionText as the fallback. Because NoSelectionText may be empty, the
    /// check below replaces an empty result before it is cached.
    /// </summary>
    public virtual string GetLookedUpNoSelectionText()
    {
      if (fLookedupNoSelectionText == null)
      {
        fLookedupNoSelectionText = StringLookup.StringIDLookup(NoSelectionTextLookupID, NoSelectionText, StringLookup.StringLookupGroup.DateTime);
        // This guarantees a non-empty cell. A null or empty lookup result turns into "&nbsp;"
        // before it is cached.
        if (fLookedupNoSelectionText == null || fLookedupNoSelectionText.Length == 0)
          fLookedupNoSelectionText = "&nbsp;";
      }
      return fLookedupNoSelectionText;
    }

    /// <summary>
    /// Hidden from the designer and from serialization; reads and writes pass straight to the base
    /// time value.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override TimeSpan TimeValue
    {
      set { base.TimeValue = value;  }
      get
      {
        return base.TimeValue;
      }
    }




    /// <summary>
    /// Supplies the no-selection label, with its "&amp;nbsp;" fallback, as this item's time-cell
    /// text.
    /// </summary>
    protected override string GetTextForTimeCell(TimePicker pTimePicker)
    {
      return GetLookedUpNoSelectionText();
    }

    /// <summary>
    /// NotSet leaves the cell's alignment unassigned rather than right-aligning it.
    /// </summary>
    protected override HorizontalAlign GetTimeCellHAlign()
    {
      return HorizontalAlign.NotSet;
    }

    
    /// <summary>
    /// Unlike the filler and the title, this does not check pServerSide, so "T" and "HA" are
    /// registered on both passes. "HA" is always passed as true.
    /// </summary>
    public override void AddPropertiesToScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      pScript.RegisterValue("T", GetLookedUpNoSelectionText());
      pScript.RegisterTrueAsOne("HA", true);
    }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override string Name
    {
      // Uses the raw NoSelectionText, not the looked-up text. A blank label therefore shows "[Text
      // unassigned]" even though the cell renders "&nbsp;".
      get
      {
        string tAns = "No Selection: ";
        if (fNoSelectionText.Length > 0)
          tAns += fNoSelectionText;
        else
          tAns += "[Text unassigned]";

        return tAns;
      }
    }
  }


}
