/*
 * Carries the outcome of one detection: an error code, a severity flag, a formatted description
 * and up to two values. The constructor lets per-code entries in Globals.ErrorCodeDescriptions and
 * Globals.ErrorCodeSeverity replace the caller's text and severity. The shorter constructors pass
 * empty strings for missing values.
 */
using System;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Returned by all Detect methods to return the result
	/// </summary>
	public class AttackResults
	{
		protected int fErrorCode;
		protected bool fSevere;
		protected string fDescription = "";
		protected string fValue1 = "";
		protected string fValue2 = "";

		public AttackResults(int pErrorCode, bool pSevere, string pDescription, string pValue1, string pValue2)
		{
			// When the table has an entry for the code, it replaces the caller's text before
			// formatting; for example, an override of "Bad {0}" with pValue1 "x" gives "Bad x".
			string lDescriptionOverride = (string) Globals.ErrorCodeDescriptions[pErrorCode];
			if (lDescriptionOverride != null) pDescription = lDescriptionOverride;
			pDescription = string.Format(pDescription, pValue1, pValue2);

			this.ErrorCode = pErrorCode;
			// A configured severity for the code wins over pSevere; it is stored as an object and
			// unboxed to bool.
			Object lSevere = Globals.ErrorCodeSeverity[pErrorCode];
			if (lSevere != null)
			   this.Severe = (bool) lSevere;	
			else this.Severe = pSevere;
			this.Description = pDescription;
			this.Value1 = pValue1;
			this.Value2 = pValue2;
		}
		public AttackResults(int pErrorCode, bool pSevere, string pDescription): this(pErrorCode, pSevere, pDescription, "", "")
		{}
		public AttackResults(int pErrorCode, bool pSevere, string pDescription, string pValue1): this(pErrorCode, pSevere, pDescription, pValue1, "")
		{}

		public int ErrorCode
		{
			get { return this.fErrorCode; }
			set { this.fErrorCode = value; }
		}
		public bool Severe
		{
			get { return this.fSevere; }
			set { this.fSevere = value; }
		}
		public string Description
		{
			get { return this.fDescription; }
			set { this.fDescription = value;	}
		}
		public string Value1
		{
			get { return this.fValue1; }
			set { this.fValue1 = value; }
		}
		public string Value2
		{
			get { return this.fValue2; }
			set { this.fValue2 = value; }
		}

	}
}
