/*
 * Holds the formatting settings for days that have special dates and turns one special date into
 * day-cell HTML. GetHTMLFormatting asks GetDayCellFormatter for the active cell formatter. That is
 * an override set through SetDayCellFormatter, or else one of five lazily created built-in
 * formatters chosen by Format. The chosen formatter writes the HTML, and ConvertDayTokens and
 * ConvertDescToken then replace its {DATE}, {1}, {LABEL} and {DESC} tokens. GetClientSideObject
 * writes the same settings into a script object. The date pattern and the looked-up separator are
 * cached on first use, and the x-prefixed properties pass sets through while their getters return
 * fixed defaults.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Xml.Serialization;
using System.Globalization;

namespace GarlaNia.DES
{
	/// <summary>
	/// The abstract component that provides formatting data for SpecialDates and its related classes.
	/// </summary>
	public abstract class BaseSpecialDatesFormatter
	{

	   /// <summary>
	   /// Set by the one-argument constructor, which rejects null, or by SetOwner; the
	   /// parameterless constructor leaves it null.
	   /// </summary>
	   protected BaseCalendar fOwner = null;
		
		protected DayCellFormatType fFormat = DayCellFormatType.Standard;
		protected StandardDayCellFormatter fStandardFormatter = null;
		protected DescriptionCellFormatter fDescriptionFormatter = null;
      protected RowCountCellFormatter fRowCountFormatter = null;
      protected TableCellFormatter fTableFormatter = null;
      protected CustomCellFormatter fCustomFormatter = null;

      /// <summary>
      /// Turned into a concrete pattern only once per instance, in ConvertDayTokens, so changing
      /// this after the first conversion does not affect server-side {DATE} output.
      /// </summary>
      protected DateFormat fDateTokenFormat = DateFormat.Short;
      protected MergedDescriptionFormat fMergedDescriptionFormat = MergedDescriptionFormat.Paragraph;
      protected string fCustomDescriptionSeparator = ";&nbsp;";
      protected string fCustomDescriptionSeparatorLookupID = "";
      /// <summary>
      /// Null means the lookup has not run yet; GetLookedUpCustomDescriptionSeparator fills it once
      /// and reuses it afterwards.
      /// </summary>
      protected string fLookedupCustomDescriptionSeparator = null;
      /// <summary>
      /// Zero disables truncation; the setter rejects negative values.
      /// </summary>
      protected int fTruncateDescriptionAt = 0;
      /// <summary>
      /// How far past fTruncateDescriptionAt the text may run before truncation happens, and how
      /// far a word may extend before it is cut mid-word.
      /// </summary>
      protected int fTruncateDescriptionSlack = 20;

      /// <summary>
      /// When non-null, this takes precedence over Format in GetDayCellFormatter, even when Format
      /// is None.
      /// </summary>
      protected BaseDayCellFormatter fOverrideFormatter = null;

      public BaseSpecialDatesFormatter(BaseCalendar pOwner)
      {
         if ( pOwner == null )
            throw new ArgumentException("pOwner parameter cannot be null.");
         fOwner = pOwner; 
      }

      /// <summary>
      /// Leaves fOwner null until SetOwner is called.
      /// </summary>
      public BaseSpecialDatesFormatter() {}

      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public BaseCalendar Owner { get {return fOwner;} }
      /// <summary>
      /// No null check here, unlike the constructor.
      /// </summary>
      internal void SetOwner(BaseCalendar pOwner) { fOwner = pOwner; }

      [Category("General"), NotifyParentProperty(true), DefaultValue(DayCellFormatType.Standard)]
      [Description("Selects the type of DayCellFormatter that will be used.")]
      public virtual DayCellFormatType Format { get {return fFormat;} set { fFormat = value; } }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(DayCellFormatType.Standard)]
      [Obsolete("New property name: Format. This name still works for SET but not for GET.")]
      public DayCellFormatType xFormat { get {return DayCellFormatType.Standard;} set { Format = value; } }


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public virtual StandardDayCellFormatter StandardFormatter { 
         get 
         {
            // Created on first read with this instance as its parent; later reads return the same
            // object, so settings made on it persist.
            if ( fStandardFormatter == null )
               fStandardFormatter = new StandardDayCellFormatter(this);
            return fStandardFormatter;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("New property name: StandardFormatter. This name still works except in the ASP.NET Declarative Syntax.")]
      public StandardDayCellFormatter xStandardFormatter { get { return StandardFormatter; } }

		[Category("General"), NotifyParentProperty(true), MergableProperty(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
      [Description("Controls the formatting when Format=Description.")]
		public virtual DescriptionCellFormatter DescriptionFormatter {get {
         // Created lazily like StandardFormatter; because it is persisted as inner-property
         // content, reading it during serialization also creates it.
         if ( fDescriptionFormatter == null )
            fDescriptionFormatter = new DescriptionCellFormatter(this);
         return fDescriptionFormatter;
      } }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("New property name: DescriptionFormatter. This name still works except in the ASP.NET Declarative Syntax.")]
      public DescriptionCellFormatter xDescriptionFormatter { get { return DescriptionFormatter; } }

      [Category("General"), NotifyParentProperty(true), MergableProperty(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
      [Description("Controls the formatting when Format=RowCount.")]
      public virtual RowCountCellFormatter RowCountFormatter
      {
         get
         {
            // Same lazy single-instance pattern as StandardFormatter.
            if ( fRowCountFormatter == null )
               fRowCountFormatter = new RowCountCellFormatter(this);
            return fRowCountFormatter;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("New property name: RowCountFormatter. This name still works except in the ASP.NET Declarative Syntax.")]
      public RowCountCellFormatter xRowCountFormatter { get { return RowCountFormatter; } }

      [Category("General"), NotifyParentProperty(true), MergableProperty(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
      [Description("Controls the formatting when Format=Table.")]
      public virtual TableCellFormatter TableFormatter
      {
         get
         {
            // Same lazy single-instance pattern as StandardFormatter.
            if ( fTableFormatter == null )
               fTableFormatter = new TableCellFormatter(this);
            return fTableFormatter;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("New property name: TableFormatter. This name still works except in the ASP.NET Declarative Syntax.")]
      public TableCellFormatter xTableFormatter { get { return TableFormatter; } }

      [Category("General"), NotifyParentProperty(true), MergableProperty(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
      [Description("Controls the formatting when Format=Custom.")]
      public virtual CustomCellFormatter CustomFormatter
      {
         get
         {
            // Same lazy single-instance pattern as StandardFormatter.
            if ( fCustomFormatter == null )
               fCustomFormatter = new CustomCellFormatter(this);
            return fCustomFormatter;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("New property name: CustomFormatter. This name still works except in the ASP.NET Declarative Syntax.")]
      public CustomCellFormatter xCustomFormatter { get { return CustomFormatter; } }

      [Category("Token Format"), DefaultValue(DateFormat.Short)]
      [Description("The format applied to the {DATE} token.")]
      public virtual DateFormat DateTokenFormat { 
         get {return fDateTokenFormat;}
         set {fDateTokenFormat = value;}
      }

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(DateFormat.Short)]
		[Obsolete("New property name: DateTokenFormat. This name still works for SET but not for GET.")]
      public DateFormat xDateTokenFormat { 
         get {return DateFormat.Short;}
         set {DateTokenFormat = value;}
      }

      [Category("Description Token"), DefaultValue( MergedDescriptionFormat.Paragraph )]
      [Description("When multiple descriptions are merged, this describes how to format them so they appear separately.")]
      public virtual MergedDescriptionFormat MergedDescriptionFormat { 
         get {return fMergedDescriptionFormat;}
         set {fMergedDescriptionFormat = value;}
      }

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(MergedDescriptionFormat.Paragraph) ]
		[Obsolete("New property name: DateTokenFormat. This name still works for SET but not for GET.")]
      public MergedDescriptionFormat xMergedDescriptionFormat { 
         get { return MergedDescriptionFormat.Paragraph;}
         set { MergedDescriptionFormat = value;}
      }

      /// <summary>
      /// Use CustomDescriptionSeparatorLookupID for a safer method that uses the localizer resource file
      /// </summary>
      [Localizable(true), DefaultValue(";&nbsp;")]
      [Description("When MergedDescriptionFormat = Custom, this HTML is used as the separator between descriptions.")]
      [Category("Description Token"), Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public virtual string CustomDescriptionSeparator { 
         get {return fCustomDescriptionSeparator;}
         // Surrounding whitespace is removed, so " ;&nbsp; " is stored as ";&nbsp;".
         set {fCustomDescriptionSeparator = value.Trim();}
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
      [Obsolete("New property name: CustomDescriptionSeparator. This name still works for SET but not for GET.")]
      public string xCustomDescriptionSeparator { 
         get {return "";}
         set {CustomDescriptionSeparator = value;}
      }

      [DefaultValue(""), NotifyParentProperty(true)]
		[Description("Alternative to CustomDescriptionSeparator used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [Category("Description Token")]
      public virtual string CustomDescriptionSeparatorLookupID { 
         get {return fCustomDescriptionSeparatorLookupID;}
         set {fCustomDescriptionSeparatorLookupID = value;}
      }

		public virtual string GetLookedUpCustomDescriptionSeparator()
		{
			// Passes the lookup ID, the directly set separator and the DateTime group; the result
			// is cached, so later changes to either property are not picked up by this instance.
			if (fLookedupCustomDescriptionSeparator == null)
				fLookedupCustomDescriptionSeparator = StringLookup.StringIDLookup(CustomDescriptionSeparatorLookupID, CustomDescriptionSeparator, StringLookup.StringLookupGroup.DateTime);
			return fLookedupCustomDescriptionSeparator;
		}

      [Category("Description Token"), DefaultValue(0)]
      [Description("Truncates the text from the {DESC} token after this many characters. Not used when 0.")]
      public virtual int TruncateDescriptionAt { 
         get {return fTruncateDescriptionAt;}
         set {
            // Zero is allowed and means no truncation.
            if ( value < 0 ) throw new ArgumentException("TruncateDescriptionAt must be 0 or higher.");
            fTruncateDescriptionAt = value;}
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(0)]
      [Obsolete("New property name: TruncateDescriptionAt. This name still works for SET but not for GET.")]
      public int xTruncateDescriptionAt { 
         get {return 0;}
         set {TruncateDescriptionAt = value;}
      }

      [Category("Description Token"), DefaultValue(20)]
      [Description("When using TruncateDescriptionAt, this will prevent truncation if the overall text exceeds TruncateDescriptionAt by no more than this many characters. It helps truncate only when the text is much larger than TruncateDescriptionAt.")]
      public virtual int TruncateDescriptionSlack { 
         get {return fTruncateDescriptionSlack;}
         set {
            // Zero is allowed; with zero slack, TruncateDescription always cuts at exactly
            // TruncateDescriptionAt characters.
            if ( value < 0 ) throw new ArgumentException("TruncateDescriptionSlack must be 0 or higher.");
            fTruncateDescriptionSlack = value;}
      }

      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(20)]
      [Obsolete("New property name: TruncateDescriptionSlack. This name still works for SET but not for GET.")]
      public int xTruncateDescriptionSlack { 
         get {return 20;}
         set {TruncateDescriptionSlack = value;}
      }



      /// <summary>
      /// Returns the object that has the primary task of converting SpecialDates information into HTML and text.
      /// 
      /// If an override formatter is defined, it is returned. Otherwise, for Format != None, it returns one of the built-in
      /// DayCellFormatters.
      /// </summary>
      /// <remarks>
      /// Well-equipped BaseSpecialDatesFormatter derived classes can override this method or <see cref="SetDayCellFormatter"/> to return the BaseDayCellFormatter
      /// they want to use for formatting.
      /// </remarks>
      public virtual BaseDayCellFormatter GetDayCellFormatter()
      {
         if ( fOverrideFormatter != null ) return fOverrideFormatter;
         // An enum value not listed below falls through to the final return null.
         switch ( Format )
         {
            case DayCellFormatType.Standard: return StandardFormatter;
            case DayCellFormatType.Description: return DescriptionFormatter;
            case DayCellFormatType.RowCount: return RowCountFormatter;
            case DayCellFormatType.Table: return TableFormatter;
            case DayCellFormatType.Custom: return CustomFormatter;
            // With no formatter, GetHTMLFormatting returns "" and GetClientSideObject returns ""
            // without defining any JavaScript.
            case DayCellFormatType.None: return null;
         }
         return null;
      }

      /// <summary>
      /// Allows the BaseSpecialDatesFormatter derived class to assign a customized BaseDayCellFormatter that will be used
      /// by GetDayCellFormatter
      /// </summary>
      public virtual void SetDayCellFormatter(BaseDayCellFormatter pOverrideFormatter)
      {
         fOverrideFormatter = pOverrideFormatter;
      }



      /// <summary>
      /// Each derived class supplies its name; the cell formatter returns "DayCellFormatter".
      /// </summary>
      internal abstract String GetPropertyName();

      /// <summary>
      /// Return the server-side HTML that is used to mark up the day cell
      /// </summary>
      public virtual String GetHTMLFormatting(SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate)
      {
         // Virtual, so a derived class that overrides GetDayCellFormatter changes which formatter
         // renders here.
         BaseDayCellFormatter bdcf = this.GetDayCellFormatter();
         if ( bdcf == null ) return "";

         // The formatter receives this instance, so it can read the settings defined here; token
         // replacement runs afterwards on its output.
         String lstrHTML = bdcf.GetHTMLFormatting(this, pSpecialDates, pItem, pDate);
         lstrHTML = ConvertDayTokens(pSpecialDates, pItem, pDate, lstrHTML);
         return lstrHTML;
      }

      /// <summary>
      /// Filled on the first ConvertDayTokens call from DateTokenFormat and the page culture at
      /// that moment; later changes to either are not reflected in this instance.
      /// </summary>
      private string fTokenDateFormat = null;

      /// <summary>
      /// Called by GetHTMLFormatting, this handles converting the tokens in the DayText.
      /// </summary>
      protected virtual String ConvertDayTokens(SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate, String pOriginalHTML)
      {
         if ( fTokenDateFormat == null )
            fTokenDateFormat = ClientSideCultureInfo.GetDateFormatPattern(DateTokenFormat, Globals.Page.CultureInfo.DateTimeFormat);

         // A cheap guard: HTML without any '{' skips all replacements, including description
         // truncation.
         if ( pOriginalHTML.IndexOf("{") > -1 )
         {
            pOriginalHTML = pOriginalHTML.Replace("{DATE}", pDate.ToString(fTokenDateFormat));
            // {1} and {LABEL} are synonyms, and both become the item's Label.
            pOriginalHTML = pOriginalHTML.Replace("{1}", pItem.Label);
            pOriginalHTML = pOriginalHTML.Replace("{LABEL}", pItem.Label);

            // Runs whenever any brace is present, even if {DESC} is absent; in that case the
            // truncation work has no visible effect.
            pOriginalHTML = ConvertDescToken(pOriginalHTML, pItem);
         }
         return pOriginalHTML;
      }

      /// <summary>
      /// Static method that truncates the text to the indicated point, but not in the middle of a word
      /// </summary>
      public static string TruncateDescription(string pOriginalHTML, int pTruncateAt, int pTruncateSlack)
      {
         string lstrText = pOriginalHTML;
			// Only text longer than TruncateAt plus Slack is touched. With TruncateAt 5 and Slack
			// 3, text of 8 characters or fewer is returned unchanged.
			if( pTruncateAt > 0 && lstrText.Length > pTruncateSlack + pTruncateAt )
			{
				// A letter or digit at the cut point means the cut would split a word, so the code
				// scans forward for the word's end instead of cutting there.
				if (Char.IsLetterOrDigit(lstrText[pTruncateAt]) && pTruncateSlack > 0)
				{
					// Example: "Holidays are fun" with TruncateAt 5 and Slack 3. Index 5 is 'a'.
					// The scan passes 'y' and 's' at 6 and 7, finds the space at 8 and keeps
					// "Holidays".
					int i = pTruncateAt+1;
					while (i > -1 && i < lstrText.Length)
					{
						if (Char.IsLetterOrDigit(lstrText[i]))
						{
							// A word still running past index TruncateAt+Slack is cut mid-word.
							// "Supercalifragilistic" with 5 and 3 becomes "Supercali", cut at
							// index 9.
							if (i > pTruncateSlack + pTruncateAt)
							{
								lstrText = lstrText.Substring(0, i);
								i = -1;
							}
							else
								i++;
						}
						else
						{
							lstrText = lstrText.Substring(0, i);
							i = -1;
						}
					}
				}
            else
            {
               // Reached when the cut point is not inside a word or Slack is 0. Trailing spaces
               // and the brace and pipe characters are trimmed, so a half-cut "{|}" merge marker
               // is not left behind.
               lstrText = lstrText.Substring(0, pTruncateAt);
				
               char[] lTrimChars = {' ', '{', '|', '}'};
               lstrText = lstrText.TrimEnd(lTrimChars);
            }
            // Compares lengths because the scan can end without cutting. With 5 and 3, a
            // nine-letter word lets i reach the string's end, so the text stays whole and gets no
            // ellipsis.
            if ( lstrText.Length < pOriginalHTML.Length)
               lstrText += "&hellip;";
			}
         return lstrText;
      }

      protected virtual string ConvertDescToken(string pOriginalHTML, BaseSpecialDate pItem)
      {
         // Truncation runs before merge markers are replaced, so each "{|}" counts as three
         // characters toward the limit. This reads the fields directly, bypassing any overridden
         // properties.
         String lstrText = TruncateDescription(pItem.Description, fTruncateDescriptionAt, fTruncateDescriptionSlack);

         // Without a merge marker, the truncated text is inserted as it is.
         if ( lstrText.Length > 0 && lstrText.IndexOf("{|}") > -1 )
         {
            switch ( this.MergedDescriptionFormat )
            {
               case MergedDescriptionFormat.NewLine: 	lstrText = lstrText.Replace("{|}", "<br />"); break;
               // For example, "A{|}B" becomes "<p>A<p /><p>B</p>".
               case MergedDescriptionFormat.Paragraph: 	lstrText = "<p>" + lstrText.Replace("{|}", "<p /><p>")+"</p>"; break;
               case MergedDescriptionFormat.Ellipsis: 	lstrText = lstrText.Replace("{|}", "&hellip;"); break;
					// Uses the cached looked-up separator, the same value sent to the client as
					// MrgCst.
					case MergedDescriptionFormat.Custom:		lstrText = lstrText.Replace("{|}", this.GetLookedUpCustomDescriptionSeparator()); break;
            }
         }
         // Every {DESC} occurrence gets the same text.
         return pOriginalHTML.Replace("{DESC}", lstrText);
      }

      /// <summary>
      /// Returns an instance of the DateCellFormatter that was used on the server.
      /// </summary>
      protected internal virtual String GetClientSideObject(SpecialDates pSpecialDates)
      {
         BaseDayCellFormatter bdcf = this.GetDayCellFormatter();
         if ( bdcf == null ) return "";

         // The formatter's JavaScript is defined before the object is built, and only when a
         // formatter exists.
         bdcf.DefineJavaScript(pSpecialDates);
         
         ScriptBuilder lScript = new ScriptBuilder();
         // The object is opened, filled with the shared properties and then the formatter's own
         // properties, and closed by EndElement; these calls must stay in this order.
         lScript.StartObject();
         // Virtual, so derived classes such as the cell formatter add their own values here (the
         // tooltip as TTp).
         DefineScriptObjectProperties(pSpecialDates, lScript);
         bdcf.DefineScriptObjectProperties(this, pSpecialDates, lScript);

         lScript.EndElement();

         return lScript.GetScript();
      }

      /// <summary>
      /// The derived class calls this one to allow the core BaseSpecialDatesFormatter properties
      /// to be defined in the ScriptBuilder
      /// </summary>
      protected virtual void DefineScriptObjectProperties(SpecialDates pSpecialDates, ScriptBuilder pScript )
      {
         // Computed afresh from DateTokenFormat and the page culture, not taken from the
         // fTokenDateFormat cache used on the server.
         ClientSideCultureInfo.AddDateFormatToScriptBuilder(DateTokenFormat, "TknPat", "TknFmt", pScript, Globals.Page.CultureInfo.DateTimeFormat);
			// Sent as the enum's integer value, so the client-side code must use the same
			// numbering.
			pScript.RegisterValue("MrgFmt", System.Convert.ToInt32(MergedDescriptionFormat));
			// The separator is only sent when it is used, that is, when the format is Custom.
			if (MergedDescriptionFormat == MergedDescriptionFormat.Custom)
				pScript.RegisterValue("MrgCst", GetLookedUpCustomDescriptionSeparator());
			// The raw fields are sent, matching what ConvertDescToken uses on the server.
			pScript.RegisterValue("TrcDsc", fTruncateDescriptionAt);
			pScript.RegisterValue("TrcSlk", fTruncateDescriptionSlack);
      }
   }
}
