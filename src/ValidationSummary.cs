/*
 * Builds the HTML for a validation summary: an optional header, a list of failed validator
 * messages formatted by DisplayMode, and an optional footer. On the server, GetErrorText walks the
 * page's actions, picks failed and enabled validator actions whose Group matches this summary's
 * Group, and wraps each message through ApplyListElementFormatting between
 * SetMessageStartFormatting and SetMessageEndFormatting. DefineProperties registers the same
 * header, footer, CSS classes, separators and client function names with a ScriptBuilder, so page
 * script can rebuild the summary. Header, footer and tooltip text are looked up once and cached in
 * fields until RenderAtDesignTime clears them.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Microsoft.Win32;
using System.Drawing.Design;
using System.Drawing;
using System.Text;

namespace GarlaNia.DES {
	/// <summary>
	/// Summary control whose server output and client script settings both come from the same
	/// header, footer and list formatting properties; ToolboxData gives the markup inserted when
	/// the control is dropped on a page in the designer.
	/// </summary>
	[ ToolboxData("<{0}:ValidationSummary runat=\"server\" ></{0}:ValidationSummary>") ]
	public class ValidationSummary : BaseValidationSummary {

		#region Fields
		protected string fHeaderText = "";
		/// <summary>
		/// Cached result of the HeaderTextLookupID lookup; null means not yet looked up.
		/// fLookedupFooterText and fLookedupHyperLinksToolTip follow the same rule, and
		/// RenderAtDesignTime resets all three to null.
		/// </summary>
		protected string fLookedupHeaderText;
		protected string fHeaderTextLookupID = "";
		protected System.Web.UI.WebControls.HorizontalAlign fHeaderTextHorizontalAlign;
		protected string fHeaderImageURL = "";
		protected ValidationSummaryHeaderElementPositions fHeaderElementPositions = ValidationSummaryHeaderElementPositions.ImageLeft;
		protected HorizontalAlign fHeaderImageHorizontalAlign;
		protected VerticalAlign fHeaderTableVerticalAlign;
		/// <summary>
		/// Used as the width attribute of the image cell, and only when HeaderElementPositions is
		/// ImageLeft or ImageRight.
		/// </summary>
		protected string fHeaderImageColumnWidth = "10%";
		protected string fHeaderCssClass = "DESVALSummaryHeader";
		protected string fFooterText = "";
		protected string fLookedupFooterText;
		protected string fFooterTextLookupID = "";
		protected string fFooterCssClass = "DESVALSummaryFooter";
		protected HorizontalAlign fFooterHorizontalAlign;
		protected ValidationSummaryDisplayMode fDisplayMode = ValidationSummaryDisplayMode.BulletList;
		protected string fErrorMessageCssClass = "DESVALSummaryErrors";
		protected string fErrorMessageCssClass_Alt = "DESVALSummaryErrorsAlt";
		protected string fListLeadText = "";
		protected string fListLeadImageURL = "";
		protected string fListRowSeparator = "";
		protected BulletListType fBulletListType = BulletListType.Disc;
		protected string fSingleParagraphSeparator = " ";
		protected string fHyperLinksToolTip = "Click to select the field.";
		protected string fLookedupHyperLinksToolTip;
		protected string fHyperLinksToolTipLookupID = "";
		protected string fTableAltRowCssClass = "DESVALSummaryAltRows";
		/// <summary>
		/// Closing tag chosen by SetMessageStartFormatting and written by SetMessageEndFormatting,
		/// so the two calls must be made in that order on the same DisplayMode for the markup to
		/// balance.
		/// </summary>
		protected string fClosingParaTag = "";
		/// <summary>
		/// Messages added through AddMessage(string); stays null until the first non-empty message,
		/// and GetErrorText appends them after the validator messages.
		/// </summary>
		protected System.Collections.ArrayList fAddedMessages;
		#endregion


		#region Constructors
		/// <summary>
		/// Sets the same class name that the CssClass property declares as its DefaultValue, so
		/// designer serialization omits it unless it is changed.
		/// </summary>
		public ValidationSummary() {
			this.CssClass = "DESVALSummary";
		}

		/// <summary>
		/// Each constructor chains to the previous one, so the parameterless constructor's CssClass
		/// default is always applied first and the later constructors only add FooterText,
		/// HyperLinkToFields, AutoUpdate and the lookup IDs.
		/// </summary>
		public ValidationSummary(string pGroup, ValidationSummaryDisplayMode pDisplayMode, string pHeaderText ) : this()
		{
			this.Group = pGroup;
			this.DisplayMode = pDisplayMode;
			this.HeaderText = pHeaderText;
		}

		public ValidationSummary(string pGroup, ValidationSummaryDisplayMode pDisplayMode, string pHeaderText, string pFooterText, bool pHyperLinkToFields, bool pAutoUpdate) : this(pGroup, pDisplayMode, pHeaderText)
		{
			this.FooterText = pFooterText;
			this.HyperLinkToFields = pHyperLinkToFields;
			this.AutoUpdate = pAutoUpdate;
		}

		public ValidationSummary(string pGroup, ValidationSummaryDisplayMode pDisplayMode, string pHeaderText, string pFooterText, string pHeaderTextLookupID, string pFooterTextLookupID, bool pHyperLinkToFields, bool pAutoUpdate) : this(pGroup, pDisplayMode, pHeaderText, pFooterText, pHyperLinkToFields, pAutoUpdate)
		{
			this.HeaderTextLookupID = pHeaderTextLookupID;
			this.FooterTextLookupID = pFooterTextLookupID;
		}
		#endregion

		#region Properties
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[Category("Header"), DefaultValue(""), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("The text that appears before the list.")]
		public virtual string HeaderText {
			get { return this.fHeaderText; }
			set { this.fHeaderText = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
		[Category("Header"), DefaultValue(""), Editor(typeof(StringTypeEditor),typeof(UITypeEditor)), Description("Alternative to HeaderText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ValidationMisc")]
		public virtual string HeaderTextLookupID {
			get { return this.fHeaderTextLookupID; }
			set { this.fHeaderTextLookupID = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
		[Category("Header"), DefaultValue(HorizontalAlign.NotSet), Description("The horizontal position of the HeaderText. Requires HeaderText to be assigned. When NotSet, its not used. Otherwise, it forms a table to justify the text.")]
		public virtual System.Web.UI.WebControls.HorizontalAlign HeaderTextHorizontalAlign {
			get { return this.fHeaderTextHorizontalAlign; }
			set { this.fHeaderTextHorizontalAlign = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
		[Category("Header"), DefaultValue(""), Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)), UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"), Description("Places a graphic image in the header along with the header text. Its format depends on HeaderImageStyle")]
		public virtual string HeaderImageURL {
			get { return this.fHeaderImageURL; }
			// Trim is called on the assigned value, so these setters need a non-null string; an
			// empty result means no header image.
			set { this.fHeaderImageURL = value.Trim(); }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
		[Category("Header"), DefaultValue(ValidationSummaryHeaderElementPositions.ImageLeft), Description("Determines how the HeaderImageURL is positioned relative to the HeaderText. It may insert the image within the text or build a table.")]
		public virtual ValidationSummaryHeaderElementPositions HeaderElementPositions {
			get { return this.fHeaderElementPositions; }
			set { this.fHeaderElementPositions = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70)]
		[Category("Header"), DefaultValue(HorizontalAlign.NotSet), Description("The horizontal position of the HeaderImage. Requires HeaderImageURL to be assigned and HeaderElementPositions not set to ImageBeforeText and ImageAfterText.")]
		public virtual System.Web.UI.WebControls.HorizontalAlign HeaderImageHorizontalAlign {
			get { return this.fHeaderImageHorizontalAlign; }
			set { this.fHeaderImageHorizontalAlign = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 75)]
		[Category("Header"), DefaultValue(VerticalAlign.NotSet), Description("The vertical position of the HeaderText and HeaderImageURL within table cells that are formed by the HeaderElementPositions property.")]
		public virtual System.Web.UI.WebControls.VerticalAlign HeaderTableVerticalAlign {
			get { return this.fHeaderTableVerticalAlign; }
			set { this.fHeaderTableVerticalAlign = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 80)]
		[Category("Header"), DefaultValue("10%"), Description("The minimum width of a header column containing an image.")]
		public virtual string HeaderImageColumnWidth {
			get { return this.fHeaderImageColumnWidth; }
			set { this.fHeaderImageColumnWidth = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1)]
		[Category("Header"), DefaultValue("DESVALSummaryHeader"), Description("The style sheet class name that is applied to the header.")]
		public virtual string HeaderCssClass {
			get { return this.fHeaderCssClass; }
			// Trimmed here, and the CSS class is only written out when the trimmed length is above
			// zero.
			set { this.fHeaderCssClass = value.Trim(); }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[Category("Footer"), DefaultValue(""), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("The text that appears after the list.")]
		public virtual string FooterText {
			get { return this.fFooterText; }
			set { this.fFooterText = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
		[Category("Footer"), DefaultValue(""), Editor(typeof(StringTypeEditor),typeof(UITypeEditor)), Description("Alternative to FooterText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ValidationMisc")]
		public virtual string FooterTextLookupID {
			get { return this.fFooterTextLookupID; }
			set { this.fFooterTextLookupID = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1)]
		[Category("Footer"), DefaultValue("DESVALSummaryFooter"), Description("The style sheet class name that is applied to the footer.")]
		public virtual string FooterCssClass {
			get { return this.fFooterCssClass; }
			set { this.fFooterCssClass = value.Trim(); }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
		[Category("Footer"), DefaultValue(HorizontalAlign.NotSet), Description("When you set it to anything other than 'NotSet', a table is created to enclose the FooterText and this specifies the horizontal alignment.")]
		public virtual HorizontalAlign FooterHorizontalAlign {
			get { return this.fFooterHorizontalAlign; }
			set { this.fFooterHorizontalAlign = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[Category("Error Message Formatting"), DefaultValue(ValidationSummaryDisplayMode.BulletList), Description("Determines how the list of error messages is formatted.")]
		public virtual ValidationSummaryDisplayMode DisplayMode {
			get { return this.fDisplayMode; }
			set { this.fDisplayMode = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50)]
		[Category("Error Message Formatting"), DefaultValue("DESVALSummaryErrors"), Description("The style sheet class name that is applied to the error messages between the header and footer")]
		public virtual string ErrorMessageCssClass {
			get { return this.fErrorMessageCssClass; }
			set { this.fErrorMessageCssClass = value.Trim(); }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50)]
		[Category("Error Message Formatting"), DefaultValue("DESVALSummaryErrorsAlt"), Description("The style sheet class name that is applied to the error messages between the header and footer")]
		public virtual string ErrorMessageCssClass_Alt {
			get { return this.fErrorMessageCssClass_Alt; }
			set { this.fErrorMessageCssClass_Alt = value.Trim(); }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
		[Category("Error Message Formatting"), DefaultValue(""), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("This text precedes each error message when DisplayMode is List.")]
		public virtual string ListLeadText {
			get { return this.fListLeadText; }
			set { this.fListLeadText = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
		[Category("Error Message Formatting"), DefaultValue(""), Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)), UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"), Description("Places a graphic image in front of each error message when DisplayMode is List.")]
		public virtual string ListLeadImageURL {
			get { return this.fListLeadImageURL; }
			set { this.fListLeadImageURL = value.Trim(); }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
		[Category("Error Message Formatting"), DefaultValue(""), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("This text allows you to define any HTML to appear between each error message when DisplayMode is List. It never appears after the last error message.")]
		public virtual string ListRowSeparator {
			get { return this.fListRowSeparator; }
			set { this.fListRowSeparator = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
		[Category("Error Message Formatting"), DefaultValue(BulletListType.Disc), Description("The style of the bullets when DisplayMode is BulletList.")]
		public virtual BulletListType BulletListType {
			get { return this.fBulletListType; }
			set { this.fBulletListType = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
		[Category("Error Message Formatting"), DefaultValue(" "), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("The string inserted between error messages when DisplayMode is SingleParagraph.")]
		public virtual string SingleParagraphSeparator {
			get { return this.fSingleParagraphSeparator; }
			set { this.fSingleParagraphSeparator = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)]
		[Category("Error Message Formatting"), DefaultValue("Click to select the field."), Localizable(true), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Description("Applies a tooltip to the error messages when HyperLinkToFields is true to help document the purpose of the hyperlinks.")]
		public virtual string HyperLinksToolTip {
			get { return this.fHyperLinksToolTip; }
			set { this.fHyperLinksToolTip = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 56)]
		[Category("Error Message Formatting"), DefaultValue(""), Editor(typeof(StringTypeEditor),typeof(UITypeEditor)), Description("Alternative to HyperLinksToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ValidationMisc")]
		public virtual string HyperLinksToolTipLookupID {
			get { return this.fHyperLinksToolTipLookupID; }
			set { this.fHyperLinksToolTipLookupID = value; }
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400)]
		[Category("Error Message Formatting"), DefaultValue("DESVALSummaryAltRows"), Description("The style sheet class name that is used when the DisplayMode is Table.It is applied to every other row (even rows). It allows you to vary the style sheets on alternating rows.")]
		public virtual string TableAltRowCssClass {
			get { return this.fTableAltRowCssClass; }
			set { this.fTableAltRowCssClass = value.Trim(); }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[ DefaultValue("DESVALSummary"), Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DESVALSummary\" is in Validation.css.")]
		public override string CssClass {
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}

		/// <summary>
		/// Gets the name of the method responsible for formatting the error message. Returns "" if
		/// there is no method
		/// </summary>
		/// <value></value>
		protected override string FormatListItemFunctionName {
			// Maps DisplayMode to the client script function that formats one list item; a
			// DisplayMode not listed, such as None, yields "" and the caller treats that as no
			// function.
			get {
				switch (this.DisplayMode) {
					case ValidationSummaryDisplayMode.List:
						return "DES_ValSumFmtItemList";
					case ValidationSummaryDisplayMode.BulletList:
						return "DES_ValSumFmtBullet";
					case ValidationSummaryDisplayMode.SingleParagraph:
						return "DES_ValSumFmtSglPara";
					case ValidationSummaryDisplayMode.Table:
						return "DES_ValSumFmtTbl";
					default:
						return "";
				}
			}
		}

		/// <summary>
		/// Gets the name of the method responsible for inserting a string before the list. Returns "" if
		/// there is no method
		/// </summary>
		/// <value></value>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual string PreListFunctionName {
			get {
				switch (this.DisplayMode) {
					case ValidationSummaryDisplayMode.List:
						// Must stay in step with SetMessageStartFormatting, which opens a div for
						// List only when ListRowSeparator is non-empty and a p otherwise.
						return this.ListRowSeparator.Length > 0 ? "DES_ValSumPreDiv" : "DES_ValSumPreDefault";
					case ValidationSummaryDisplayMode.SingleParagraph:
						return "DES_ValSumPreSglPara";
					case ValidationSummaryDisplayMode.BulletList:
						return "DES_ValSumPreBullet";
					case ValidationSummaryDisplayMode.Table:
						return "DES_ValSumPreTbl";
					default:
						return "";
				}
			}
		}

		/// <summary>
		/// Gets the name of the method responsible for inserting a string after the list. Returns "" if
		/// there is no method
		/// </summary>
		/// <value></value>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual string PostListFunctionName {
			get {
				switch (this.DisplayMode) {
					case ValidationSummaryDisplayMode.List:
						return this.ListRowSeparator.Length > 0 ? "DES_ValSumPostDiv" : "DES_ValSumPostDefault";
					case ValidationSummaryDisplayMode.SingleParagraph:
						return "DES_ValSumPostSglPara";
					case ValidationSummaryDisplayMode.BulletList:
						return "DES_ValSumPostBullet";
					case ValidationSummaryDisplayMode.Table:
						return "DES_ValSumPostTbl";
					default:
						return "";
				}
			}
		}

		/// <summary>
		/// Gets the HTML placed between the header and the error messages. By default, its "<br>" Returns
		/// "" when DisplayMode is None amd the Footer has no text.
		/// </summary>
		/// <value></value>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual string HeaderSeparator {
			get {
				// Example: DisplayMode None with no footer text gives "", so only the header is
				// written; SingleParagraph gives a non-breaking space to keep the header and
				// messages on one line; every other case gives a line break in XHTML or HTML form,
				// depending on the current browser.
				if (this.DisplayMode == ValidationSummaryDisplayMode.None && this.GetFormattedFooter() == "")
					return "";
				else if (this.DisplayMode == ValidationSummaryDisplayMode.SingleParagraph)
					return "&nbsp;";
				else if (!Globals.Page.Browser.SupportsXHTMLSyntax)
					return "<br>";
				else
					return "<br />";
			}
		}
		/// <summary>
		/// Name of the client script function that builds the summary's inner HTML; it is the same
		/// for every DisplayMode.
		/// </summary>
		public override string GetInnerHTMLFunctionName {
			get {
				return "DES_ValSumInnerHTML";
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Returns "" for a valid page. Otherwise it concatenates header, header separator, opening
		/// list tag, each matching message, closing tag and footer, then fills in the COUNT token
		/// with the number of messages shown.
		/// </summary>
		protected override string GetErrorText(DESPage pPage) {
			if (!pPage.IsValid) {
				// Group "*" shows messages from every group, so the default lGroups entry is never
				// used for matching in that case.
				bool lAllGroups = this.Group == "*";
				string[] lGroups = {""};
				if (!lAllGroups) {
					// Example: Group "Save | Delete" becomes the entries "Save" and "Delete" after
					// trimming; a validator matches if its group fits any one entry.
					lGroups = this.Group.Split('|');
					for (int i=0; i < lGroups.Length; i++) {
						lGroups[i] = lGroups[i].Trim();
					}
				}
				bool lMessagesIncluded = false;
				StringBuilder lListText = new StringBuilder(2000);
				string lHeader = this.GetFormattedHeader();
				if (lHeader.Length > 0) {
					lListText.Append( lHeader);
					lListText.Append( this.HeaderSeparator);
				}

				this.SetMessageStartFormatting( lListText);

				int lPosInList = 0; ;
				// With DisplayMode None no messages are gathered, so the result holds only the
				// header, the empty wrapper state and the footer.
				if (this.DisplayMode != ValidationSummaryDisplayMode.None) {
					// Create each message and add to the lListText
					foreach (BaseAction lAction in pPage.Actions) {
						// Only actions reporting the "VAL" type are cast to BaseValidatorAction;
						// other actions on the page are skipped.
						if (lAction.GetActionType() == "VAL") {
							BaseValidatorAction lValAction = (BaseValidatorAction) lAction;
							#region IgnoreCondition support
							// IgnoreConditions can appear anywhere in the page. These are validatorconditions
							// that use ConditionGroup. ConditionGroup equals the message to display.
							if (lValAction is GarlaNia.DES.IgnoreConditionValidatorAction) {
								// Clearing and re-preparing happens before IsValid is read below,
								// so the check sees the freshly prepared state of that action.
								lValAction.ClearPrepared();
								((BaseAnyValidator) lValAction.Owner).PrepareActionAndCondition();
							}
							#endregion

							// A disabled action is skipped even when it reports invalid.
							if (!lValAction.IsValid && lValAction.Enabled) {
								bool lShowGroup = lAllGroups;
								if (!lShowGroup) {
									foreach (string l1Group in lGroups) {
										string lGroup = System.Text.RegularExpressions.Regex.Escape(lValAction.Group);
										lGroup = lGroup.Replace("\\|", "|");	// This is a special case - our vertical bar needs to be exact match, so make Escape() leave it the single char
										// Example: a validator Group "Save|Edit" becomes the
										// pattern ^(Save|Edit)$ and matches the summary entry
										// "edit", since matching ignores case; other regex
										// characters in the validator's group match literally.
										lShowGroup = System.Text.RegularExpressions.Regex.IsMatch( l1Group, "^("+lGroup+")$" , System.Text.RegularExpressions.RegexOptions.IgnoreCase);
										if (lShowGroup)
											break;
									}
								}
								if (lShowGroup) {
									((BaseValidator) lValAction.Owner).TransferMessages();
									string lErrorMessage = lValAction.GetSummaryMessage( true);
									if (lErrorMessage.Length == 0) {
										// summary message can be intentionally set to blank to disable it for
										// the summary, so we need to check against the full error message.
										lErrorMessage = lValAction.GetErrorMessage( true);
										// When both the summary and full messages are empty the
										// item is skipped without advancing lPosInList, so the
										// numbering and alternation of later items is unaffected.
										if (lErrorMessage.Length == 0)
											continue;
									}
									// The hyperlink is applied to the raw message before any span
									// or list wrapping, so the link sits inside the list element.
									if (this.HyperLinkToFields) {
										lErrorMessage = this.ApplyHyperlink(lErrorMessage, lValAction);
									}
									// Actions with a non-zero OtherStyles get an extra span using
									// the alternate error CSS class, but only when that class name
									// is non-empty.
									if (lValAction.OtherStyles != 0 && this.ErrorMessageCssClass_Alt.Length > 0) {
										lErrorMessage = "<span class='"+
											StyleSheetManager.Current.PrepCssClassForBrowser( this.ErrorMessageCssClass_Alt, this) +
											"'>"+lErrorMessage+"</span>";
									}
									// lPosInList is the zero-based position among messages
									// actually shown; it drives separators and table row
									// alternation and becomes the COUNT value.
									lErrorMessage = this.ApplyListElementFormatting(lErrorMessage, lPosInList);
									lListText.Append( lErrorMessage);
									lPosInList++;
									lMessagesIncluded = true;
								}
							}
						}
					}
					// Add programmer message
					if (fAddedMessages != null)
					{
						// Programmer-added messages continue the same position counter, so
						// separators and alternate table rows carry on from the validator
						// messages; they receive no hyperlink or alternate style span.
						foreach (string lMsg in fAddedMessages)
						{
							string lErrorMessage = this.ApplyListElementFormatting(lMsg, lPosInList);
							lListText.Append( lErrorMessage);
							lPosInList++;
							lMessagesIncluded = true;
						}
					}
				}
				// The closing tag is always written after the messages, even when none were added,
				// because the opening tag was already appended.
				this.SetMessageEndFormatting( lListText);
				lListText.Append( this.GetFormattedFooter());

				// When a list mode finds no message the whole summary, header and footer included,
				// is dropped by returning ""; DisplayMode None still returns its header and
				// footer.
				if (lMessagesIncluded == false && this.DisplayMode != ValidationSummaryDisplayMode.None)
					return "";

				// Handle the COUNT token
				string lResult = GarlaNia.DES.BaseValidatorAction.ReplaceSingularPluralToken(lListText.ToString(), lPosInList, "COUNT");
				// Example: with 3 messages shown, "{COUNT}" in the header or footer becomes "3";
				// ReplaceSingularPluralToken is run first with the same count for the COUNT token.
				lResult = lResult.Replace("{COUNT}",lPosInList.ToString());
				return lResult;
			}
			return "";
		}

		/// <summary>
		/// Designer preview built on the same formatting path as GetErrorText, but with two fixed
		/// sample messages and no page or validators.
		/// </summary>
		protected override string GetDesignModeText() {
			StringBuilder lListText = new StringBuilder(2000);
			string lHeader = this.GetFormattedHeader();
			if (lHeader.Length > 0) {
				lListText.Append( lHeader);
				lListText.Append( this.HeaderSeparator);
			}

			this.SetMessageStartFormatting( lListText);

			if (this.DisplayMode != ValidationSummaryDisplayMode.None) {
				// Create each message and add to the lListText
				for (int i=0; i < 2; i++) {
					// Sample texts are "Error message 1" and "Error message 2"; passing i as the
					// position makes the second one show separators and the alternate table row
					// class.
					string lErrorMessage = "Error message "+Convert.ToString(i+1);
					if (this.HyperLinkToFields) {
						// A placeholder link stands in for ApplyHyperlink, because the preview has
						// no validator action to link to.
						lErrorMessage = "<a href='javascript:;'>"+lErrorMessage+"</a>";
					}
					lErrorMessage = this.ApplyListElementFormatting(lErrorMessage, i);
					lListText.Append( lErrorMessage);
				}
			}
			this.SetMessageEndFormatting( lListText);
			lListText.Append( this.GetFormattedFooter());
			return lListText.ToString();
		}

		/* ATTENTION: New display modes MUST be added here */
		protected virtual void SetMessageStartFormatting(StringBuilder pListText) {
			// Reset first so a DisplayMode of None leaves no closing tag for
			// SetMessageEndFormatting. Each branch leaves its opening tag unclosed so the class
			// and title attributes below can be added before the final ">".
			this.fClosingParaTag = "";
			if (this.DisplayMode == ValidationSummaryDisplayMode.None)
				return;
			if (this.DisplayMode == ValidationSummaryDisplayMode.Table) {
				// Table mode gets no class on the table itself; each row receives its own class in
				// ApplyListElementFormatting instead.
				pListText.Append("<table width='100%' border='0' cellspacing='0'");
				this.fClosingParaTag = "</table>";
			}
			else if (this.DisplayMode == ValidationSummaryDisplayMode.BulletList) {
				pListText.Append( this.GetBulletListLeadHTML());
				// Depends on BulletListType's numeric order: values below AlphaCharsUppercase
				// close with ul and the rest with ol, matching the tag GetBulletListLeadHTML
				// opens.
				if (this.BulletListType < BulletListType.AlphaCharsUppercase)
					this.fClosingParaTag = "</ul>";
				else
					this.fClosingParaTag = "</ol>";
			}
			else if (this.DisplayMode == ValidationSummaryDisplayMode.SingleParagraph) {
				pListText.Append("<span");
				this.fClosingParaTag = "</span>";
			}
			else if (this.DisplayMode == ValidationSummaryDisplayMode.List &&
				this.ListRowSeparator.Length > 0) {
				pListText.Append("<div style='width:100%'");
				this.fClosingParaTag = "</div>";
			}
			else {
				pListText.Append("<p");
				this.fClosingParaTag = "</p>";
			}
			if (this.DisplayMode != ValidationSummaryDisplayMode.Table && this.ErrorMessageCssClass.Length > 0) {
				pListText.Append(" class='"+StyleSheetManager.Current.PrepCssClassForBrowser( this.ErrorMessageCssClass, this)+"'");
			}
			if (this.HyperLinkToFields) {
				// The tooltip goes on the wrapping element as its title, so it covers all
				// hyperlinked messages at once.
				string lHLTT = this.GetLookedUpHyperLinksToolTip();
				if (lHLTT.Length > 0) {
					pListText.Append(" title='"+lHLTT+"'");
				}
			}
			pListText.Append(">");
		}

		/* ATTENTION: New display modes MUST be added here */
		protected virtual void SetMessageEndFormatting(StringBuilder pListText) {
			// Writes nothing when the last SetMessageStartFormatting call chose no wrapper, as
			// with DisplayMode None.
			if (this.fClosingParaTag.Length > 0)
				pListText.Append( this.fClosingParaTag);
		}

		/* ATTENTION: New display modes MUST be added here */
		protected virtual string ApplyListElementFormatting(string pErrorMessage, int pPosInList) {
			// Wraps one message by DisplayMode using its zero-based position. List example with
			// separator "<hr>": position 0 gives lead text, message and a break; position 1 gives
			// "<hr>", lead text, message and a break, so the separator is never written before the
			// first or after the last.
			switch (this.DisplayMode) {
				case ValidationSummaryDisplayMode.List:
					return	((pPosInList > 0) ? this.ListRowSeparator : "") +
						this.GetListLeadText() +	// Includes space after it, if its impacted by the icon
						pErrorMessage +
						(Globals.Page.Browser.SupportsXHTMLSyntax ? "<br />" : "<br>");
				case ValidationSummaryDisplayMode.BulletList:
					return "<li>"+pErrorMessage+"</li>";
				case ValidationSummaryDisplayMode.SingleParagraph:
					// The separator goes before every message except the first, so nothing trails
					// the last one.
					return ((pPosInList==0)? "" : this.fSingleParagraphSeparator) + pErrorMessage;
				case ValidationSummaryDisplayMode.Table:
					string lCssClass = this.ErrorMessageCssClass;
					// Zero-based positions 1, 3, 5 (the second, fourth and sixth rows) use
					// TableAltRowCssClass; with an empty alternate class every row uses
					// ErrorMessageCssClass.
					if (pPosInList % 2 == 1 && this.TableAltRowCssClass.Length > 0) {
						// alt to the ErrorMessageCssClass
						lCssClass = this.TableAltRowCssClass;
					}
					return "<tr><td class='"+StyleSheetManager.Current.PrepCssClassForBrowser( lCssClass, this)+"'>"+pErrorMessage+"</td></tr>";
				default:
					return pErrorMessage;
			}
		}

		/// <summary>
		/// Chooses among four layouts: nothing, text only, image only, or text and image together
		/// either inline or in a table arranged by HeaderElementPositions. The text comes from the
		/// cached lookup, while the image test uses the trimmed HeaderImageURL field.
		/// </summary>
		protected virtual string GetFormattedHeader() {
			string lHeaderText = this.GetLookedUpHeaderText();
			if (lHeaderText.Length == 0 && this.fHeaderImageURL.Length == 0) {
				// no content
				return "";
			}
			else if (lHeaderText.Length > 0 && this.fHeaderImageURL.Length == 0) {
				// No image
				return this.BuildOneCellTable( lHeaderText, this.fHeaderTextHorizontalAlign, this.fHeaderCssClass);
			}
			// The image URL is converted with the site root and then resolved for the client
			// before being placed in an img tag with an empty alt.
			string lImgHTML = ADMESettings.ResolveClientUrl( Globals.ConvertUrlWithSiteRoot( this.fHeaderImageURL));
			lImgHTML = "<img src='"+lImgHTML+"' alt='' />";

			// Image-only headers use the image alignment and no CSS class, unlike the text cases,
			// which use HeaderCssClass.
			if (lHeaderText.Length == 0 && this.fHeaderImageURL.Length > 0) {
				// No Text, but with an image
				return this.BuildOneCellTable( lImgHTML, this.fHeaderImageHorizontalAlign, "");
			}

			/* Build Text and Image */

			// If Image before or after, its easy to handle
			if (this.fHeaderElementPositions == ValidationSummaryHeaderElementPositions.ImageAfterText ||
				this.fHeaderElementPositions == ValidationSummaryHeaderElementPositions.ImageBeforeText ) {
				// ImageBeforeText and ImageAfterText keep image and text in one cell aligned by
				// HeaderTextHorizontalAlign, so HeaderImageHorizontalAlign has no effect here.
				string lCellBody = this.fHeaderElementPositions == ValidationSummaryHeaderElementPositions.ImageBeforeText ?
					lImgHTML + lHeaderText :
					lHeaderText + lImgHTML;
				return this.BuildOneCellTable( lCellBody, this.fHeaderTextHorizontalAlign, this.fHeaderCssClass);
			}

			// We will build a table with image and text
			StringBuilder lHTML = new StringBuilder();
			// Remaining positions build a full-width table; left and right layouts put the two
			// parts in one row with the image cell given HeaderImageColumnWidth, while top and
			// bottom layouts use two rows without a width.
			lHTML.Append("<table style='width:100%'");
			if (this.fHeaderCssClass.Length > 0) {
				lHTML.Append(" class='"+StyleSheetManager.Current.PrepCssClassForBrowser( this.fHeaderCssClass, this)+"'");
			}
			lHTML.Append("><tr>");
			switch (this.fHeaderElementPositions) {
				case ValidationSummaryHeaderElementPositions.ImageLeft:
					// COL1: Image, COL2: Text
					this.BuildAlignedCell(lHTML, this.fHeaderImageHorizontalAlign, this.fHeaderTableVerticalAlign, this.HeaderImageColumnWidth);
					lHTML.Append( lImgHTML);
					lHTML.Append("</td>");
					this.BuildAlignedCell(lHTML, this.fHeaderTextHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lHeaderText);
					lHTML.Append("</td>");
					break;
				case ValidationSummaryHeaderElementPositions.ImageRight:
					// COL1: Text, COL2: Image
					this.BuildAlignedCell(lHTML, this.fHeaderTextHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lHeaderText);
					lHTML.Append("</td>");
					this.BuildAlignedCell(lHTML, this.fHeaderImageHorizontalAlign, this.fHeaderTableVerticalAlign, this.HeaderImageColumnWidth);
					lHTML.Append( lImgHTML);
					lHTML.Append("</td>");
					break;
				case ValidationSummaryHeaderElementPositions.ImageTop:
					// COL1: Image, Row2: Text
					this.BuildAlignedCell(lHTML, this.fHeaderImageHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lImgHTML);
					lHTML.Append("</td></tr><tr>");
					this.BuildAlignedCell(lHTML, this.fHeaderTextHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lHeaderText);
					lHTML.Append("</td>");
					break;
				case ValidationSummaryHeaderElementPositions.ImageBottom:
					// Row1: Text, Row2: Image
					this.BuildAlignedCell(lHTML, this.fHeaderTextHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lHeaderText);
					lHTML.Append("</td></tr><tr>");
					this.BuildAlignedCell(lHTML, this.fHeaderImageHorizontalAlign, this.fHeaderTableVerticalAlign, "");
					lHTML.Append( lImgHTML);
					lHTML.Append("</td>");
					break;
			}
			lHTML.Append("</tr></table>");
			return lHTML.ToString();
		}
		/// <summary>
		/// No footer text gives "". With FooterHorizontalAlign NotSet the text is wrapped in a span
		/// when FooterCssClass is non-empty; any other alignment builds a one-cell table through
		/// BuildOneCellTable.
		/// </summary>
		protected virtual string GetFormattedFooter() {
			string lFooterText = this.GetLookedUpFooterText();
			if (lFooterText.Length > 0) {
				if (this.FooterHorizontalAlign == HorizontalAlign.NotSet) {
					if (this.FooterCssClass.Length > 0) {
						return "<span class='"+StyleSheetManager.Current.PrepCssClassForBrowser( this.FooterCssClass, this)+"'>"+lFooterText+"</span>";
					}
					return lFooterText;
				}
				return this.BuildOneCellTable( lFooterText, this.FooterHorizontalAlign, this.FooterCssClass);
			}
			return "";
		}

		/// <summary>
		/// Retrieves the text for the Header, applying the HeaderTextLookupID. It stores the retrieved
		/// string in a temporary field for future calls to this method.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpHeaderText() {
			// Looked up only once per instance; later changes to HeaderText or HeaderTextLookupID
			// are not seen until the cached field is set back to null.
			if (this.fLookedupHeaderText == null) {
				this.fLookedupHeaderText = StringLookup.StringIDLookup(this.HeaderTextLookupID, this.HeaderText, StringLookup.StringLookupGroup.ValidationMisc);
			}
			return this.fLookedupHeaderText;
		}
		/// <summary>
		/// Same caching as the header: the first call stores the lookup result for
		/// FooterTextLookupID and FooterText, and every later call returns it.
		/// </summary>
		protected virtual string GetLookedUpFooterText() {
			if (this.fLookedupFooterText == null) {
				this.fLookedupFooterText = StringLookup.StringIDLookup(this.FooterTextLookupID, this.FooterText, StringLookup.StringLookupGroup.ValidationMisc);
			}
			return this.fLookedupFooterText;
		}

		/// <summary>
		/// Retrieves the text for the HyperLinkToolTip, applying the HyperLinkToolTipLookupID. It stores the retrieved
		/// string in a temporary field for future calls to this method.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpHyperLinksToolTip() {
			// Cached the same way; called both when rendering and when registering the client
			// LinkTT value.
			if (this.fLookedupHyperLinksToolTip == null) {
				this.fLookedupHyperLinksToolTip = StringLookup.StringIDLookup(this.HyperLinksToolTipLookupID, this.HyperLinksToolTip, StringLookup.StringLookupGroup.ValidationMisc);
			}
			return this.fLookedupHyperLinksToolTip;
		}

		/// <summary>
		/// Builds a one cell table with the applied alignment and class name. When
		/// there is no alignment no class name, the input text is returned.
		/// </summary>
		/// <param name="pCellBody"></param>
		/// <param name="pAlign"></param>
		/// <param name="pCssClass"></param>
		/// <returns></returns>
		protected virtual string BuildOneCellTable(string pCellBody, HorizontalAlign pAlign, string pCssClass) {
			// Example: alignment NotSet with class "X" returns the body in a span using the
			// prepared class; alignment Center returns a full-width table whose single cell has
			// align='center', from the lower-cased enum name.
			if (pAlign == HorizontalAlign.NotSet) {
				if (pCssClass.Length == 0)
					return pCellBody;
				else
					return "<span class='"+StyleSheetManager.Current.PrepCssClassForBrowser(pCssClass, this)+"'>"+pCellBody+"</span>";
			}
			string lTable = "<table style='width:100%'";
			if (pCssClass.Length > 0) {
				lTable += " class='"+StyleSheetManager.Current.PrepCssClassForBrowser(pCssClass, this)+"'";
			}
			lTable += "><tr><td align='"+
				Convert.ToString(pAlign).ToLower()+
				"'>"+
			 	pCellBody+"</td></tr></table>";
			return lTable;
		}

		/// <summary>
		/// Leaves the td open so the caller can append the cell content and "&lt;/td&gt;". Example:
		/// Left, Top and "10%" produce &lt;td align='left' valign='top' width='10%'&gt;.
		/// </summary>
		protected virtual void BuildAlignedCell(StringBuilder pHTML, HorizontalAlign pHAlign, VerticalAlign pVAlign, string pWidth) {
			pHTML.Append("<td");
			if (pHAlign != HorizontalAlign.NotSet) {
				pHTML.Append( " align='"+ Convert.ToString(pHAlign).ToLower()+"'");
			}
			if (pVAlign != VerticalAlign.NotSet) {
				pHTML.Append( " valign='"+ Convert.ToString(pVAlign).ToLower()+"'");
			}
			if (pWidth.Length > 0) {
				pHTML.Append( " width='"+ pWidth+ "'");
			}
			pHTML.Append(">");
		}

		/// <summary>
		/// Returns the HTML to open the appropriate HTML UL or OL tag
		/// </summary>
		/// <returns></returns>
		protected virtual string GetBulletListLeadHTML() {
			// Browsers reporting XHTML support get a CSS list-style-type; others get the older
			// type attribute. The tag is returned without ">" so SetMessageStartFormatting can add
			// class and title; a BulletListType not listed returns "".
			bool lXHTML = Globals.Page.Browser.SupportsXHTMLSyntax;
			string lList = "";
			switch (this.BulletListType) {
				case BulletListType.Circle:
					lList = lXHTML ? "<ul style='list-style-type:circle'" : "<ul type='circle'";
					break;
				case BulletListType.Disc:
					lList = lXHTML ? "<ul style='list-style-type:disc'" : "<ul type='disc'";
					break;
				case BulletListType.Square:
					lList = lXHTML ? "<ul style='list-style-type:square'" : "<ul type='square'";
					break;
				case BulletListType.AlphaCharsUppercase:
					lList = lXHTML ? "<ol style='list-style-type:upper-alpha'" : "<ol type='A'";
					break;
				case BulletListType.AlphaCharsLowercase:
					lList = lXHTML ? "<ol style='list-style-type:lower-alpha'" : "<ol type='a'";
					break;
				case BulletListType.RomanNumeralsUppercase:
					lList = lXHTML ? "<ol style='list-style-type:upper-roman'" : "<ol type='I'";
					break;
				case BulletListType.RomanNumeralsLowercase:
					lList = lXHTML ? "<ol style='list-style-type:lower-roman'" : "<ol type='i'";
					break;
				case BulletListType.Numbers:
					lList = lXHTML ? "<ol style='list-style-type:decimal'" : "<ol type='1'";
					break;
			}
			return lList;
		}

		/// <summary>
		/// Image first, then ListLeadText, so the lead text follows the icon; with neither set the
		/// result is "".
		/// </summary>
		protected virtual string GetListLeadText() {
			string lText = "";
			if (this.ListLeadImageURL.Length > 0) {
				string lImgHTML = ADMESettings.ResolveClientUrl( Globals.ConvertUrlWithSiteRoot( this.ListLeadImageURL));
				lText += "<img src='"+lImgHTML+"' alt='' />";
			}
			lText += this.ListLeadText;	// contains the &nbsp; if it where impacted by the icon
			return lText;
		}
		/// <summary>
		/// Adds a message to the list of error messages shown by the ValidationSummary.
		/// The message is not created through a validator. This allows you to add your
		/// own error messages to the list.
		/// </summary>
		/// <param name="pMessage"></param>
		public virtual void AddMessage(string pMessage)
		{
			// Empty messages are ignored. A non-empty one marks the page invalid so GetErrorText
			// does not return early, and the message is shown whatever this summary's Group is.
			if (pMessage.Length > 0)
			{
				if (this.fAddedMessages == null)
				{
					this.fAddedMessages = new System.Collections.ArrayList();
				}
				this.fAddedMessages.Add(pMessage);
				Globals.Page.IsValid = false;
			}
		}
		/// <summary>
		/// Adds a message to the list. Typically this is a message not already handled by a validator and you
		/// want it to show up by the related control. Control may be null if you are unable to provide it.
		/// FYI: Internally, this uses the IgnoreConditionValidator class to add the message to
		/// the list only if the rule pHideWhenChanged applies.
		/// </summary>
		/// <param name="pMessage"></param>
		/// <param name="pControl">Nullable</param>
		/// <param name="pHideWhenChanged"></param>
		public virtual void AddMessage(string pMessage, Control pControl, bool pHideWhenChanged) {
			// Builds an IgnoreConditionValidator carrying the message and this summary's Group, so
			// GetErrorText's group filter picks it up. With a control given, the override is Hide
			// when pHideWhenChanged is true and HideOnSubmit otherwise; with no control, neither
			// RelatedControl nor the override is set.
			if (pMessage.Length > 0) {
				IgnoreConditionValidator lValidator = new IgnoreConditionValidator( pMessage, this.Group);
				if (pControl != null) {
					lValidator.RelatedControl = pControl;
					lValidator.OverrideClientSideEvaluation = pHideWhenChanged ? OverrideClientSideEvaluationType.Hide : OverrideClientSideEvaluationType.HideOnSubmit;
				}
				// The validator's own display is set to None and it is marked invalid before being
				// added as a child of this summary, then prepared so its action exists before
				// GetErrorText walks the page's actions.
				lValidator.ErrorFormatter.Display = ValidatorDisplay.None;
				lValidator.IsValid = false;
				this.Controls.Add( lValidator);
				lValidator.PrepareActionAndCondition();
			}
		}
		/// <summary>
		/// Table and SingleParagraph modes register the additional ValidationSummary2 script file
		/// on top of whatever the base class registers.
		/// </summary>
		public override void DefineJavaScript( DESPage pPage)
		{
			base.DefineJavaScript (pPage);
			if (this.DisplayMode == ValidationSummaryDisplayMode.Table || this.DisplayMode == GarlaNia.DES.ValidationSummaryDisplayMode.SingleParagraph)
				pPage.ScriptFileManager.Register( ScriptFileManager.ScriptFiles.ValidationSummary2);
		}

		/// <summary>
		/// Registers the client copies of the server formatting: function names only when
		/// non-empty, then header, footer, CSS classes, tooltip and separator, then mode-specific
		/// values and a DispMode code from "0" for None to "4" for Table.
		/// </summary>
		protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
			base.DefineProperties( pScriptBuilder);

			if (this.PreListFunctionName.Length > 0)
				pScriptBuilder.RegisterMethod("PreListFnc", this.PreListFunctionName);
			if (this.PostListFunctionName.Length > 0)
				pScriptBuilder.RegisterMethod("PostListFnc", this.PostListFunctionName);

			pScriptBuilder.RegisterValue("Hdr", this.GetFormattedHeader());
			pScriptBuilder.RegisterValue("Ftr", this.GetFormattedFooter());
			// Table mode leaves ErrMsgCss out because its rows use EvenRowCss and OddRowCss below,
			// matching the server-side row alternation.
			if (this.DisplayMode != ValidationSummaryDisplayMode.Table)
				pScriptBuilder.RegisterValue("ErrMsgCss", StyleSheetManager.Current.PrepCssClassForBrowser( this.ErrorMessageCssClass, this));
			pScriptBuilder.RegisterStringWhenAssigned("ErrMsgCss2", StyleSheetManager.Current.PrepCssClassForBrowser( this.ErrorMessageCssClass_Alt, this));
			pScriptBuilder.RegisterValue("LinkTT", (this.HyperLinkToFields?this.GetLookedUpHyperLinksToolTip():""));

			// True when this control has child controls, such as validators added by the
			// three-argument AddMessage.
			pScriptBuilder.RegisterValue("Showing", this.Controls.Count > 0);
			pScriptBuilder.RegisterValue("HdrSep", this.HeaderSeparator);
			string lDispMode = "";
			switch (this.DisplayMode)
			{
				case ValidationSummaryDisplayMode.None:
					lDispMode = "0";
					break;
				case ValidationSummaryDisplayMode.List:
					lDispMode = "1";
					pScriptBuilder.RegisterValue( "ListLdTxt", this.GetListLeadText());
					pScriptBuilder.RegisterValue( "ListRSep", this.ListRowSeparator);
					break;
				case ValidationSummaryDisplayMode.BulletList:
					lDispMode = "2";
					pScriptBuilder.RegisterValue( "BulletTL", this.GetBulletListLeadHTML());
					break;
				case ValidationSummaryDisplayMode.SingleParagraph:
					lDispMode = "3";
					pScriptBuilder.RegisterValue( "SglParSep", this.SingleParagraphSeparator);
					break;
				case ValidationSummaryDisplayMode.Table:
					lDispMode = "4";
					pScriptBuilder.RegisterValue( "EvenRowCss", StyleSheetManager.Current.PrepCssClassForBrowser( this.ErrorMessageCssClass, this));
					// Falls back to ErrorMessageCssClass when TableAltRowCssClass is empty, the
					// same choice ApplyListElementFormatting makes for odd positions.
					pScriptBuilder.RegisterValue( "OddRowCss", StyleSheetManager.Current.PrepCssClassForBrowser( this.TableAltRowCssClass.Length>0?this.TableAltRowCssClass:this.ErrorMessageCssClass, this));
					break;
			}

			pScriptBuilder.RegisterValue("DispMode", lDispMode);
		}

		public override void RenderAtDesignTime() {
			// Need to force it to reload its strings
			this.fLookedupHeaderText = null;
			this.fLookedupFooterText = null;
			this.fLookedupHyperLinksToolTip = null;

			// Runs after the caches are cleared, so the base rendering calls the lookups again
			// with the current property values.
			base.RenderAtDesignTime();
		}
		#endregion
	}
}
