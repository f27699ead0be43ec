/*
 * Supplies default logging and email templates for recorded errors. Its ApplyTokens fills the base
 * tokens without any offending-data text.
 */
using System.Web.UI;
using System.Web;

namespace GarlaNia.DES.Security {
	public class TrackErrorArgs : BaseTrackArgs {
		public TrackErrorArgs () {
		}

		public TrackErrorArgs(bool pEnableLogging, bool pEnableEmail): base (pEnableLogging, pEnableEmail) {}

		public TrackErrorArgs(bool pEnableLogging, bool pEnableEmail, string pRedirectURL, string pExceptionText) : 
			base (pEnableLogging, pEnableEmail, pRedirectURL, pExceptionText) {}


		public override void InitProperties () {
			LoggingText = "IP Address: {IP}\nUser Agent: {USERAGENT}\nSite User: {USER}\nURL: {URL}\nError Code: {ERRORCODE}\n{DETAILS}";
			this.EmailSubject = "An error has been recorded in your web application";
			this.EmailBody = "IP Address: {IP}\nUser Agent: {USERAGENT}\nSite User: {USER}\nURL: {URL}\nError Code: {ERRORCODE}\n{DETAILS}";
		}

		public virtual string ApplyTokens (Page pPage, string pErrorDetails, int pErrorCode, IPAddressInfo pIPInfo, string pText) {
			// Passes an empty string as the data, so any {DATA} in the text becomes empty. As in
			// the base, an error code of 0 prints as "n/a".
			pText = ApplyTokens (pPage, "", pErrorDetails, pErrorCode, pIPInfo, pText);
	
			return pText;
		}
	}
}
