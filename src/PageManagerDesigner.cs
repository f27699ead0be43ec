/*
 * Supplies the design-time experience for a PageManager component. It hides properties the
 * installed licensing flags don't cover, and it fills "{0}" placeholders in property descriptions
 * with the matching static default from Globals. The nested action list builds the smart-tag panel
 * from headers, then property items, then command items. Each property item is bound by name to a
 * wrapper property on the list, and each command calls RunProductFile to launch a documentation
 * file or the settings editor. RunProductFile finds the install folder through a cached config
 * file and asks the user for the folder only when no cached or default folder exists. The nested
 * type converter applies the same placeholder substitution to expandable sub-objects such as
 * ChangeMonitor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Collections;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;


namespace GarlaNia.DES
{
    /// <summary>
    /// Designer for the PageManager. Used only at design time.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PageManagerDesigner : BaseNoHTMLDesigner
    {
        public override int GetProductLicenseID(System.Web.UI.Control pControl)
        {
            return 0;
        }
        protected override Color GetBackgroundColor()
        {
            return Color.Thistle;
        }
        protected override string GetImageURL()
        {
            return "";
        }

        protected override string GetResourceName()
        {
            return "";
        }
        /// <summary>
        /// Builds the list of property names to hide, grouped by licensing flag. It runs the base
        /// implementation first on the same list, so its names come before the ones added here. The
        /// flags are checked independently, so with no optional features licensed every group below
        /// is added.
        /// </summary>
        protected override void DesignTimePropertiesToHide(ArrayList pProperties)
        {
            base.DesignTimePropertiesToHide(pProperties);
            if (!ProductLicensing.InteractivePagesFound)
            {
                pProperties.Add("HintManager");
                pProperties.Add("ConfirmMessage");
                pProperties.Add("ConfirmMessageLookupID");
                pProperties.Add("ConfirmMessageGroup");
                pProperties.Add("ChangeMonitor");
            }

            if (!ProductLicensing.TextBoxesFound)
            {
                pProperties.Add("ValueWhenBlankMode");
            }

            // SpinnerManager stays visible if either TextBoxes or DateAndTime is licensed; it is
            // hidden only when both are absent.
            if (!ProductLicensing.TextBoxesFound && !ProductLicensing.DateAndTimeFound)
            {
                pProperties.Add("SpinnerManager");
            }

            if (!ProductLicensing.ProValidationFound)
            {
                pProperties.Add("DefaultGroup");
                pProperties.Add("SubmitOrder");

                pProperties.Add("FocusOnChange");
                pProperties.Add("FocusOnSubmit");
                pProperties.Add("FocusAfterAlert");
                pProperties.Add("ShowAlertOnChange");
                pProperties.Add("ShowAlertOnSubmit");
                pProperties.Add("ChangeStyleOnControlsWithError");
                pProperties.Add("HiliteFieldsNearbyError");

                pProperties.Add("AlertTemplate");
                pProperties.Add("AlertTemplateLookupID");
                pProperties.Add("AlertErrorLeadText");
                pProperties.Add("AlertErrorListStyle");
                pProperties.Add("BlinkOnChange");
                pProperties.Add("BlinkOnSubmit");
                pProperties.Add("BlinkTime");
                pProperties.Add("CustomSubmitFunctionName");
                pProperties.Add("PostValidationUpdateScript");
                pProperties.Add("AutoDisableValidators");
            }
        }
        /// <summary>
        /// Modifies the PageManager.Globals properties 
        /// </summary>
        /// <param name="pProperties"></param>
        protected override void PreFilterProperties(System.Collections.IDictionary pProperties)
        {
            // The base filter runs first so the dictionary already holds the full set of
            // descriptors before their descriptions are rewritten.
            base.PreFilterProperties(pProperties);
            // The designed component must be a PageManager; any other type makes this cast throw.
            PageManager lControl = (PageManager)Component;

            UpdateDescriptionsWithGlobals(lControl, pProperties);
        }

        /// <summary>
        /// Revises the description of every property to include information about the Globals
        /// value.
        /// </summary>
        /// <param name="pObject"></param>
        /// <param name="pProperties"></param>
        public static void UpdateDescriptionsWithGlobals(object pObject, System.Collections.IDictionary pProperties)
        {
            // For each public instance property declared directly on the runtime type of pObject,
            // finds the descriptor of the same name in pProperties. If that descriptor's
            // description holds "{0}", the method fills it from the static Globals property named
            // "Default" plus the property name. For example, a "BlinkTime" description of "Default
            // is {0}." with Globals.DefaultBlinkTime returning 3 becomes "Default is 3.".
            // Inherited properties are skipped because of DeclaredOnly.
            Type lObjectType = pObject.GetType();
            Type lGlobalsType = typeof(Globals);
            PropertyDescriptor lProperty;
            string lDescription;

            PropertyInfo[] lProperties = lObjectType.GetProperties(BindingFlags.Instance | BindingFlags.DeclaredOnly |
                BindingFlags.Public);
            foreach (PropertyInfo lPInfo in lProperties)
            {
                try
                {
                    // Properties already removed from the dictionary, for example by earlier
                    // filtering, come back null here and are skipped.
                    lProperty = (PropertyDescriptor)pProperties[lPInfo.Name];
                    if (lProperty == null)
                        continue;

                    lDescription = "";

                    // A description without the placeholder is left exactly as it is; nothing is
                    // looked up for it.
                    if (lProperty.Description.IndexOf("{0}") == -1)
                        continue;

                    lDescription = lProperty.Description;
                    PropertyInfo lGlobalPInfo = lGlobalsType.GetProperty("Default" + lPInfo.Name);
                    if (lGlobalPInfo == null)
                        continue;
                    // Globals properties are read as static, so the target passed is null.
                    object lGlobalValue = lGlobalPInfo.GetValue(null, null);
                    if (lGlobalValue == null)
                        continue;
                    lDescription = lDescription.Replace("{0}", lGlobalValue.ToString());
                    // Descriptors can't be edited in place, so a new one is cloned from the old
                    // with a replacement DescriptionAttribute and stored back under the same key.
                    lProperty =
                        TypeDescriptor.CreateProperty(lObjectType, lProperty, new System.Attribute[] { new DescriptionAttribute(lDescription) });
                    pProperties[lPInfo.Name] = lProperty;
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Connects the designer to its smart-tag panel; the returned list reads and writes the
        /// component through the designer it is given.
        /// </summary>
        public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
        {
            return new PageManagerDesignerActionList(pDesigner);
        }

        /// <summary>
        /// Called when running from the designer 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="pParameters"></param>
        public static void RunProductFile(string pFileName, string pParameters)
        {
            // Resolves the product install folder, asking the user only if needed, and then
            // launches pFileName from that folder with optional command-line arguments. The folder
            // is cached in a config file under the machine-wide common application data folder so
            // that later calls skip the search and the prompts.
            string lFolderFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                Path.DirectorySeparatorChar + "Peters Data Entry Suite" +
                Path.DirectorySeparatorChar + "ProductFolderPath.config";

            string lProductFolderPath = "";
            if (File.Exists(lFolderFilePath))
            {
                // read the path in from the ProductFolderPath.config
                try
                {
                    // Encoding.Default is used both when reading here and when writing below, so
                    // the cached path round-trips byte for byte.
                    StreamReader lReader = new StreamReader(lFolderFilePath, Encoding.Default);
                    try
                    {
                        lProductFolderPath = lReader.ReadToEnd();
                        // The path is later joined to pFileName by plain concatenation, so it must
                        // end in a separator; "C:\Suite" becomes "C:\Suite\".
                        if (!lProductFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            lProductFolderPath = lProductFolderPath + Path.DirectorySeparatorChar;
                        }
                        // A cached folder that no longer exists is discarded, which sends control
                        // into the rediscovery branch below.
                        if (!Directory.Exists(lProductFolderPath))
                        {
                            // clear it
                            lProductFolderPath = "";
                        }
                    }
                    finally
                    {
                        lReader.Close();
                    }
                }
                catch (Exception)
                { }
            }
            if (lProductFolderPath.Length == 0)
            {
                // doesn't exist, so make it.

                // figure out the product version
                Assembly lThisAssembly = Assembly.GetExecutingAssembly();
                FileVersionInfo lVersion = FileVersionInfo.GetVersionInfo(lThisAssembly.Location);
                string lProductVersion = lVersion.ProductMajorPart.ToString() + "." + lVersion.ProductMinorPart.ToString() + "." + lVersion.ProductBuildPart.ToString();

                lProductFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +
                    Path.DirectorySeparatorChar + "Peters Data Entry Suite v" + lProductVersion +
                    Path.DirectorySeparatorChar;
                if (!Directory.Exists(lProductFolderPath))
                {
                    MessageBox.Show("Use the next dialogbox to identify the folder where Melsatix's Data Entry Suite has been installed." +
                        "\nFor example, in " + lProductFolderPath + ".", "Locate the DES Product Folder", MessageBoxButtons.OK);

                    lProductFolderPath = "";
                    // Repeats the folder picker until the chosen folder contains pFileName.
                    // Cancelling the picker, picking a folder that doesn't exist, or pressing
                    // Cancel on the retry prompt ends the method without writing the cache or
                    // launching anything.
                    do
                    {
                        lProductFolderPath = FolderPicker.BrowseDirectories("", "Locate the DES Product Folder");
                        if (lProductFolderPath.Length == 0)
                            // user cancelled
                            return;
                        if (!Directory.Exists(lProductFolderPath))
                            return;
                        if (!File.Exists(lProductFolderPath + pFileName))
                        {
                            if (MessageBox.Show(lProductFolderPath + " does not appear to be Melsatix's Data Entry Suite folder." +
                                " Please try again.", "Not Melsatix's Data Entry Suite Folder",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            {
                                return;
                            }
                            // Clearing the path keeps the loop condition true, so the picker opens
                            // again.
                            lProductFolderPath = "";
                        }
                    }
                    while (lProductFolderPath.Length == 0);
                }
                // The cache folder is created on first use; the cache file itself is replaced
                // completely, not appended to.
                string lFolder = Path.GetDirectoryName(lFolderFilePath);
                if (!Directory.Exists(lFolder))
                {
                    Directory.CreateDirectory(lFolder);
                }

                if (File.Exists(lFolderFilePath))
                {
                    File.Delete(lFolderFilePath);
                }
                StreamWriter lWriter = new StreamWriter(lFolderFilePath, false, Encoding.Default);
                try
                {
                    lWriter.Write(lProductFolderPath);
                }
                finally
                {
                    lWriter.Flush();
                    lWriter.Close();
                }
            }

            // When the folder was found by default or by the picker, it is cached before the
            // launch is tried, so a failed launch still leaves the cache in place.
            try
            {
                // An empty parameter string picks the overload without arguments; this call needs
                // pParameters to be non-null.
                if (pParameters.Length == 0)
                {
                    // Process.Start with a file path opens non-executable files, such as the PDF
                    // guides, through their associated application.
                    Process.Start(lProductFolderPath + pFileName);
                }
                else
                {
                    Process.Start(lProductFolderPath + pFileName, pParameters);
                }
            }
            catch (Exception)
            {
                // Launch errors are reported with the full path, so the user can open the file by
                // hand.
                MessageBox.Show("Error prevents opening the associated file. You can try to run it at " + lProductFolderPath + pFileName + ".");
            }
        }

        /// <summary>
        /// Smart-tag action list for PageManager. Every DesignerActionPropertyItem name must match
        /// a public property of this class, and every DesignerActionMethodItem name must match a
        /// public method of it, because the designer binds items to members by those strings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class PageManagerDesignerActionList : DESDesignerActionList
        {
            /// <summary>
            /// The base list's fControl, cast once to PageManager in the constructor so the wrapper
            /// properties need no cast.
            /// </summary>
            protected PageManager fPageManager;
            public PageManagerDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
            {
                fPageManager = (PageManager)fControl;
            }

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // Headers go in first, then property items, then commands. Items are grouped under
                // headers through the category strings "AJAX", "ERRORS", "PAGES", "GSE" and
                // "DOCS", which must match exactly across these three methods.
                DesignerActionItemCollection lItems = new DesignerActionItemCollection();
                AddCategoryNames(lItems);
                AddPropertyItems(lItems);
                AddCommands(lItems);
                return lItems;
            }

            protected override void AddCategoryNames(DesignerActionItemCollection pItems)
            {
                // For all products
                pItems.Add(new DesignerActionHeaderItem("Using AJAX", "AJAX"));

                // Non-basic components
                if (ProductLicensing.ProValidationFound)
                {
                    pItems.Add(new DesignerActionHeaderItem("Draw User's Attention to Errors", "ERRORS"));
                }
                if (ProductLicensing.InteractivePagesFound)
                {
                    pItems.Add(new DesignerActionHeaderItem("Interactive Pages", "PAGES"));
                }
                pItems.Add(new DesignerActionHeaderItem("Global Settings", "GSE"));
                pItems.Add(new DesignerActionHeaderItem("Documentation", "DOCS"));

                
            }

            protected override void AddPropertyItems(DesignerActionItemCollection pItems)
            {
                pItems.Add(new DesignerActionPropertyItem("AJAXFramework",
                "Using this AJAX Framework", "AJAX",
                "(Propertyname: AJAXFramework) When using these controls with AJAX, assign the framework."));
                // The control ID and update options are offered only after a framework other than
                // None is chosen. SmartSetInAJAXUpdate is offered for just two of the framework
                // values.
                if (fPageManager.AJAXFramework != AJAXFrameworkName.None)
                {
                    pItems.Add(new DesignerActionPropertyItem("AJAXControlID",
                        "Main AJAX control from the framework", "AJAX", "(Propertyname: AJAXControlID) Control ID to one of these controls: ScriptManager (MS AJAX), UpdatePanel (Atlas), RadAJAXManager or RadAJAXPanel (RadAJAX), RadCallbackPanel (RadCallback), AJAXPanel (MagicAJAX), WebAsyncRefreshPanel (Infragistics)."));
                    pItems.Add(new DesignerActionPropertyItem("AllInAJAXUpdate",
                        "Most or all DES controls are in an AJAX update", "AJAX", "(Propertyname: AllInAJAXUpdate) It is more optimal to set InAJAXUpdate on individual DES controls."));
                    if (fPageManager.AJAXFramework == AJAXFrameworkName.MicrosoftAJAX
                        || fPageManager.AJAXFramework == AJAXFrameworkName.TelerikRadAJAX)
                    {
                        pItems.Add(new DesignerActionPropertyItem("SmartSetInAJAXUpdate",
                            "Set InAJAXUpdate when it detects the right conditions", "AJAX", "(Propertyname: SmartSetInAJAXUpdate) This is less optimal (more CPU intensive) than having the programmer explicitly set InAJAXUpdate."));
                    }
                }

                // These items bind to the TrueFalseDefault and BlinkMode wrapper properties in the
                // Action Items region below.
                if (ProductLicensing.ProValidationFound)
                {
                    pItems.Add(new DesignerActionPropertyItem("FocusOnChange",
                        "Focus to control with error after an edit", "ERRORS",
                        "(Propertyname: FocusOnChange) Focus immediately returns to the control just edited."));
                    pItems.Add(new DesignerActionPropertyItem("FocusOnSubmit",
                        "Focus to first control with error upon submit", "ERRORS", 
                        "(Propertyname: FocusOnSubmit) The first control with an error gets focus and shown upon submit."));
                    pItems.Add(new DesignerActionPropertyItem("ShowAlertOnChange",
                        "Show an alert with the error after an edit", "ERRORS",
                        "(Propertyname: ShowAlertOnChange) An alert immediately appears with validation errors after an edit."));
                    pItems.Add(new DesignerActionPropertyItem("ShowAlertOnSubmit",
                        "Show an alert listing all errors upon submit", "ERRORS",
                        "(Propertyname: ShowAlertOnSubmit) An alert appears with all validation error messages upon submit."));
                    pItems.Add(new DesignerActionPropertyItem("ChangeStyleOnControlsWithError",
                        "Change style on controls with error", "ERRORS",
                        "These style sheets determine appearance by default: DESVALFieldWithError, DESVALListWithError, and DESVALCheckBoxWithError."));
                    pItems.Add(new DesignerActionPropertyItem("HiliteFieldsNearbyError",
                        "Hilite fields nearby error", "ERRORS",
                        "Controls identified by the Validator's HiliteFields and Label properties have these style sheets applied: DESVALTextHiliteFields and DESVALNonTextHiliteFields."));


                    pItems.Add(new DesignerActionPropertyItem("BlinkOnChange",
                        "Blink the error message after an edit", "ERRORS",
                        "(Propertyname: BlinkOnChange) Enables blinking and determines how many times it blinks after an edit."));
                    pItems.Add(new DesignerActionPropertyItem("BlinkOnSubmit",
                        "Blink all error messages upon submit", "ERRORS",
                        "(Propertyname: BlinkOnSubmit) Enables blinking and determines how many times it blinks upon submit."));
                }

                if (ProductLicensing.InteractivePagesFound)
                {
                    pItems.Add(new DesignerActionPropertyItem("EnableChangeMonitor",
                        "Enable the Change Monitor", "PAGES",
                        "(Propertyname: ChangeMonitor.Enabled) When enabled, controls will automatically start monitoring changes causing buttons to enable themselves."));
                    // The last argument, false, keeps this command on the panel only and out of
                    // the designer's verb list.
                    pItems.Add(new DesignerActionMethodItem(this, "EditSharedHintFormatters",
                        "Edit Shared HintFormatters", "PAGES",
                        "A list of HintFormatters shared by the controls on this page. Controls can specify their own HintFormatter or request one from this list.",
                        false));
                    pItems.Add(new DesignerActionPropertyItem("EnableToolTipsUsePopupViews",
                        "Replace ToolTips with PopupViews", "PAGES",
                        "(Propertyname: HintManager.EnableToolTipsUsePopupViews) When true, controls that support the Hints system are switched from the standard browser tooltip to the PopupView defined in the HintFormatter.PopupViewName property."));

                }
            }
            protected override void AddCommands(DesignerActionItemCollection pItems)
            {
                // "More Properties..." goes under the last licensed category, and later checks
                // override earlier ones. With ProValidation licensed but not InteractivePages it
                // lands under "ERRORS", and with neither it stays under "AJAX".
                string lActionListName = "AJAX";
                if (ProductLicensing.ProValidationFound)
                    lActionListName = "ERRORS";
                if (ProductLicensing.InteractivePagesFound)
                    lActionListName = "PAGES";


                pItems.Add(new DesignerActionMethodItem(this, "ShowExpandedPropertiesEditor",
                    "More Properties...", lActionListName,
                    "The Properties Editor.", false));
                // The global settings and documentation commands pass true, so they also appear as
                // designer verbs. Unlike the property items, the documentation commands are added
                // whatever the licensing flags are.
                pItems.Add(new DesignerActionMethodItem(this, "GlobalSettingsEditor",
                    "Edit Global Settings...", "GSE",
                    "Runs the Global Settings Editor.", true));
                pItems.Add(new DesignerActionMethodItem(this, "GeneralFeaturesGuide",
                    "General Features Guide...", "DOCS",
                    "Opens the General Features Guide.", true));
                pItems.Add(new DesignerActionMethodItem(this, "ValidationUsersGuide",
                    "Validation Users Guide...", "DOCS",
                    "Opens the Validation Users Guide.", true));
                pItems.Add(new DesignerActionMethodItem(this, "TextBoxesUsersGuide",
                    "TextBoxes Users Guide...", "DOCS",
                    "Opens the TextBoxes Users Guide.", true));
                pItems.Add(new DesignerActionMethodItem(this, "DateAndTimeUsersGuide",
                    "Date And Time Users Guide...", "DOCS",
                    "Opens the Date And Time Users Guide.", true));
                pItems.Add(new DesignerActionMethodItem(this, "InteractivePagesUsersGuide",
                    "Interactive Pages Users Guide...", "DOCS",
                    "Opens the Interactive Pages Users Guide.", true));
                pItems.Add(new DesignerActionMethodItem(this, "InputSecurityUsersGuide",
                    "Input Security Users Guide...", "DOCS",
                    "Opens the Input Security Users Guide.", true));

            }

            protected override int UserGuideID()
            {
                return -1;
            }

            #region Action Items
            /// <summary>
            /// Each wrapper reads straight from the PageManager but writes through
            /// SetPropertyValue, naming the target property by string. That string must match the
            /// real property name on the object passed in.
            /// </summary>
            public AJAXFrameworkName AJAXFramework
            {
                get { return fPageManager.AJAXFramework; }
                set { SetPropertyValue(fPageManager, "AJAXFramework", value); }
            }
            [Description("When AJAXFramework is assigned, assign the control ID to one of these controls: ScriptManager (MS AJAX), UpdatePanel (Atlas), RadAJAXManager or RadAJAXPanel (RadAJAX), RadCallbackPanel (RadCallback), AJAXPanel (MagicAJAX), WebAsyncRefreshPanel (Infragistics).")]
            [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
            public string AJAXControlID
            {
                get { return fPageManager.AJAXControlID; }
                set { SetPropertyValue(fPageManager, "AJAXControlID", value); }
            }
            public bool AllInAJAXUpdate
            {
                get { return fPageManager.AllInAJAXUpdate; }
                set { SetPropertyValue(fPageManager, "AllInAJAXUpdate", value); }
            }
            public bool SmartSetInAJAXUpdate
            {
                get { return fPageManager.SmartSetInAJAXUpdate; }
                set { SetPropertyValue(fPageManager, "SmartSetInAJAXUpdate", value); }
            }

            public TrueFalseDefault FocusOnChange
            {
                get { return fPageManager.FocusOnChange; }
                set { SetPropertyValue(fPageManager, "FocusOnChange", value); }
            }
            public TrueFalseDefault FocusOnSubmit
            {
                get { return fPageManager.FocusOnSubmit; }
                set { SetPropertyValue(fPageManager, "FocusOnSubmit", value); }
            }

            public TrueFalseDefault ShowAlertOnChange
            {
                get { return fPageManager.ShowAlertOnChange; }
                set { SetPropertyValue(fPageManager, "ShowAlertOnChange", value); }
            }
            public TrueFalseDefault ShowAlertOnSubmit
            {
                get { return fPageManager.ShowAlertOnSubmit; }
                set { SetPropertyValue(fPageManager, "ShowAlertOnSubmit", value); }
            }

            public TrueFalseDefault ChangeStyleOnControlsWithError
            {
                get { return fPageManager.ChangeStyleOnControlsWithError; }
                set { SetPropertyValue(fPageManager, "ChangeStyleOnControlsWithError", value); }
            }
            public TrueFalseDefault HiliteFieldsNearbyError
            {
                get { return fPageManager.HiliteFieldsNearbyError; }
                set { SetPropertyValue(fPageManager, "HiliteFieldsNearbyError", value); }
            }

            public BlinkMode BlinkOnChange
            {
                get { return fPageManager.BlinkOnChange; }
                set { SetPropertyValue(fPageManager, "BlinkOnChange", value); }
            }
            public BlinkMode BlinkOnSubmit
            {
                get { return fPageManager.BlinkOnSubmit; }
                set { SetPropertyValue(fPageManager, "BlinkOnSubmit", value); }
            }

            /// <summary>
            /// Exposes the nested ChangeMonitor.Enabled as a flat property, so the panel can show
            /// it. The setter targets the ChangeMonitor object, not the PageManager.
            /// </summary>
            public TrueFalseDefault EnableChangeMonitor
            {
                get { return fPageManager.ChangeMonitor.Enabled; }
                set { SetPropertyValue(fPageManager.ChangeMonitor, "Enabled", value); }
            }
            /// <summary>
            /// Same flattening as EnableChangeMonitor, here for the HintManager sub-object.
            /// </summary>
            public TrueFalseDefault EnableToolTipsUsePopupViews
            {
                get { return fPageManager.HintManager.EnableToolTipsUsePopupViews; }
                set { SetPropertyValue(fPageManager.HintManager, "EnableToolTipsUsePopupViews", value); }
            }

            /// <summary>
            /// The editor runs only when BeforePropertyChange returns true, and AfterPropertyChange
            /// is called only in that case, so the two calls always come as a pair around the edit.
            /// </summary>
            public void EditSharedHintFormatters()
            {
                if (BeforePropertyChange(fPageManager.HintManager))
                {
                    RunUITypeEditor.EditValue(fDesigner, fPageManager, fPageManager.HintManager, "SharedHintFormatters");
                    AfterPropertyChange(fPageManager.HintManager);
                }
            }
            /// <summary>
            /// Launches the settings editor with the path of the custom config file as its single
            /// command-line argument.
            /// </summary>
            public void GlobalSettingsEditor() 
            {
                PageManagerDesigner.RunProductFile("Global Settings Editor.exe",
                    Globals.ConfigFilePath + "custom.DES.config");
            }
            public void GeneralFeaturesGuide()
            {
                PageManagerDesigner.RunProductFile("General Features Guide.pdf", "");
            }
            public void ValidationUsersGuide() 
            {
                PageManagerDesigner.RunProductFile("Validation Users Guide.pdf", "");
            }
            public void TextBoxesUsersGuide() 
            {
                PageManagerDesigner.RunProductFile("TextBoxes Users Guide.pdf", "");
            }
            public void DateAndTimeUsersGuide()
            {
                PageManagerDesigner.RunProductFile("Date and Time Users Guide.pdf", "");
            }
            public void InteractivePagesUsersGuide()
            {
                PageManagerDesigner.RunProductFile("Interactive Pages Users Guide.pdf", "");
            }
            public void InputSecurityUsersGuide()
            {
                PageManagerDesigner.RunProductFile("Input Security Users Guide.pdf", "");
            }
            #endregion
        }

        /// <summary>
        /// Allows the ability to discover its a Globals. Make public so it can be inherited from.
        /// </summary>
        public class AssignGlobalSettingsTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Does the same "{0}" substitution as UpdateDescriptionsWithGlobals, but for the
            /// sub-properties shown when an object using this converter is expanded. It builds a
            /// new collection instead of editing a dictionary, and descriptors without the
            /// placeholder or without a matching Globals value are added unchanged. A property
            /// whose processing throws is left out of the returned collection.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object pObject, Attribute[] attributes)
            {
                PropertyDescriptorCollection lBaseProperties = base.GetProperties(context, pObject, attributes);
                Type lObjectType = pObject.GetType();
                Type lGlobalsType = typeof(Globals);
                PropertyDescriptorCollection lNewProperties = new PropertyDescriptorCollection(null);
                for (int i = 0; i < lBaseProperties.Count; i++)
                {
                    try
                    {
                        PropertyDescriptor lProperty = lBaseProperties[i];
                        string lDescription = "";
                        if (lProperty.Description.IndexOf("{0}") > -1)
                        {
                            lDescription = lProperty.Description;
                            string lName = "Default" + lProperty.Name;
                            // ChangeMonitor properties map to Globals names that carry a
                            // ChangeMonitor prefix. For example, Enabled is looked up as
                            // DefaultChangeMonitorEnabled, not DefaultEnabled. Property names not
                            // listed here keep the plain "Default" + name form.
                            if (pObject is ChangeMonitor)
                            {
                                switch (lProperty.Name)
                                {
                                    case "Enabled":
                                        lName = "DefaultChangeMonitorEnabled";
                                        break;
                                    case "UseValidationGroups":
                                        lName = "DefaultChangeMonitorUseValidationGroups";
                                        break;
                                    case "ClearIfAllValid":
                                        lName = "DefaultChangeMonitorClearIfAllValid";
                                        break;
                                    case "MonitorKeystrokes":
                                        lName = "DefaultChangeMonitor_MonitorKeystrokes";
                                        break;
                                }
                            }

                            PropertyInfo lGlobalPInfo = lGlobalsType.GetProperty(lName);
                            if (lGlobalPInfo != null)
                            {
                                object lGlobalValue = lGlobalPInfo.GetValue(null, null);
                                if (lGlobalValue != null)
                                {
                                    lDescription = lDescription.Replace("{0}", lGlobalValue.ToString());
                                    lProperty =
                                        TypeDescriptor.CreateProperty(lObjectType, lProperty, new System.Attribute[] { new DescriptionAttribute(lDescription) });
                                }
                            }
                        }
                        lNewProperties.Add(lProperty);                        
                    }
                    catch (Exception)
                    { }
                }
                return lNewProperties;

            }
            /// <summary>
            /// Returning true is what lets the property grid call GetProperties and show the object
            /// as expandable.
            /// </summary>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, System.Type pDestinationType)
            {
                // A string conversion yields an empty string, so the collapsed row shows no text
                // and not the default type name; other target types go to the base converter.
                if (pDestinationType == typeof(string))
                    return "";
                return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
            }


        }
    }
}
