using System;
using System.Web;
using System.ComponentModel;   // used for attributes
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Principal;
using System.Xml.Serialization;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Represents a rule for a parameter within the page's querystring.
	/// </summary>
	public class ParameterRule : BaseRule
	{
		protected bool fRequired = false;
		protected string fOtherNamesRequired = "";
		protected string fOtherNamesIllegal = "";


		public ParameterRule()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pName">Name of parameter</param>
		public ParameterRule(string pName) : base(pName)
		{
		}

		/// <summary>
		/// Constructor that assigns all properties except for those used when 
		/// there are overrides for querystrings. The signature changes after each release
		/// after version 4.0 to include new properties, but maintain the methods previously
		/// established. You must add new properties at the end of the signature from the last
		/// version recasted.
		/// </summary>
		/// <param name="pName">Same as setting the <see cref="Name" />.</param>
		/// <param name="pDataType">Same as setting the <see cref="Security.DataType" />.</param>
		/// <param name="pTypeFormatting">Same as setting the <see cref="Security.TypeFormatting" />.</param>
		/// <param name="pMinimum">Same as setting the <see cref="Security.Minimum" />.</param>
		/// <param name="pMaximum">Same as setting the <see cref="Security.Maximum" />.</param>
		/// <param name="pBlankValueAllowed">Same as setting the <see cref="Security.BlankValueAllowed" />.</param>
		/// <param name="pDetectInjection">Same as setting the <see cref="Security.DetectInjection" />.</param>
		/// <param name="pSQLDetectionLevel">Same as setting the <see cref="Security.SQLDetectionLevel" />.</param>
		/// <param name="pHTMLTagMode">Same as setting the <see cref="Security.HTMLTagMode" />.</param>
		/// <param name="pHTMLTags">Same as setting the <see cref="Security.HTMLTags" />.</param>
		/// <param name="pCharacterSetFiltering">Same as setting the <see cref="Security.CharacterSetFiltering" />.</param>
		/// <param name="pPermitLettersUppercase">Same as setting the <see cref="Security.PermitLettersUppercase" />.</param>
		/// <param name="pPermitLettersLowercase">Same as setting the <see cref="Security.PermitLettersLowercase" />.</param>
		/// <param name="pPermitDigits">Same as setting the <see cref="Security.PermitDigits" />.</param>
		/// <param name="pPermitSpace">Same as setting the <see cref="Security.PermitSpace" />.</param>
		/// <param name="pPermitEnter">Same as setting the <see cref="Security.PermitEnter" />.</param>
		/// <param name="pPermitSQLAttackChars">Same as setting the <see cref="Security.PermitSQLAttackChars" />.</param>
		/// <param name="pPermitScriptAttackChars">Same as setting the <see cref="Security.PermitScriptAttackChars" />.</param>
		/// <param name="pPermitTheseCharacters">Same as setting the <see cref="Security.PermitTheseCharacters" />.</param>
		/// <param name="pRequired">Same as setting the <see cref="Security.Required" />.</param>
		/// <param name="pOtherNamesRequired">Same as setting the <see cref="Security.OtherNamesRequired" />.</param>
		/// <param name="pOtherNamesIllegal">Same as setting the <see cref="Security.OtherNamesIllegal" />.</param>
		public ParameterRule(string pName,
			InputDataType pDataType, string pTypeFormatting, string pMinimum, string pMaximum,
		  bool pBlankValueAllowed,
		  bool pDetectInjection, SQLDetectionLevel pSQLDetectionLevel,
		  HTMLTagMode pHTMLTagMode, string pHTMLTags,
		  bool pCharacterSetFiltering, bool pPermitLettersUppercase, bool pPermitLettersLowercase, bool pPermitDigits,
		  bool pPermitSpace, bool pPermitEnter, bool pPermitSQLAttackChars, bool pPermitScriptAttackChars,
		  string pPermitTheseCharacters,
		  bool pRequired, string pOtherNamesRequired, string pOtherNamesIllegal) : base(pName, pDataType, pTypeFormatting, pMinimum, pMaximum, pBlankValueAllowed, pDetectInjection, pSQLDetectionLevel, pHTMLTagMode, pHTMLTags, pCharacterSetFiltering, pPermitLettersUppercase, pPermitLettersLowercase, pPermitDigits, pPermitSpace, pPermitEnter, pPermitSQLAttackChars, pPermitScriptAttackChars, pPermitTheseCharacters)
		{
		  Required = pRequired;
		  OtherNamesRequired = pOtherNamesRequired;
		  OtherNamesIllegal = pOtherNamesIllegal;
		}


		[Category( " Name"),
		Description( "The name of the parameter within the querystring. Case insensitive. Required." )]
		public override string Name
		{
		  get { return base.Name; }
		  set { base.Name = value; }
		}


		[DefaultValue(false)]
		[Category("Tampering")]
		[Description( "When true, this Name must be found in the querystring." )]
		public bool Required
		{
			get { return fRequired; }
			set { fRequired = value; }
		}

		[Description( "Defines other parameter names that must be in the querystring when this name is in the querystring. This should be a semicolon delimited string of names of other parameters."),
		DefaultValue( "")]
		[Category("Tampering")]
		public string OtherNamesRequired
		{
			get { return fOtherNamesRequired; }
			set { fOtherNamesRequired = value; }
		}

		[Description( "Defines other parameter names that must be absent in the querystring when this name is in the querystring. This should be a semicolon delimited string of names of other parameters."),
		DefaultValue( "")]
		[Category("Tampering")]
		public string OtherNamesIllegal
		{
			get { return fOtherNamesIllegal; }
			set { fOtherNamesIllegal = value; }
		}

		/// <summary>
		/// Detects problems with a specific value for this name in the querystring based on the rules without
		/// notifying mail or auto-blocking. The page is needed to make this call because you need the querystring.
		/// </summary>
		/// <param name="pPage">The page containing the given querystring. Required.</param>
		/// <param name="pSourceVal">The value for this name extracted from the querystring.</param>
		/// <returns>True if a problem was found, false if not.</returns>
		public bool DetectProblems( Page pPage, string pSourceVal )
		{
			// Reports against the querystring and logs the full query, since pLNRValue is null.
			return DetectProblems( pPage, pSourceVal, AttackInputType.QueryString, null );
		}

		/// <summary>
		/// Detects problems with a specific value for this name in the querystring based on the rules without
		/// notifying mail or auto-blocking. The page is needed to make this call because you need the querystring.
		/// </summary>
		/// <param name="pPage">The page containing the given querystring. Required.</param>
		/// <param name="pSourceVal">The value for this name extracted from the querystring.</param>
		/// <param name="pAttackInputType">Identifies where the attack was made: in the querystring or in a cookie.</param>
		/// <param name="pLNRValue">The full querystring that is logged and noted on auto-block reports.</param>
		/// <returns>True if a problem was found, false if not.</returns>
		public override bool DetectProblems( Page pPage, string pSourceVal, AttackInputType pAttackInputType, string pLNRValue )
		{
			// When no full querystring is given, the request's query, including the leading '?',
			// is logged so a report shows all companion parameters.
			if ( pLNRValue == null )
				pLNRValue = pPage.Request.Url.Query;
			
			// A null value means the name was absent from the querystring, and only Required
			// applies. An empty string means it was present but blank, and the base rules handle
			// it.
			if ( pSourceVal != null )
			{
				// The value's own rules come first; the companion rules are checked only when the
				// value itself passes.
				if ( base.DetectProblems( pPage, pSourceVal, pAttackInputType, pLNRValue ) )
					return true;

				// Companion lookups go through the request's querystring collection, which is case
				// insensitive. Empty names from stray ';' are skipped.
				if ( OtherNamesIllegal.Length > 0 )
				{
					string[] tOtherIllegal = OtherNamesIllegal.Split( ';' );
					foreach ( string tName in tOtherIllegal )
					{
						if ( tName.Length > 0 )
						{
							// Any presence counts, even a blank value, because only null means
							// absent.
							object tActualVal = pPage.Request.QueryString[tName];
							if ( tActualVal != null )
							{	
								PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
									pAttackInputType, this.Name, pLNRValue,
									new AttackResults( AttackMessageId.NameFoundIfOtherFound,
									true, "[{0}] was found. Not permitted when [{1}] is defined.", tName, this.Name ) ) );
								return true;
							}
						}
					}
				}
				// Illegal companions are checked before required ones, so a querystring breaking
				// both is reported as NameFoundIfOtherFound.
				if ( OtherNamesRequired.Length > 0 )
				{
					string[] tOtherRequired = OtherNamesRequired.Split( ';' );
					foreach ( string tName in tOtherRequired )
					{
						object tActualVal = pPage.Request.QueryString[tName];
						// An empty name from a stray ';' is skipped even though it is still looked
						// up.
						if ( tName.Length > 0 && tActualVal == null )
						{
							PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
								pAttackInputType, this.Name, pLNRValue,
								new AttackResults( AttackMessageId.NameNotFoundIfOtherFound,
								true, "[{0}] was not found. Required when [{1}] is defined." , tName, this.Name ) ) );
								return true;
						}
					}
				}
			}
			else
			{
				if ( Required )
				{
					PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
						pAttackInputType, this.Name, pLNRValue,
						new AttackResults( AttackMessageId.RequiredButNotFound,
						true, "Required but not found." ) ) );
					return true;
				}
			}

			return false;
		}
	  public override object Clone()
	  {
		// Builds a separate rule from the current property values, including the
		// ParameterRule-only Required and the companion name lists. A later change to one rule
		// does not carry over to the other.
		return new ParameterRule( Name, DataType, TypeFormatting, Minimum, Maximum, BlankValueAllowed, DetectInjection, 
		  SQLDetectionLevel, HTMLTagMode, HTMLTags, CharacterSetFiltering, PermitLettersUppercase, PermitLettersLowercase, PermitDigits, PermitSpace,
		  PermitEnter, PermitSQLAttackChars, PermitScriptAttackChars, PermitTheseCharacters, Required, OtherNamesRequired, OtherNamesIllegal );
	  }

	}
}
