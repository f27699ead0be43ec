/*
 * Holds one outcome's set of target attributes: visibility, enabled, read-only, CSS class, field
 * value, inner HTML, checked, URL, and one free-form attribute. The string settings default to the
 * "{ORIG}" token, meaning "leave the original", while URL uses an empty string for that; the
 * booleans default to the values that request no change. Apply copies every setting from another
 * instance and Clone builds on it. Describe summarizes only the settings that differ from their
 * defaults, and Other is created on first access.
 */
using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
  /// <summary>
  /// The current state of the control. Set Visible, Enabled, ReadOnly, CssClass, FieldValue, Checked and URL, with the corresponding state behavior.
  /// </summary>
  [Serializable()]
  [CategoryOrder("Attributes to Change")]
  public class StateSettings : object, System.ICloneable
  {
    #region Construction
    public StateSettings() : base() 
    {
    }
    #endregion Construction

    #region Properties

    #region Attributes To Change Group
    [Description("Determines whether the control is visible or not."),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1000),
     Category("Attributes to Change"),
     DefaultValue(true),
     NotifyParentProperty(true)]
    public virtual bool Visible
    {
      get { return fVisible; }
      set { fVisible = value; }
    }
    [Description("Sets the control's enabled state. Only applies to controls that support the HTML attribute 'disabled'."),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1010),
     Category("Attributes to Change"),
     DefaultValue(true),
     NotifyParentProperty(true)]
    public virtual bool Enabled
    {
      get { return fEnabled; }
      set { fEnabled = value; }
    }
    [Description("Sets a textbox's readonly attribute."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1020),
     Category("Attributes to Change"),
     DefaultValue(false),
     NotifyParentProperty(true)]
    public virtual bool ReadOnly
    {
     get { return fReadOnly; }
     set { fReadOnly = value; }
    }
    /// <summary>
    /// Defaults to false, the no-change value for read-only.
    /// </summary>
    protected bool fReadOnly;

   
 
    [Description("Sets the style sheet class name attribute. Use '{ORIG}' to restore to the original class name."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1030),
     Category("Attributes to Change"),
     DefaultValue( cOrigValueToken ),
     NotifyParentProperty(true)]
    public virtual string CssClass
    {
     get { return fCssClass; }
     // Trimmed on assignment, so a null value throws; URL behaves the same way.
     set { fCssClass = value.Trim(); }
    }
    [Description("Sets the value of input, button and textarea form elements. Affects the 'value' attribute. Use '{ORIG}' to restore the original value of the value attribute."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1040),
     Category("Attributes to Change"),
     DefaultValue(cOrigValueToken),
     NotifyParentProperty(true),
     Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public virtual string FieldValue
    {
     get { return fFieldValue; }
     // Not trimmed, unlike CssClass and URL, so leading and trailing spaces in a field value are
     // preserved.
     set { fFieldValue = value; }
    }
    [Description("Sets the innerHTML of the ControlToChange. Provide HTML or text. Use '{ORIG}' to restore the original value of the innerHTML."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1050),
     Category("Attributes to Change"),
     DefaultValue(cOrigValueToken),
     NotifyParentProperty(true),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public virtual string InnerHTML
    {
     get { return fInnerHTML; }
     // Also untrimmed, so the HTML text is kept exactly as assigned.
     set { fInnerHTML = value; }
    }
    [Description("Sets the Checked state on a CheckBox or RadioButton."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1060),
     Category("Attributes to Change"),
     DefaultValue(true),
     NotifyParentProperty(true)]
    public virtual bool Checked
    {
     get { return fChecked; }
     set { fChecked = value; }
    }
    [Description( "Sets the href or src attributes of the ControlToChange. Supports <a>, <img>, <input type=image>, <frame>, and <iframe> tags. Leave it blank to use the original value of the innerHTML." ),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1070),
     Category("Attributes to Change"),
     DefaultValue(""),
     NotifyParentProperty(true),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public virtual string URL
    {
     get { return fURL; }
     set { fURL = value.Trim(); }
    }

    [Description("Define an attribute that isn't defined in the other settings."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1080),
     Category("Attributes to Change"),
     DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
     TypeConverter(typeof(CSAttributeDescTypeConverter)),
     NotifyParentProperty(true)]
    public virtual CSAttributeDesc Other
    {
      get
      {
        // Created on first read, so callers such as Apply and Describe can dereference Other
        // without a null check.
        if (fOther == null)
          fOther = new CSAttributeDesc();

        return fOther;
      }
    }

    #endregion Attributes To Change Group

    #endregion Properties

    #region Methods

    /// <summary>
    /// Make a copy
    /// </summary>
    /// <returns></returns>
    public virtual Object Clone()
    {
      // The copy is always a plain StateSettings filled through Apply, whatever the runtime type
      // of this instance.
      var result = new StateSettings();
      result.Apply( this);
      return result;
    }

    public virtual void Apply( StateSettings pOrig)
    {
      // Assigning through the setters re-applies their trimming. Other has no setter, so it is
      // copied with its own Apply rather than by sharing the reference.
      CssClass = pOrig.CssClass;
      Enabled = pOrig.Enabled;
      Visible = pOrig.Visible;
      ReadOnly = pOrig.ReadOnly;
      FieldValue = pOrig.FieldValue;
      InnerHTML = pOrig.InnerHTML;
      URL = pOrig.URL;
      Checked = pOrig.Checked;
      Other.Apply( pOrig.Other);
    }
    /// <summary>
    /// Returns a string describing this object. Used when
    /// FieldStateAction is used in a MultiAction.
    /// Does NOT end in punctuation.
    /// </summary>
    /// <returns></returns>
    public virtual string Describe()
    {
      // Each non-default setting adds one segment, with "; " placed before every segment except
      // the first. Example: Visible false, ReadOnly true and CssClass "warn" give "Not Visible;
      // ReadOnly; CssClass='warn'".
      string result = "";
      if (Visible == false)
      {
        if (result.Length > 0) result += "; ";
        result += "Not Visible";
      }
      if (Enabled == false)
      {
        if (result.Length > 0) result += "; ";
        result += "Not Enabled";
      }
      if (Checked == false)
      {
        if (result.Length > 0) result += "; ";
        result += "Not Checked";
      }
      if (ReadOnly == true)
      {
        if (result.Length > 0) result += "; ";
        result += "ReadOnly";
      }

      // If any style classes, HTML or Inner text are 
      // assigned, then surround them in single quotes to prevent
      // any problems with the output. However, users should not do that anyway.
      if (CssClass != cOrigValueToken)
      {
        if (result.Length > 0) result += "; ";
        result += "CssClass='" + CssClass + "'";
      }
      if (FieldValue != cOrigValueToken)
      {
        if (result.Length > 0) result += "; ";
        result += "FieldValue='" + FieldValue + "'";
      }
      if (InnerHTML != cOrigValueToken)
      {
        if (result.Length > 0) result += "; ";
        result += "InnerHTML='" + InnerHTML + "'";
      }
      
      // Both an empty URL and the "{ORIG}" token count as unchanged here.
      if (URL.Length > 0 && URL != cOrigValueToken)
      {
        if (result.Length > 0) result += "; ";
        result += "URL='" + URL + "'";
      }
      // Example: a Style attribute named color with String value red gives "style.color = 'red'";
      // non-string values appear without quotes.
      if (Other.AttributeName.Length > 0)
      {
        if (result.Length > 0) result += "; ";
        if (Other.AttributeType == AttributeType.Style)
          result += "style.";
        result += Other.AttributeName + " = ";
        if ( Other.DataType == AttributeDataType.String)
          result += "'" + Other.Value + "'";
        else
          result += Other.Value;
      }

      // When every setting is at its default, the summary reads "Original values" instead of being
      // empty.
      if (result.Length == 0)
        result = "Original values";

      return result;
    }

    #endregion Methods

    #region Variables

    protected CSAttributeDesc fOther;

    /// <summary>
    /// These defaults match the DefaultValue attributes on the properties, which is what lets
    /// DefineProperties and Describe skip unchanged settings.
    /// </summary>
    protected bool fVisible = true;
    protected bool fEnabled = true;
    protected string fCssClass = cOrigValueToken;
    protected string fFieldValue = cOrigValueToken;
    protected string fInnerHTML = cOrigValueToken;
    protected bool fChecked = true;
    protected string fURL = "";

    /// <summary>
    /// Used to return the client side JavaScript code to restore the original value
    /// </summary>
    public const string cOrigValueToken = "{ORIG}";
    #endregion Variables
  }
}
