using System;
using System.Text.RegularExpressions;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Stores a SQL expression that defines an attack pattern, and other data needed
	/// for configuration.
	/// </summary>
	public class CustomExpression
	{
		/// <summary>
		/// The regular expression pattern.
		/// </summary>
		protected string fExpression="";
		/// <summary>
		/// The minimum SQLDetectionLevel that has to be configured in order
		/// for this Expression to analyzed.
		/// </summary>
		protected SQLDetectionLevel fMinimumLevel = SQLDetectionLevel.Low;
		/// <summary>
		/// An error message complete with placeholders that is displayed along
		/// with this error.
		/// </summary>
		protected string fErrorMessage = "";
		/// <summary>
		/// When true, if this expression is found, it indicates an attack with
		/// a matched weight of 100% and an immediate failure.
		/// </summary>
		protected bool fSevereError = true;
		/// <summary>
		/// The error code to display for this error, if triggered.
		/// </summary>
		protected int fErrorCode;
		/// <summary>
		/// RegExp overrides. If this field has been setup, then check the AND
		/// condition where this expression finds the lead quote mark and 
		/// it is the first character in the field.
		/// </summary>
		protected bool fRequireLeadQuote;
		/// <summary>
		/// When true, matching is meant to start after the lead quote rather than at the start of
		/// the field.
		/// </summary>
		protected bool fStartAfterLeadQuote;

		/// <summary>
		/// A compiled expression.
		/// </summary>
		protected Regex fRegex;

		/// <summary>
		/// Constructor. An invalid expression throws an ArgumentException.
		/// </summary>
		public CustomExpression(string pExpression, string pErrorMessage, int pErrorCode, bool pSevereError, 
			bool pRequireLeadQuote, bool pStartAfterLeadQuote, SQLDetectionLevel pMinimumLevel)
		{
			// Fields are set before compiling so the stored values match the arguments even when
			// compilation is what fails.
			this.MinimumLevel = pMinimumLevel;
			this.Expression = pExpression;
			this.ErrorMessage = pErrorMessage;
			this.ErrorCode = pErrorCode;
			this.SevereError = pSevereError;
			this.RequireLeadQuote = pRequireLeadQuote;
			this.StartAfterLeadQuote = pStartAfterLeadQuote;
			// The pattern is compiled here, so an invalid expression throws ArgumentException
			// before the object exists; the Expression property keeps only the text, so setting it
			// later does not recompile Regex.
			this.Regex = new Regex(pExpression, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
		}
		/// <summary>
		/// Backwards compatible constructor
		/// </summary>
		public CustomExpression(string pExpression, string pErrorMessage, int pErrorCode, bool pSevereError) : this(pExpression, pErrorMessage, pErrorCode, pSevereError, false, false, SQLDetectionLevel.Low)
		{ }

		public string Expression
		{
			get { return this.fExpression; }
			set { this.fExpression = value;	}
		}
		public SQLDetectionLevel MinimumLevel
		{
			get { return this.fMinimumLevel; }
			set { this.fMinimumLevel = value; }
		}
		public string ErrorMessage
		{
			get { return this.fErrorMessage; }
			set { this.fErrorMessage = value; }
		}
		public bool SevereError
		{
			get { return this.fSevereError; }
			set { this.fSevereError = value; }
		}
		public int ErrorCode
		{
			get { return this.fErrorCode; }
			set { this.fErrorCode = value; }
		}
		public bool RequireLeadQuote
		{
			get { return this.fRequireLeadQuote; }
			set { this.fRequireLeadQuote = value; }
		}
		public bool StartAfterLeadQuote
		{
			get { return this.fStartAfterLeadQuote; }
		  set { this.fStartAfterLeadQuote = value; }
		}
		/// <summary>
		/// Replacing this compiled Regex is the only way to change what is matched; Expression
		/// alone has no effect on matching.
		/// </summary>
		public Regex Regex
		{
			get { return this.fRegex; }
			set { this.fRegex = value; }
		}

	}
}
