using System;
using System.Collections;
using System.ComponentModel;


namespace GarlaNia.DES
{
  /// <summary>
  /// TokenDefinitionCollection defines a collection of TokenDefinition instances which define how
  /// tokens are replaced with their corresponding value at runtime.
  ///
  /// </summary>
  [System.ComponentModel.TypeConverter(typeof(TokenDefinitionCollectionConverter))]
	[Editor (typeof (TokenDefinitionCollectionEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public class TokenDefinitionCollection : System.Collections.ArrayList
	{

    /// <summary>
    /// Only TokenDefinition instances are accepted, so FindTokenDefinition and GetFormat can cast
    /// every item without a type check.
    /// </summary>
    public override int Add(object pValue)
    {
      if (pValue is TokenDefinition)
        return( base.Add (pValue) );
      else if (pValue != null)
        throw new ArgumentException ("Must only add GarlaNia.DES.TokenDefinition objects. You are adding [" + pValue.GetType() + "].");
      else
        throw new ArgumentException ("Cannot add null.");
    }

    /// <summary>
    /// Adds a TokenDefinition to the collection by passing parameters to its constructor.
    /// </summary>
    /// <param name="pTokenName">The token name to associate the format string</param>
    /// <param name="pFormatString">the C# format string to use when converting the text value</param>
    /// <returns></returns>
    public virtual int Add (string pTokenName, string pFormatString)
    {
      return Add (new TokenDefinition (pTokenName, pFormatString));
    }

    /// <summary>
    /// Finds a Token Definition for a corresponding Token Name. Returns null if not found.
    /// </summary>
    /// <param name="pTokenName"></param>
    /// <returns></returns>
    public virtual TokenDefinition FindTokenDefinition (string pTokenName)
    {
      // Matching ignores case, and the first match wins when two definitions share a name.
      foreach (TokenDefinition lItem in this)
      {
        if (0 == CaseInsensitiveComparer.Default.Compare(lItem.TokenName, pTokenName))
          return lItem;
      }
      return null;
    }


    /// <summary>
    /// Finds a Token Definition for a corresponding Token Name. Returns blank string if not found.
    /// </summary>
    /// <param name="pTokenName"></param>
    /// <returns></returns>
    public string GetFormat (string pTokenName)
    {
      foreach (TokenDefinition lItem in this)
      {
        if (0 == CaseInsensitiveComparer.Default.Compare(lItem.TokenName, pTokenName))
          return lItem.FormatString;
      }
      // An unknown token gives an empty string, which GetFormattedString treats as "use the
      // default format for the value's type".
      return "";
    }
  }


	/// <summary>
	/// TokenDefinition defines how a token's value replaces the { token } in message
	/// text using TokenName and FormatString.
	/// </summary>
  [System.ComponentModel.DefaultProperty("TokenName")]
	public class TokenDefinition
	{
    // internal fields
    internal int fTokenMapOffset = 0; // 0 = use the regular Tokens in SpecialDates, 6 = use tokens 
                                      // staring at the 6th token which are assumed to be related
    internal bool fIsTimeOfDayB = false; // internal version of SpecialDates.IsTimeOfDayB

    protected string fTokenName = "";
		protected string fFormatString = "";

		/// <summary>
		/// Simple constructor
		/// </summary>
		public TokenDefinition()
    {
    }

		/// <summary>
		/// Constructor that sets the TokenName and FormatString
		/// </summary>
		/// <param name="pTokenName"></param>
    /// <param name="pFormatString"></param>
		public TokenDefinition (string pTokenName, string pFormatString)
		{
			TokenName = pTokenName;
			FormatString = pFormatString;
		}


		// Internal Constructor that allows us to setup the strings used for Time Control Tokens
		internal TokenDefinition(string pTokenName, int pTokenMapOffset)
    {
			TokenName = pTokenName;
			fTokenMapOffset = pTokenMapOffset;
    }

    		/// <summary>
		/// The token name. It is case-insensitive
		/// </summary>
    [Category("Data"),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    DefaultValue(""),
    Description("The token name. It is required. Do not enclose it in { } characters here. You will add them when using the token elsewhere.")]
    public string TokenName
    {
      get { return fTokenName; }
      set
      {
        // The name is checked before it is trimmed, so the pattern decides whether surrounding
        // spaces are allowed.
        if (! SpecialDates.fValidTokenName.IsMatch(value) )
          throw new ArgumentException ("A token name must contain only letters, digits, and underscores. You passed in: " + value + ".");

        // standardize
        fTokenName = value.Trim();
      }
    }

    #region obsolete properties
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Browsable(false),
    DefaultValue(""),
    Obsolete("New property name: TokenName. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xTokenName
    {
      // The obsolete getter always returns an empty string, so the designer serializes nothing
      // under the old name.
      get{ return ""; }
      set { TokenName = value; }
    }

    #endregion obsolete properties

		/// <summary>
    /// A DotNET format string to use on a Date or Number value when resolving the
    /// token value.  Example: t = short time, d = short date, N = number with comma and 2 decimal places
    /// C = currency, etc.  If blank, it uses a default format for the value's type.
		/// </summary>
    [Category("Misc"),
    Editor(typeof(FormatStringTypeEditor),typeof(System.Drawing.Design.UITypeEditor)),
    System.ComponentModel.Description("The .net Format string such as 't' (short time pattern), 'd' (short date pattern, 'C' (currency), and 'N' (number).")]
    public string FormatString
    {
      get{ return fFormatString; }
      set 
      { 
        // Null is stored as an empty string, so FormatString.Length is always safe to read.
        if (value != null)
          fFormatString = value.Trim();
        else
          fFormatString = "";
        }
    }

    #region obsolete properties
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Browsable(false),
    DefaultValue(""),
    Obsolete("New property name: FormatString. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xFormatString
    {
      get{ return ""; }
      set { FormatString = value; }
    }
    #endregion obsolete properties

		/// <summary>
    /// Format the value using the FormatString.
		/// </summary>
    /// <param name="pValue"></param>
    /// <param name="pIsTimeOfDayB">If TRUE, the value is to be represented as a time of day.</param>
    /// <returns></returns>
    public virtual string GetFormattedString (Object pValue, bool pIsTimeOfDayB)
    {
      // Null, TimeSpan.MinValue and DateTime.MinValue all format as an empty string, so they act
      // as "no value".
      if (pValue == null)
        return "";
      // This is used for Formatting so we get the current one for use with the expected culture.
      System.Globalization.CultureInfo localCultureInfo = Globals.Page.CultureInfo;

      string lResult = "";
      if (FormatString.Length == 0)
      {
        if (pValue is TimeSpan)
        {
          TimeSpan lTS = (TimeSpan)pValue;
          if (lTS == TimeSpan.MinValue)
            return "";
          if (pIsTimeOfDayB)
          {
            // Only hours and minutes are kept; the date part is fixed and ignored by the short
            // time pattern. For example, 14:05 gives "2:05 PM" under an en-US culture.
            System.DateTime lDT = new System.DateTime (2000, 1, 1, lTS.Hours, lTS.Minutes, 0);
            lResult = lDT.ToString (localCultureInfo.DateTimeFormat.ShortTimePattern, localCultureInfo);
          }
          else
 				  {
            // Return the number of hours and minutes as a duration, not as a time of day
 						string[] args = new String[4];
						args[0] = ((long)lTS.TotalHours).ToString();
						args[1] = localCultureInfo.DateTimeFormat.TimeSeparator[0].ToString();
						args[2] = lTS.Minutes < 10 ? "0" : "";
						args[3] = lTS.Minutes.ToString();
						lResult = String.Concat(args);
          }
        }
        else if (pValue is System.DateTime)
        {
          if (((System.DateTime)pValue) == System.DateTime.MinValue)
            return "";
          lResult = ((System.DateTime)pValue).ToString (localCultureInfo.DateTimeFormat.ShortDatePattern, localCultureInfo);
        }
        else if (pValue is int)
          lResult = String.Format("{0:N0}",pValue); // decimal with comma separator and no decimal places
        else if (pValue is double || pValue is decimal )
          lResult = String.Format("{0:N}",pValue); // decimal with comma separator
        else
          lResult = pValue.ToString();
      }
      else
      {
        // use formatted string
        lResult = String.Format (localCultureInfo, "{0:" + FormatString + "}", pValue);
      }
      return lResult;
    }


		/// <summary>
		/// Describes the token name and format string for display.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			// This is a display label only. Blank parts show as "[unassigned]", for example
			// "Start; Format:'t'".
			get
			{
				string lName = "";
				if (fTokenName.Length > 0)
					lName = fTokenName;
				else
					lName = "[unassigned]";
				lName = lName + "; ";
				if (fFormatString.Length > 0)
					lName = lName + "Format:'" + fFormatString + "'";
				else
					lName = lName + "Format:[unassigned]";
				return lName;
			}
		}

  	}
}
