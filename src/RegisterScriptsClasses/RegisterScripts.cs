/*
 * Keeps an older static script-registration API working by passing every call through to
 * ClientScriptManager. The four properties read and write ClientScriptManager's static settings,
 * and the registration and lookup methods call ClientScriptManager.Current. The Page argument each
 * method takes is never used, so all pages in a request share the same registrations.
 * GetClientScripts and GetStartupScripts are marked obsolete as errors, so code that calls them
 * fails to compile, and AfterServerTransfer does nothing.
 */
using System;
using System.Web.UI;

namespace GarlaNia.DES.RegisterScriptsClasses {
	#region RegisterScripts
	/// <summary>Obsolete. Handled by ClientScriptManager.</summary>
	public class RegisterScripts {
		#region ScriptSeparator, StartScriptTag, EndScriptTag, DefaultGroup

		/// <summary>Obsolete. Replaced by ClientScriptManager.ScriptSeparator.</summary>
		public static string ScriptSeparator {
			// Both accessors forward to the static value on ClientScriptManager, so a set here
			// changes it for all code that uses that class, not only callers of this one.
			get { return ClientScriptManager.ScriptSeparator; }
			set { ClientScriptManager.ScriptSeparator = value; }
		}
		/// <summary>Obsolete. Replaced by ClientScriptManager.StartScriptTag.</summary>
		public static string StartScriptTag {
			get { return ClientScriptManager.StartScriptTag; }
			set { ClientScriptManager.StartScriptTag = value; }
		}
		/// <summary>Obsolete. Replaced by ClientScriptManager.EndScriptTag.</summary>
		public static string EndScriptTag {
			get { return ClientScriptManager.EndScriptTag; }
			set { ClientScriptManager.EndScriptTag = value; }
		}
		/// <summary>Obsolete. Replaced by ClientScriptManager.DefaultGroup.</summary>
		public static int DefaultGroup {
			// Exposes the group that the shorter registration overloads leave to
			// ClientScriptManager.
			get { return ClientScriptManager.DefaultGroup; }
			set { ClientScriptManager.DefaultGroup = value; }
		}

		#endregion
		#region GetClientScripts, GetStartupScripts

		/// <summary>
		/// The obsolete attribute's error flag turns any call into a compile error; the body only
		/// returns null.
		/// </summary>
		[Obsolete("Replaced by methods on Globals.Page.ClientScripts.", true)]
		public static RegisterScripts GetClientScripts(Page pPage) {
			return null;
		}

		[Obsolete("Replaced by methods on Globals.Page.ClientScripts.", true)]
		public static RegisterScripts GetStartupScripts(Page pPage) {
			return null;
		}

		#endregion
		#region TransferToPage

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.TransferToPage.</summary>
		public static void TransferToPage(object pSender, EventArgs pE) {
			// The sender and event arguments are ignored. The signature matches EventHandler, so
			// the method can be wired to an event directly.
			ClientScriptManager.Current.TransferToPage();
		}

		#endregion
		#region AfterServerTransfer

		/// <summary>No longer supported. Does nothing.</summary>
		public static void AfterServerTransfer() {
		}

		#endregion


		#region IsClientScriptBlockRegistered

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.IsClientScriptBlockRegistered.</summary>
		public static bool IsClientScriptBlockRegistered(Page pPage, string pKey) {
			// The key is checked against ClientScriptManager.Current, not against the page passed
			// in.
			return ClientScriptManager.Current.IsClientScriptBlockRegistered(pKey);
		}

		#endregion
		#region RegisterClientScriptBlock

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterClientScriptBlock.</summary>
		public static void RegisterClientScriptBlock(Page pPage, string pKey, string pScript) {
			ClientScriptManager.Current.RegisterClientScriptBlock(pKey, pScript);
		}

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterClientScriptBlock.</summary>
		public static void RegisterClientScriptBlock(Page pPage, string pKey, string pScript, bool pAddScriptTags) {
			// pAddScriptTags is forwarded as given, and ClientScriptManager decides how the tags
			// are written.
			ClientScriptManager.Current.RegisterClientScriptBlock(pKey, pScript, pAddScriptTags);
		}

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterClientScriptBlock.</summary>
		public static void RegisterClientScriptBlock(Page pPage, string pKey, string pScript, bool pAddScriptTags, int pGroup) {
			// Only this overload forwards an explicit group. The two shorter ones let
			// ClientScriptManager choose it.
			ClientScriptManager.Current.RegisterClientScriptBlock(pKey, pScript, pAddScriptTags, pGroup);
		}


		#endregion
		#region IsStartupScriptRegistered

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.IsStartupScriptRegistered.</summary>
		public static bool IsStartupScriptRegistered(Page pPage, string pKey) {
			return ClientScriptManager.Current.IsStartupScriptRegistered(pKey);
		}

		#endregion
		#region RegisterStartupScript

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterStartupScript.</summary>
		public static void RegisterStartupScript(Page pPage, string pKey, string pScript) {
			// The startup-script overloads follow the same pattern as the client-block ones and
			// differ only in which optional arguments they forward.
			ClientScriptManager.Current.RegisterStartupScript(pKey, pScript);
		}

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterStartupScript.</summary>
		public static void RegisterStartupScript(Page pPage, string pKey, string pScript, bool pAddScriptTags) {
			ClientScriptManager.Current.RegisterStartupScript(pKey, pScript, pAddScriptTags);
		}

		/// <summary>Obsolete. Replaced by ClientScriptManager.Current.RegisterStartupScript.</summary>
		public static void RegisterStartupScript(Page pPage, string pKey, string pScript, bool pAddScriptTags, int pGroup) {
			ClientScriptManager.Current.RegisterStartupScript(pKey, pScript, pAddScriptTags, pGroup);
		}

		#endregion
	}
	#endregion

}
