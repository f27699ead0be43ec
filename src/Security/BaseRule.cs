using System;
using System.Web;
using System.ComponentModel;   // used for attributes
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Xml.Serialization;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Base class for all <see cref="PageSecurityValidator.ParameterRules" /> and <see cref="PageSecurityValidator.CookieRules" />, contains basic properties
	/// that are independent of querystring overrides.
	/// </summary>
	[DefaultProperty("Name")]
	public abstract class BaseRule : ICloneable
	{
		protected string fName = "";
		protected InputDataType fDataType;
		protected string fMinimum = "";
		protected string fMaximum = "";
		protected string fTypeFormatting = "";
		protected bool fCharacterSetFiltering = false;
		protected bool fPermitLettersUppercase = true;
		protected bool fPermitLettersLowercase = true;
		protected bool fPermitDigits = true;
		protected bool fPermitSpace = true;
		protected bool fPermitEnter = false;
		protected string fPermitTheseCharacters = "";
		protected bool fPermitSQLAttackChars = false;
		protected bool fPermitScriptAttackChars = false;
		protected bool fBlankValueAllowed = false;
		protected bool fDetectInjection = true;
		protected SQLDetectionLevel fSQLDetectionLevel = SQLDetectionLevel.High;
		protected HTMLTagMode fHTMLTagMode;
		protected string fHTMLTags = "";

		public BaseRule()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pName">Name of parameter or cookie</param>
		public BaseRule(string pName)
		{
		  Name = pName;
		}

		/// <summary>
		/// Constructor that assigns all properties except for those used when 
		/// there are overrides for querystrings. The signature changes after each release
		/// after version 4.0 to include new properties, but maintain the methods previously
		/// established. You must add new properties at the end of the signature from the last
		/// version released.
		/// </summary>
		/// <param name="pName">Same as setting the <see cref="Name" />.</param>
		/// <param name="pDataType">Same as setting the <see cref="DataType" />.</param>
		/// <param name="pTypeFormatting">Same as setting the <see cref="TypeFormatting" />.</param>
		/// <param name="pMinimum">Same as setting the <see cref="Minimum" />.</param>
		/// <param name="pMaximum">Same as setting the <see cref="Maximum" />.</param>
		/// <param name="pBlankValueAllowed">Same as setting the <see cref="BlankValueAllowed" />.</param>
		/// <param name="pDetectInjection">Same as setting the <see cref="DetectInjection" />.</param>
		/// <param name="pSQLDetectionLevel">Same as setting the <see cref="SQLDetectionLevel" />.</param>
		/// <param name="pHTMLTagMode">Same as setting the <see cref="HTMLTagMode" />.</param>
		/// <param name="pHTMLTags">Same as setting the <see cref="HTMLTags" />.</param>
		/// <param name="pCharacterSetFiltering">Same as setting the <see cref="CharacterSetFiltering" />.</param>
		/// <param name="pPermitLettersUppercase">Same as setting the <see cref="PermitLettersUppercase" />.</param>
		/// <param name="pPermitLettersLowercase">Same as setting the <see cref="PermitLettersLowercase" />.</param>
		/// <param name="pPermitDigits">Same as setting the <see cref="PermitDigits" />.</param>
		/// <param name="pPermitSpace">Same as setting the <see cref="PermitSpace" />.</param>
		/// <param name="pPermitEnter">Same as setting the <see cref="PermitEnter" />.</param>
		/// <param name="pPermitSQLAttackChars">Same as setting the <see cref="PermitSQLAttackChars" />.</param>
		/// <param name="pPermitScriptAttackChars">Same as setting the <see cref="PermitScriptAttackChars" />.</param>
		/// <param name="pPermitTheseCharacters">Same as setting the <see cref="PermitTheseCharacters" />.</param>
		public BaseRule(string pName,
			InputDataType pDataType, string pTypeFormatting, string pMinimum, string pMaximum,
		  bool pBlankValueAllowed,
		  bool pDetectInjection, SQLDetectionLevel pSQLDetectionLevel,
		  HTMLTagMode pHTMLTagMode, string pHTMLTags,
		  bool pCharacterSetFiltering, bool pPermitLettersUppercase, bool pPermitLettersLowercase, bool pPermitDigits,
		  bool pPermitSpace, bool pPermitEnter, bool pPermitSQLAttackChars, bool pPermitScriptAttackChars,
		  string pPermitTheseCharacters) : this(pName)
		{
		  DataType = pDataType;
		  TypeFormatting = pTypeFormatting;
		  Minimum = pMinimum;
		  Maximum = pMaximum;
		  BlankValueAllowed = pBlankValueAllowed;

		  DetectInjection = pDetectInjection;
		  SQLDetectionLevel = pSQLDetectionLevel;
		  HTMLTagMode = pHTMLTagMode;
		  HTMLTags = pHTMLTags;

		  CharacterSetFiltering = pCharacterSetFiltering;
		  PermitLettersUppercase = pPermitLettersUppercase;
		  PermitLettersLowercase = pPermitLettersLowercase;
		  PermitDigits = pPermitDigits;
		  PermitSpace = pPermitSpace;
		  PermitTheseCharacters = pPermitTheseCharacters;
		  PermitSQLAttackChars = pPermitSQLAttackChars;
		  PermitScriptAttackChars = pPermitScriptAttackChars;
		  PermitEnter = pPermitEnter;
		}

		public abstract object Clone();

		[Description( "The name of the parameter within the querystring or cookie. Case insensitive. Required." ),
		Category( " Name" )]
		public virtual string Name
		{
		  get { return fName; }
			// Trims on assignment, so leading or trailing blanks never reach the lookup; a null
			// value throws here because Trim is called on it.
			set { fName = value.Trim(); }
		}


		[DefaultValue( InputDataType.Ignore ),
		Category( "Tampering" ),
		Description( "The data type to validate. The data types String, Date, and Enumerated use the TypeFormatting property to assist in validation." )]
		public InputDataType DataType
		{
			get { return fDataType; }
			set { fDataType = value; }
		}

		[Description( "When the DataType is Integer or Decimal and this is assigned, it is converted into a value used as a minimum of a range. When DataType=String, this is the minimum length."),
		DefaultValue( "")]
		[Category("Tampering")]
		public string Minimum
		{
		  get { return fMinimum; }
		  set { fMinimum = value; }
		}

		[DefaultValue( "" )]
		[Category( "Tampering" )]
		[Description( "When the DataType is Integer or Decimal and this is assigned, it is converted into a value used as a maximum of a range. When DataType=String, this is the maximum length." )]
		public string Maximum
		{
		  get { return fMaximum; }
		  set { fMaximum = value; }
		}

		[Category( "Tampering" )]
		[Description( "Assists in validating the data types. For String, enter a regular expression. For Date, enter a ShortDatePattern. For Enumerated, enter a semicolon delimited list." )]
		[DefaultValue( "" )]
		public string TypeFormatting
		{
		  get { return fTypeFormatting; }
		  set { fTypeFormatting = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String, this enables the characterset filtering properties. Those properties names start with 'Permit'." )]
		[DefaultValue( false )]
		public bool CharacterSetFiltering
		{
			get { return fCharacterSetFiltering; }
			set { fCharacterSetFiltering = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits uppercase letters." )]
		[DefaultValue( true )]
		public bool PermitLettersUppercase
		{
			get { return fPermitLettersUppercase; }
			set { fPermitLettersUppercase = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits lowercase letters." )]
		[DefaultValue( true )]
		public bool PermitLettersLowercase
		{
			get { return fPermitLettersLowercase; }
			set { fPermitLettersLowercase = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits digits." )]
		[DefaultValue( true )]
		public bool PermitDigits
		{
			get { return fPermitDigits; }
			set { fPermitDigits = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits space characters." )]
		[DefaultValue( true )]
		public bool PermitSpace
		{
		  get { return fPermitSpace; }
		  set { fPermitSpace = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits Enter." )]
		[DefaultValue( false )]
		public bool PermitEnter
		{
		  get { return fPermitEnter; }
		  set { fPermitEnter = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits the single quote ('), minus (-), and semicolon (;) characters." )]
		[DefaultValue( false )]
		public bool PermitSQLAttackChars
		{
			get { return fPermitSQLAttackChars; }
			set { fPermitSQLAttackChars = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits these characters: < and >." )]
		[DefaultValue( false )]
		public bool PermitScriptAttackChars
		{
			get { return fPermitScriptAttackChars; }
			set { fPermitScriptAttackChars = value; }
		}

		[Category( "Tampering: String CharacterSet" )]
		[Description( "When DataType=String and CharacterSetFiltering is true, this is a characterset filter that permits any character that you enter here." )]
		[DefaultValue( "" )]
		public string PermitTheseCharacters
		{
			get { return fPermitTheseCharacters; }
			set { fPermitTheseCharacters = value; }
		}

		[Category("Tampering" )]
		[Description( "When true, the value associated with this Name can be blank." )]
		[DefaultValue( false)]
		public bool BlankValueAllowed
		{
			get { return fBlankValueAllowed; }
			set { fBlankValueAllowed = value; }
		}

		[Category("Injection Attacks")]
		[Description( "When the DataType is String or Ignore, detect SQL and Script injection.")]
		[DefaultValue( true)]
		public bool DetectInjection
		{
			get { return fDetectInjection; }
			set { fDetectInjection = value; }
		}

		[Category("Injection Attacks")]
		[Description( "Determines how aggressive testing for SQL injection is. Unless SQL keywords are supported in your field, set this to High." )]
		[DefaultValue( SQLDetectionLevel.High )]
		public SQLDetectionLevel SQLDetectionLevel
		{
			get { return fSQLDetectionLevel; }
			set { fSQLDetectionLevel = value; }
		}


		[Category( "Injection Attacks" )]
		[Description( "Determines whether HTML tags in the text are legal or illegal. Determines how the HTMLTags property is used." )]
		[DefaultValue( HTMLTagMode.AllIllegal_NoLTGT )]
		public virtual HTMLTagMode HTMLTagMode
		{
			get { return fHTMLTagMode; }
			set { fHTMLTagMode = value; }
		}

		[Category( "Injection Attacks" )]
		[Description( "When detecting script injection attacks, this can contain a list of HTML tag names. The HTMLTagMode property determines how to use this property. Omit the < and > characters. Separate each with semicolons." )]
		[DefaultValue( "")]
		public virtual string HTMLTags
		{
			get { return fHTMLTags; }
			// Stored lowercased so the tag list is case insensitive, for example "Script;IFRAME"
			// becomes "script;iframe". A null value throws here.
			set { fHTMLTags = value.ToLower(); }
		}


		/// <summary>
		/// Detects problems with a specific value for this name in the querystring based on the rules without
		/// notifying mail or auto-blocking. The page is needed to make this call because you need the querystring as well as the query.
		/// </summary>
		/// <param name="pPage">The page containing the given querystring. Required.</param>
		/// <param name="pSourceVal">The value for this name extracted from the querystring.</param>
		/// <param name="pAttackInputType">Identifies where the attack was made: in the querystring or in a cookie.</param>
		/// <param name="pLNRValue">The full querystring that is logged and noted on auto-block reports.</param>
		/// <returns>True if a problem was found, false if not.</returns>
		public virtual bool DetectProblems(Page pPage, string pSourceVal, AttackInputType pAttackInputType, string pLNRValue )
		{
			// The value alone is logged when no fuller context is given.
			if ( pLNRValue == null )
				pLNRValue = pSourceVal;

			// A blank value is judged only by BlankValueAllowed; when blank is allowed, no type,
			// range or injection test runs, so an empty value passes even for Integer or
			// Enumerated. A null pSourceVal throws here, so callers must pass null only to the
			// overrides that handle it.
			if ( pSourceVal.Length <= 0 )
			{
				if ( ! this.BlankValueAllowed )
				{
					PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, pAttackInputType, this.GetName(), pLNRValue,
						new AttackResults( AttackMessageId.RequiredButBlank, true, "Blank value not allowed." ) ) );
					return true;
				}
				else
					return false;
			}

			switch ( DataType )
			{
				// Ignore skips every type test; only the injection checks apply, and only when
				// DetectInjection is true.
				case InputDataType.Ignore:
					if ( DetectInjection )
					{
						// SQL injection is tested before script injection, so a value that trips
						// both is reported as SQLInjection.
						AttackResults tAR = Globals.FindSQLInjection( pSourceVal, SQLDetectionLevel );
						if ( tAR != null )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.SQLInjection, pAttackInputType, this.GetName(), pLNRValue, tAR ) );
							return true;
						}

						tAR = Globals.FindScriptInjection( pSourceVal, HTMLTagMode, HTMLTags );
						if ( tAR != null )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.ScriptInjection, pAttackInputType, this.GetName(), pLNRValue, tAR ) );
							return true;
						}
					}
					break;

				case InputDataType.Integer:
					int tI=0;
					// Any conversion failure, including overflow beyond the Int32 range, is
					// reported as a bad integer rather than thrown.
					try
					{ tI = Convert.ToInt32( pSourceVal ); }
					catch ( Exception )
					{ 
						PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
							pAttackInputType, this.GetName(), pLNRValue,
							new AttackResults( AttackMessageId.BadInteger,
							true, "[{0}] is not an integer.", pSourceVal ) ) );
						return true; 
					}

					// A blank Minimum or Maximum means there is no bound on that side. Both bounds
					// are inclusive: with Minimum "1" and Maximum "10", both 1 and 10 pass.
					if ( Minimum.Length > 0 )
					{
						try
						{
							int tMin = Convert.ToInt32( Minimum );
							if ( tMin > tI )
							{
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.BelowInteger,
									true, "[{0}] is below the minimum of {1}.", pSourceVal, Minimum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Minimum. It must be blank or an integer value." );
						}
					}

					if ( Maximum.Length > 0 )
					{
						try
						{
							int tMax = Convert.ToInt32( Maximum );
							if ( tMax < tI )
							{
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.AboveInteger,
									true, "[{0}] is above the maximum of {1}.", pSourceVal, Maximum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Maximum. It must be blank or an integer value." );
						}
					}
					break;


				case InputDataType.Decimal:
					double tD=0;

					try
					{ tD = Convert.ToDouble( pSourceVal ); }
					catch ( Exception )
					{ 
						PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
							pAttackInputType, this.GetName(), pLNRValue,
							new AttackResults( AttackMessageId.BadDecimal,
							true, "[{0}] is not a decimal value.", pSourceVal ) ) );
						return true; 
					}

					if ( Minimum.Length > 0 )
					{
						try
						{
							double tMin = Convert.ToDouble( Minimum );
							if ( tMin > tD )
							{
								// The integer message IDs are reused here for decimal range
								// failures.
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.BelowInteger,
									true, "[{0}] is below the minimum of {1}.", pSourceVal, Minimum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Minimum. It must be blank or a decimal value." );
						}
					}

					if ( Maximum.Length > 0 )
					{
						try
						{
							double tMax = Convert.ToDouble( Maximum );
							if ( tMax < tD )
							{
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.AboveInteger,
									true, "[{0}] is above the maximum of {1}.", pSourceVal, Maximum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Maximum. It must be blank or a decimal value." );
						}
					}
					break;


				case InputDataType.String:
					// The match is not anchored unless the pattern itself uses ^ and $, so a
					// pattern that matches any part of the value passes.
					if ( TypeFormatting.Length > 0 )
					{
						// regular expression test
						if ( ! Regex.IsMatch( pSourceVal, TypeFormatting, RegexOptions.IgnoreCase) )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
								pAttackInputType, this.GetName(), pLNRValue,
								new AttackResults( AttackMessageId.RegularExpressionNoMatch,
								true, "[{0}] does not match the required formatting." , pSourceVal ) ) );
							return true;
						}
					}
					if ( CharacterSetFiltering )
					{
						// Characters that carry meaning inside a regex character class, or around
						// it, are escaped below so a custom character is matched literally. For
						// example, PermitTheseCharacters "-." adds "\-\." to the class.
						string tReservedChars = "\\^$*+?.():=!|{},[]-";
						string tPattern = "^[";
						if ( fPermitLettersUppercase )
							tPattern += "A-Z";
						if ( fPermitLettersLowercase )
							tPattern += "a-z";
						if ( fPermitDigits )
							tPattern += "0-9";
						if ( fPermitSpace )
							tPattern += " ";
						if ( fPermitEnter )
							tPattern += @"\f\n\r";   // \f is form feed 0xC, \n is 0xA linefeed, \r is 0xD is carriage return
						if ( fPermitSQLAttackChars )
							tPattern += @"'\-;";
						if (fPermitScriptAttackChars)
							tPattern += "<>";

						// quote each PermitTheseCharacters
						string tCustom = fPermitTheseCharacters;
						for ( int tLoop=0; tLoop < tCustom.Length; tLoop++ )
						{
							char tChar = tCustom[tLoop];
							if ( tReservedChars.IndexOf( tChar ) > -1 )
								// needs quoting
								tPattern += @"\" + tChar;
							else
								tPattern += tChar;
						}
						// Anchored with ^ and \z, so every character must belong to the class. With
						// digits and uppercase only, the pattern is "^[A-Z0-9]*\z": "AB12" passes
						// and "ab12" fails.
						tPattern += @"]*\z";
						// The anchors match only at the start and end of the whole value, so when
						// PermitEnter adds the line break characters the value must still match as
						// a whole across several lines.
						if ( ! Regex.IsMatch( pSourceVal, tPattern, RegexOptions.None) )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
								pAttackInputType, this.GetName(), pLNRValue,
								new AttackResults( AttackMessageId.BadCharacterInCharSet,
								true, "Character found that was not in the specified characterset." ) ) );
							return true;
						}

					}

					// For String, Minimum and Maximum limit the length in characters, not the
					// value. They are checked after the format and character set tests, so a value
					// that fails those is reported for format first.
					if ( Minimum.Length > 0 )
					{
						try
						{
							int tMin = Convert.ToInt32( Minimum );
							if ( tMin > pSourceVal.Length )
							{
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.BelowLength,
									true, "[{0}] is below the minimum length of {1}.", pSourceVal, Minimum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Minimum. It must be blank or an integer value." );
						}
					}

					if ( Maximum.Length > 0 )
					{
						try
						{
							int tMax = Convert.ToInt32( Maximum );
							if ( tMax < pSourceVal.Length )
							{
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.GetName(), pLNRValue,
									new AttackResults( AttackMessageId.AboveLength,
									true, "[{0}] exceeds the maximum length of {1}.", pSourceVal, Maximum ) ) );
								return true;
							}
						}
						catch ( Exception )
						{
							throw new DESException( this.GetType().Name + " setup error: The parameter ['" + this.Name + "'] contains an illegal value in Maximum. It must be blank or an integer value." );
						}
					}
					// Injection checks run last for String, so a value that already broke a
					// formatting or length rule is reported as an illegal value rather than as
					// injection.
					if ( DetectInjection )
					{
						AttackResults tAR = Globals.FindSQLInjection( pSourceVal, SQLDetectionLevel );
						if ( tAR != null )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.SQLInjection, pAttackInputType, this.GetName(), pLNRValue, tAR ) );
							return true;
						}

						tAR = Globals.FindScriptInjection( pSourceVal, HTMLTagMode, HTMLTags );
						if ( tAR != null )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.ScriptInjection, pAttackInputType, this.GetName(), pLNRValue, tAR ) );
							return true;
						}
					}
					break;


				case InputDataType.Enumerated:
					// The list is split on ';' and compared without regard to case. Empty entries
					// from a leading, trailing or doubled ';' never match, because a blank value
					// already returned above.
					string[] tElements = TypeFormatting.Split(';');
					bool tFound = false;
					foreach ( string tVal in tElements )
					{
						if ( CaseInsensitiveComparer.Default.Compare( tVal, pSourceVal ) == 0 )
						{
							tFound = true;
							break;
						}
					}
					if ( ! tFound )
					{
						PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
							pAttackInputType, this.GetName(), pLNRValue,
							new AttackResults( AttackMessageId.NotInEnumeratedList,
							true, "[{0}] is not a member of this list {1}.", pSourceVal, this.TypeFormatting ) ) );
						return true;
					}
					break;


				case InputDataType.Date:
					// A blank TypeFormatting is replaced with "yyyy-MM-dd" on the rule itself, so
					// later calls and clones see the filled-in pattern.
					if ( TypeFormatting.Length == 0 )
						TypeFormatting = "yyyy-MM-dd";
					try
					{ DateTime.ParseExact( pSourceVal, TypeFormatting, GarlaNia.DES.Globals.Page.CultureInfo ); }
					catch ( Exception )
					{
						PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
							pAttackInputType, this.GetName(), pLNRValue,
							new AttackResults( AttackMessageId.InvalidDate,
							true, "[{0}] does not match the date pattern {1}.", pSourceVal, this.TypeFormatting ) ) );
					return true;
					}
					break;
			}

			return false;
	}

		/// <summary>
		/// Returns the Name of the control related to this rule. Used for error messages.
		/// By default, this returns the Name.
		/// </summary>
		/// <returns></returns>
		public virtual string GetName()
		{
			// Overrides can return a friendlier name for messages; Name still identifies the value
			// being checked.
			return Name;
		}
	}
}
