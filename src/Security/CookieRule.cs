using System.Web;
using System.ComponentModel;   // used for attributes
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Principal;
using System.Xml.Serialization;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// A rule for a single cookie value. Required is checked here; every other test is inherited
	/// from BaseRule.
	/// </summary>
	public class CookieRule : BaseRule
	{
		protected bool fRequired = false;

		public CookieRule()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pName">Name of parameter</param>
		public CookieRule(string pName) : base(pName)
		{
		}

		/// <summary>
		/// The name of the parameter within the cookie. Case insensitive. Required.
		/// </summary>
		[Description( "The name of the parameter within the cookie. Case insensitive. Required.")]
		public override string Name
		{
		  get { return base.Name; }
		  set { base.Name = value; }
		}


		[Category("Tampering")]
		[Description( "When true, this cookie must be found." )]
		[DefaultValue( false )]
		public bool Required
		{
			get { return fRequired; }
			set { fRequired = value; }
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
		public CookieRule(string pName,
			InputDataType pDataType, string pTypeFormatting, string pMinimum, string pMaximum,
		  bool pBlankValueAllowed,
		  bool pDetectInjection, SQLDetectionLevel pSQLDetectionLevel,
		  HTMLTagMode pHTMLTagMode, string pHTMLTags,
		  bool pCharacterSetFiltering, bool pPermitLettersUppercase, bool pPermitLettersLowercase, bool pPermitDigits,
		  bool pPermitSpace, bool pPermitEnter, bool pPermitSQLAttackChars, bool pPermitScriptAttackChars,
		  string pPermitTheseCharacters) : base(pName, pDataType, pTypeFormatting, pMinimum, pMaximum, pBlankValueAllowed, pDetectInjection, pSQLDetectionLevel, pHTMLTagMode, pHTMLTags, pCharacterSetFiltering, pPermitLettersUppercase, pPermitLettersLowercase, pPermitDigits, pPermitSpace, pPermitEnter, pPermitSQLAttackChars, pPermitScriptAttackChars, pPermitTheseCharacters)
		{
		}
		/// <summary>
		/// Detects problems with a specific value for this name in the querystring based on the rules without
		/// notifying mail or auto-blocking. The page is needed to make this call because you need the querystring and cookies.
		/// </summary>
		/// <param name="pPage">The page containing the given querystring. Required.</param>
		/// <param name="pSourceVal">The value for this name extracted from the querystring.</param>
		/// <returns>True if a problem was found, false if not.</returns>
		public bool DetectProblems( Page pPage, string pSourceVal )
		{
			// Reports against the cookie source. A null pLNRValue makes the base class log the
			// cookie's own value.
			return DetectProblems( pPage, pSourceVal, AttackInputType.Cookie, null );
		}

		public override bool DetectProblems( Page pPage, string pSourceVal, AttackInputType pAttackInputType, string pLNRValue )
		{
			// A null value means the cookie is absent; an empty value is passed on to the base
			// rules, where BlankValueAllowed decides it.
			if ( pSourceVal != null )
				return base.DetectProblems( pPage, pSourceVal, pAttackInputType, pLNRValue );
			else
			{
				if ( Required )
				{
					// pSourceVal is always null here, so the logged value for a missing cookie is
					// null.
					PageSecurityValidator.TrackAttack( new AttackDetails( AttackType.IllegalValue, 
						pAttackInputType, this.Name, pSourceVal,
						new AttackResults( AttackMessageId.RequiredButNotFound,
						true, "Required but not found." ) ) );
					return true;
				}
				else
					return false;
			}

		}
	  public override object Clone()
	  {
		// Required is not a constructor argument, so it is copied onto the clone after construction.
		CookieRule vClone = new CookieRule( Name, DataType, TypeFormatting, Minimum, Maximum, BlankValueAllowed, DetectInjection, 
		  SQLDetectionLevel, HTMLTagMode, HTMLTags, CharacterSetFiltering, PermitLettersUppercase, PermitLettersLowercase, PermitDigits, PermitSpace,
		  PermitEnter, PermitSQLAttackChars, PermitScriptAttackChars, PermitTheseCharacters );
		vClone.Required = Required;
		return vClone;
	  }

	}
}
