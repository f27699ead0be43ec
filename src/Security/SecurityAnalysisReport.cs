using System;
using System.IO;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Text;
using System.Threading;

namespace GarlaNia.DES.Security {
	/// <summary>
	/// Produces a report on the security settings of the page
	/// </summary>
	public class SecurityAnalysisReport {
		/// <summary>
		/// Guards Print so that it runs only once per instance.
		/// </summary>
		protected bool fHasRun = false;
		private DateTime fCreation = default(DateTime);
		/// <summary>
		/// true if the SCRIPT tag is among the illegal tags
		/// </summary>
		public bool fHasScriptTag = false;
		/// <summary>
		/// true if the OBJECT tag is among the illegal tags
		/// </summary>
		public bool fHasObjectTag = false;
		/// <summary>
		/// true if the EMBED tag is among the illegal tags
		/// </summary>
		public bool fHasEmbedTag = false;
		/// <summary>
		/// true if the APPLET tag is among the illegal tags
		/// </summary>
		public bool fHasAppletTag = false;
		/// <summary>
		/// The Validator object on the page
		/// </summary>
		protected PageSecurityCondition fPageSecurityCondition = null;
		/// <summary>
		/// A sorted list of fields written to the page.
		/// </summary>
		/// <remarks>
		/// This is for fields we cannot identify with data analysis - thus were not added to 
		/// inputs or hiddens
		/// </remarks>
		protected AutoSortArrayList fUnknownFields = new AutoSortArrayList(true, CaseInsensitiveComparer.Default, AutoSortDuplicatesMode.Discard);
		/// <summary>
		/// An array list of web controls that input data. It contains controls 
		/// not hidden fields.
		/// </summary>
		protected ArrayList fInputControls = new ArrayList();
		/// <summary>
		/// Created lazily from the first control searched.
		/// </summary>
		private ValidationPropertyControlConnection fControlSupported = null;
		/// <summary>
		/// An array list of controls that are hidden fields. 
		/// </summary>
		protected ArrayList fHiddenControls = new ArrayList();
		/// <summary>
		/// A list of Query strings
		/// </summary>
		protected ArrayList fQueryStrings = new ArrayList();
		/// <summary>
		/// List of cookies used
		/// </summary>
		protected ArrayList fCookies = new ArrayList();
		/// <summary>
		/// List of cookies sent but not used
		/// </summary>
		protected AutoSortArrayList fUnknownCookies = new AutoSortArrayList(true, CaseInsensitiveComparer.Default, AutoSortDuplicatesMode.Discard);
		/// <summary>
		/// A list of safe controls
		/// </summary>
		/// <remarks>
		/// These are controls that automatically neutralize the data using the property in 
		/// controlBehavior.SafePropertyName.
		/// </remarks>
		protected ArrayList fSafeControls = new ArrayList();
		/// <summary>
		/// A list of controls that controls that were marked safe
		/// </summary>
		protected ArrayList fControlsMarkedSafe = new ArrayList();
		/// <summary>
		/// An array of js scripts written to the page. These are in hash tables indexed by script Key.
		/// </summary>
		protected Hashtable[] fProgrammerInfo = new Hashtable[4];
		/// <summary>
		/// Page-level comments, printed at the end of the report.
		/// </summary>
		protected ArrayList fProgrammerPageComments = new ArrayList();
		public string fVirtualFilePath = "";
		public string fReportFileName = "";
		public string fDidNotRunInfo = "";


		/// <summary>
		/// An instance holds the results of one page analysis.
		/// </summary>
		public SecurityAnalysisReport() { }

		protected static ArrayList fControlBehaviors = null;
		/// <summary>
		/// A collection of FilteredControlType objects. These built-in ones are not filtered. It also contains more general controls that may contain input controls.
		/// </summary>
		/// <remarks>
		/// CAUTION: these are ordered so that the more specific versions are detected before the general. HtmlInput types before HtmlControl and
		/// HtmlControl's before Control.
		/// <para>if you define exceptions regarding child controls, add them at the front.</para>
		/// </remarks>
		public static ArrayList ControlBehaviors {
			// The list is built on first access and shared by every report instance. The null
			// check is not locked, so two threads arriving at the same time could both build it.
			get {
				if (fControlBehaviors == null) {
					fControlBehaviors = new ArrayList();
					// make sure this is loaded. DefaultControlBehaviors assumes its loaded.
					DefaultControlBehaviors();
				}

				return fControlBehaviors;
			}
		}

