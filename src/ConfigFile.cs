using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Resources;
using System.Reflection;
using System.Xml;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;

namespace GarlaNia.DES {
	#region ConfigFile Delegate

	/// <summary>
	/// The delegate declaration for the ConfigFilesLoaded event.
	/// For more information, read about the Event Arguments.
	/// </summary>
	public delegate void ConfigFilesLoadedEventHandler(ConfigFile sender);

	#endregion

	#region ConfigDatabase class

	/// <summary>
   /// Parses the custom.Vam.config and Vam.config file.
	/// It publishes lists of items created in the file: Named conditions, Datatypes,
	/// Error Formatters and self matching strings.
	/// </summary>
	public class ConfigFile {

		#region Member Variables/constants

    public const string cDESConfigFileName = "DES.config";
    public const string cDESCustomConfileFileName = "custom.DES.config";
    public const string cFactoryDefaultPopupViewName = "FACTORYDEFAULT";

		protected NameValueCollection fRegExPatterns;
		protected DESTypeConverterCollection fDataTypes;
		protected ArrayList fThirdPartyControlDataTypes;
		protected ErrorFormatterCollection fErrorFormatters;
		protected NamedConditionsCollection fConditions;
		protected NameValueCollection fStringLookup;
		protected Hashtable fControlHookupMethods;
		protected Hashtable fGetChildMethods;
		protected Hashtable fCreditCards;
		protected ThirdPartyControls fThirdPartyControls;
		protected PopupViewList fHintPopupViews;
		protected PopupViewList fErrorMessagePopupViews;
		private RequiredSelectionControls fRequiredSelectionControls;

		// support for watching for custom.db.config updates	
		protected int fLastFileCheck;
		protected DateTime fCustomDESDateTime = DateTime.MinValue;
		protected bool fHasDESConfig;
		protected bool fHasCustomDESConfig;
    protected bool fHasNoFilesMode;

		#endregion

    #region Events
    /// <summary>
    /// Fires AFTER a config file has successfully been loaded and
    /// processed by this instance. It fires AFTER the config file
    /// has been processed, so the values in this instance will
    /// reflect the file. Use this to add to the config file
    /// definition using the properties of this instance.
    /// </summary>
    public static event ConfigFilesLoadedEventHandler ConfigFilesLoaded;

    internal void OnConfigFilesLoaded() {
      if (ConfigFilesLoaded != null) {
        ConfigFilesLoaded(this); 
      }
    }

		#endregion

