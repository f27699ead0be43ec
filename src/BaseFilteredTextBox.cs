using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// This class is the base class for controls that automatically filter incoming keys.
  /// It assumes the use of BaseTextBox for basic textbox capabilities.
  /// </summary>
  public abstract class BaseFilteredTextBox : BaseTextBox
  {


    /// <summary>
    /// BaseFilteredTextBox Constructor
    /// </summary>
    public BaseFilteredTextBox() { }    

    #region IsValid
    /// <summary>
    /// Returns true if the text matches the regular expression character set in GetCharacterSet, 
    /// which has the option to exclude characters, and to allow for crlf/feeds.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsValid
    {
      get
      {
        // An empty box is always valid, even when ExcludeCharacterSet is true.
        if (this.Text.Length == 0)
          return true;
        // An exclusion set becomes a negated class, e.g. "^[^0-9]+$", so no character of the text
        // may be in the set.
        string strwork = ExcludeCharacterSet() ? "^[^" : "^[";
        if (this.AllowEnter() != ExcludeCharacterSet())
        {
          // \s would also work.
          strwork += @"\f\n\r";
        }
        string charSet = GetCharacterSet();
        // These characters are escaped one at a time before going into the class, e.g. set "a-z"
        // becomes [a\-z], which means the three literal characters and not a range.
        string special = @"\^$*+?.():=!|{},[]-";
        foreach (char ch in charSet)
        {
          if (special.IndexOf(ch) > -1)
            strwork += "\\" + ch;
          else
            strwork += ch;
        }
        // The pattern is anchored and uses "+", so every character must be in the set, e.g.
        // "^[0-9]+$".
        strwork += "]+$";
        // Get ready for RegEx
        RegexOptions Regexoptions = RegexOptions.None;

        if (this.TextMode == TextBoxMode.MultiLine)
          Regexoptions |= RegexOptions.Multiline;
        Regex RX = new Regex(strwork, Regexoptions);

        return RX.IsMatch(this.Text);
      }
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Subclass must implement this to provide the list of allowed characters (or the list of
    /// excluded characters, when you return true for ExcludeCharacterSet()).
    /// </summary>
    /// <returns></returns>
    public abstract string GetCharacterSet();

    /// <summary>
    /// Virtual to indicate if subclasses allow the enter key. Default is to NOT allow
    /// </summary>
    /// <returns></returns>
    public virtual bool AllowEnter() { return false; }

    /// <summary>
    /// Virtual to indicate that subclasses, instead of having the RegExp word match the character set,
    /// matches everything except that character set. If false, we match the characters in GetCharacterSet().
    /// If true, we match everything but characters in GetCharacterSet().
    /// </summary>
    /// <returns></returns>
    public virtual bool ExcludeCharacterSet() { return false; }

    #endregion

        #region Event Overrides
    /// <summary>
    /// PreRender override.
    /// </summary>
    /// <param name="pArgs">Event arguments.</param>
    protected override void OnPreRender(EventArgs pArgs)
    {
      base.OnPreRender(pArgs);
    }
    #endregion

    #region IDESKeyFilter Support Methods
    /// <summary>
    /// Provides a shortcut for derived classes who just need to mark the control as a Key
    /// Filter and provide a character set filter.
    /// </summary>
    protected override bool GetDESKeyFilterParams(ref string pCharacterSetFilter, ref bool pAllowEnter,
      ref bool pExcludeCharacterSet)
    {
      pCharacterSetFilter = this.GetCharacterSet();
      // The client key filter is on only when there is a character set or Enter is allowed;
      // otherwise false is returned and the ref values are left as they were.
      if (pCharacterSetFilter.Length > 0 || this.AllowEnter())
      {
        pAllowEnter = this.AllowEnter();
        pExcludeCharacterSet = this.ExcludeCharacterSet();
        return true;
      }
      return false;
    }
    #endregion

  }
}