		/// <summary>
		/// Describes the built-in control behaviors.
		/// </summary>
		protected static void DefaultControlBehaviors() {

			// Order matters: specific types must come before their base types, because
			// FindControlBehavior returns the first type that matches.
			fControlBehaviors.Add(new ControlBehavior(typeof(System.Web.UI.WebControls.ListControl), false, ControlInputType.SafeData, "SelectedIndex"));
			fControlBehaviors.Add(new ControlBehavior(typeof(System.Web.UI.WebControls.CheckBox), false, ControlInputType.SafeData, "Checked"));

			// These produce security issues if they are only connected to hidden fields
			fControlBehaviors.Add(new ControlBehavior(typeof(Button), false, ControlInputType.NoData, ""));
			fControlBehaviors.Add(new ControlBehavior(typeof(LinkButton), false, ControlInputType.NoData, ""));
			fControlBehaviors.Add(new ControlBehavior(typeof(ImageButton), false, ControlInputType.NoData, ""));
			fControlBehaviors.Add(new ControlBehavior(typeof(Calendar), false, ControlInputType.SafeData, "SelectedDate"));

			fControlBehaviors.Add(new ControlBehavior(typeof(HtmlInputCheckBox), false, ControlInputType.SafeData, "Checked"));
			fControlBehaviors.Add(new ControlBehavior(typeof(HtmlInputRadioButton), false, ControlInputType.SafeData, "Checked"));
			fControlBehaviors.Add(new ControlBehavior(typeof(HtmlSelect), false, ControlInputType.SafeData, "SelectedIndex"));

			fControlBehaviors.Add(new ControlBehavior(typeof(HtmlInputButton), false, ControlInputType.NoData, ""));
			fControlBehaviors.Add(new ControlBehavior(typeof(HtmlInputImage), false, ControlInputType.NoData, ""));

			// They may send data to the caller they receive depending on application setting...
			ControlBehavior lControlBehavior = new ControlBehavior(typeof(IntegerTextBox), false, ControlInputType.AnalyzeData, "IntegerValue");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(CurrencyTextBox), false, ControlInputType.AnalyzeData, "DecimalValue");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(FilteredTextBox), false, ControlInputType.AnalyzeData, "");
			lControlBehavior.Comments.Add("The GarlaNia.DES.FilteredTextBox control can be more secure when you filter out these characters: period (.), comma (,), &lt;, &gt;, left parenthesis, right parenthesis, equals (=), and semicolon (;) characters.");
			lControlBehavior.Comments.Add("Always check that the IsValid property is true before using this data.");
			lControlBehavior.Comments.Add("Use the CharacterSetValidator with this control to block illegal entries when javascript is disabled on the client-side.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(DateTextBox), false, ControlInputType.AnalyzeData, "DateValue, DateBindable, DateNullable");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(AnniversaryTextBox), false, ControlInputType.AnalyzeData, "DateValue, DateBindable, DateNullable");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(MonthYearTextBox), false, ControlInputType.AnalyzeData, "DateValue, DateBindable, DateNullable");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(TimeOfDayTextBox), false, ControlInputType.AnalyzeData, "TimeValue, TimeNullable, TimeAsHours, TimeAsSeconds, DateTimeValue, DateTimeBindable, DateTimeNullable");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(DurationTextBox), false, ControlInputType.AnalyzeData, "TimeValue, TimeNullable, TimeAsHours, TimeAsSeconds, DateTimeValue, DateTimeBindable, DateTimeNullable");
			fControlBehaviors.Add(lControlBehavior);


			// These contain hidden fields that contain live data.
			lControlBehavior = new ControlBehavior(typeof(Calendar), false, ControlInputType.SafeData, "SelectedDate");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(MultiSelectionCalendar), false, ControlInputType.SafeData, "SelectedDates");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(PopupCalendar), false, ControlInputType.SafeData, "Calendar.SelectDate");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. You should not access them directly. Get the data from the control that you linked this control to, or from Calendar.SelecteDate");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(PopupMonthYearPicker), false, ControlInputType.SafeData, "MonthYearPicker.Month, MonthYearPicker.Year, MonthYearPicker.MonthYearAsDate, MonthYearPicker.MonthYearAsDateNullable, and MonthYearPicker.MonthYearAsDateBindable");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. You should not access them directly. Get the data from the control that you linked this control to, or from xMonthYearPicker.Month and Year.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(MonthYearPicker), false, ControlInputType.SafeData, "Month, Year, MonthYearAsDate, MonthYearAsDateNullable, and MonthYearAsDateBindable");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(PopupTimePicker), false, ControlInputType.SafeData, "TimePicker.SelectedTime");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. You should not access them directly. Get the data from the control that you linked this control to, or from xMonthYearPicker.Month and Year.");
			fControlBehaviors.Add(lControlBehavior);
			lControlBehavior = new ControlBehavior(typeof(TimePicker), false, ControlInputType.SafeData, "SelectedTime");
			lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
			fControlBehaviors.Add(lControlBehavior);

			// The same as above, but placed into separate DLL named ObviVia.
			// That DLL is not referenced, so it is loaded only when present.
			// So, you don't get the helpful InputSecurity properties, but you do get the Comments.
			try {
				// The optional assembly is loaded at run time. Only FileNotFoundException is
				// caught, so other load errors still propagate.
				System.Reflection.Assembly lDatePackage = System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("ObviVia"));
				if (lDatePackage != null) {
					Type lType = lDatePackage.GetType("GarlaNia.ObviVia.DateTextBox", false, true);
					if (lType != null) {
						// Of the types looked up below, only some are checked for null. The first
						// one guards the whole block.
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.AnalyzeData, "xDate");
						lControlBehavior.Comments.Add("The PopupCalendar and MonthYearPicker associated with this control use hidden fields based on the ID of this DateTextBox. These are safe because they are not used on post back.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.TimeOfDayTextBox", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.AnalyzeData, "xTimeSpan, xDateTime, xTotalSeconds or xTimeDouble");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.DurationTextBox", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.AnalyzeData, "xTimeSpan, xTotalSeconds or xTimeDouble");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.MonthYearTextBox", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.AnalyzeData, "xDate");
						lControlBehavior.Comments.Add("The PopupCalendar associated with this control uses hidden fields based on the ID of this MonthYearTextBox. These are safe because they are not used on post back.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.AnniversaryTextBox", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.AnalyzeData, "xDate");
						lControlBehavior.Comments.Add("The PopupCalendar and MonthYearPicker associated with this control use hidden fields based on the ID this AnniversaryTextBox. These are safe because they are not used on post back.");
						fControlBehaviors.Add(lControlBehavior);

						lType = lDatePackage.GetType("GarlaNia.ObviVia.CS_Calendar", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xSelectedDate");
						lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.MultiSelectionCalendar", false, true);
						if (lType != null) {
							lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xSelectedDates");
							lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
							fControlBehaviors.Add(lControlBehavior);
						}
						lType = lDatePackage.GetType("GarlaNia.ObviVia.PopupCalendar", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xCalendar.xSelectDate");
						lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. You should not access them directly. Get the data from the control that you linked this control to, or from xCalendar.xSelecteDate.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.PopupMonthYearPicker", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xMonthYearPicker.xMonth and xMonthYearPicker.xYear");
						lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. You should not access them directly. Get the data from the control that you linked this control to, or from xMonthYearPicker.xMonth and xYear.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.MonthYearPicker", false, true);
						lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xMonth and xYear");
						lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
						fControlBehaviors.Add(lControlBehavior);
						lType = lDatePackage.GetType("GarlaNia.ObviVia.TimePicker", false, true);
						if (lType != null) {
							lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xSelectedTime");
							lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
							fControlBehaviors.Add(lControlBehavior);
						}
						lType = lDatePackage.GetType("GarlaNia.ObviVia.PopupTimePicker", false, true);
						if (lType != null) {
							lControlBehavior = new ControlBehavior(lType, false, ControlInputType.SafeData, "xTimePicker.xSelectedTime");
							lControlBehavior.Comments.Add("This control uses hidden fields based on this control's ID. These are safe because you don't use them directly.");
							fControlBehaviors.Add(lControlBehavior);
						}
					}
				}
			}
			catch (System.IO.FileNotFoundException) {
				// do nothing. The DLL isn't there - that's fine.
			}
		}

		/// <summary>
		/// Call this to mark a control as safe on your Page_Load event. If you do this to any controls, 
		/// you should output a report and look at the detail. Controls marked as safe are not validated for security.
		/// This can save lots of performance.
		/// </summary>
		/// <remarks>
		/// To ensure that controls, like DataGrids, that repeat data get properly handled, you should mark safe in the Page_Load event. Call
		/// this method for each Control that you want excluded from injection detection, where the control matches the CausesValidation behavior listed in <see cref="ControlBehaviors"/>.
		/// For controls, like DataGrids, that are not supported by CausesValidation, you must use MarkSafe even for the control containing the hidden field.
		/// </remarks>
		public void ThisControlIsSafe(Control pControl) {
			// Controls added here are only listed in the report. The shown analysis does not skip
			// them.
			fControlsMarkedSafe.Add(pControl);
		}


		/// <summary>
		/// Runs a series of algorithms to analyze the fields written to the page and places
		/// their results in this object.
		/// </summary>
		protected void AnalyzeFields(Page pPage) {
			// Runs before any analysis.
			Globals.CheckLicensing();
			// Find First: Illegal Tags
			foreach (string illegalTag in Globals.IllegalTags) {
				switch (illegalTag.ToLower()) {
					case "script":
						fHasScriptTag = true;
						break;
					case "object":
						fHasObjectTag = true;
						break;
					case "embed":
						fHasEmbedTag = true;
						break;
					case "applet":
						fHasAppletTag = true;
						break;
				}
			}
			// Assign to Unknown any form fields written
			foreach (string name in pPage.Request.Form.Keys) {
				try { fUnknownFields.Add(name); } 
				catch (Exception) { }
			}

			// hide things defined by the framework.
			fUnknownFields.Remove("__VIEWSTATE");
			fUnknownFields.Remove("__EVENTARGUMENT");
			fUnknownFields.Remove("__EVENTTARGET");

			// hide the hidden field in case I add buttons
			fUnknownFields.Remove("DES_Group");

			// Locate controls
			FindInputControls(pPage);

			// Locate other stuff
			FindConditions();

			// Create hidden fields for all the rules that don't have a control AND are not yet in the controls HiddenField class.
			// Those that do have a control have already been done in FindInputControls.
			if (fPageSecurityCondition!=null) {
                foreach (HiddenFieldRule lHiddenFieldRule in fPageSecurityCondition.HiddenFieldRules) {
                    // Rules bound to a control were already turned into details during the control
                    // walk. Only name-only rules that match no existing hidden entry by UniqueID,
                    // case-insensitively, are added here.
                    if (lHiddenFieldRule.ControlInstance == null) {
                        bool lFound = false;

                        foreach (HiddenFieldDetails lHidden in this.fHiddenControls) {
                            if (CaseInsensitiveComparer.Default.Compare(lHidden.UniqueID, lHiddenFieldRule.Name) == 0) {
                                lFound = true;
                                break;
                            }
                        }
                        if (!lFound) {
                            HiddenFieldDetails lHiddenField = new HiddenFieldDetails(this, lHiddenFieldRule.Name);
                            fUnknownFields.Remove(lHiddenFieldRule.Name); // this was included above - get rid of it.
                            this.fHiddenControls.Add(lHiddenField);
                        }
                    }
                }

                // Create query strings
                foreach (ParameterRule pr in fPageSecurityCondition.QueryStringRules) {
                    QueryStringDetails lQPD = new QueryStringDetails(this, pr.Name);

                    this.fQueryStrings.Add(lQPD);
                }
                // Find the extra query strings, since all query strings are in QueryStringRules
                foreach (string key in pPage.Request.QueryString.Keys) {
                    if (key!=null && fPageSecurityCondition.QueryStringRules.FindName(key) == null) {
                        QueryStringDetails lQPD = new QueryStringDetails(this, key);

                        this.fQueryStrings.Add(lQPD);
                    }
                }

                // Find the cookies not related to the webform
                // First, find all the keys written to request.Cookies
                foreach (string key in pPage.Request.Cookies.Keys) {
                    try { 
						fUnknownCookies.Add(key); 
					}
                    catch (Exception) { }
                }
                // The session cookie is not reported as unknown.
                fUnknownCookies.Remove("ASP.NET_SessionId");
                // Now do the cookie in the web page, removing them from the unknownCookies
                foreach (CookieRule cr in fPageSecurityCondition.CookieRules) {
                    CookieDetails lCD = new CookieDetails(this, cr.Name);
                    this.fCookies.Add(lCD);

                    fUnknownCookies.Remove(cr.Name);
                }
			}

            // Analyze the data connected to the validator and controls
            foreach (BaseFieldDetails lVFD in this.fInputControls) {
                lVFD.Analyze(fPageSecurityCondition);
            }
            foreach (BaseFieldDetails lHFD in this.fHiddenControls) {
                lHFD.Analyze(fPageSecurityCondition);
            }
            foreach (BaseFieldDetails lQPD in this.fQueryStrings) {
                lQPD.Analyze(fPageSecurityCondition);
            }
            foreach (BaseFieldDetails lCD in this.fCookies) {
                lCD.Analyze(fPageSecurityCondition);
            }

		}
		/// <summary>
		/// Searches for input controls within pParent and its children.
		/// </summary>
		/// <param name="pParent">Control to search</param>
		protected void FindInputControls(Control pParent) {
			// The connection object is created once, from the first control passed in, and reused
			// for every level of the recursion.
			if (fControlSupported == null) {
				fControlSupported = new ValidationPropertyControlConnection(pParent.Page, true, "", null);
			}

			foreach (Control lControl in pParent.Controls) {
				// Literal controls and labels are skipped completely, including their children.
				if (!(lControl is LiteralControl) && !(lControl is Label)) {
					bool lVisited = false;
					Type lControlType = lControl.GetType();
					ControlBehavior lControlBehavior = FindControlBehavior(lControlType);

					// Hidden inputs are checked before behaviors so they always go to the hidden
					// list, whatever behavior matches their type.
					if (lControl is HtmlInputHidden) {
						fHiddenControls.Add(new HiddenFieldDetails(this, lControl.UniqueID));
						lVisited = true;
					}
					else if (lControlBehavior != null && lControlBehavior.InputType == ControlInputType.AnalyzeData
							|| lControlBehavior == null && fControlSupported.IsValidControl(lControl)) {
						VisibleFieldDetails lFD = new VisibleFieldDetails(this, lControl);
						fInputControls.Add(lFD);
						lVisited = true;
						if (lControlBehavior != null) {
							if (lControlBehavior.SafePropertyName.Length > 0)
								lFD.AddRecommendation("Use the " + lControlBehavior.SafePropertyName + " property for safe data retrieval. It neutralizes attacks.");
							foreach (string comment in lControlBehavior.Comments) {
								lFD.AddRecommendation(comment);
							}

							if (lControlBehavior.SafePropertyName.Length > 0)
								lFD.SafePropertyName = lControlBehavior.SafePropertyName;

						}
					}
					else if (lControlBehavior != null && lControlBehavior.InputType != ControlInputType.AnalyzeData) {
						lVisited = true;
						if (lControlBehavior.InputType == ControlInputType.SafeData) {
							fSafeControls.Add(new SafeControl(lControlType, lControl.UniqueID));
						}
					}
					if (lVisited) {
						// remove from unknown fields
						fUnknownFields.Remove(lControl.UniqueID);
					}
					// Children are searched when there is no behavior or when the behavior asks
					// for it. Every built-in behavior passes false, so matched built-in controls
					// are not descended into.
					if (lControlBehavior == null || lControlBehavior.AnalyzeChildren) {
						FindInputControls(lControl);
					}
				}
			}
		}

		/// <summary>
		/// Finds the first enabled or disabled behavior associated with the type.
		/// </summary>
		/// <param name="pControlType">Control type</param>
		/// <remarks>This searches the static ControlBehaviors list.</remarks>
		/// <returns>null if not found</returns>
		protected ControlBehavior FindControlBehavior(Type pControlType) {
			// The first match wins, because IsAssignableFrom also matches subclasses. This is why
			// the list order in DefaultControlBehaviors matters.
			for (int i = 0; i < ControlBehaviors.Count; i++) {
				// Reading ControlBehaviors in the loop test ensures the lazy list exists before
				// fControlBehaviors is indexed directly.
				ControlBehavior lControlBehavior = (ControlBehavior)fControlBehaviors[i];
					if (lControlBehavior.ControlType.IsAssignableFrom(pControlType)) {
						return lControlBehavior;
					}
			}

			return null;
		}


		/// <summary>
		/// Searches the actions for the ones that register for validators.
		/// Then has each one register with its input controls.
		/// </summary>
		/// <remarks>
		/// Call only after FindInputControls has completed.
		/// </remarks>
		protected void FindConditions() {
			// We first need a quick searchable array of input controls so that 
			// the searches used by FindConditions are very quick in enormous pages - 
			// otherwise, on an enormous page, the search time is a performance disaster.
			Hashtable lInputControls = new Hashtable();
			// Hashtable.Add throws on a duplicate UniqueID. This assumes each input control
			// appears only once in the walk.
			foreach (VisibleFieldDetails lVFD in fInputControls) {
				lInputControls.Add(lVFD.UniqueID, lVFD);
			}
			// Only validation actions are considered. A single-field validator first copies its
			// evaluate connection into the condition, so the condition's GetControl resolves to
			// the same controls.
			foreach (BaseAction lAction in GarlaNia.DES.Globals.Page.Actions) {
                if (lAction.GetActionType() == "VAL") {
                    if (lAction.Owner is BaseValidator && lAction.Owner is BaseOneFldValidator) {
                        BaseOneFldValidator lValidator = (BaseOneFldValidator)lAction.Owner;
                        BaseOneFieldCondition lCondition = (BaseOneFieldCondition)lAction.Condition;
                        // Connect the condition's properties to points on the validator
                        if (lValidator.ControlToEvaluateConnection != null) {
                            lCondition.ControlToEvaluateConnection.CopyFrom(lValidator.ControlToEvaluateConnection);
                            lCondition.ControlToEvaluateConnection.ParentNamingObject = lValidator;
                        }
                    }
                    AnalyzeCondition(lAction, lAction.Condition, lInputControls);
                }
			}
		}


		/// <summary>
		/// Multi-conditions are flattened recursively. Each leaf condition is registered with every
		/// input control it reads.
		/// </summary>
		private void AnalyzeCondition(BaseAction pAction, BaseCondition pCondition, Hashtable pSortedInputControls) {
			if (pCondition is BaseMultiCondition) {
				foreach (BaseCondition lCondition in ((BaseMultiCondition)pCondition).Conditions) {
					AnalyzeCondition(pAction, lCondition, pSortedInputControls);
				}
			}
			else {
				// A disabled action disables its condition too, so the report shows that the
				// condition offers no protection.
				if (!pAction.Enabled) {
					pCondition.Enabled = false;
				}
				int i = 0;
				Control lControl = pCondition.GetControl(0);
				// GetControl is probed by index until it returns null. Controls that are not in
				// the visible list are skipped.
				while (lControl != null) {
					VisibleFieldDetails lFD = (VisibleFieldDetails)pSortedInputControls[lControl.UniqueID];
					if (lFD != null)
						lFD.RegisterCondition(pAction, pCondition);
					i++;
					lControl = pCondition.GetControl(i);
				}

				// Only the first PageSecurityCondition found is kept. Later ones are ignored.
				if (fPageSecurityCondition == null && pCondition is PageSecurityCondition) {
					// find the first page security validator, which is the one generating all this content
					fPageSecurityCondition = (PageSecurityCondition)pCondition;
				}
			}
		}



		/// <summary>
		/// Gets the script that the developer added and optionally creates it if it doesn't already exist.
		/// </summary>
		/// <param name="pInputArea">Where the script resides (ScriptBlock or ControlOnload)</param>
		/// <param name="pName">Script's key or control's UniqueID</param>
		/// <param name="pAutoCreate">Automatically creates this script reference</param>
		/// <returns></returns>
		public ProgrammerInfo GetProgrammerInfo(InputArea pInputArea, string pName, bool pAutoCreate) {
			// Names are trimmed before lookup, so " x " and "x" refer to the same entry. An empty
			// name throws.
			pName = pName.Trim();
			if (pName.Length == 0)
				throw new ArgumentException("Pass a blank string to the Name parameter of GetProgrammerInfo. Make sure the element's name is given.");

			// The enum value is used directly as an index into a four-slot array, so each
			// InputArea value must stay within 0 to 3.
			int lInputLevel = Convert.ToInt32(pInputArea);
			Hashtable lInputControlNames = fProgrammerInfo[lInputLevel];
			if (lInputControlNames == null) {
				lInputControlNames = new Hashtable();
				fProgrammerInfo[lInputLevel] = lInputControlNames;
			}

			ProgrammerInfo lProgrammerInfo = (ProgrammerInfo)lInputControlNames[pName];
			if (lProgrammerInfo == null && pAutoCreate) {
				lProgrammerInfo = new ProgrammerInfo();
				lInputControlNames.Add(pName, lProgrammerInfo);
			}

			return lProgrammerInfo;
		}

		/// <summary>
		/// Describes a validator object that the developer wrote script for to the
		/// report. Use this method when the default evaluation of the
		/// security risk is incorrect.
		/// </summary>
		/// <param name="pInputArea">Can be ScriptBlock, or ControlOnLoad</param>
		/// <param name="pName">For ControlOnLoad, can be the unique ID. For ScriptBlock, the name given to RegisterClientScriptBlock. For hidden fields, the UniqueID.</param>
		/// <param name="pSQLRating">Rate the effectiveness to stop SQL Injection if this validator were employed on the server. 
		/// If this is incorrect for the server, use SQLNeutralized or
		/// define a new rule with the SQLImports parameter. Client-side also supported.</param>
		/// <param name="pScriptRating">Rate the effectiveness to stop HTML/Script injection if this validator were employed on the server. 
		/// If this is incorrect for the server, use SQLNeutralized or
		/// define a new rule with the SQLImports parameter. Client-side also supported.</param>
		/// <param name="pDescription">Add text that describes how the validator was used and how it may not cover all cases.
		/// Plain text only (no tags) and does not support {?}.</param>
		public void DescribeValidator(InputArea pInputArea, string pName, ReportRating pSQLRating, ReportRating pScriptRating, string pDescription) {
			ProgrammerInfo lProgrammerInfo = GetProgrammerInfo(pInputArea, pName, true);
			// Ratings only ever increase. The highest rating described for a name is kept, and
			// every description is appended.
			if (lProgrammerInfo.SQLRating < pSQLRating) lProgrammerInfo.SQLRating = pSQLRating;
			if (lProgrammerInfo.ScriptRating < pScriptRating) lProgrammerInfo.ScriptRating = pScriptRating;
			lProgrammerInfo.OtherValidators.Add(pDescription);
		}
		/// <summary>
		/// Describes a validator object that the developer wrote script for to the
		/// report. Use this method when the default evaluation of the
		/// security risk is incorrect.
		/// </summary>
		/// <param name="pControl">Control to evaluate, represents this validator on the client-side.</param>
		/// <param name="pSQLRating">Rate the effectiveness to stop SQL Injection if this validator were employed on the server. 
		/// If this is incorrect for the server, use SQLNeutralized or
		/// define a new rule with the SQLImports parameter. Client-side also supported.</param>
		/// <param name="pScriptRating">Rate the effectiveness to stop HTML/Script injection if this validator were employed on the server. 
		/// If this is incorrect for the server, use SQLNeutralized or
		/// define a new rule with the SQLImports parameter. Client-side also supported.</param>
		/// <param name="pDescription">Add text that describes how the validator was used and how it may not cover all cases.
		/// Plain text only (no tags) and does not support {?}.</param>
		public void DescribeValidator(Control pControl, BaseValidator pValidator, ReportRating pSQLRating, ReportRating pScriptRating, string pDescription) {
			if (pValidator != null)
				pDescription = pValidator.UniqueID + ": " + pDescription;
			// A hidden input is filed under Hidden. Any other control is filed under
			// Visible, where VisibleFieldDetails looks it up, keyed by its UniqueID.
			DescribeValidator((pControl is HtmlInputHidden ? InputArea.Hidden : InputArea.Visible), pControl.UniqueID,
				pSQLRating, pScriptRating, pDescription);
		}


		/// <summary>
		/// Describes a SQL clean message that the programmer wrote to the report.
		/// </summary>
		/// <param name="pInputArea">Can be ScriptBlock, or ControlOnLoad</param>
		/// <param name="pName">For ControlOnLoad, can be the unique ID. For ScriptBlock, the name given to RegisterClientScriptBlock. For hidden fields, the UniqueID.</param>
		/// <param name="pComment">Additional comment about the clean code.</param>
		public void SQLNeutralized(InputArea pInputArea, string pName, string pComment) {
			ProgrammerInfo lProgrammerInfo = GetProgrammerInfo(pInputArea, pName, true);
			lProgrammerInfo.SQLClean = true;
			lProgrammerInfo.SQLCleanComment = pComment;
		}
		/// <summary>
		/// Describes a HTML clean message that the programmer wrote to the report.
		/// </summary>
		/// <param name="pInputArea">Can be ScriptBlock, or ControlOnLoad</param>
		/// <param name="pName">For ControlOnLoad, can be the unique ID. For ScriptBlock, the name given to RegisterClientScriptBlock. For hidden fields, the UniqueID.</param>
		/// <param name="pComment">Additional comment about the clean code.</param>
		public void ScriptNeutralized(InputArea pInputArea, string pName, string pComment) {
			ProgrammerInfo lProgrammerInfo = GetProgrammerInfo(pInputArea, pName, true);
			lProgrammerInfo.ScriptClean = true;
			lProgrammerInfo.ScriptCleanComment = pComment;
		}

		/// <summary>
		/// Add your own comments to the report. Use the {?} tag inside it to create a help link described
		/// in the Help.html file in the distribution.
		/// </summary>
		/// <param name="pInputArea">Enum Value describing which part of the report contains the element for this comment.</param>
		/// <param name="pName">Name of the script (ScriptBlock), unique ID (ControlOnLoad) or name (HiddenElement)</param>
		/// <param name="pComment">Any string of text that should have a help link on it. Use {?} to include the link.</param>
		public void AddCommentToElement(InputArea pInputArea, string pName, string pComment) {
			// An empty comment is ignored and creates no entry.
			if (pComment.Length > 0) {
				ProgrammerInfo lScript = GetProgrammerInfo(pInputArea, pName, true);
                lScript.Comments.Add(pComment);
			}
		}

		/// <summary>
		/// Add comments at the bottom of the page.
		/// </summary>
		/// <param name="pComment">Any string of text that should have a help link on it. Use {?} to include the link.</param>
		public void AddCommentToPage(string pComment) {
			if (pComment.Length > 0)
				fProgrammerPageComments.Add(pComment);
		}

		/// <summary>
		/// Creates and uses the default SecurityAnalysisReport object.
		/// </summary>
		/// <param name="pPage">Page to analyze</param>
		public static void PrintHTML(Page pPage) {
			SecurityAnalysisReport lReport = new SecurityAnalysisReport();
			lReport.Print(pPage);
		}

		/// <summary>
		/// Analyzes the controls on the page, and appends the report to the file.
		/// </summary>
		/// <param name="pPage">The page to analyze, which contains this report.</param>
		public virtual void Print(Page pPage) {
			// A report runs at most once per instance. fHasRun is set only after the HTML is
			// built, so a call that is inactive, or has no folder, can be retried later.
			if (fHasRun)
				return;

			// The creation time is captured before the activity checks. GetOutputFilePath and
			// PrintHeader both use it, so the file name and the report header show the same
			// timestamp.
			fCreation = DateTime.Now;
			if (!IsActive(pPage, ref fDidNotRunInfo))
				return;

			string lFilePath = GetOutputFilePath(pPage);
			if (lFilePath.Length > 0) {
				StringBuilder lOut = new StringBuilder();

				BuildHTML(lOut, pPage);

				fHasRun = true;
				// Avoids overwriting when two requests land in the same second. An "a" is inserted
				// before the extension: "x 20240101 120000 GET.html" becomes "x 20240101 120000
				// GETa.html". A third collision still overwrites that "a" file.
				if (File.Exists(lFilePath)) {
					lFilePath = lFilePath.Insert(lFilePath.LastIndexOf("."), "a");
				}

				FileInfo lReportFile = new FileInfo(lFilePath);
				try {
					StreamWriter lWriter = lReportFile.CreateText();
					try {
						lWriter.Write(lOut.ToString());
					}
					finally {
						lWriter.Close();
					}
				}
				catch (System.Security.SecurityException exc) {
					throw new DESException("Could not write the Security Analysis Report to " + lFilePath + ". " + exc.Message + "  Exception class: " + exc.GetType().FullName);
				}
				catch (System.Exception exc) {
					throw new DESException("Could not write the Security Analysis Report to " + lFilePath + ". " + exc.Message + "  Exception class: " + exc.GetType().FullName);
				}
			}
		}


		/// <summary>
		/// Returns a string containing the physical file path where the report should go. 
		/// </summary>
		/// <returns>An empty string if no report folder is defined.</returns>
		protected virtual string GetOutputFilePath(Page pPage) {
			if (fReportFolder.Length == 0)
				return "";

			// The page path is turned into a flat file name. "/App/Forms/P.aspx" becomes
			// "App_Forms_P.aspx", and the date, time and GET/POST are then appended before
			// ".html".
			fReportFileName = pPage.Request.CurrentExecutionFilePath.Replace("/", "_").TrimStart('_');
			fReportFileName = fReportFileName + " " + fCreation.ToString("yyyyMMdd HHmmss");
			fReportFileName = fReportFileName + " " + (pPage.IsPostBack ? "POST" : "GET");
			fReportFileName += ".html";
			// The virtual link path is set only when the folder could be mapped to a URL or UNC
			// path. Otherwise fVirtualFilePath stays empty.
			if (fVirtualReportFolder.Length > 0) {
				fVirtualFilePath = fVirtualReportFolder + fReportFileName;
			}

			return fReportFolder + fReportFileName;
		}


		/// <summary>
		/// Analysis must finish before printing, because every Print step reads the lists and the
		/// fPageSecurityCondition that AnalyzeFields fills.
		/// </summary>
		public virtual void BuildHTML(StringBuilder pOutputTo, Page pPage) {
			// get all the data
			AnalyzeFields(pPage);

			// build the doc
			PrintHTMLHeader(pOutputTo);
			PrintHeader(pOutputTo, pPage);
			PrintVisibleFields(pOutputTo);
			PrintHiddenFields(pOutputTo);
			PrintUnknownFields(pOutputTo);
			PrintQueryStrings(pPage, pOutputTo);
			PrintCookies(pOutputTo);
			PrintPageComments(pOutputTo);
			PrintFooter(pOutputTo);
			PrintHTMLFooter(pOutputTo);
		}

		/// <summary>
		/// Writes a simple blank page
		/// </summary>
		/// <param name="pOutputTo">HTML is appended to it</param>
		protected void PrintHTMLHeader(StringBuilder pOutputTo) {
			pOutputTo.Append("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >\n");
			pOutputTo.Append("<html>\n");
			pOutputTo.Append("  <head>\n");
			pOutputTo.Append("    <title>Security Analysis Report</title>\n");
			pOutputTo.Append("    <meta content=\"Misarel Input Security\" name=GENERATOR>\n");
			pOutputTo.Append("  </head>\n");
			pOutputTo.Append("<style>\n");
			pOutputTo.Append("body {\n\tfont-family: Arial;\n\tfont-size: 10pt;\n}\n");
			pOutputTo.Append("td {\n\tfont-family: Arial;\n\tfont-size: 10pt;\n}\n");
			pOutputTo.Append("ul {\n\tpadding-left: 0px;\n\tmargin-left: 20px;\n}\n");
			pOutputTo.Append("</style>\n");
			pOutputTo.Append("<body>\n");
		}

		/// <summary>
		/// Composes a title for the report
		/// </summary>
		/// <param name="pOutputTo">HTML is appended to it</param>
		/// <param name="pPage">Current page of the report.</param>
		protected void PrintHeader(StringBuilder pOutputTo, Page pPage) {
			pOutputTo.Append("<p align='center' style='font-size:12pt;font-weight:bold'>Page Input Security Analysis Report<br />\n");
			// The request path is encoded because it comes from the client.
			pOutputTo.Append(HttpUtility.HtmlEncode(pPage.Request.CurrentExecutionFilePath));
			if (pPage.IsPostBack) {
				pOutputTo.Append("<br />\n-- Post Back: YES");
				if (GarlaNia.DES.Globals.Page.GetSubmitGroup().Length > 0) {
					pOutputTo.Append("; Validation Group: ");
					pOutputTo.Append(GarlaNia.DES.Globals.Page.GetSubmitGroup());
				}
				pOutputTo.Append(" --");
			}
			else {
				pOutputTo.Append("<br />\n-- Post Back: NO --");
			}
			pOutputTo.Append("</p>\n");
			pOutputTo.Append("<p align='center'>");
			pOutputTo.Append(fCreation.ToString());
			pOutputTo.Append("</p>\n");
			pOutputTo.Append("<hr />\n");
			pOutputTo.Append("<a href='#Visible' >Visible</a>&nbsp;|&nbsp;<a href='#Hidden' >Hidden</a>&nbsp;|&nbsp;");
			pOutputTo.Append("<a href='#QueryString' >Query String</a>&nbsp;|&nbsp;<a href='#Cookies' >Cookies</a>&nbsp;|&nbsp;<a href='#Notes' >Notes</a><br /><br />\n");
			pOutputTo.Append("PageSecurityValidator: ");
			if (fPageSecurityCondition != null) {
				pOutputTo.Append(fPageSecurityCondition.Owner.UniqueID);
				if (!fPageSecurityCondition.Enabled){
					pOutputTo.Append("&nbsp;<span style='color:red;'>WARNING: Enabled=false. It provides no protection.</span>");
				}
				pOutputTo.Append("<br />\nDefault settings for visible and hidden fields: ");
				pOutputTo.Append("&nbsp;DetectSQLInjection = ");
				pOutputTo.Append(ColoredBool(fPageSecurityCondition.DetectSQLInjection));
				pOutputTo.Append(";&nbsp;DetectScriptInjection = ");
				pOutputTo.Append(ColoredBool(fPageSecurityCondition.DetectScriptInjection));
				if (fPageSecurityCondition.DetectScriptInjection) {
					pOutputTo.Append(";&nbsp;HTMLTagMode = ");
					pOutputTo.Append(fPageSecurityCondition.HTMLTagMode.ToString());
					// The tag list is printed only for modes that name exceptions.
					if (fPageSecurityCondition.HTMLTagMode == HTMLTagMode.IllegalExceptTags || 
						fPageSecurityCondition.HTMLTagMode == HTMLTagMode.LegalExceptTags) {
						pOutputTo.Append(";&nbsp;HTMLTags = ");
						pOutputTo.Append(fPageSecurityCondition.HTMLTags);
					}
				}
			}
			else {
				pOutputTo.Append("<span style='color:red'>Not on this page. No protection on hidden fields, query strings, and cookies.</span>");
			}
			pOutputTo.Append("<br />\n");

			// A postback with no call to Validate is flagged, because the validators have not run.
			if (pPage.IsPostBack && !GarlaNia.DES.Globals.Page.HasValidated) {
				pOutputTo.Append("<span style='color:red'>Validation has not been performed. No call to GarlaNia.DES.Globals.Page.Validate() was made.</span><br />\n");
			}
		}


		/// <summary>
		/// Converts a boolean to a string value with html. False is red.
		/// </summary>
		/// <param name="pValue">Value to convert</param>
		/// <returns>Resulting string</returns>
		public static string ColoredBool(bool pValue) {
			if (pValue) {
				return "true";
			}
			else
				return "<span style='color:red'>false</span>";
		}

		/// <summary>
		/// Writes an HTML header for a section
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		/// <param name="pTitle">Text of the header</param>
		/// <param name="pJumpToName">For creating navigation links at the header, this is the name or ID.</param>
		protected void PrintSectionHeader(StringBuilder pOutputTo, string pTitle, string pJumpToName) {
			pOutputTo.Append("<br /><br />\n");
			// An anchor is written only when a name is given, so the links at the top can jump to
			// it.
			if (pJumpToName.Length > 0) {
				pOutputTo.Append("<a name='");
				pOutputTo.Append(pJumpToName);
				pOutputTo.Append("'></a>");
			}
			pOutputTo.Append("<p style='color:white;background-color:black;font-size:12pt;font-weight:bold'>");
			pOutputTo.Append(pTitle);
			pOutputTo.Append("</p>\n");
		}

		/// <summary>
		/// Lists the input controls
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		protected void PrintVisibleFields(StringBuilder pOutputTo) {
			PrintSectionHeader(pOutputTo, "Visible Controls", "Visible");
			PrintFieldDetailsList(pOutputTo, this.fInputControls);

			// Safe-data controls are listed separately, along with the property that returns
			// neutralized data.
			if (this.fSafeControls.Count > 0) {
				pOutputTo.Append("<hr />");
				pOutputTo.Append("The following data input controls were used on this page, and were not shown above.<br />\n");
				pOutputTo.Append("These controls use data from the Request.Form object. ");
				pOutputTo.Append("However, each control has already neutralized the data when accessed through the property specified.<br />");
				pOutputTo.Append("You can optimize this page by calling PageSecurityValidator.ThisControlIsSafe() for each control listed below, in your Page_Load method.<br /><br />\n");
				pOutputTo.Append("<table width='100%' >");
				pOutputTo.Append("<tr><td width='40%'><u>Control ID</u></td><td width='40%'><u>Control class</u></td><td><u>Use this property</u></td></tr>\n");
				foreach (SafeControl lSafeControl in this.fSafeControls) {
					pOutputTo.Append("<tr><td width='40%'>");
					pOutputTo.Append("<b>");
					pOutputTo.Append(lSafeControl.fUniqueID);
					pOutputTo.Append("</b>");
					pOutputTo.Append("</td><td width='40%'>");
					ControlBehavior lControlBehavior = FindControlBehavior(lSafeControl.fControlType);
					pOutputTo.Append(lSafeControl.fControlType.FullName);
					pOutputTo.Append("</td><td>");
					if (lControlBehavior!=null) {
						pOutputTo.Append(lControlBehavior.SafePropertyName);
					}
					else {
						pOutputTo.Append("&nbsp;");
					}
					pOutputTo.Append("</td></tr>\n");
				}
				pOutputTo.Append("</table>");
			}
			// Controls marked safe by the caller are listed here, and may also appear in the list
			// above.
			if (this.fControlsMarkedSafe.Count > 0) {
				pOutputTo.Append("<hr />");
				pOutputTo.Append("The following data input controls were recorded as safe by the programmer who used the PageSecurityValidator.ThisControlIsSafe() method.<br />\n");
				pOutputTo.Append("They will <b>not</b> be validated by the PageSecurityValidator.<br />\n");
				if (this.fSafeControls.Count > 0) {
					pOutputTo.Append("Some of these controls may be listed above.<br />");
				}
				pOutputTo.Append("<br />\n");
				foreach (Control lControl in this.fControlsMarkedSafe) {
					pOutputTo.Append("<b>");
					pOutputTo.Append(lControl.UniqueID);
					pOutputTo.Append("</b><br />\n");
				}
			}
		}

		/// <summary>
		/// Lists the hidden fields
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		protected void PrintHiddenFields(StringBuilder pOutputTo) {
			PrintSectionHeader(pOutputTo, "Hidden Fields", "Hidden");
			PrintFieldDetailsList(pOutputTo, this.fHiddenControls);
		}

		/// <summary>
		/// Lists unknown fields.
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		protected void PrintUnknownFields(StringBuilder pOutputTo) {
			// This section is printed only when something is still unclaimed after the analysis.
			if (fUnknownFields.Count > 0) {
				PrintSectionHeader(pOutputTo, "Unknown Fields", "Unknown");
				pOutputTo.Append("These are the IDs of fields written to the page but were not found in the controls list of this web form.<br />\n");
				pOutputTo.Append("They were found on the Request.Form collection of the Page object.<br />\n");
				pOutputTo.Append("There are several possible sources:<br />\n");
				pOutputTo.Append("<ul type='disc'>\n<li>Hidden field created with Page.RegisterHiddenField()</li>\n");
				pOutputTo.Append("<li>Hidden field defined on the page without runat=server: &lt;input type='hidden' name='ID' /&gt;</li>\n");
				pOutputTo.Append("<li>A third party web control that posts data back.</li>\n");
				pOutputTo.Append("</ul>\n");
				pOutputTo.Append("SQL Injection rating: ");
				if (fPageSecurityCondition != null && fPageSecurityCondition.DetectSQLInjection) {
					pOutputTo.Append("Excellent; PageSecurityValidator.DetectSQLInjection = true. (SQLDetectionLevel is always High.)");
				}
				else {
					pOutputTo.Append("<span style='color:red'>None</span>; PageSecurityValidator.DetectSQLInjection = false or no PageSecurityValidator on the page.");
				}
				pOutputTo.Append("<br />");
				pOutputTo.Append("Script Injection rating: ");
				if (fPageSecurityCondition != null && fPageSecurityCondition.DetectScriptInjection) {
					pOutputTo.Append("Excellent; PageSecurityValidator.DetectScriptInjection = true.");
				}
				else {
					pOutputTo.Append("<span style='color:red'>None</span>; PageSecurityValidator.DetectScriptInjection = false or no PageSecurityValidator on the page.");
				}
				pOutputTo.Append("<br /><br />");
				foreach (string lName in fUnknownFields) {
					pOutputTo.Append("<b>");
					pOutputTo.Append(HttpUtility.HtmlEncode(lName));
					pOutputTo.Append("</b><br />\n");
				}
			}
		}

		/// <summary>
		/// Lists the query strings
		/// </summary>
		/// <param name="pPage">Page being reported on</param>
		/// <param name="pOutputTo">Where HTML is appended</param>
		protected void PrintQueryStrings(Page pPage, StringBuilder pOutputTo) {
			PrintSectionHeader(pOutputTo, "Query String Parameters", "QueryString");
			pOutputTo.Append("Current QueryString: ");
			// The raw query is encoded before output.
			if (pPage.Request.QueryString.Count > 0)
				pOutputTo.Append(HttpUtility.HtmlEncode(pPage.Request.Url.Query.TrimStart('?')));
			else
				pOutputTo.Append("<i>None</i>");


			pOutputTo.Append("<br />\n<hr />\n");
			// Page-wide query-string detection covers keys that have no rule.
			if (fPageSecurityCondition != null && fPageSecurityCondition.DetectInjectionSymbolsInQueryString) {
				pOutputTo.Append(fPageSecurityCondition.Owner.UniqueID + ".DetectInjectionSymbolsInQueryString = true; This provides excellent security on all elements of the query string, even those not listed in PageSecurityValidator.QueryStringRules.<br /><br />\n");
			}
			if (fPageSecurityCondition != null && fPageSecurityCondition.DetectDatabaseElementNamesInQueryString) {
				pOutputTo.AppendFormat("{0}.DetectDatabaseElementNamesInQueryString = true; Detects the table names in the &lt;databaseelementnames&gt; node of master.config; be sure those names are defined, or define a ParameterRule object with its DetectInjection property set to true.<br /><br />\n",
					fPageSecurityCondition.Owner.UniqueID);

			}

			PrintFieldDetailsList(pOutputTo, fQueryStrings);
		}
		/// <summary>
		/// Lists the Cookies on the page
		/// </summary>
		protected void PrintCookies(StringBuilder pOutputTo) {
			PrintSectionHeader(pOutputTo, "Cookies", "Cookies");
			if (fPageSecurityCondition != null) {
				pOutputTo.Append("The following are from " + fPageSecurityCondition.Owner.UniqueID + ".CookieRules list:<br />");
				PrintFieldDetailsList(pOutputTo, fCookies);
			}

			if (fUnknownCookies.Count > 0) {
				if (fPageSecurityCondition != null)
					pOutputTo.Append("<br /><hr />");
				pOutputTo.Append("These cookies were returned by the browser but have no validation assigned. ");
				// Cookie names come from the browser, which is why they are HTML-encoded.
				pOutputTo.Append("Confirm that the cookies used on this page are in " + fPageSecurityCondition.Owner.UniqueID + ".CookieRules, unless security is not necessary.<br /><br />\n");
				pOutputTo.Append("<table width='100%'>");
				// Unknown cookies are laid out three per row, with a new row started at every
				// multiple of three.
				int lIndex = 0;
				foreach (string lName in fUnknownCookies) {
					if (lIndex%3 == 0) {
						if (lIndex == 0) {
							pOutputTo.Append("<tr>");
						}
						else {
							pOutputTo.Append("</tr>\n<tr>");
						}
					}
					pOutputTo.Append("<td><b>");
					pOutputTo.Append(HttpUtility.HtmlEncode(lName));
					pOutputTo.Append("</b></td>");
					lIndex++;
				}
				pOutputTo.Append("</tr></table>\n");
			}


			// "None found" is shown only when there is no security validator and no unknown
			// cookies. When a validator exists, its own list prints "None found" instead.
			if (fPageSecurityCondition == null && fUnknownCookies.Count == 0) {
				pOutputTo.Append("<i>None found</i>");
			}

		}

		/// <summary>
		/// Either writes the list
		/// </summary>
		/// <remarks>
		/// This uses its Print method - so its the derived object's Print that is used
		/// </remarks>
		/// <param name="pOutputTo">Where HTML is appended</param>
		/// <param name="pList">The list to use</param>
		protected void PrintFieldDetailsList(StringBuilder pOutputTo, ArrayList pList) {
			// An empty list prints a placeholder, and items are separated by rules. Each item's
			// own Print decides its content.
			if (pList.Count == 0) { 
				pOutputTo.Append("<i>None found.</i>");
				return;
			}

			bool lFirst = true;
			foreach (BaseFieldDetails lFD in pList) {
				if (!lFirst) {
					pOutputTo.Append("<hr />");
				}
				lFD.Print(pOutputTo, fPageSecurityCondition);
				lFirst = false;
			}

		}



		/// <summary>
		/// Composes a list of programmer written comments.
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		public void PrintPageComments(StringBuilder pOutputTo) {
			if (fProgrammerPageComments.Count > 0) {
				PrintSectionHeader(pOutputTo, "Programmer's Comments", "Comments");

				pOutputTo.Append("<ul type='disc'>");
				foreach (string lComment in fProgrammerPageComments) {
					pOutputTo.Append("<li>");
					// Comments are appended as written, without encoding, so markup in them
					// reaches the report unchanged.
					pOutputTo.Append(lComment);
					pOutputTo.Append("</li>\n");
				}
				pOutputTo.Append("</ul>\n");
			}
		}

		/// <summary>
		/// Prints a section describing what this Report means.
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		public void PrintFooter(StringBuilder pOutputTo) {
			PrintSectionHeader(pOutputTo, "Notes", "Notes");

			pOutputTo.Append("<ul type='disc'>\n");
			pOutputTo.Append("<li>Security is essential on any field that is either stored or passed on to another page. Storage includes databases, files, and cookies. Passing to another page includes query strings, cookies, and controls made available through the Server.Transfer() method.</li>\n");
			pOutputTo.Append("<li>Any field, cookie, or query string parameter where security matters must have code applied that neutralizes SQL and Script injection.</li>\n");
			pOutputTo.Append("<li>Always test that GarlaNia.DES.Globals.Page.IsValid is true before storing or passing data to another page.</li>\n");
			pOutputTo.Append("<li>Testing your pages requires that you supply all cookies and querystring parameters used by this page. This report reflects only the state of cookies and querystring parameters supplied to this page when the report was run.</li>\n");
			pOutputTo.Append("<li>If you have any &lt;frame&gt; or &lt;iframe&gt; tags, be sure their web forms also run this report and you review it.</li>\n");
			pOutputTo.Append("</ul>\n");
			pOutputTo.Append("<br /><br />\n");
		}

		/// <summary>
		/// Outputs the end of the HTML page
		/// </summary>
		/// <param name="pOutputTo">Where HTML is appended</param>
		public void PrintHTMLFooter(StringBuilder pOutputTo) {
			pOutputTo.Append("</body>\n</html>");
		}


    /// <summary>
    /// Static fields are shared by every page and request in the application domain.
    /// </summary>
    protected static string fReportVirtualPath = "";
    protected static string fReportFilePath = "";
    /// <summary>
    /// Gets/Sets the virtual path of the folder that will receive the Security Analysis Reports generated at run time. Use "~/" to specify the root folder.
    /// </summary>
    /// <remarks>
    /// This is a static/shared property - it applies to all forms regardless of language.
    /// We allow it to be read and written so that you are not limited to the value in web.config. Maybe a particular page needs it in another folder.
    /// <para>If both this and ReportFilePath are blank, automatically disables this report from running.</para>
    /// <para>Do not end it with '/', it will be appended for you. However, it must be defined for MapPath to succeed. (This version assumes that MapPath always succeeds)</para>
    /// <para>Input Security must have create and write permissions on this folder. </para>
    /// <para>If you set this, also set ReportFilePath to the same folder, so the report will be written when using the debugger.</para>
    /// </remarks>
    public static string ReportVirtualPath {
      get {
        LoadAppSettings();

        return fReportVirtualPath;
      }
      set {
        LoadAppSettings();
        fReportVirtualPath = value;
      }
    }
    /// <summary>
    /// Gets/Sets the physical path of the folder that will receive the Security Analysis Reports generated at run time.
    /// </summary>
    /// <remarks>
    /// This supports the DOS style folder paths: \\Server\Folder\ or .\Folder or C:\Folder, as well as the Visual Studio ASP.NET addin ASP.NET Development Server URLs: "http://localhost:port/appname" where "port" is the port and "appname" is the application name.
    /// <para>For ASP.NET running on a server, you cannot provide the "http://....." URL. You must use a real path because on a server you don't have accessible URLs to the server's folders.</para>
    /// <para>This is a static/shared property - it applies to all forms regardless of language.
    /// We allow it to be read and written so that you are not limited to the value in web.config. Maybe a particular page needs it in another folder.</para>
    /// <para>If both this and ReportVirtualPath are blank, automatically disables this report from running.</para>
    /// <para>Do not end it with '\' or /, it will be appended for you.</para>
    /// <para>Input Security must have create and write permissions on this folder.</para>
    /// <para>ASP.NET runs as ASPNET, so be sure that account has read/write/create permissions on this folder.</para>
    /// </remarks>
    public static string ReportFilePath {
      get {
        LoadAppSettings();

        return fReportFilePath;
      }
      set {
        LoadAppSettings();
        fReportFilePath = value;
      }
    }

    /// <summary>
    /// MinValue means no expiry is set, so reports do not expire.
    /// </summary>
    protected static DateTime fExpires = DateTime.MinValue;
    /// <summary>
    /// Gets/Sets an expiration date on the reports. Any report attempt when the date passes is blocked automatically.
    /// </summary>
    /// <remarks>
    /// Reports are generated when this property is defined with either NOW or a future date
    /// <para>Read from web.config appSettings with key DES_Security_Expires. Format must be yyyy-MM-dd. An exception is thrown if the format is wrong.</para></remarks>
    public static DateTime Expires {
      get {
        LoadAppSettings();

        return fExpires;
      }
      set {
        LoadAppSettings();
        fExpires = value;
      }
    }

    protected static string fAllowedIPs = "";
    protected static string fPagePaths = "";
    protected static string fServersAllowed = "";

    /// <summary>
    /// Gets/Sets the semi-colon-delimited list of IP Addresses allowed to view reports.
    /// </summary>
    /// <remarks>
    /// This field supports wildcards, where a "*" matches any IP value in the wildcard position.
    /// Examples:
    /// "203.0.113.10" - requires that exact IP
    /// "203.0.113.*" - three octets exact, last wild
    /// "203.0.*.*" - two octets exact, last two wild
    /// "203.0.*" - same as "203.0.*.*"
    /// Setting this to a blank ("") allows any IP.
    /// <para>Read from web.config appSettings with key DES_Security_AllowedIPs</para>
    /// </remarks>
    public static string AllowedIPs {
      get {
        LoadAppSettings();
        return fAllowedIPs;
      }
      set {
        LoadAppSettings();
        fAllowedIPs = value;
      }
    }
    /// <summary>
    /// Gets/Sets th static semi-colon list of virtual paths where Security Analysis Reports are created
    /// </summary>
    /// <remarks>
    /// Paths must be the virtual path to a web form. Format of it is where "~" is the home of the application on the provided server names: "//Machine/Application/Relative/Page.aspx", where Machine and Application are optional. Examples:
    /// "~/Forms/Page1.aspx" in root folder, but ignores the server or application.
    /// "//MachineName/Forms/Page1.aspx" in root folder, only creates report when on the server "MachineName".
    /// "//MachineName/App/Forms/Page1.aspx" in virtual path "/App" at the root folder, only creates report when on the server "MachineName".
    /// Only pages whose paths match are created. This applies to all pages regardless of language.
    /// Each path can also contain wildcards, where the ";" and ":" are replaced with the regular expression OR's "|".
    /// <para>Read from web.config appSettings with key DES_Security_PagePaths</para>
    /// </remarks>
    public static string PagePaths {
      get {
        LoadAppSettings();
        return fPagePaths;
      }
      set {
        LoadAppSettings();
        fPagePaths = value;
      }
    }
    /// <summary>
    /// Gets/Sets the list of servers where a report is created. You can restrict reports to specific servers in testing and block it on a production server.
    /// </summary>
    /// <remarks>
    /// Use the semicolon (;) to delimit each name, like "server1;server2". No wildcards.
    /// <para>Read from web.config appSettings with key DES_Security_ServersAllowed</para>
    /// </remarks>
    public static string ServersAllowed {
      get {
        LoadAppSettings();
        return fServersAllowed;
      }
      set {
        LoadAppSettings();
        fServersAllowed = value;
      }
    }

    protected static bool fAppSettingsLoaded = false;
    protected static void LoadAppSettings() {
      // Settings are read from appSettings only once. Values assigned through the property setters
      // replace them afterward. Each setter loads first, so a later lazy load cannot overwrite an
      // explicit assignment.
      if (!fAppSettingsLoaded) {
        String lAppSetting = ConfigurationManager.AppSettings["DES_Security_ReportVirtualPath"];
        // A missing key leaves the current value in place.
        if (lAppSetting != null) fReportVirtualPath = lAppSetting;

        lAppSetting = ConfigurationManager.AppSettings["DES_Security_ReportFilePath"];
        if (lAppSetting != null) fReportFilePath = lAppSetting;

        lAppSetting = ConfigurationManager.AppSettings["DES_Security_Expires"];
        if (lAppSetting != null) {
          try {
            // The date is parsed exactly in yyyy-MM-dd form. Any parse failure is rethrown as a
            // DESException, so a bad entry stops every property access until it is corrected.
            fExpires = DateTime.ParseExact(lAppSetting, "yyyy-MM-dd", Thread.CurrentThread.CurrentCulture);
          }
          catch (Exception) { throw new DESException("The DES_Security_Expires entry in web.config has an incorrect format. It must be yyyy-MM-dd."); }
        }

        lAppSetting = ConfigurationManager.AppSettings["DES_Security_AllowedIPs"];
        if (lAppSetting != null) fAllowedIPs = lAppSetting;

        lAppSetting = ConfigurationManager.AppSettings["DES_Security_PagePaths"];
        if (lAppSetting != null) fPagePaths = lAppSetting;

        lAppSetting = ConfigurationManager.AppSettings["DES_Security_ServersAllowed"];
        if (lAppSetting != null) fServersAllowed = lAppSetting;

        fAppSettingsLoaded = true;
      }
    }

    /// <summary>
    /// Both are set once in IsActive. The folder always ends with a separator.
    /// </summary>
    protected static string fReportFolder = "";
    protected static string fVirtualReportFolder = "";
    // we support only one item in this when it is not null
    protected static Regex fAllowedIPsRegex = null;
    protected static Regex fPagePathsRegex = null;
    protected static Regex fServersAllowedRegex = null;
    /// <summary>
    /// Once this is true, IsActive only runs the per-request checks.
    /// </summary>
    protected static bool fRulesLoaded = false;

    /// <summary>
    /// Tests the IP address on this web server to see if the page can be used
    /// </summary>
    /// <param name="pPage">Page this report is performed on.</param>
    /// <returns>true for it can be used</returns>
    public static bool IsActive(Page pPage, ref string pErrorMessage) {
      // The paths, folder and regexes are worked out once per process from the first page that
      // arrives, and are cached in static fields. If ReportVirtualPath, PagePaths, AllowedIPs or
      // ServersAllowed change after this point, the change has no effect here.
      if (!fRulesLoaded) {
        string lPath = "";
        // The virtual path takes precedence. ReportFilePath is used only when mapping the virtual
        // path yields nothing.
        if (ReportVirtualPath.Length > 0) {
          fReportFolder = pPage.MapPath(ReportVirtualPath);
        }

        if (fReportFolder.Length == 0 && ReportFilePath.Length > 0) {
          fReportFolder = ReportFilePath;
        }

        if (fReportFolder.Length > 0) {
          if (!Directory.Exists(fReportFolder))
            throw new DESException("Misarel Input Security cannot detect this folder where reports are written: " + fReportFolder + ". The path is setup in web.config using either the DES_Security_ReportVirtualPath or DES_Security_ReportFilePath keys.");

          // make sure last character is slash.
          if (!fReportFolder.EndsWith(Path.DirectorySeparatorChar.ToString())) fReportFolder += Path.DirectorySeparatorChar;
          try {
            // If the report folder lies under the site root, the root prefix is removed to form a
            // URL path. Removing Length - 1 characters keeps the leading separator. Example: root
            // "c:\site\" with folder "c:\site\reports\" gives "/reports/".
            lPath = pPage.MapPath("/").ToLower();
            if (fReportFolder.ToLower().StartsWith(lPath)) {
              fVirtualReportFolder = fReportFolder.Remove(0, lPath.Length - 1);
              fVirtualReportFolder = fVirtualReportFolder.Replace(Path.DirectorySeparatorChar.ToString(), "/");
            }
            else
              // UNC path
              if (fReportFolder.StartsWith(@"\\")) {
                fVirtualReportFolder = @"file://" + fReportFolder.Replace(Path.DirectorySeparatorChar.ToString(), "/");

              }
          }
          catch (InvalidOperationException) {
            // not able to map to current, which is virtually the root of the application. Just use the UNC
            fVirtualReportFolder = fReportFolder;

          }
        }


        if (AllowedIPs.Length > 0) {
          string lWork = "";
          string[] lIPs = AllowedIPs.Split(new Char[] { ';' });
          foreach (string lIP in lIPs) {
            if (lIP.Length == 0) continue;
            if (lWork.Length > 0) lWork += "|";

            string[] lOctets = lIP.Split(new Char[] { '.' });
            // A full four-part entry gets "$" so it must match the whole address. A shorter entry
            // gets a trailing "." so "203.0" cannot match "203.01.x.x". An entry already ending in
            // "." is left as it is.
            if (lOctets.Length == 4 && lOctets[3] != "")
              lWork += lIP + "$";
            else
              if (lOctets.Length < 4 && lOctets[lOctets.Length - 1] != "")
                lWork += lIP + ".";
              else
                lWork += lIP;
          }
          // The dots are escaped after the "." suffix is appended, so that suffix is escaped too.
          // Wildcards become \d+ only after escaping, so the backslash in \d is not touched.
          lWork = lWork.Replace(".", "\\.");
          lWork = lWork.Replace("*", "\\d+");

          if (lWork.Length > 0) {
            fAllowedIPsRegex = new Regex("^(" + lWork + ")", RegexOptions.Compiled);
          }
        }
        if (PagePaths.Length > 0) {
          lPath = PagePaths.Replace(@"\", "/");
          // At the root application, "~" is dropped so "~/Forms/P.aspx" becomes "/Forms/P.aspx".
          // Otherwise it becomes the application path, for example "/App/Forms/P.aspx", to match
          // CurrentExecutionFilePath.
          if (pPage.Request.ApplicationPath == "/") {
            lPath = lPath.Replace("~", "");
          }
          else {
            lPath = lPath.Replace("~", pPage.Request.ApplicationPath);
          }

          // Only ";" becomes alternation here. The dots are escaped, but every other character
          // passes into the regex as written, so "*" and "?" in a path act as regex operators and
          // not as file wildcards.
          lPath = lPath.Replace(";", "|");
          lPath = lPath.Replace(".", "\\.");

          fPagePathsRegex = new Regex("^(" + lPath + ")", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        if (ServersAllowed.Length > 0) {
          // The whole list is escaped before ";" is turned into "|", so server names match
          // literally. The pattern is anchored only at the start, so "server1" also matches a
          // machine named "server10".
          lPath = Regex.Escape(ServersAllowed);
          lPath = lPath.Replace(";", "|");
          fServersAllowedRegex = new Regex("^(" + lPath + ")", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        fRulesLoaded = true;
      }

      // An empty folder means no report is written. That case is treated as inactive, not as an
      // error.
      if (fReportFolder.Length == 0) {
        pErrorMessage = "No folder specified in web.config with these <appSettings> keys: DES_Security_ReportFilePath or DES_Security_ReportVirtualPath.";
        return false;
      }
      if (fServersAllowedRegex != null) {
        if (!fServersAllowedRegex.IsMatch(Environment.MachineName)) {
          pErrorMessage = "The server " + Environment.MachineName + " does not match to names in web.config with this <appSettings> key: DES_Security_ServersAllowed.";
          return false;
        }
      }
      if (fExpires != DateTime.MinValue) {
        // The comparison uses today's date at midnight, so reports still run during the whole
        // expiry day itself.
        if (DateTime.Today > fExpires) {
          pErrorMessage = "Passed the expiration date in web.config DES_Security_Expires";
          return false;
        }
      }

      // Only the client address gates here; the query-string and session override below can enable
      // a page outside PagePaths but cannot get past the folder, server, expiry or address checks
      // above.
      if (fAllowedIPsRegex != null && !fAllowedIPsRegex.IsMatch(pPage.Request.ServerVariables["REMOTE_ADDR"])) {
        pErrorMessage = "The IP Address " + pPage.Request.ServerVariables["REMOTE_ADDR"] + " does not match to the addresses in web.config with this <appSettings> key: DES_Security_AllowedIPs.";
        return false;
      }
      else {
        bool lEnableFromList = false;
        // An explicit "0" or "false" in the query string turns the report off even when the page
        // would otherwise qualify. "1" or "true" skips the PagePaths check. Any other value is
        // ignored.
        if (pPage.Request.QueryString["DES_EnableReport"] != null) {
          string lOverrideValue = pPage.Request.QueryString["DES_EnableReport"].ToLower();
          if (lOverrideValue == "0" || lOverrideValue == "false") {
            pErrorMessage = "Query string contained DES_EnableReport=" + lOverrideValue + ".";
            return false;
          }
          else if (lOverrideValue == "1" || lOverrideValue == "true") {
            lEnableFromList = true;
          }
        }
        // The session value is consulted only when the query string did not already enable the
        // report. It can still disable the report when the query string had some unrecognized
        // value.
        if (!lEnableFromList && pPage.Session["DES_EnableReport"] != null) {
          string lOverrideValue = pPage.Session["DES_EnableReport"].ToString().ToLower();
          if (lOverrideValue == "0" || lOverrideValue == "false") {
            pErrorMessage = "Session object contained 'DES_EnableReport' with a value of " + lOverrideValue + ".";
            return false;
          }
          else if (lOverrideValue == "1" || lOverrideValue == "true") {
            lEnableFromList = true;
          }
        }

        // PagePaths restricts the report only when it is set and no override enabled the page. An
        // empty PagePaths allows every page.
        if (!lEnableFromList &&
            fPagePathsRegex != null &&
            !fPagePathsRegex.IsMatch(pPage.Request.CurrentExecutionFilePath)) {
          pErrorMessage = "The Page path " + pPage.Request.CurrentExecutionFilePath + " does not match to paths in web.config with this <appSettings> key: DES_Security_PagePaths.";
          return false;
        }
        else {
          return true;

        }
      }

    }
	}
}
