using System;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES.Security {
	///<summary>
	/// Common properties for the args that track attacks and errors. TrackAttackArgs and TrackErrorArgs derive from it.
	///</summary>
	public class BaseTrackArgs {
		protected bool fEnableLogging;
		protected bool fEnableEmail;
		protected string fLoggingText = "";
		protected string fEmailFrom = "";
		protected string fEmailTo = "";
		protected string fEmailSubject = "";
		protected string fEmailBody = "";
		protected string fRedirectURL = "";
		protected string fExceptionText = "";

		/// <summary>
		/// InitProperties is virtual, so a derived class's defaults are applied from here, before
		/// the derived constructor body runs.
		/// </summary>
		public BaseTrackArgs () {
			InitProperties ();
		}
		public BaseTrackArgs (bool pEnableLogging, bool pEnableEmail) {
			EnableLogging = pEnableLogging;
			EnableEmail = pEnableEmail;
			// InitProperties runs after the arguments are set, so it may overwrite any of them;
			// the shown overrides only set text properties.
			InitProperties();
		}
		public BaseTrackArgs (bool pEnableLogging, bool pEnableEmail, string pRedirectURL, string pExceptionText) {
			EnableLogging = pEnableLogging;
			EnableEmail = pEnableEmail;
			RedirectURL = pRedirectURL;
			ExceptionText = pExceptionText;
			// RedirectURL and ExceptionText are assigned before InitProperties, so an override
			// that sets them would replace the passed values.
			InitProperties();
		}


		///<summary>
		/// Initializes properties.
		///</summary>
		///
		public virtual void InitProperties () {
		}

		///<summary>
		/// Enable logging to file using the logging settings in the web.config file.
		///</summary>
		///
		public virtual bool EnableLogging {
			get { return fEnableLogging; }
			set { fEnableLogging = value; }
		}

		///<summary>
		/// The text to write to logging file. Tokens are present for IP, USERAGENT, USER, URL, DATA, DETAILS and ERRORCODE.
		///</summary>
		///
		public virtual string LoggingText {
			get { return fLoggingText; }
			// The two-character sequence backslash-n becomes a real newline, so text from
			// configuration can hold line breaks; a null value throws.
			set { fLoggingText = value.Replace ("\\n", "\n"); }
		}

		///<summary>
		/// Enable sending email notificiation to the specified email address using the settings in the web.config file.
		///</summary>
		///
		public virtual bool EnableEmail {
			get { return fEnableEmail; }
			set { fEnableEmail = value; }
		}

		///<summary>
		/// The email address to identify as the "from" email address.
		///</summary>
		///
		public virtual string EmailFrom {
			get { return fEmailFrom; }
			set { fEmailFrom = value; }
		}

		///<summary>
		/// The email address to send the email message to.
		///</summary>
		///
		public virtual string EmailTo {
			get { return fEmailTo; }
			set { fEmailTo = value; }
		}

		///<summary>
		/// The email subject.
		///</summary>
		///
		public virtual string EmailSubject {
			get { return fEmailSubject; }
			set { fEmailSubject = value; }
		}

		///<summary>
		/// The email body. Tokens are present for IP, USERAGENT, USER, URL, DATA, DETAILS and ERRORCODE.
		///</summary>
		///
		public virtual string EmailBody {
			get { return fEmailBody; }
			// Same backslash-n conversion as LoggingText; a null value throws.
			set { fEmailBody = value.Replace ("\\n", "\n"); }
		}

		///<summary>
		/// A URL to send a response back to the client.  If specified with Exception Text, an exception will throw and the response will be ignored. Use one or the other.
		///</summary>
		///
		public virtual string RedirectURL {
			get { return fRedirectURL; }
			set { fRedirectURL = value; }
		}

		///<summary>
		/// Choose this when you want to halt the page processing by throwing an exception.
		///
		/// The text of the exception message. It can contain {DATA}, {URL}, and {IP} to produce those corresponding results. 
		/// If specified with a RedirectURL, an exception is thrown and the RedirectURL will be ignored. Use one or the other.
		///</summary>
		///
		public virtual string ExceptionText {
			get { return fExceptionText; }
			set { fExceptionText = value; }
		}

		///<summary>
		/// Configures this object so that all responses are turned off.
		///</summary>
		public virtual void NoResponses () {
			ExceptionText = "";
			RedirectURL = "";
		}

		///<summary>
		/// Configures this object so that no logging or email will take place.
		///</summary>
		public virtual void NoLogging () {
			EnableEmail = false;
			EnableLogging = false;
		}

		/// <summary>
		/// pPage and pIPInfo are not used here; derived overloads use pIPInfo for their own tokens.
		/// </summary>
		public virtual string ApplyTokens (Page pPage, string pData, string pErrorDetails, int pErrorCode, IPAddressInfo pIPInfo, string pText) {
			string ip = "n/a";
			string url = "n/a";
			string userAgent = "n/a";

			// HttpContext.Current itself is dereferenced without a check, so this must run inside
			// a request.
			if (HttpContext.Current.Request!=null) {
				ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
				if (ip==null) ip = "n/a";
				string val = HttpContext.Current.Request.ServerVariables["HTTP_VIA"];
				if (val!=null) ip +=  " HTTP_VIA=" + val;
				val = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
				if (val!=null) ip +=  " HTTP_X_FORWARDED_FOR=" + val;
				url = HttpContext.Current.Request.Url.PathAndQuery;
				userAgent = HttpContext.Current.Request.ServerVariables["HTTP_USER_AGENT"];
				if (userAgent == null) userAgent = "n/a";
			}
			pText = pText.Replace ("{IP}", ip);
			pText = pText.Replace ("{USERAGENT}", userAgent);
			// A missing principal or an empty name both become "Unknown".
			string user = HttpContext.Current.User != null ? HttpContext.Current.User.Identity.Name : "Unknown";
			pText = pText.Replace ("{USER}", user.Length > 0 ? user : "Unknown");
			pText = pText.Replace ("{URL}", url);
			// string.Replace throws when pData or pErrorDetails is null; callers pass "" when
			// there is nothing.
			pText = pText.Replace ("{DATA}", pData);
			pText = pText.Replace ("{DETAILS}", pErrorDetails);
			// An error code of 0 means none and is shown as "n/a".
			pText = pText.Replace ("{ERRORCODE}", pErrorCode == 0 ? "n/a" : pErrorCode.ToString());
			
			return pText;

		}
	}
}
