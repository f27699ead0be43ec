using System.Drawing.Design;
using System.Web.UI;
using System.Collections;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System;

namespace GarlaNia.DES
{
  public class DropDownListSegment : BaseSegment, ISupportsHints
  {
    protected object fDataSource;
    protected ListItemCollection fItems = new ListItemCollection();
    protected string fDataMember = "";
    protected string fDataTextField = "";
    protected string fDataValueField = "";
    protected string fDataTextFormatString = "";
    protected DropDownList fDropDownList;

    private bool fIsTextModified;
    private string fModifiedText = "";
    protected string fLookedupHint;

    public DropDownListSegment()
      : base()
    {
    }

    /// <summary>
    /// Represents the collection of items in the list control.
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [TypeConverter(typeof(ListItemCollectionConverter))]
    [Category("Items in the List")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("The collection of ListItems that are assigned to the DropDownList.")]
    public virtual ListItemCollection Items
    {
      get { return fItems; }
    }

    /// <summary>
    /// Gets or sets the data source that binds a control to a data source
    /// that implements <see cref="IEnumerable" /> or <see cref="IListSource" />.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Gets or sets the data source that populates the Items property on DataBind.")]
    [Bindable(true)]
    [Category("Data")]
    [DefaultValue(null)]
    public virtual object DataSource
    {
      get { return fDataSource; }
      set
      {
        // Null is accepted so the binding can be cleared; any other type must be enumerable or a
        // list source, which DataBind resolves.
        if (((value == null) | (value is IListSource) | (value is IEnumerable))) {
          fDataSource = value;
        }
        else {
          throw new ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
        }
      }
    }


    /// <summary>
    /// Gets or sets the specific table in the <see cref="DataSource" /> to bind to the control.
    /// </summary>
    [Category("Data")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Description("Gets or sets the specific table in the DataSource to bind to the control.")]
    [DefaultValue("")]
    public virtual string DataMember
    {
      get { return fDataMember; }
      set { fDataMember = value; }
    }
    /// <summary>
    /// Gets or sets the field of the data source that provides the text content of the list items.
    /// They are the Text property of ListItem objects.
    /// </summary>
    [Category("Data")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Description("Gets or sets the field of the data source that provides the strings shown to the user in the Items collection. They are the Text property of ListItem objects.")]
    [DefaultValue("")]
    public virtual string DataTextField
    {
      get { return fDataTextField; }
      set { fDataTextField = value; }
    }
    /// <summary>
    /// Gets or sets the field of the data source that provides the value of each list item.
    /// These are the value properties of the ListItem objects.
    /// </summary>

