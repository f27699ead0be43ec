/*
 * Supplies default logging and email templates for detected input problems and fills their extra
 * tokens from an AttackDetails and IPAddressInfo.
 */
using System;
using System.Web.UI;

namespace GarlaNia.DES.Security {
	public class TrackAttackArgs : BaseTrackArgs {
		public TrackAttackArgs () {
		}
		public TrackAttackArgs(bool pEnableLogging, bool pEnableEmail) : base (pEnableLogging, pEnableEmail) {}

		public TrackAttackArgs(bool pEnableLogging, bool pEnableEmail, string pRedirectURL, string pExceptionText) : 
			base (pEnableLogging, pEnableEmail, pRedirectURL, pExceptionText) {}

		/// <summary>
		/// Runs from the base constructors, including the one reached by the parameterless
		/// constructor. It sets only the templates, so RedirectURL and ExceptionText passed in stay
		/// as given.
		/// </summary>
		public override void InitProperties () {
			LoggingText = "{ATTACKTYPE}\nIP Address: {IP}  Total attacks from this address since app started: {IPTOTAL}\nUser Agent: {USERAGENT}\nSite User: {USER}\nURL: {URL}\n{INPUTTYPE}: {FIELD}\nError Code: {ERRORCODE}\nError Details: {DETAILS}\nOffending Text:\n{DATA}";
			this.EmailSubject = "Input validation detected a possible attack";
			this.EmailBody = "{ATTACKTYPE}\nIP Address: {IP}  Total attacks from this address since app started: {IPTOTAL}\nUser Agent: {USERAGENT}\nSite User: {USER}\nURL: {URL}\n{INPUTTYPE}: {FIELD}\nError Code: {ERRORCODE}\nError Details: {DETAILS}\nOffending Text:\n{DATA}";
		}

		public virtual string ApplyTokens (Page pPage, 
		 AttackDetails pAttackDetails, IPAddressInfo pIPInfo, string pText) {
			 // Base tokens are replaced first, then the four tokens that only this class knows.
			 pText = ApplyTokens(pPage, pAttackDetails.Data, pAttackDetails.ErrorDetails, pAttackDetails.ErrorCode, pIPInfo, pText);
			// TotalAttacks is written as plain decimal text, so 3 becomes "3".
			pText = pText.Replace ("{IPTOTAL}", pIPInfo.TotalAttacks.ToString());
			pText = pText.Replace ("{FIELD}", pAttackDetails.FieldID);
			pText = pText.Replace ("{INPUTTYPE}", pAttackDetails.AttackInputTypeDescription);
			pText = pText.Replace ("{ATTACKTYPE}", pAttackDetails.AttackTypeDescription);
			
			return pText;
		}
	}
}