		#region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
		public ConfigFile() {
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Contains the RegEx patterns and names.
		/// </summary>
		public NameValueCollection RegExPatterns {
			get {
				if (fRegExPatterns == null)
					fRegExPatterns = new NameValueCollection();
				return fRegExPatterns;
			}
		}

		/// <summary>
		/// Contains the named TypeConverter objects that the config file defines.
		/// </summary>
		public DESTypeConverterCollection DataTypes {
			get {
				if (fDataTypes == null)
					fDataTypes = new DESTypeConverterCollection();
				return fDataTypes;
			}
		}


		/// <summary>
		/// Returns an ArrayList of DESTypeConverter objects that exist in the DataTypes objects 
		/// published by this class. It represents only those DataType's that return TRUE to 
		/// SupportsThirdPartyControl.
		/// </summary>
		public ArrayList ThirdPartyControlDataTypes {
			get {
				if (fThirdPartyControlDataTypes == null)
					fThirdPartyControlDataTypes = new ArrayList();
				return fThirdPartyControlDataTypes;
			}
		}

		/// <summary>
		/// Contains the named Error Formatter objects that the config file defines.
		/// </summary>
		public ErrorFormatterCollection ErrorFormatters {
			get {
				if (fErrorFormatters == null)
					fErrorFormatters = new ErrorFormatterCollection();
				return fErrorFormatters;
			}
		}

		/// <summary>
		/// Contains the named condition objects that the config file defines.
		/// </summary>
		public NamedConditionsCollection Conditions {
			get {
				if (fConditions == null)
						fConditions = new NamedConditionsCollection();
					return fConditions;
			}
		}

		/// <summary>
		/// Lists the name value pairs in the StringLookup tag of the 
		/// custom.Vam.config file. This collection is returned directly,
		/// so that the user can:
		/// -- update the values.
		/// -- Remember how this was created, so the file can be saved without changing 
		/// any other parts of the file.
		/// 
		/// It uses a NameValueCollection, same as ASP.NET's configuration file format.
		/// Both the static class and in classes should support this format.
		/// </summary>
		public NameValueCollection StringLookup {
			get {
				if (fStringLookup == null)
					fStringLookup = new NameValueCollection();
				return fStringLookup;
			}
		}

		/// <summary>
		/// In ControlHookupMethods tags, you specify the .NET type (generally
		/// the Web control class, but that is not enforced) that will be auto-detected
		/// by DataEntryManager and use the Javascript Method to hook up the control
		/// to the ErrorNotifier.
		/// This hashtable lets DataEntryManager associate the javascript method with the
		/// .NET Type at initialization.
		/// </summary>
		public Hashtable ControlHookupMethods {
			get {
				if (fControlHookupMethods == null)
					fControlHookupMethods = new Hashtable();
				return fControlHookupMethods;
			}
		}


		/// <summary>
		/// In GetChildMethods tags, you specify the .NET type (generally
		/// the Web control class, but that is not enforced) that will be auto-detected
		/// by DataEntryManager and use the Javascript Method to hook up the control
		/// to the ErrorNotifier.
		/// This hashtable lets DataEntryManager associate the javascript method with the
		/// .NET Type at initialization.
		/// </summary>
		public Hashtable GetChildMethods {
			get {
				if (fGetChildMethods == null)
					fGetChildMethods = new Hashtable();
				return fGetChildMethods;
			}
		}


		/// <summary>
		/// Contains the named CreditCardDescription objects that the config file defines.
		/// </summary>
		public Hashtable CreditCards {
			get {
				if (fCreditCards == null)
					fCreditCards = new Hashtable();
				return fCreditCards;
			}
		}


		/// <summary>
		/// Provides a list of third party controls the developer supports and the List Controls
		/// they imitate for serverside data exchange.
		/// </summary>
		public ThirdPartyControls ThirdPartyControls {
			get {
				if (fThirdPartyControls == null)
					fThirdPartyControls = new ThirdPartyControls();
				return fThirdPartyControls;
			}
		}

		/// <summary>
		/// Contains the HintPopupView objects that the config file defines
		/// </summary>
		public PopupViewList HintPopupViews {
			get {
				if (fHintPopupViews == null)
          fHintPopupViews = new PopupViewList(typeof(HintPopupView), true);
				return fHintPopupViews;
			}
		}

		/// <summary>
		/// Contains the ErrorMessagePopupView objects that the config file defines
		/// </summary>
		public PopupViewList ErrorMessagePopupViews {
			get {
				if (fErrorMessagePopupViews == null)
          fErrorMessagePopupViews = new PopupViewList(typeof(ErrorMessagePopupView), true);
				return fErrorMessagePopupViews;
			}
		}

		/// <summary>
		/// Holds a list of control types that must have a selection made. This is only
		/// applicable to AddRequiredControlsClientSideValidator
	/// The important option in this config file list is the name of the javascript
		/// function that the control type provides. It must return true if its empty.
		/// </summary>
		public RequiredSelectionControls RequiredSelectionControls {
			get {
				if (fRequiredSelectionControls == null)
					fRequiredSelectionControls = new RequiredSelectionControls();
				return fRequiredSelectionControls;
			}
		}


		/// <summary>
		/// The three properties OnFileLoad delegate, CustomDESDateTime and ReadFilesIfChanged
		/// are for config file editors, which need to watch when the files and what 
		/// have been parsed are different. In these scenarios, a config file
		/// editor can repeatedly call ReadFilesIfChanged to determine if anything changed and the
		/// OnFileLoad, continuously called until count == 0.
		/// 
		/// for OnFileLoad and CustomDESDateTime,
		/// See DataEntryManager.OnFileLoad for the OnFileLoad method.
		/// This is similar.
		/// </summary>
		public DateTime CustomDESDateTime {
			get {
				return fCustomDESDateTime;
			}
		}


		#endregion

		#region Public methods

		/// <summary>
		/// Reads the config files found in the passed path only if the files have changed since 
		/// the last read. Otherwise, it returns false.
		/// </summary>
		/// <param name="pPath"></param>
		/// <returns></returns>
		public bool ReadFilesIfChanged(string pPath) {
			// Only watches for changes after both files were loaded once; if there was no custom
			// file, this always returns false.
			if (!fHasDESConfig || !fHasCustomDESConfig)
				return false;

			if (!pPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				pPath = pPath + Path.DirectorySeparatorChar.ToString();

			string lCustomFileName = pPath + cDESCustomConfileFileName;

			try {
				int lnTicks = Environment.TickCount;

				// Checks the file at most once every 5 seconds after the last real check. The
				// elapsed time is taken as unsigned, so Environment.TickCount wrapping does not matter.
				if ((uint) (lnTicks - fLastFileCheck) < 5000) {	// 5 seconds have not past
					return false;
				}
				fLastFileCheck = lnTicks;

				DateTime lTime = File.GetLastWriteTime(lCustomFileName);
				if (lTime != CustomDESDateTime) {
					// Force parsing the config file
					fHasDESConfig = false;
					fHasCustomDESConfig = false;
					ReadAllFiles(pPath);
					// Stored after the reload so a parse failure in ReadAllFiles leaves the old
					// timestamp and the next check retries.
					fCustomDESDateTime = lTime;
					return true;
				}
			} catch (Exception) {
				// Watching goes on, so the next check reads the files again; the error reaches the caller.
				fHasDESConfig = true;
				fHasCustomDESConfig = true;
				throw;
			}
			return false;
		}


		/// <summary>
		/// Reads and merges the definitions in the files DES.config and custom.DES.config 
		/// in the specefied path.
		/// It stops the second time it is called - this class is meant to be read
		/// only once, which is very efficient. 
		/// To reload the files or load a seperate config file,
		/// create a new instance of this class. 
		/// </summary>
		/// <param name="pPath"></param>
		/// <returns></returns>
		public void ReadAllFiles(string pPath) {
			if (!pPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				pPath = pPath + Path.DirectorySeparatorChar.ToString();

			string lFileName = pPath + cDESConfigFileName,
				lCustomFileName = pPath + cDESCustomConfileFileName;

			// Falls back to the vam.config pair when DES.config is missing; the custom file name
			// follows the base file chosen.
			if (!File.Exists(lFileName)) {
				lFileName = pPath + "vam.config";
				lCustomFileName = pPath + "custom.vam.config";
				if (!File.Exists(lFileName)) {
          // With a ConfigFilesLoaded subscriber, the host builds everything from defaults and the
          // event; fHasNoFilesMode makes this happen only once per instance.
          if (ConfigFilesLoaded != null) {
            // Host mode without DES.Config
            lock (this) {
              if (fHasNoFilesMode)
                return;
              SetupDefaults();
              GetPetersDatePackageTypes();
              OnConfigFilesLoaded();
              ApplyUserDefinedNames();
              fHasNoFilesMode = true;
              return;
            }
          } else if (HttpContext.Current == null)
            return;  // allow program to run.
          throw new ArgumentException("No file is found at " + pPath + "DES.config. " +
            "This file is required to run Melsatix's Data Entry Suite.");
				}
      }

			// The lock makes concurrent first calls parse only once; the second caller sees
			// fHasDESConfig and returns.
			lock (this) {
				if (fHasDESConfig)
					return;

				// The base file is read without merging, so it resets every list to the licensed
				// defaults before applying its own definitions.
				ReadFile(lFileName, false);
				// Set before the custom and add-on files are read; if one of them throws, the base
				// definitions stay loaded and this instance will not retry until ResetFiles or a
				// detected change.
				fHasDESConfig = true;

				if (File.Exists(lCustomFileName)) {
					ReadFile(lCustomFileName, true);
					fHasCustomDESConfig = true;
					fLastFileCheck = Environment.TickCount;
					fCustomDESDateTime = File.GetLastWriteTime(lCustomFileName);
				}

				// Read in config files for 3rd parties.
				// Read all *.config files. Skip the ones we've already read.
				string[] lFiles = Directory.GetFiles(pPath, "*.config");
				// Every other *.config in the folder is merged in directory order, after the
				// custom file, so add-on files override custom definitions with the same name.
				foreach (string lsFilePath in lFiles) {
					string lsFile = Path.GetFileName(lsFilePath);
					// The base and custom files read above, DES.config or vam.config pair, are
					// skipped case-insensitively.
					if (CaseInsensitiveComparer.Default.Compare(lsFile, Path.GetFileName(lFileName)) != 0 &&
						  CaseInsensitiveComparer.Default.Compare(lsFile, Path.GetFileName(lCustomFileName)) != 0)
						ReadFile(lsFilePath, true);
				}

        // Order matters: package types are imported, then event handlers may add to the lists, and
        // only then are the collection keys written into each object's Name, so items added by
        // either step are named too.
        GetPetersDatePackageTypes();
        OnConfigFilesLoaded();
        ApplyUserDefinedNames(); 
			}
		}

		/// <summary>
		/// Calling this will force the class to re-read the config files again
		/// the next time ReadAllFiles is called.
		/// </summary>
		public void ResetFiles() {
			fHasDESConfig = false;
			fHasCustomDESConfig = false;
		}

		/// <summary>
		/// Reads the specified file and loads the contents of the file into
		/// local hashtables/dictionaries for use by the data manager.
		/// This allows each instance of this class to have its own unique
		/// file or sets of files to define values.
		/// </summary>
		/// <param name="pMerge"> When TRUE, the values in the new file are
		/// merged into the existing definitions - overriding any values
		/// that have
		/// the same name. Lists that are not in this file remain untouched.
		/// When FALSE, all existing name definitions are deleted and read the new
		/// file's definitions.</param>
		/// <exception cref="System.Exception">Points to the problem in the file. 
		/// Message property points to the error. </exception>
		public void ReadFile(string pFilePath, bool pMerge) {
			if (!pMerge) {
				// A non-merge read starts from the built-in defaults, not from an empty state.
				SetupDefaults();
			}

			CultureInfo lCurrentCulture = Thread.CurrentThread.CurrentCulture;

			try {
				// Pins the culture for the duration of parsing; the finally block restores the
				// caller's culture even when the file fails to parse.
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				XmlTextReader lReader = null;
				try {
					lReader = new XmlTextReader(pFilePath);
					// A null resolver stops the reader from fetching external DTDs or entities.
					lReader.XmlResolver = null;
					// Whitespace nodes are dropped so helpers can assume the next node after a tag
					// is an element, text or end tag.
					lReader.WhitespaceHandling = WhitespaceHandling.None;
					lReader.MoveToContent();

					try {
						bool lbProcessedNode = false;		// TRUE if the current node needs to be processed again by ReadXXXX.
						// The loop reads ahead only when the last element was not consumed by a
						// ReadXXXX helper; those helpers stop on the first element they do not
						// own, leaving the reader on it, so reading again would skip that
						// section's start tag.
						while (lbProcessedNode || lReader.Read()) {
							lbProcessedNode = false;
							if (lReader.NodeType == XmlNodeType.Element) {
								// Assume the section handler consumed the element and left the
								// reader on the next unhandled node; the default branch clears
								// this so unknown elements are stepped past with a normal Read.
								lbProcessedNode = true;
								switch (lReader.LocalName.ToLower()) {
									case "regexpatterns":
										ReadRegEx(lReader);
										break;
									case "datatypes":
										ReadNamedObjects(lReader, DataTypes, typeof(DESTypeConverter), "DataType", typeof(DESTypeConverter));
                    // Every data type currently in the collection is appended, not just those from
                    // this section, so a second DataTypes section adds duplicates to
                    // ThirdPartyControlDataTypes.
                    for (int lnIndex = 0; lnIndex < fDataTypes.Count; lnIndex++) {
                      DESTypeConverter lType = (DESTypeConverter) fDataTypes[lnIndex];
											if (lType.SupportsThirdPartyControl) {
												ThirdPartyControlDataTypes.Add(lType);
											}
										}
										break;
									case "errorformatters":
										ReadNamedObjects(lReader, ErrorFormatters, typeof(BaseErrorFormatter), "ErrorFormatter", typeof(TextErrorFormatter));
										break;
									case "conditions":
										ReadNamedObjects(lReader, Conditions, typeof(BaseCondition), "Condition", typeof(CustomCondition));
										break;
									case "hintpopupviews":
										ReadNamedObjects(lReader, HintPopupViews, typeof(HintPopupView), "HintPopupView", null);
										break;
									case "errormessagepopupviews":
										ReadNamedObjects(lReader, ErrorMessagePopupViews, typeof(ErrorMessagePopupView), "ErrorMessagePopupView", null);
										break;
									case "getchildmethods":
										ReadGetChildMethods(lReader);
										break;
									case "globalproperties":
										ReadGlobalProperties(lReader);
										break;
									case "stringlookup":
										ReadNameValueCollection(lReader, StringLookup);
										break;
									case "creditcards":
										ReadCreditCards(lReader);
										break;
									case "thirdpartycontrols":
										ReadThirdPartyControls(lReader);
										break;
									case "requiredselectioncontrols":
										ReadRequiredSelectionControls(lReader);
										break;
									default:
										lbProcessedNode = false;
										break;
								}
							}
						}
					} catch (DESException e) {
						// Only DESException is wrapped with the file name, line and position;
						// other exceptions pass through unchanged.
						throw new Exception("Error reading " + pFilePath +
											" at line " + lReader.LineNumber +
											", position " + lReader.LinePosition + ". " + e.Message);
					}
				} finally {
					if (lReader != null)
						lReader.Close();
				}
			} finally {
				Thread.CurrentThread.CurrentCulture = lCurrentCulture;
			}
		}

		#endregion



		#region Protected Methods 


		/// <summary>
		/// Clears the incoming lists and fills them with standard rules.
		/// </summary>
		protected void SetupDefaults() {
			RegExPatterns.Clear();
			DefaultDataTypes();
      // Cleared after DefaultDataTypes, since the defaults do not populate the third-party list
      // here.
      ThirdPartyControlDataTypes.Clear();
			DefaultErrorFormatters();
			DefaultConditions();
			ControlHookupMethods.Clear();
      StringLookup.Clear();
			CreditCards.Clear();
      ThirdPartyControls.Clear();
			GetChildMethods.Clear();
			ErrorMessagePopupViews.Clear();
			HintPopupViews.Clear();
			DefaultPopupViews();
			DefaultRequiredSelectionControls();		
		}

		/// <summary>
		/// Initializes the Conditions collection with our default variables.
		/// </summary>
		protected void DefaultConditions() {
			Conditions.Clear();

      // Which built-in conditions exist depends on the licensed product features; a config file
      // that names an unlicensed condition relies on its own type attribute.
      bool lbPro = ProductLicensing.ProValidationFound;
      bool lbMore = ProductLicensing.MoreValidatorsFound;

      if (lbPro) {
        fConditions.Add("RequiredTextCondition", new RequiredTextCondition());
        fConditions.Add("RequiredListCondition", new RequiredListCondition());
      }
      if (lbMore)
        fConditions.Add("MultipleRequiredControlsCondition", new MultipleRequiredControlsCondition());

      if (lbPro) {
        fConditions.Add("DataTypeCheckCondition", new DataTypeCheckCondition());
        fConditions.Add("CompareToValueCondition", new CompareToValueCondition());
        fConditions.Add("CompareTwoFieldsCondition", new CompareTwoFieldsCondition());
        fConditions.Add("RangeCondition", new RangeCondition());
        fConditions.Add("RegexCondition", new RegexCondition());
      }
      if (lbMore) {
        fConditions.Add("CompareToStringsCondition", new CompareToStringsCondition());
        fConditions.Add("CharacterCondition", new CharacterCondition());
      }

      if (lbPro) {
        fConditions.Add("CheckStateCondition", new CheckStateCondition());
        fConditions.Add("SelectedIndexCondition", new SelectedIndexCondition());
      }

      if (lbMore)
        fConditions.Add("SelectedIndexRangesCondition", new SelectedIndexRangesCondition());

      if (lbPro)
        fConditions.Add("TextLengthCondition", new TextLengthCondition());

      if (lbMore) {
        fConditions.Add("WordCountCondition", new WordCountCondition());
        fConditions.Add("DifferenceCondition", new DifferenceCondition());
        fConditions.Add("DuplicateEntryCondition", new DuplicateEntryCondition());
      }
      if (lbPro)
        fConditions.Add("MultiCondition", new MultiCondition());

      if (lbMore) {
        fConditions.Add("CountSelectionsCondition", new CountSelectionsCondition());
        fConditions.Add("CountTrueConditions", new CountTrueConditions());
        fConditions.Add("ListSizeCondition", new ListSizeCondition());
        fConditions.Add("UnwantedWordsCondition", new UnwantedWordsCondition());
      }
      if (lbPro)
        fConditions.Add("EmailAddressCondition", new EmailAddressCondition());

      if (lbMore) {
        fConditions.Add("CreditCardNumberCondition", new CreditCardNumberCondition());
        fConditions.Add("ABARoutingNumberCondition", new ABARoutingNumberCondition());
      }
      if (ProductLicensing.TextBoxesFound)
        fConditions.Add("MultiSegmentDataEntryCondition", new MultiSegmentDataEntryCondition());

      if (lbPro)
        fConditions.Add("CustomCondition", new CustomCondition());

      if (ProductLicensing.InteractivePagesFound)
        fConditions.Add("ChangeMonitorCondition", new ChangeMonitorCondition());

      // These conditions are added regardless of licensing.
      fConditions.Add("VisibleCondition", new VisibleCondition());
      fConditions.Add("EnabledCondition", new EnabledCondition());
      fConditions.Add("ReadOnlyCondition", new ReadOnlyCondition());

      fConditions.Add("ClassNameCondition", new ClassNameCondition());
			fConditions.Add("CompareToValueAttributeCondition", new CompareToValueAttributeCondition());

		}

		/// <summary>
		/// Initializes the ErrorFormatters collection with our default variables.
		/// </summary>
		protected void DefaultErrorFormatters() {
			ErrorFormatters.Clear();
			fErrorFormatters.Add("Text", new TextErrorFormatter());
			fErrorFormatters.Add("Image with tooltip", new TooltipImageErrorFormatter());
			fErrorFormatters.Add("Image with alert box", new AlertImageErrorFormatter());
			fErrorFormatters.Add("HyperLink with alert box", new HyperLinkErrorFormatter());
      if (ProductLicensing.MoreValidatorsFound)
        fErrorFormatters.Add("PopupView", new PopupErrorFormatter());
		}

    /// <summary>
    /// Resets the DataTypes collection with our default variables.
    /// </summary>
		protected void DefaultDataTypes() {
      DataTypes.Clear();
			fDataTypes.Add("String", new StringDESTypeConverter());
			fDataTypes.Add("String-Case Insensitive", new CaseInsStringDESTypeConverter());
			fDataTypes.Add("Integer", new Int32DESTypeConverter());
			fDataTypes.Add("Double", new DoubleDESTypeConverter());
			fDataTypes.Add("Date", new DateDESTypeConverter());
      if (ProductLicensing.DateAndTimeFound) {
        fDataTypes.Add("Time", new TimeOfDayTextBoxDESTypeConverter());
        fDataTypes.Add("DateTime", new TimeAndDateTextBoxesDESTypeConverter());
        fDataTypes.Add("Duration", new DurationTextBoxDESTypeConverter());
      }
			fDataTypes.Add("Currency", new CurrencyDESTypeConverter());
			fDataTypes.Add("Currency with symbol", new CurrencyWSymbolDESTypeConverter());

			fDataTypes.Add("Positive Integer", new PosInt32DESTypeConverter());
			fDataTypes.Add("Positive Double", new PosDoubleDESTypeConverter());
			fDataTypes.Add("Positive Currency", new PosCurrencyDESTypeConverter());
			fDataTypes.Add("Positive Currency with symbol", new PosCurrencyWSymbolDESTypeConverter());
      if (ProductLicensing.TextBoxesFound) {
        fDataTypes.Add("Percent", new PercentDESTypeConverter());
        fDataTypes.Add("Percent with symbol", new PercentWSymbolDESTypeConverter());
      }
		}

		/// <summary>
		/// Sets ErrorMessagePopupViews and HintPopupViews to a factory default.
		/// This is only called by SetupDefaults(...).
		/// </summary>
		protected void DefaultPopupViews() {
      // Each list gets a FACTORYDEFAULT view so it is never empty; a config file can override it
      // by defining a view with that name.
      ErrorMessagePopupView lError = new ErrorMessagePopupView(true);
      lError.Name = cFactoryDefaultPopupViewName;
      ErrorMessagePopupViews.Add(lError);

      HintPopupView lHint = new HintPopupView(true);
      lHint.Name = cFactoryDefaultPopupViewName;
      HintPopupViews.Add(lHint);
		}

		/// <summary>
		/// Adds to the collection of RequiredSelectionControl the default supported controls.
		/// </summary>
		protected void DefaultRequiredSelectionControls() {
			this.RequiredSelectionControls.Clear();

			// add the date controls
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(Calendar),
					"DES_CALGetDate", "IsEmpty", true));
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(MultiSelectionCalendar),
					"DES_MSCGetSelectedCount", "IsEmpty", true));
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(MonthYearPicker),
					"DES_MYPHasSel", "IsEmpty", true));
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(TimePicker),
					"DES_TPHasSel", "IsEmpty", true));

			// add the Selectable controls
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(System.Web.UI.WebControls.ListView),
					"", "SelectedIndex", -1));
			this.RequiredSelectionControls.Add(
				new RequiredSelectionControl(typeof(System.Web.UI.WebControls.DataList),
					"", "SelectedIndex", -1));
		}
		#endregion
		#region "XML Methods"
		/// <summary>
		/// Reads tags in the RegEx list. Tags are placed in the RegExPatterns collection. Tags are replaced
		/// as encountered.
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadRegEx(XmlTextReader pReader) {
			// Consumes RegexPattern children and stops at the first other element, leaving the
			// reader on it for ReadFile.
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <regexpattern>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "regexpattern") == 0) {
						string lsName = GetNameAttribute(pReader);
						bool lbEnabled = GetEnabledAttribute(pReader);
						if (lbEnabled) {
							// Moves to the text inside the tag; an empty element would yield the
							// next node's value instead.
							pReader.Read();
							string lsPattern = pReader.Value.Trim();
							if (lsPattern.Length == 0) {
								throw new DESException("Missing the regular expression pattern for '" + lsName + "'. " +
									"<RegExPattern>[pattern here]</RegExPattern>");
							}

							// Unlike other definition-related collections, we allow a lsPattern
							// with the same name to replace the one currently exist.
							RegExPatterns.Set(lsName, lsPattern);
						} else {
							// enabled='false' deletes an earlier definition of that name, so a
							// later file can withdraw a base pattern.
							RegExPatterns.Remove(lsName);
						}
					} else
						break;
				}
			}
		}

		/// <summary>
		/// Returns the name attribute. Will throw an exception if the attribute is missing.
		/// </summary>
		/// <param name="pReader"></param>
		/// <returns></returns>
		protected string GetNameAttribute(XmlTextReader pReader) {
			string lsName = pReader.GetAttribute("name");
			if (lsName != null)
				lsName = lsName.Trim();
			// Whitespace-only names count as missing.
			if (lsName == null || lsName.Length == 0) {
				throw new DESException("Missing the Name attribute. " +
					"<" + pReader.Name + " name='name here'>");

			}
			return lsName;
		}

		/// <summary>
		/// Returns the Enabled attribute. Always returns true if the attribute is missing.
		/// </summary>
		/// <param name="pReader"></param>
		/// <returns></returns>
		protected bool GetEnabledAttribute(XmlTextReader pReader) {
			string lsEnabled = pReader.GetAttribute("enabled");
			// Any value other than a case-insensitive 'true' disables the entry, including 'yes'
			// or '1'.
			return (lsEnabled == null || lsEnabled.ToLower() == "true");
		}


		/// <summary>
		/// Returns the Type attribute. Throws an exception of the attribute is missing or the type isn't found.
		/// Returns null if the assembly cannot be found outside of a web request.
		/// </summary>
		/// <param name="pReader"></param>
		/// <returns></returns>
		/// <exception cref="GarlaNia.DES.DESException">
		/// When the type attribute is missing or the type cannot be found.</exception>
		protected Type GetTypeAttribute(XmlTextReader pReader, Type pBaseType, string pTagName) {
			string lsType = pReader.GetAttribute("type");
			if (lsType == null || lsType.Length == 0) {
				throw new DESException("The Type attribute is missing. " +
					"<" + pTagName + " type='type full name or qualified assembly name'>.");
			}

			string lsAssemblyPath = pReader.GetAttribute("assembly");

			Type lFoundType;
			if (lsAssemblyPath == null || lsAssemblyPath.Length == 0) {
				// Without an assembly attribute the lookup is case-insensitive and returns null
				// rather than throwing.
				lFoundType = Type.GetType(lsType, false, true);
				if (lFoundType == null) {
					throw new DESException("The Type attribute refers to a type that " +
						"cannot be found in the currently loaded assemblies. <" + pTagName + " type='" + lsType + "'>.");
				}
			} else {
				// The import Feature uses "GarlaNia.PDPtoVAM" to import possibly new
				// Error Messages and Named Condition serializers.
				const string cImportFeature = "GarlaNia.PDPtoVAM";
				// typeof(int) is a marker telling ReadNamedObjects to skip this node.
				if (CaseInsensitiveComparer.Default.Compare(lsAssemblyPath, cImportFeature) == 0) {
					// We can't actually load that assembly - its only used for
					// this purpose.
					return typeof(int);
				}

				try {
					Assembly lOtherAssembly = Assembly.Load(lsAssemblyPath);
					lFoundType = lOtherAssembly.GetType(lsType, true, true);
	      } catch (FileNotFoundException) {
	        // Outside a web request a missing assembly yields null so hosts keep loading; callers
	        // must accept null.
	        if (HttpContext.Current == null) {
	          return null;  // allow the Windows Forms one to keep going.
	          // Host codes do not need a Validation Manager nor its related controls.
					}
	        throw new DESException("Could not find the assembly '" + lsAssemblyPath + ".dll' in the web application \\bin folder or the Global Assembly Cache.");
				} catch (Exception e) {
					throw e;
				}
			}
			if (lFoundType == null)
				throw new DESException("The Type attribute refers to the type " + lsType +
					" which cannot be found in the assembly " + lsAssemblyPath + ". You may have a version mismatch " +
					"between " + lsAssemblyPath + " and GarlaNia.DES.dll. " +
					"See the 'Assembly Version Info for the config file.txt' file for a solution.");

			// Accepts the base type itself or any subclass.
			if (lFoundType != pBaseType && !lFoundType.IsSubclassOf(pBaseType))
				throw new DESException("The Type attribute refers to a type that " +
					"cannot be used here. It must be a compatible type to " + pBaseType.FullName + ". " +
					"<" + pTagName + " type='" + lsType + "'>.");
			return lFoundType;
		}

		/// <summary>
		/// Processes tags that return a NameObject. For each occurence, it will add the
		/// new handler or replace an existing handler.
		/// </summary>
		/// <param name="pReader"></param>
		/// <param name="pList"></param>
		/// <param name="pBaseType"></param>
		/// <param name="pTagName"></param>
		protected void ReadNamedObjects(XmlTextReader pReader, NameObjectCollection pList, Type pBaseType, string pTagName, Type pAltType) {
			bool lbProcessedNode = false;		// TRUE if the current node needs to be processed again by ReadXXXX.
			while (lbProcessedNode || pReader.Read()) {
				lbProcessedNode = false;
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <pTagName>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, pTagName) == 0) {
						string lsName = GetNameAttribute(pReader);
						bool lbEnabled = GetEnabledAttribute(pReader);
						if (lbEnabled) {
							Type lType;
							// Without an alternate type every object is built as pBaseType and no
							// type attribute is read.
							if (pAltType != null)
								lType = GetTypeAttribute(pReader, pBaseType, pTagName);
							else
								lType = pBaseType;

							if (lType == typeof(int)) {	// occurs when the import feature is used.
								// ReadInnerXml leaves the reader on the node after this element,
								// hence the flag to reprocess it.
								pReader.ReadInnerXml(); // skip the node
								lbProcessedNode = true;
							} else {
								bool lbUsingAltType = false;
								// A null type means the assembly was missing outside a web
								// request; the alternate type is used and unknown properties are
								// ignored.
								if (lType == null) {
									lType = pAltType;
									lbUsingAltType = true;
								}
								// Created through the AppDomain from the type's assembly and full
								// name, which requires a public parameterless constructor.
								object lEditor = AppDomain.CurrentDomain.CreateInstanceAndUnwrap(lType.Assembly.FullName, lType.FullName);
								// Note that ReadProperties has the ability to ignore errors and not set a property.
								ReadProperties(pReader, lEditor, lType, lbUsingAltType);

								// DataTypes tag is a hybrid of a simple add of a TypeConverter property
								// and its an object with properties that need to be set.
								// Ignore errors is only true for altype, which only occurs for DataTypes
								// So we skip adding the object if its DataTypes.
								if (!lbUsingAltType || pBaseType == typeof(DESTypeConverter))
									pList.Set(lsName, lEditor);
								if (pBaseType == typeof(BaseErrorFormatter)) {
									// Mark the error formatter as being read in the Config file. Do not change 
									// this - its used by DataEntryManager to determine if it can export popups
									// as datasets.
									((BaseErrorFormatter)lEditor).fFromConfigFile = true;
								}

								lbProcessedNode = true;
							}
						} else {
							// Disabled entries remove a previously defined name.
							pList.Remove(lsName);
						}
					} else
						break;
				}
			}
		}

		/// <summary>
		/// Loads the properties specified in a node into the instance created for an object.
		/// </summary>
		/// <param name="pReader"></param>
		/// <param name="pInstance"></param>
		/// <param name="pType"></param>
		/// <param name="pIgnoreErrors">When true, properties that are not defined in the class are skipped
		/// instead of reporting an error.</param>
		protected void ReadProperties(XmlTextReader pReader, object pInstance, Type pType, bool pIgnoreErrors) {
			bool lbProcessedNode = false;		// TRUE if the current node needs to be processed again by ReadXXXX.
			while (lbProcessedNode || pReader.Read()) {
				lbProcessedNode = false;
				if (pReader.NodeType == XmlNodeType.Element) {
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "property") == 0) {
						string lsName = GetNameAttribute(pReader);

						string lsValue = pReader.GetAttribute("value");
						// A missing value attribute is treated as an empty string and still goes
						// through the converter.
						if (lsValue == null) {
							lsValue = "";
						}

						// Lookup is case-sensitive, unlike the tag names.
						PropertyInfo lPropInfo = pType.GetProperty(lsName);
						if (lPropInfo == null) {
							if (!pIgnoreErrors) {
								throw new DESException("The property named " + lsName + " is not defined " +
									"in the class " + pType.FullName + ". Make sure the case matches the property name.");
							}
						} else if (lPropInfo.PropertyType == typeof(Type)) {
							// Unknown type names set null instead of failing.
							Type lpType = Type.GetType(lsValue, false, true);
							// we don't need to catch the error - its only done by Host controls, which do
							// their best by ignoring this.
							lPropInfo.SetValue(pInstance, lpType, null);
						} else {
							TypeConverter lConverter = TypeDescriptor.GetConverter(lPropInfo.PropertyType);
							if (lConverter == null) {
								throw new DESException("The property named " + lsName +
									" cannot be used in this configuration file. It lacks a TypeConverter class to translate it.");
							}

							try {
								object lValue = lConverter.ConvertFrom(lsValue);
								lPropInfo.SetValue(pInstance, lValue, null);
							} catch (Exception e) {
								if (e is TargetException)
									Globals.CheckForVSDesignModeBug(pInstance, pType);

								throw new DESException("The property named " + lsName +
									" has a value that cannot be converted to the correct type. The value is " +
									lsValue + ". " + e.Message);
							}
						}
					} else if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "object") == 0) {
						string lsName = GetNameAttribute(pReader);
						string lsType = pReader.GetAttribute("type");
						string lsAssemblyPath = pReader.GetAttribute("assembly");
						PropertyInfo lPropInfo = pType.GetProperty(lsName);
						if (lPropInfo == null) {
							throw new DESException("The property named " + lsName + " is not defined " +
								"in the class " + pType.FullName + ". Make sure the case matches the property name.");
						}
						object lInstance = null;
						// With type and assembly the property gets a new instance; otherwise the
						// existing property value is filled in place.
						if (lPropInfo.CanWrite && lsType != null) {
							if (lsAssemblyPath == null) {
								throw new DESException("Missing the 'assembly' attribute in an <object> tag.");
							}
							try {
								Assembly lAssembly = Assembly.Load(lsAssemblyPath);
								try {
									lInstance = lAssembly.CreateInstance(lsType, true);
									lPropInfo.SetValue(pInstance, lInstance, null);
								} catch (Exception) {
									throw new DESException("The type named '" + lsType +
										"' is not found in the assembly '" + lsAssemblyPath + "'.");
								}

							} catch (Exception) {
								throw new DESException("The assembly named '" + lsAssemblyPath +
									"' is declared in an <object> tag. This file cannot be loaded. " +
									"Make sure its either in this web application's \\bin folder or " +
									"the Global Assembly Cache.");
							}
						} else {
							lInstance = lPropInfo.GetValue(pInstance, null);
						}

						if (lInstance == null) {
							throw new DESException("The property '" + lsName + "' specified in an <object> has a null value. " +
								"Either assign the type= and attribute= properties or remove this node.");
						}
						// Recurses into the object's own properties, consuming through its end
						// tag.
						ReadProperties(pReader, lInstance, lInstance.GetType(), pIgnoreErrors);
						lbProcessedNode = true;		// the <object></object> node got processed - we need to read the next tag.
					} else
						break;
				} else if (pReader.NodeType == XmlNodeType.EndElement) {
					// Steps past the owning end tag so the caller resumes on the next sibling.
					pReader.Read();
					break;
				}
			}
		}

		/// <summary>
		/// Reads the &lt;add&gt; tags and adds each name and value to pInstance.
		/// </summary>
		/// <param name="pReader"></param>
		/// <param name="pInstance"></param>
		protected void ReadNameValueCollection(XmlTextReader pReader, NameValueCollection pInstance) {
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "add") == 0) {
						string lsName = GetNameAttribute(pReader);

						string lsValue = pReader.GetAttribute("value");
						if (lsValue == null) {
							lsValue = "";
						}

						// Set replaces, so a name defined again in a later file takes the new value.
						pInstance.Set(lsName, lsValue);
					} else
						break;
				}
			}
		}

		/// <summary>
		/// Loads the control hook up methods associated with .NET type found in
		/// the pReader.
		/// <ControlHookupMethodList>
		/// <ControlHookupMethod method="DES_RolloverControl" type="System.Web.UI.WebControls.BaseValidator" />
		/// </ControlHookupMethodList>
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadControlHookupMethods(XmlTextReader pReader) {
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <controlhookupmethodlist>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "controlhookupmethod") == 0) {
						string lsMethodName = pReader.GetAttribute("method");
						if (lsMethodName == null || lsMethodName.Length == 0) {
							throw new DESException("The Method attribute is missing. " +
								"<ControlHookupMethod method='javascript method name'>.");
						}

						Type lType = GetTypeAttribute(pReader, typeof(System.Web.UI.Control), "ControlHookupMethod");
						if (lType != null) {
							// Hashtable.Add throws on a type already mapped, so the same type in
							// two files fails the load.
							ControlHookupMethods.Add(lType, lsMethodName);
						}
					} else
						break;
				}
			}
		}


		/// <summary>
		/// Loads the get child methods associated with .NET type found in
		/// the pReader.
		/// <GetChildMethods>
		/// <GetChildMethod method="javascript method name" type="control type" />
		/// </GetChildMethods>
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadGetChildMethods(XmlTextReader pReader) {
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <getchildmethodlist>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "getchildmethod") == 0) {
						string lsMethodName = pReader.GetAttribute("method");
						if (lsMethodName == null || lsMethodName.Length == 0) {
							throw new DESException("The Method attribute is missing. " +
								"<GetChildMethod method='javascript method name'>.");
						}

						Type lType = GetTypeAttribute(pReader, typeof(System.Web.UI.Control), "GetChildMethod");
						if (lType != null) {
							// A type defined again in a later file takes the new method.
							GetChildMethods[lType] = lsMethodName;
						}
					} else
						break;
				}
			}
		}



		/// <summary>
		/// Reads the CreditCard tags and sets up the CreditCards collection hashtable. 
		/// Tags are placed in the collection. If the name already exists, it is replaced.
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadCreditCards(XmlTextReader pReader) {
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <creditcard>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "creditcard") == 0) {
						string lsName = GetNameAttribute(pReader);
						bool lbEnabled = GetEnabledAttribute(pReader);
						if (lbEnabled) {
							string lsLength = pReader.GetAttribute("length");
							if (lsLength == null || lsLength.Trim().Length == 0) {
								throw new DESException("Missing the 'length' attribute. " +
									"<" + pReader.Name + " length=value>");
							}

							string lsPrefixes = pReader.GetAttribute("prefixes");
							if (lsPrefixes == null || lsPrefixes.Trim().Length == 0) {
								throw new DESException("Missing the 'prefixes' attribute. " +
									"<" + pReader.Name + " prefixes='value'>");
							}
							CreditCardDescription lDesc = new CreditCardDescription(lsName,
								Convert.ToInt32(lsLength.Trim()), lsPrefixes.Trim());
							// We intenionally remove the name if it exists, so that the
							// new definition becomes the end result, regardless of Overwrite setting
							// when the files are read
							CreditCards.Remove(lsName);
							CreditCards.Add(lsName, lDesc);
						} else {
							CreditCards.Remove(lsName);
						}
					} else
						break;
				}
			}
		}

		/// <summary>
		/// Reads the ThirdParty tags and sets up the public ThirdPartyControls collection. 
		/// It tight couples its use of the data with specific names.
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadThirdPartyControls(XmlTextReader pReader) {
			while (pReader.Read()) {
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <thirdpartycontrol>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "thirdpartycontrol") == 0) {
						string lsClass = pReader.GetAttribute("class");
						if (lsClass == null || lsClass.Trim().Length == 0) {
							throw new DESException("Missing the 'class' attribute. " +
								"<" + pReader.Name + " class='[fullname for the control class]'>");
						}

						string lsSameAs = pReader.GetAttribute("sameas");
						if (lsSameAs == null || lsSameAs.Trim().Length == 0) {
							throw new DESException("Missing the 'sameas' attribute. " +
								"<" + pReader.Name + " sameas='textbox|checkbox|radiobutton|listbox|dropdownlist|checkboxlist|radiobuttonlist'>");
						}

						string lsProperty = pReader.GetAttribute("property");
						if (lsProperty == null || lsProperty.Trim().Length == 0) {
							throw new DESException("Missing the 'property' attribute. " +
								"<" + pReader.Name + " property='[property name containing the data]'>");
						}

						string lsItemsProperty = pReader.GetAttribute("itemsproperty");
						string lsItemsSelectedProperty = pReader.GetAttribute("itemsselectedproperty");
						if (lsItemsProperty == null)
							lsItemsProperty = "";
						if (lsItemsSelectedProperty == null)
							lsItemsSelectedProperty = "";
						// The two items attributes must be given together or both left out.
						if (lsItemsProperty.Length > 0 && lsItemsSelectedProperty.Length == 0) {
							throw new DESException("Missing the 'itemsselectedproperty' attribute. " +
								"<" + pReader.Name + " itemsselectedproperty='[property name containing " +
								"the Selected state]'>");
						}

						if (lsItemsSelectedProperty.Length > 0 && lsItemsProperty.Length == 0) {
							throw new DESException("Missing the 'itemsproperty' attribute. " +
								"<" + pReader.Name + " itemsproperty='[property name containing " +
								"Items collection]'>");
						}
						string lsClientSideControlIdEquation = pReader.GetAttribute("clientidtemplate");
						if (lsClientSideControlIdEquation == null)
							lsClientSideControlIdEquation = "";

            string lsInitScript = "", lsGetChildHUScript="", lsGetTextScript = "",
              lsGetSelectedIndexScript="", lsIsSelectedIndxScript = "", lsGetCheckedScript = "",
              lsSetErrorStyleScript = "";

						// loop through the child script tags
						if (!pReader.IsEmptyElement) {
							// Tracks nesting: an EndElement right after a script block's end
							// closes the ThirdPartyControl itself.
							bool lInPropertyTag = true;
							string lTag = "";
							bool lbFinished = false;
							while (!lbFinished && pReader.Read()) {
							  System.Xml.XmlNodeType lXmlNodeType = pReader.NodeType;

              switch (lXmlNodeType) {
                case XmlNodeType.Element:
                  lTag = pReader.Name;
                  lInPropertyTag = false;
                  break;

                case XmlNodeType.Text:
										case XmlNodeType.CDATA:
                  // Script tag names are matched case-sensitively; unknown tags are ignored.
                  switch (lTag) {
                    case "InitScript":
                      lsInitScript = pReader.Value.Trim();
                      break;
                    case "GetChildHUScript":
                      lsGetChildHUScript = pReader.Value.Trim();
                      break;
                    case "GetTextScript":
                      lsGetTextScript = pReader.Value.Trim();
                      break;
                    case "GetSelectedIndexScript":
                      lsGetSelectedIndexScript = pReader.Value.Trim();
                      break;
                    case "IsSelectedIndxScript":
                    case "IsSelectedIndexScript":
                      lsIsSelectedIndxScript = pReader.Value.Trim();
                      break;
                    case "GetCheckedScript":
                      lsGetCheckedScript = pReader.Value.Trim();
                      break;
                    case "SetErrorStyleScript":
                      lsSetErrorStyleScript = pReader.Value.Trim();
                      break;
                  }
                  lInPropertyTag = false;  // text not in blocks
                  break;
                
                case XmlNodeType.EndElement:
                  if (lInPropertyTag) {
                    lbFinished = true;
                  } else {
                    lInPropertyTag = true;  // end of the blocks
                  }
                  break;

                case XmlNodeType.Attribute:
                  break;
              }
							}
						}

            ThirdPartyControls.AddControl(lsClass, lsSameAs, lsProperty, lsItemsProperty, lsItemsSelectedProperty);
            ThirdPartyControls.AddClientSideControl(lsClass, lsClientSideControlIdEquation,
              lsInitScript, lsGetChildHUScript, lsGetTextScript, lsGetSelectedIndexScript,
              lsIsSelectedIndxScript, lsGetCheckedScript, lsSetErrorStyleScript);
					} else
						break;
				}
			}
		}


		/// <summary>
		/// Read the RequiredSelectionControl tags. Unlike other definition tags, 
		/// we always create new values, whether a value exists or not. We don't
		/// worry about the name, since its a list and not a hashtable.
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadRequiredSelectionControls(XmlTextReader pReader) {
			bool lbProcessedNode = false;		// TRUE if the current node needs to be processed again by ReadXXXX.
			while (lbProcessedNode || pReader.Read()) {
				lbProcessedNode = false;
				if (pReader.NodeType == XmlNodeType.Element) {
					// stop when we get past the tag, <RequiredSelectionControl>
					if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "RequiredSelectionControl") == 0) {
						Type lType = GetTypeAttribute(pReader, typeof(System.Web.UI.Control), "RequiredSelectionControl");
						// A null type from GetTypeAttribute is still passed on here.
						RequiredSelectionControl lControl = new RequiredSelectionControl(lType);
						ReadProperties(pReader, lControl, typeof(RequiredSelectionControl), false);
						// Entries are always appended, so repeated files add duplicates.
						this.RequiredSelectionControls.Add(lControl);
						lbProcessedNode = true;
					} else
						break;
				}
			}
		}



		/// <summary>
		/// Reads the child nodes as properties to apply to the Globals class
		/// </summary>
		/// <param name="pReader"></param>
		protected void ReadGlobalProperties(XmlTextReader pReader) {
			// A null instance means the Globals properties are set as static members.
			ReadProperties(pReader, null, typeof(Globals), false);
		}


		/// <summary>
		/// BaseConditions expect to have no Name, since the list itself directly references
		/// a unique one. Also, BaseErrorFormatters expect to be a hashtable and can't support
		/// more properties. Must apply names after the read.
		/// </summary>
		protected void ApplyUserDefinedNames() {
			// Names come from the collection keys, so renaming in a later file is reflected in the
			// object.
			foreach (string lsKey in fConditions.Keys) {
				BaseCondition lCondition = (BaseCondition)fConditions[lsKey];
				lCondition.Name = lsKey;
			}
			foreach (string lsKey in fErrorFormatters.Keys) {
				BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter)fErrorFormatters[lsKey];
				lErrorFormatter.Name = lsKey;
			}
			foreach (string lsKey in fDataTypes.Keys) {
				DESTypeConverter lType = (DESTypeConverter)fDataTypes[lsKey];
				lType.Name = lsKey;
			}
		}


		/// <summary>
		/// Loads the Melsatix's Data Package and looks for additional NamedConditions and ErrorFormatters
		/// that the Validation Manager will support.
		/// We don't want to have a direct reference to it, because customers may not have the
		/// assembly.
		/// </summary>
		protected void GetPetersDatePackageTypes() {
			// The package is optional; any load or import failure is swallowed.
			try {
				const string cGarlaNiaDatePack = "GarlaNia.PDPToDES";
				Assembly lAssembly = Assembly.Load(cGarlaNiaDatePack);
				// We have to make sure this path exists.
				Uri lUri = new Uri(lAssembly.CodeBase);
				string lsPath = lUri.LocalPath;
				// CodeBase may point to a shadow-copied or missing path; only an existing file is
				// imported.
				if (File.Exists(lsPath)) {
					// Start importing
					Import(lAssembly);
				}
			} catch (FileNotFoundException) {
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Imports certain types defined in the assemly and add them to our lists
		/// </summary>
		/// <param name="pAssembly"></param>
		protected void Import(Assembly pAssembly) {
			Type[] lTypes = pAssembly.GetTypes();
			foreach (Type lType in lTypes) {
				try {
					if (lType.IsAbstract || lType.IsNotPublic)
						continue;
					if (typeof(BaseErrorFormatter).IsAssignableFrom(lType)) {
						BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter)Activator.CreateInstance(lType);
						// Add throws on duplicate names; that is caught by the outer catch in
						// GetPetersDatePackageTypes and stops the rest of the import.
						ErrorFormatters.Add(lErrorFormatter.Name, lErrorFormatter);
					} else if (typeof(BaseCondition).IsAssignableFrom(lType)) {
						BaseCondition lCondition = (BaseCondition)Activator.CreateInstance(lType);
						// Conditions are keyed by class name, error formatters and data types by
						// their Name property.
						Conditions.Add(lCondition.GetType().Name, lCondition);
					} else if (typeof(DESTypeConverter).IsAssignableFrom(lType)) {
						DESTypeConverter lDataType = (DESTypeConverter)Activator.CreateInstance(lType);
						DataTypes.Add(lDataType.Name, lDataType);
					}
				} catch (MissingMethodException) {
				}
			}

		}
		#endregion "Xml Methods"

	}
	#endregion
}