    [Description("Gets or sets the field of the data source that provides the strings representing the data values in the Items collection. They are the Value property of ListItem objects.")]
    [Category("Data")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [DefaultValue("")]
    public virtual string DataValueField
    {
      get { return fDataValueField; }
      set { fDataValueField = value; }
    }
    /// <summary>
    /// Gets or sets the formatting string used to control how data bound to the list control
    /// is displayed.
    /// </summary>
    [Description("Gets or sets the formatting string used to control how data bound to the list control is displayed.")]
    [Category("Data")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [DefaultValue("")]
    public virtual string DataTextFormatString
    {
      get { return fDataTextFormatString; }
      set { fDataTextFormatString = value; }
    }

    /// <summary>
    /// Indicates if uppercase letters are expected for this segment.
    /// This affects the parsing.
    /// </summary>
    [Category("Get and Set Text")]
    [Description("Uppercase letters are valid for this segment when parsing your text.")]
    public override bool LettersUppercase
    {
      get { return base.LettersUppercase; }
      set { base.LettersUppercase = value; }
    }

    /// <summary>
    /// Indicates if lowercase letters are expected for this segment.
    /// This affects the parsing.
    /// </summary>
    [Description("Lowercase letters are valid for this segment when parsing your text.")]
    [Category("Get and Set Text")]
    public override bool LettersLowercase
    {
      get { return base.LettersLowercase; }
      set { base.LettersLowercase = value; }
    }

    /// <summary>
    /// Indicates if digits are allowed for this segment.
    /// This affects the parsing.
    /// </summary>
    [Category("Get and Set Text")]
    [Description("Digits are valid in the value for this segment when parsing your text.")]
    public override bool Digits
    {
      get { return base.Digits; }
      set { base.Digits = value; }
    }

    /// <summary>
    /// Permits you to define a list of characters that are valid for this segment.
    /// Each character will validate when entered.
    /// </summary>
    [Description("When assigned, each character entered is valid for this segment when parsing your text.")]
    [Category("Get and Set Text")]
    public override string OtherCharacters
    {
      get { return base.OtherCharacters; }
      set { base.OtherCharacters = value; }
    }

    /// <summary>
    /// Defines the maximum number of characters to retrieve from this segment.
    /// A Maximum is always required.
    /// </summary>
    [Description("The maximum number of characters to retrieve when parsing your text. A Maximum is always required.")]
    public override int MaxLength
    {
      get { return base.MaxLength; }
      set { base.MaxLength = value; }
    }



    /// <summary>
    /// Exposes the DropDownList.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual DropDownList DropDownList
    {
      get { return fDropDownList; }
    }

    public override bool IsEmpty
    {
      // An item whose Value is empty counts as no selection, so a blank first entry such as a
      // prompt leaves the segment empty.
      get { return fDropDownList.SelectedItem == null || fDropDownList.SelectedItem.Value.Length == 0; }
    }

    /// <summary>
    /// Creates the DropDownList used by this segment.
    /// </summary>
    public override WebControl CreateDataEntryControl()
    {
      return new DropDownList();
    }

    public override void AttachToParent(MultiSegmentDataEntry pParent, int pSegmentNumber)
    {
      base.AttachToParent(pParent,pSegmentNumber);
      // View state is off for the list, so on postback the items come back only from the posted
      // control; copying them into Items keeps them for the next render.
      fDropDownList = (DropDownList)fDataEntryControl;
      // Restore the Items. View state is disabled, so we must build the Items collection
      if (pParent.Page != null &&
          pParent.Page.IsPostBack &&
          fDropDownList.Items.Count > 0) {
        this.Items.Clear();
        foreach (ListItem objItem in fDropDownList.Items) {
          Items.Add(objItem);
        }
      }
    }

    /// <summary>
    /// Same restore as in AttachToParent, repeated here for the case where the control gained its
    /// items after attachment.
    /// </summary>
    public override void OnLoad()
    {
      // Restore the Items. View state is disabled, so we must build the Items collection
      if (fDropDownList != null &&
          fParent.Page.IsPostBack &&
          fDropDownList.Items.Count > 0) {
        this.Items.Clear();
        foreach (ListItem objItem in fDropDownList.Items) {
          Items.Add(objItem);
        }
      }
    }

    protected override void PrepareDataEntryControl(bool pInDesignMode)
    {
      base.PrepareDataEntryControl(pInDesignMode);

      DESPage objPage = Globals.Page;

      // The posted selection is saved before the list is rebuilt, because clearing Items below
      // loses it. A value set through Text takes priority and is kept.
      if (! pInDesignMode && ! fIsTextModified) {
        fModifiedText = fDropDownList.SelectedItem != null ?
          fDropDownList.SelectedItem.Value :
          "";
      }

      // The list is rebuilt from Items on every preparation, so changes made directly to
      // DropDownList.Items do not survive.
      fDropDownList.Items.Clear();
      foreach (ListItem objItem in this.Items) {
        fDropDownList.Items.Add(objItem);
      }
      if (GetLookedUpToolTip().Length > 0)
        fDropDownList.Attributes.Add("title", GetLookedUpToolTip());

      ListItem objMatch;
      if (! pInDesignMode) {
        objMatch = fDropDownList.Items.FindByValue(fModifiedText);
        if (objMatch != null) {
          fDropDownList.SelectedIndex = fDropDownList.Items.IndexOf(objMatch);
        }
        else {
          // When the saved value is not among the items, the selection is cleared rather than left
          // on an unrelated entry.
          fDropDownList.SelectedIndex = -1;
        }
      }

      if (! pInDesignMode) objPage.HintManager.AddHintToControl(this);

      // enable tab on enter
      BaseSegment objNextSeg;
      // The Enter key moves focus only where the browser can filter keys and a later visible
      // segment exists; the last segment gets no handler.
      if (! pInDesignMode && fParent.TabOnEnterKey && objPage.Browser.SupportsKeyboardFiltering) {
        objNextSeg = fParent.GetNextVisibleSegment(fSegmentNumber);
        if (objNextSeg != null) {
          objPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
          // be aware when including properties of objNextSeg, it must be dynamiclly created everytime this is called.
          fDropDownList.Attributes.Add("onkeypress", "if (DES_GetKeyCode(event) == 13) {DES_SetFocus('" + objNextSeg.DataEntryControl.ClientID + "'); return false;}");
        }
      }
    }


    public override string Text
    {
      get
      {
        if (fIsTextModified) {
          return fModifiedText;
        }
        else if (fDropDownList.SelectedItem != null) {
          return fDropDownList.SelectedItem.Value;
        } else {
          return "";
        }
      }
      set
      {
        // Once set, Text returns this value instead of the selection, and PrepareDataEntryControl
        // selects the item with this value.
        fModifiedText = value;
        fIsTextModified = true;
      }
    }

    public override void DataBind()
    {
      IEnumerable objEnum = Globals.GetResolvedDataSource(DataSource, DataMember);
      // A null resolved source leaves Items untouched, so DataBind does nothing when there is no
      // data.
      if (objEnum != null) {
        // just like Microsoft, remove all items in the ListControl:
        Items.Clear();

        string strDisplayText;
        // var defined to be an object since it can be a string or an object
        object objValue;
        foreach (object objItem in objEnum) {
          // Plain strings become items whose text and value are the same.
          if (objItem is string) {
            // a string, use it.
            Items.Add(new ListItem((string)objItem));
          }
          else if (((DataTextField.Length > 0)
                | (DataValueField.Length > 0))) {
            strDisplayText = "";
            objValue = null;
            if (DataTextField.Length > 0) {
              strDisplayText = DataBinder.GetPropertyValue(objItem, DataTextField, DataTextFormatString);
            }
            if (DataValueField.Length > 0) {
              objValue = DataBinder.GetPropertyValue(objItem, DataValueField, "");
            }
            // When DataValueField is empty, or the field has no value, the item is built from the
            // text alone, so its value equals its text.
            if (objValue == null) {
              Items.Add(new ListItem(strDisplayText));
            }
            else {
              Items.Add(new ListItem(strDisplayText, Convert.ToString(objValue)));
            }
          }
          else {
            // SegmentNumber is one-based, so one is subtracted to match the zero-based index in
            // Segments.
            throw new DESException(this.fParent.UniqueID + ".Segments[" + Convert.ToString(SegmentNumber - 1) + "].DataTextField must be assigned unless the DataSource only contains strings." );
          }
        }
      }
    }

    protected virtual string GetLookedUpHint()
    {
      // The lookup is cached on first use, so a later change to Hint or HintLookupID does not show
      // up in this instance.
      if (fLookedupHint == null) {
        fLookedupHint = StringLookup.StringIDLookup(HintLookupID, Hint, StringLookup.StringLookupGroup.Hints);
      }
      return fLookedupHint;
    }



    #region ISupportsHints Members
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string SharedHintFormatterName {
      get {
        return fParent.SharedHintFormatterName;
      }
      set {
        // The formatter name comes from the parent control and can only be set there.
        throw new Exception("The method or operation is not implemented.");
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string ToolTipUsesPopupViewName {
      get {
        return fParent.ToolTipUsesPopupViewName;
      }
      set {
        throw new Exception("The method or operation is not implemented.");
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public HintFormatterInControls LocalHintFormatter {
      get {
        return fParent.LocalHintFormatter;
      }
    }

    public string GetHint()
    {
      return GetLookedUpHint();
    }
    public string GetHintHelp()
    {
      return GetLookedUpHintHelp();
    }

    public string GetToolTip()
    {
      return GetLookedUpToolTip();

    }



    public System.Web.UI.Control GetControlShowingHint()
    {
      return fDataEntryControl;
    }
    #endregion
  }
}
