using System.Collections;
using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// Represents a single row of output for a time of day. Each instance can represent an arbitrary collection of tokens
	/// to be replaced with its output.
	/// </summary>
	public class TimeRow : Object
	{
    /// <summary>
    /// The name of the token that represents the time of day. The default is TIME
    /// </summary>
    public static string TimeTokenName
    {
      // The token names are static, so a change applies to every TimeRow in the process.
      get { return fTimeTokenName; }
      set {
        // The name is trimmed before it is checked and stored, so " TIME " is stored as "TIME".
        string s = value.Trim();
        // Braces are rejected first, then empty names. Either way the old name is kept.
        TestTokenName(s);
        if (s.Length > 0)
          fTimeTokenName = s;
        else
          throw new ArgumentException("TimeTokenName must be assigned to string with at least one character.");
      }
    }
    [Obsolete ("New property name: TimeTokenName. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public static string xTimeTokenName
    {
      get { return TimeTokenName; }
      set { TimeTokenName = value; }
    }

    /// <summary>
    /// The name of the token that represents the end of a time range. The default is ENDTIME.
    /// </summary>
    public static string EndTimeTokenName
    {
      get { return fEndTimeTokenName; }
      set {
        string s = value.Trim();
        TestTokenName(s);
        if (s.Length > 0)
          fEndTimeTokenName = s;
        else
          throw new ArgumentException("EndTimeTokenName must be assigned to string with at least one character.");
      }
    }
    [Obsolete ("New property name: EndTimeTokenName. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public static string xEndTimeTokenName
    {
      get { return EndTimeTokenName; }
      set { EndTimeTokenName = value; }
    }

    /// <summary>
    /// The name of the token that represents the duration within a time range. The default is DURATION
    /// </summary>
    public static string DurationTokenName
    {
      get { return fDurationTokenName; }
      set {
        string s = value.Trim();
        TestTokenName(s);
        if (s.Length > 0)
          fDurationTokenName = s;
        else
          throw new ArgumentException("DurationTokenName must be assigned to string with at least one character.");
      }
    }
    [Obsolete ("New property name: DurationTokenName. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public static string xDurationTokenName
    {
      get { return DurationTokenName; }
      set { DurationTokenName = value; }
    }

    /// <summary>
    /// The name of the token that represents a description of the time slot. The default is TIMEDESC
    /// </summary>
    public static string TimeDescTokenName
    {
      get { return fTimeDescTokenName; }
      set {
        string s = value.Trim();
        TestTokenName(s);
        if (s.Length > 0)
          fTimeDescTokenName = s;
        else
          throw new ArgumentException("TimeDescTokenName must be assigned to string with at least one character.");
      }
    }
    [Obsolete ("New property name: TimeDescTokenName. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public static string xTimeDescTokenName
    {
      get { return TimeDescTokenName; }
      set { TimeDescTokenName = value; }
    }

    
    protected static string fTimeTokenName = "TIME";
    protected static string fEndTimeTokenName = "ENDTIME";
    protected static string fDurationTokenName = "DURATION";
    protected static string fTimeDescTokenName = "TIMEDESC";

    /// <summary>
    /// One full day, used to wrap derived times and durations past midnight.
    /// </summary>
    internal static TimeSpan f24Hrs = new TimeSpan(24,0,0);

    protected Object fDataSourceRow;
    /// <summary>
    /// Set by TimeRowCollection from its counter, so it records the order rows were added rather
    /// than their index.
    /// </summary>
    protected internal int fAddPosition;

    /// <summary>
    /// Construct a TimeRow.
    /// </summary>
		public TimeRow ()
		{
		}
    /// <summary>
    /// Construct a TimeRow and set the Time.
    /// </summary>
    /// <param name="pTime">The time for this row.</param>
    public TimeRow(TimeSpan pTime)
    {
      Time = pTime;
    }
    /// <summary>
    /// Construct a TimeRow and set the Time.
    /// </summary>
    /// <param name="pDateTime">The time for this row. Only the time part is kept.</param>
    public TimeRow(DateTime pDateTime)
    {
      Time = pDateTime.TimeOfDay;
    }

    /// <summary>
    /// TimeSpan.MinValue marks a field as unset. GetValue derives an unset field from the other
    /// two.
    /// </summary>
    protected TimeSpan fTime = TimeSpan.MinValue;
    protected TimeSpan fEndTime = TimeSpan.MinValue;
    protected TimeSpan fDuration  = TimeSpan.MinValue;
    protected string fCssClass = "";
    /// <summary>
    /// The time to display as a TimeSpan. If this is assigned TimeSpan.MinValue and EndTime and Duration are present,
    /// Time is calculated as EndTime - Duration.
    /// </summary>
    public TimeSpan Time
    {
      get { return fTime; }
      set { fTime = value; }
    }
    [Obsolete ("New property name: Time. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public TimeSpan xTime
    {
      get { return Time; }
      set { Time = value; }
    }

    /// <summary>
    /// The ending time for this row.
    /// </summary>
    public TimeSpan EndTime
    {
      get { return fEndTime; }
      set { fEndTime = value; }
    }
    [Obsolete ("New property name: EndTime. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public TimeSpan xEndTime
    {
      get { return EndTime; }
      set { EndTime = value; }
    }


    /// <summary>
    /// The duration between Time and EndTime.
    /// </summary>
    public TimeSpan Duration
    {
      get {return fDuration;}
      set {fDuration = value;}
    }
    [Obsolete ("New property name: Duration. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public TimeSpan xDuration
    {
      get { return Duration; }
      set { Duration = value; }
    }

    /// <summary>
    /// Assign a CSS Class to give special formatting to this TimeRow's cell when its rendered.
    /// </summary>
    public string CssClass
    {
      get { return fCssClass; }
      // The value is trimmed before it is stored.
      set { fCssClass = value.Trim(); }
    }
    [Obsolete ("New property name: CssClass. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public string xCssClass
    {
      get { return CssClass; }
      set { CssClass = value; }
    }

    private Hashtable fValues = new Hashtable();
    /// <summary>
    /// Provides access to the Hashtable containing all the tokens and values, including those in the data source.
    /// </summary>
    protected internal Hashtable Values
    {
      get { return fValues; }
    }

    /// <summary>
    /// Assign the data source row this TimeRow is generated from.
    /// </summary>
    // This makes the designer ignore it.
    [
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
      System.ComponentModel.Browsable(false)]
    public virtual object DataSourceRow
    {
      get {return fDataSourceRow;}
      set {fDataSourceRow = value;}
    }

    /// <summary>
    /// Overridable method to fetch a replacement token value.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <returns>The value to use. If null, the token is ignored</returns>
    public virtual object GetValue(string pTokenName)
    {
      // Each built-in token returns the stored value when it is set. Otherwise it is derived from
      // the other two fields, or returns MinValue when fewer than two are set. Token names are
      // compared with ordinal, case-sensitive equality.
      TimeSpan blank = TimeSpan.MinValue;
      if (pTokenName == fTimeTokenName)
      {
        if (fTime != blank)
          return fTime;
        else
          if (fEndTime != blank && fDuration != blank)
          {
            //the END TIME and duration are assigned.
            TimeSpan ts = fEndTime.Subtract(fDuration);
            // Wraps back across midnight. Example: EndTime 01:00 with Duration 2h gives -01:00,
            // and adding 24h gives 23:00.
            if (ts < TimeSpan.Zero)
              return ts.Add(f24Hrs);
            else
              return ts;  
          }
          else
            return blank;
      }
      else 
        if (pTokenName == fEndTimeTokenName)
      {
        if (fEndTime != blank)
          return fEndTime;
        else
          if (fTime != blank && fDuration != blank)
        {
          //the TIME and duration are assigned.
          TimeSpan ts = fTime.Add(fDuration);
          // Wraps forward across midnight. Example: Time 23:00 plus Duration 2h gives 25:00, which
          // becomes 01:00. A sum of exactly 24:00 is returned unchanged.
          if (ts > f24Hrs)
            return ts.Subtract(f24Hrs);
          else
            return ts;
        }
        else
          return blank;
      }
      else 
        if (pTokenName == fDurationTokenName)
      {
        if (fDuration != blank)
          return fDuration;
        else
          if (fTime != blank && fEndTime != blank)
        {
          //the TIME and END TIME are assigned.
          TimeSpan ts = fEndTime.Subtract(fTime);
          // A range that crosses midnight. Example: Time 22:00 to EndTime 02:00 gives -20h, and
          // 24h minus 20h gives 4h.
          if (ts < TimeSpan.Zero)
            return f24Hrs.Subtract(ts.Negate());
          else
            return ts;
        }
        else
          return blank;
      }
      else
        return Values[pTokenName];
    }

    /// <summary>
    /// Overridable method to assign a replacement token value. Use pValue.ToString() to convert an object to a string.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, Object pValue)
    {
      TestTokenName(pTokenName);
      // The built-in token names can be stored here, but GetValue never reads Values for them, so
      // such entries have no effect.
      Values[pTokenName] = pValue;
    }

    /// <summary>
    /// Overridable method to assign a replacement token value with a string argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, string pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }

    /// <summary>
    /// Overridable method to assign a replacement token value with a DateTime argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, DateTime pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }
    /// <summary>
    /// Overridable method to assign a replacement token value with a TimeSpan argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, TimeSpan pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }

    /// <summary>
    /// Overridable method to assign a replacement token value with an int argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, int pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }
    /// <summary>
    /// Overridable method to assign a replacement token value with a double argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, double pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }
    /// <summary>
    /// Overridable method to assign a replacement token value with a char argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, char pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }
    /// <summary>
    /// Overridable method to assign a replacement token value with a decimal argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, decimal pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }
    /// <summary>
    /// Overridable method to assign a replacement token value with a bool argument.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    /// <param name="pValue">The value to use</param>
    public virtual void SetValue(string pTokenName, bool pValue)
    {
      TestTokenName(pTokenName);
      Values[pTokenName] = pValue;
    }

    /// <summary>
    ///  Overridable method to remove a token.
    /// </summary>
    /// <param name="pTokenName">The token name</param>
    public virtual void RemoveToken(string pTokenName)
    {
      Values.Remove(pTokenName);
    }

    /// <summary>
    /// Checks a string to validate it can be used as a token name. Some characters are not permitted.
    /// </summary>
    /// <param name="pTokenName">The token name to check.</param>
    public static void TestTokenName(string pTokenName)
    {
      // Braces are rejected, likely because they delimit tokens in templates. The check runs on
      // whatever string is passed, with no trimming.
      if (pTokenName.IndexOf("{") >= 0 || pTokenName.IndexOf("}") >= 0)
        throw new ArgumentException("The token named " + pTokenName + " cannot contain these characters: { and }.");
    }

	}
}
