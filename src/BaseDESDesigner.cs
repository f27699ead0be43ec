using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using Control = System.Web.UI.Control;
namespace GarlaNia.DES {
    public abstract class BaseDESDesigner : ControlDesigner, IDataSourceProvider
     {
       /// <summary>
       /// The service we query to make changes to properties.
       /// </summary>
       protected IComponentChangeService fComponentChangeService;

       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public override void Initialize(IComponent pComponent)
       {
          base.Initialize(pComponent);

          // From the way that the .NET 2.0 Designers work for the HTML and smart tag area, the
          // Initialize method will be executed once a specifict, control on a given webform. Othervise
          // we'll run into the case where we have two controls on a webform.

          // Special case: when the designer is being created, we know that the control
          // shows up on the webform for the first time or first time in a while. Workarounds
          // in ADMESettings will set the context for everything to work in the Designer.
          if (pComponent is Control && ADMESettings.SetDesignModeInfo((Control)pComponent)) {
         // All controls are being loaded for the first time or, perhaps, again. This means that all 
         // JavaScript client objects need to be registered. If it is called again, it has no affect.
              fFirstControlOnPage = true;
          }
          // What we found was that triggering JS client objects to be registered on "first load" of a control doesn't
          // work in one particular scenario, where many DES instances are created (with Initialize called later),
          // registering their client scripts with the Page and ScriptManager, but yet when asking for those client scripts via their
          // keys, they don't exist.
          // So, we found that by detecting when we are in design mode and first rendering a control, and then NOT doing it thereafter,
          // we reach a point where the controls retain their registered client scripts.
          long lTickCount = Environment.TickCount;
          // Environment.TickCount is in milliseconds, so a gap of more than 1000 since the last
          // Initialize counts as a new page load. For example, a control initialized 1500 ms after
          // the previous one sets the flag again, while one initialized 300 ms later does not.
          if (!fFirstControlOnPage && lTickCount - fLastTimePageDrawn > 1000) // Make sure no two controls on the page are registered
             fFirstControlOnPage = true;
          // This is written on every Initialize, so a burst of controls created close together
          // keeps pushing the window forward and only the first of them gets the stylesheet.
          fLastTimePageDrawn = lTickCount;

          // CustomPaint makes the designer call OnPaint, which draws the license or DES bitmap
          // over the rendered HTML.
          SetViewFlags(ViewFlags.CustomPaint, true);
       }

       /// <summary>
       /// This is useful when a designer wraps the control in another class.
       /// Return the ViewControl (default), or another valid control that
       /// we ought to call GetDesignTimeHtml on.
       /// </summary>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual Control GetControl() {
          return ViewControl;
       }

       
       /// <summary>
       /// The core of the designtime rendering. It executes all sorts of steps to generate
       /// the HTML used for designtime rendering and add warning messages when something
       /// is missing.
       /// WARNING: Avoid Consistency Checks, which trigger property changes when the current
       /// values are incorrect. This causes the Component Architecture to want to Save the site and
       /// it shows a dialog, "You have modified the component. Do you want to save the changes?". This
       /// dialog is even worse in Whidbey because it triggers many changes in the Component Parts this control
       /// wraps. Yikes!!
       /// </summary>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public override string GetDesignTimeHtml() {
          Control control = GetControl();
          try
          {
             // A non-empty message from GetNotEnoughToOutput replaces the whole rendering,
             // skipping PreRender, the stylesheet and the positioning wrapper.
             string sResult = GetNotEnoughToOutput(control);
             if (sResult.Length > 0) return sResult;

             // Prevent the control from creating children - we'll paint those in basically a different way.
             control.Controls.Clear();

             // Get the stuff before absolute positioning is removed.
             PreRender(control);

             // These two are assigned before the raw HTML is produced, because
             // GetAbsPositionEnclosureTags removes position, left, top and z-index from the Style
             // collection. That keeps the control's own output from carrying them a second time.
             string sAbsBegin;
             string sAbsEnd;

             GetAbsPositionEnclosureTags(out sAbsBegin, out sAbsEnd);

             // Get the raw HTML
             sResult = GetControlHtml(control);

             // FormatEmptyControl with empty text falls back to GetEmptyDesignTimeHtml, so an
             // empty render still shows a placeholder.
             if ( sResult.Length == 0 ) {
                sResult = FormatEmptyControl(control, "", false);
             }

             // The stylesheet is only prepended when there is content, so an empty result never
             // consumes the first-control flag.
             if (sResult.Length > 0)
             {
                // Prefix with the stylesheet block.
                sResult = ApplyStyleSheetHTML() + sResult;
             }

             // reset the control back to it's original state.
             control.Controls.Clear();


             // The wrapper is added even when sResult is empty; both tags stay "" when the control
             // has no relative or absolute position.
             return sAbsBegin + sResult + sAbsEnd;
          }
          catch (Exception e)
          {
             // A crash would be bad. They just want to see the HTML, so let's let them see as much as we can.
             return GetErrorDesignTimeHtml(e);
          }
       }

       /// <summary>
       /// Alters the HTML if this is the first control on the page and returns it.
       /// </summary>
       /// <returns>Returns the stylesheet string if this is the first control, or the empty string.</returns>
       /// <exclude />
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual String ApplyStyleSheetHTML() {
          // The static flag is reset on first use, so only one control per page load carries the
          // design-mode stylesheet until Initialize sets the flag again.
          if (fFirstControlOnPage) { 
            fFirstControlOnPage = false;
            return StyleSheetManager.GetStyleSheetForDesignMode();
          }
          else return "";
       }

       /// <summary>
       /// For .NET 2.0 and above, this is used to support absolute positioning at design time.
       /// </summary>
       /// <param name="pBeginTag"></param>
       /// <param name="pEndTag"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected void GetAbsPositionEnclosureTags(out string pBeginTag, out string pEndTag) {
          pBeginTag = "";
          pEndTag = "";
          // Special handling for absolute positioning in .NET 2.0 or above. When we set
          // position to absolute or relative, it shifts the controls children and the all the controls
          // after it. It does not show up as absolute when designtime. To fix that, we modify the 
          // HTML contained between the div.
          //
          // We do this by moving all of the style info up into a div that encloses the entire control.
          // We have to move into the div: 
          //  - position, left, top, z-index
          // and leave the other styles where they are.
          if (ViewControl is WebControl) {
             WebControl wclView = (WebControl)ViewControl;
             string sPosStyle = wclView.Style["position"];
             // With no position style, both tags stay "" and the control renders unwrapped.
             if (sPosStyle == null) return;
             // Lowercasing lets "Absolute" or "RELATIVE" match and gives a normalized value to
             // write into the div.
             sPosStyle = sPosStyle.ToLower();
             if (sPosStyle == "relative" || sPosStyle == "absolute") {
                // Removing these styles changes the control's Style collection for the rest of
                // this render. Later output, including FormatEmptyControl with styles applied, no
                // longer sees them.
                wclView.Style.Remove("position");
                StringBuilder sb = new StringBuilder();
                sb.Append("<div style='position:");
                sb.Append(sPosStyle);
                sb.Append(";");
                // Remainin style settings are placed into sb, as we find them.
                string sTemp = wclView.Style["left"];
                if (sTemp != null) {
                   sb.Append("left:");
                   sb.Append(sTemp);
                   sb.Append(";");
                   wclView.Style.Remove("left");
                }
                sTemp = wclView.Style["top"];
                if (sTemp != null) {
                   sb.Append("top:");
                   sb.Append(sTemp);
                   sb.Append(";");
                   wclView.Style.Remove("top");
                }
                sTemp = wclView.Style["z-index"];
                if (sTemp != null) {
                   sb.Append("z-index:");
                   sb.Append(sTemp);
                   sb.Append(";");
                   wclView.Style.Remove("z-index");
                }
                // The result looks like <div
                // style='position:absolute;left:10px;top:20px;z-index:3;' >. Only the styles that
                // were present are written, each with its trailing semicolon.
                sb.Append("' >");
                pBeginTag = sb.ToString();
                pEndTag = "</div>";
             }
          }
       }

       #region Interactive Pages Support -- Handling Suite licenses
       /// <summary>
       /// Product licensing id's.
       /// </summary>
       /// <param name="pControl"></param>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public virtual int GetProductLicenseID(Control pControl) {
          // 0 matches no case in CheckProductLicenseInfo, so the base designer always reports a
          // license as found and gives an empty product name.
          return 0;
       }
       #endregion
       /// <summary>
       /// Shows the Design Mode Error based on the current conditions.
       /// </summary>
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected override void OnClick(DesignerRegionMouseEventArgs e)
       {
          // Check for Click in the icon area of the UI, which is about "MMMMM|MMMMMMMMMM",
          // because VS.NET 2005 will render this as "M | MMMMMMMMM", which does not offer that much time
          // to activate the DES link that is in DesignMode.
          if (e.Location.X < 14 && ((e.Location.Y < 20 && e.Location.Y > 5) || e.Location.Y < 0))
          {
             // The hit area is the icon strip at the left edge: X below 14, with Y between 5 and
             // 20 exclusive or Y negative.
             ShowDesignModeError();
          }
       }

       /// <summary>
       /// Show a message box when the developer clicks on the speaker icon. That message
       /// should be the message stored by fDesignModeErrorMessage.
       /// <exclude />
       /// </summary>
       [EditorBrowsable(EditorBrowsableState.Never)]
       public virtual void ShowDesignModeError() {
          // A stored design-mode message takes priority over the license check. It is shown even
          // when the license is present.
          if (fDesignModeErrorMessage.Length > 0)
             MessageBox.Show(fDesignModeErrorMessage);
          else {
             string sProductName = "";
             // When the license is found, nothing is shown, so a click does nothing if there is no
             // error message and the license exists.
             bool bHasLicense = CheckProductLicenseInfo ( GetProductLicenseID((Control) Component), out sProductName);
             if ( !bHasLicense ) {
                MessageBox.Show("This control type, " + Component.GetType().Name + ", requires a license for the " + sProductName + 
                " module or the Suite before it can be used at runtime.\n\n" +
                "If you think you have licenses setup correctly, restart Visual Studio.\n" +
                "If that does not work, see the \"Installing Licenses\" and \"Troubleshooting Licenses\" sections of the Installation Guide.\n\n" +
                "Root License folder: " + Globals.LicenseFilePath + "\n\n" +
                "NOTE: This licensing verification only checks the presence of the license files. The LicenseKey(s) can only be checked at runtime.", "License Required"
                );
             }
          }
       }

       /// <summary>
       /// Paints the license error bitmap or the DES bitmap over the designtime rendering.
       /// </summary>
       /// <param name="e"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected override void OnPaint(PaintEventArgs e) {
          base.OnPaint (e);

          string sProductName = "";
          bool bHasLicense = CheckProductLicenseInfo ( GetProductLicenseID((Control) Component), out sProductName);

          // The error bitmap is drawn when either condition holds, and that check comes first, so
          // an error hides the DES bitmap.
          if (!bHasLicense || fDesignModeErrorMessage.Length > 0) {
             if (fLicenseErrorBMP == null) {
                // Both bitmaps are static and loaded once from embedded resources, then shared by
                // every designer instance.
                fLicenseErrorBMP = new Bitmap(typeof(BaseDESDesigner), "DesignMode.LicenseError.bmp");
             }
             e.Graphics.DrawImage(fLicenseErrorBMP, new Point(1, 7));
          }
          else if (Globals.ShowDESBmp == DESBmpMode.All ||
             (Globals.ShowDESBmp == DESBmpMode.InBothFrameworks && InBothFrameworks())) {
             if (fDESBMP == null) {
                fDESBMP = new Bitmap(typeof(BaseDESDesigner), "DesignMode.DES.bmp");
             }
             e.Graphics.DrawImage(fDESBMP, new Point(0, 0));
          }
       }

       /// <summary>
       /// Return true to show the DES Bitmap when Globals.ShowDESBmp == DESBmpMode.InBothFrameworks.
       /// </summary>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual bool InBothFrameworks() {
          return false;
       }
       #region Licensing Methods
       /// <summary>
       /// Confirms that the Product License was found. If the license was not found, it displays
       /// a block of text with the product name.
       /// </summary>
       /// <param name="pControl"></param>
       /// <param name="pProductLicense"></param>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
      public static string CheckProductLicense(Control pControl, int pProductLicense) {
         // The initial value is overwritten by the call on the next line.
         bool bFound = true;
         string sProductName = "";
         bFound = CheckProductLicenseInfo(pProductLicense, out sProductName);

         // An empty string means licensed, so callers can concatenate the result into their HTML
         // unconditionally.
         if (bFound) return "";
         
         return "<span style='height:20px; BORDER-RIGHT: black 1px solid; PADDING-RIGHT: 2px; BORDER-TOP: black 1px solid; PADDING-LEFT: 2px; FONT-SIZE: 8pt; PADDING-BOTTOM: 2px; BORDER-LEFT: black 1px solid; PADDING-TOP: 2px; BORDER-BOTTOM: black 1px solid; FONT-FAMILY: Arial; BACKGROUND-COLOR: mistyrose'><b>"
            + pControl.GetType().Name + "</b> needs a license for <b>" + sProductName + "</b></span>";
      }

       /// <summary>
       /// Receives a Product License ID and returns if its licensed, true or false, and the product name (if it exists).
       /// </summary>
       /// <param name="pProductLicense"></param>
       /// <param name="pProductName"></param>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public static bool CheckProductLicenseInfo(int pProductLicense, out string pProductName) {
          // IDs outside 1 to 6, including 0, return true with an empty product name, so an
          // unrecognized ID is treated as licensed.
          bool bFound = true;
          pProductName = "";

          // Set the product name to display
          switch (pProductLicense)
          {
             case 1:
                bFound = ProductLicensing.ProValidationFound;
                pProductName = "Melsatix's Professional Validation";
                break;
             case 2:
                bFound = ProductLicensing.MoreValidatorsFound;
                pProductName = "Melsatix's More Validators";
                break;
             case 3:
                bFound = ProductLicensing.TextBoxesFound;
                pProductName = "Melsatix's TextBoxes";
                break;
             case 4:
                bFound = ProductLicensing.InteractivePagesFound;
                pProductName = "Melsatix's Interactive Pages";
                break;
             case 5:
                bFound = ProductLicensing.InputSecurityFound;
                pProductName = "Melsatix's Input Security";
                break;
             case 6:
                bFound = ProductLicensing.DateAndTimeFound;
                pProductName = "Melsatix's Date and Time";
                break;
          }
          return bFound;
        }
       #endregion
       /// <summary>
       /// Return a message string that, if not empty, replaces GetDesignTimeHtml. Use this
       /// when you want to check if the control at design-time has everything it needs to output
       /// HTML. If you return false, return a message explaining why not.
       /// </summary>
       /// <returns></returns>
       /// <exclude />
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual string GetNotEnoughToOutput(Control pControl) {
          return "";
       }
       /// <summary>
       /// Combines the control ID with a message, and the style properties if
       /// pApplyStyles is true.
       /// </summary>
       /// <param name="pControl"></param>
       /// <param name="pApplyStyles"></param>
       /// <param name="pOtherText"></param>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual String FormatEmptyControl(Control pControl,string pOtherText,bool pApplyStyles) {
          // Empty pOtherText ignores pApplyStyles and the control entirely and returns the base
          // empty-designtime HTML.
          if (pOtherText.Length > 0) {
             StringBuilder sb = new StringBuilder();
             if (pApplyStyles) {
                // Do this to prevent the do-not-output HTML message below from applying
                // new styles to it.
                if (!(pControl is WebControl)) throw new System.Exception("Programmers error: FormatEmptyControl must be passed a WebControl when pApplyStyles is true.");
                WebControl wcl = (WebControl)pControl;
                string sBasicStyle = Globals.GetStyles(wcl.ControlStyle);
                sb.Append("style='");
                sb.Append(sBasicStyle);
                // A separator is added so the Style entries appended next do not run into the last
                // ControlStyle value.
                if (sBasicStyle.Length > 0 && ! sBasicStyle.EndsWith(";")) sb.Append(";");
                
                // Add the styles set by StyleSheet - in other words, using the Style collection.
                foreach (string sKey in wcl.Style.Keys) {
                   sb.Append(sKey);
                   sb.Append(":");
                   sb.Append(wcl.Style[sKey]);
                   sb.Append(";");
                }
                sb.Append("' ");

                // Add the CSS class, but be sure it actually exists.
                if (wcl.CssClass.Length > 0) {
                   sb.Append("class='");
                   sb.Append(wcl.CssClass);
                   sb.Append("'");
                }

             }
             //don't HTML encode the string - causes more trouble in .NET 2.0 because there, the HTML encoding is already
             // taken care of by the C# code. Now it ends up double encoded.
             // Add the control ID to the front of the error message.
             string sControlID = pControl.ID.Length > 0 ? pControl.ID : "ID: Unknown";

                // Argument {2} is empty when pApplyStyles is false, which gives "<span >".
                return string.Format("<span {2}>[{0} {1}]</span>", sControlID, pOtherText, sb.ToString());
          } else 
            return GetEmptyDesignTimeHtml();
       }
       /// <summary>
       /// Returns the output from the base class GetDesignTimeHtml method. In ready for designer
       /// to execute anything that is needed before the control is rendered. The control provided is
       /// the ViewControl to use for whatever you need to do. This is an important method to implement
       /// if you want to control the appearance of the control by adjusting alignment and styles.
       /// If you implement this method, and have an error, be aware that the code does not 
       /// throw the error. Instead it replaces the call to GetDesignTimeHtml with code that
       /// generates a HTML page and show the error message. This way, you will see the error,
       /// but find out that the designer did not crash.
       /// </summary>
       /// <param name="pControl"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual void PreRender(Control pControl) {
          // This runs after the child controls are cleared and before the HTML is captured, so
          // RenderAtDesignTime can adjust the view control's properties for this render.
          if (pControl is IRenderAtDesignTime) {
             ((IRenderAtDesignTime)pControl).RenderAtDesignTime();
          }
       }
       /// <summary>
       /// Return the Designtime HTML based on the essential output of the control. Return it
       /// complete with any styles that may be imposed by the designer itself, such as the base
       /// HTML from the base class. Avoid returning "div" tags or others intended to be block elements
       /// as they will only look right if the control is not inline, which controls can't control.
       /// </summary>
       /// <param name="pControl"></param>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual string GetControlHtml(Control pControl) {
          return base.GetDesignTimeHtml();
       }
       #region Event Handling
        /// <summary>
        /// Called when the Edit Properties has been clicked.
       /// EditorBrowsableAttribute.EditorBrowsableState.Never updates the IDE to prevent the
       /// method from appearing in the OnClick event area.
       /// </summary>
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void OnEditProperties(Object pSender, EventArgs pE) {
          // The OrderedPropertyTab flags are static, so they are saved first and restored in
          // finally. The editor shows every category, and the user's property grid filter survives
          // even if the editor throws.
          bool bOldRequiredB = OrderedPropertyTab.gRequiredB;
          bool bOldRecommendedB = OrderedPropertyTab.gRecommendedB;
          bool bOldSometimesUsedB = OrderedPropertyTab.gSometimesUsedB;
          bool bOldRarelyUsedB = OrderedPropertyTab.gRarelyUsedB;
          bool bOldUnknownB = OrderedPropertyTab.gUnknownB;

          try {
             // Premit all categories to show up.
             OrderedPropertyTab.gRequiredB = true;
             OrderedPropertyTab.gRecommendedB = true;
             OrderedPropertyTab.gSometimesUsedB = true;
             OrderedPropertyTab.gRarelyUsedB = true;
             OrderedPropertyTab.gUnknownB = true;
             ExpandedPropertiesEditorComponentEditor c = new ExpandedPropertiesEditorComponentEditor();
             c.EditComponent(Component);
          } finally {
             OrderedPropertyTab.gRequiredB = bOldRequiredB;
             OrderedPropertyTab.gRecommendedB = bOldRecommendedB;
             OrderedPropertyTab.gSometimesUsedB = bOldSometimesUsedB;
             OrderedPropertyTab.gRarelyUsedB = bOldRarelyUsedB;
             OrderedPropertyTab.gUnknownB = bOldUnknownB;
          }
       }
       #endregion
     [EditorBrowsable(EditorBrowsableState.Never)]
       public override DesignerActionListCollection ActionLists {
          get {
             DESDesignerActionList c = CreateDesignerActionList(this);
             // A null from CreateDesignerActionList leaves only the base actions. Otherwise the
             // DES list is appended after them.
             if (c == null) return base.ActionLists;
             else {
                DesignerActionListCollection col = new DesignerActionListCollection();
                col.AddRange(base.ActionLists);
                col.Add(c);
                return col;
             }
          }
       }

       /// <summary>
       /// Override this to replace the designer's action list with one of your own. The
       /// default is the base DESDesignerActionList. Return null to avoid creating an action list.
       /// </summary>
       /// <returns></returns>
     [EditorBrowsable(EditorBrowsableState.Never)]
       public virtual DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
          return new DESDesignerActionList(pDesigner);
       }

       #region Properties

       /// <summary>
       /// Override this to hide properties that you know are not needed when
       /// viewed in the Property List. For example, if pagination is never
       /// used, the Pages-related properties can be hidden.
       /// </summary>
       /// <param name="pProperties"></param>
     [EditorBrowsable(EditorBrowsableState.Never)]
       protected override void PreFilterProperties(IDictionary pProperties) {
          base.PreFilterProperties (pProperties);

          ArrayList list = new ArrayList();
          DesignTimePropertiesToHide(list);
          foreach (string sPropName in list)
          {
             PropertyDescriptor p = (PropertyDescriptor) pProperties[sPropName];
             if (p != null)
             {
                // Hiding works by re-creating the descriptor with Browsable(false). Names that do
                // not exist in pProperties are skipped quietly.
                p = TypeDescriptor.CreateProperty(this.GetType(), p,
                new BrowsableAttribute(false));
                pProperties[sPropName] = p;
             }
          }

       // ADD CODE to allow the binding method and the address for the DataMember, DataField, and DataSource properties
       // to appear in DES.
       if (Component is IDataSourceProperties) {
          // This assumes any IDataSourceProperties component exposes DataSource, DataMember and
          // DataField under these names. A missing one makes the descriptor null here and the next
          // access throws.
          PropertyDescriptor descDS = (PropertyDescriptor) pProperties["DataSource"];
          System.ComponentModel.AttributeCollection atts = descDS.Attributes;
          Attribute[] atts2 = new Attribute[atts.Count + 1];
          atts.CopyTo(atts2, 0);
          // The copy gets one extra slot so the DataSourceConverter is appended after the existing
          // attributes. The property is then redefined on the designer as a string, which routes
          // it through the DataSource property below.
          atts2[atts.Count] = new TypeConverterAttribute(typeof(DataSourceConverter)); // replace the data source converter.
          descDS = TypeDescriptor.CreateProperty(GetType(), "DataSource", typeof(string), atts2);
          pProperties["DataSource"] = descDS;

          descDS = (PropertyDescriptor) pProperties[GetDataMemberName()];
          descDS = TypeDescriptor.CreateProperty(GetType(), descDS,
                new TypeConverterAttribute(typeof(DataMemberConverter)));
          pProperties[GetDataMemberName()] = descDS;

          descDS = (PropertyDescriptor) pProperties[GetDataFieldName()];
          descDS = TypeDescriptor.CreateProperty(GetType(), descDS,
                new TypeConverterAttribute(typeof(DataFieldConverter)));
          pProperties[GetDataFieldName()] = descDS;
       }


         }

       /// <summary>
       /// Override this to hide properties that you know are not needed when
       /// viewed in the Property List. Add them to pProperties.
       /// </summary>
       /// <param name="pProperties"></param>
     [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual void DesignTimePropertiesToHide(ArrayList pProperties) {
       }
       #endregion

       #region Data Source Methods and Properties
     [EditorBrowsable(EditorBrowsableState.Never)]
       internal static bool fFirstControlOnPage = true;
     [EditorBrowsable(EditorBrowsableState.Never)]
       internal static long fLastTimePageDrawn = 0;
     [EditorBrowsable(EditorBrowsableState.Never)]
       internal static Bitmap fLicenseErrorBMP = null;
     [EditorBrowsable(EditorBrowsableState.Never)]
       internal static Bitmap fDESBMP = null;
     [EditorBrowsable(EditorBrowsableState.Never)]
       internal static string fDesignModeErrorMessage = "";

       /// <summary>
       /// Determines when the DES bitmap is painted on the control at design time.
       /// </summary>
       public enum DESBmpMode {
          None = 0,
          All = 1,
          InBothFrameworks = 2
       }

       /// <summary>Retrieves and sets the DataMember property string on the Component object.</summary>
       /// 
       public string DataMember {
          get {
             // Reflection reads the component's own property, not this designer property of the
             // same name, which avoids calling back into itself.
             return GetPropertyValue(GetDataMemberName());  
          }
          set {
             SetPropertyValue(GetDataMemberName(), value);
          }
       }

       /// <summary>Retrieves and sets the DataField property string on the Component object.</summary>
       /// 
       public string DataField{
          get {
             return GetPropertyValue(GetDataFieldName());  
          }
          set {
             SetPropertyValue(GetDataFieldName(), value);
          }
       }

       /// <summary>
       /// Returns the Property's value from the component using Reflection.
       /// Use this method instead of calling the Property value in order to avoid accidental recursion. See SetPropertyValue.
       /// </summary>
       /// <param name="pPropertyName">The name of the Property (do not include the attribute name).</param>
       /// <returns></returns>
       [EditorBrowsable(EditorBrowsableState.Never)]
       public virtual string GetPropertyValue(string pPropertyName) {
          PropertyInfo descProp = Component.GetType().GetProperty(pPropertyName);
          if (descProp == null) {
             throw new Exception("Programmers error: the property " + pPropertyName + " was not found in the class "
             + Component.GetType().FullName + ".");
          }
          // The cast requires the property to be declared as string; any other type throws
          // InvalidCastException.
          return (string)descProp.GetValue(Component, null);
       }

       /// <summary>
       /// Sets the Property's value on the component using Reflection.
       /// Use this method instead of setting the Property value in order to avoid accidental recursion.
       /// </summary>
       /// <param name="pPropertyName">The name of the Property (do not include the attribute name).</param>
       /// <returns></returns>
       [EditorBrowsable(EditorBrowsableState.Never)]
       public virtual void SetPropertyValue(string pPropertyName, object pValue) {
          PropertyInfo descProp = Component.GetType().GetProperty(pPropertyName);
          if (descProp == null) {
             throw new Exception("Programmers error: the property " + pPropertyName + " was not found in the class "
             + Component.GetType().FullName + ".");
          }
             descProp.SetValue(Component, pValue, null);
       }

       /// <summary>
       /// Get and set the DataSource property.
       /// </summary>
       public string DataSource {
          get {
             // Get any databinding expression...
             DataBinding dataBinding = this.DataBindings["DataSource"];
             if (dataBinding != null) 
                return dataBinding.Expression;
             return string.Empty;
          }
          set {
             // Null or empty removes the binding, so the getter then returns string.Empty.
             if (value == null || value.Length == 0) {
               this.DataBindings.Remove("DataSource");
             } else {
                // overwrite a new data binding
                DataBinding db = this.DataBindings["DataSource"];
                if (db == null) 
                   db = new DataBinding("DataSource", typeof(object), value);
                else 
                  db.Expression = value;

                // The binding is added again in both branches, so an edited expression is stored
                // back as well as a new binding.
                this.DataBindings.Add(db);
             }
          }
       }

       /// <summary>Returns the name of the DataMember property.</summary>
       /// 
       protected virtual string GetDataMemberName() {
             return "DataMember";
       }
       /// <summary>Returns the name of the DataField property.</summary>
       /// 
       protected virtual string GetDataFieldName() {
             return "DataField";
       }


       /// <summary>
       /// Must implement this to provide DataBinding for the DataSource property to the designer.
       /// </summary>
       /// <returns></returns>
       object IDataSourceProvider.GetSelectedDataSource() {
          object s = null;
          DataBinding b;

          // Get any databinding expression..
          b = this.DataBindings["DataSource"];
          if (b != null) 
             s = DesignTimeData.GetSelectedDataSource(Component, b.Expression);
         return s;         
       }
       

       /// <summary>
       /// Must implement this to provide DataBinding for the DataSource property to the designer.
       /// </summary>
       /// <returns></returns>
       IEnumerable IDataSourceProvider.GetResolvedSelectedDataSource() {
          IEnumerable enumerator = null;
          DataBinding b;

          // Get any databinding expression..
          b = this.DataBindings["DataSource"];
          if (b != null) 
             enumerator = DesignTimeData.GetSelectedDataSource(Component, b.Expression,DataMember);
          return enumerator;         
       }
       #endregion             

       #region Designer Software Support
       /// <summary>
       /// Prepares for property changes that affect more than one control at a time. This
       /// is currently not used by any DES high-level controls. Use it in controls that have
       /// AssociatedControlId properties allowing you to modify more than one control at a
       /// a time and you do not want to lose your ability to undo the changes.
       /// Normally, if pControlToChange.Site == null, just go ahead and change that control and skip
       /// all of this logic.
       /// In your method that does all of the work (triggered by whatever happened to change the run-time
       /// properties), be sure to wrap it with IComponentChangeService events. At the start of that method,
       /// call this method, which returns a bool. If it returns false, exit the changing code immediately
       /// as the user has cancelled the action. Then proceed to change properties as needed, call
       /// AfterPropertyChange once done.
       /// </summary>
       /// <param name="pControlToChange"></param>
       public bool BeforeMultiPropertyChange(Control pControlToChange) {
          // The service is looked up lazily and cached. AfterMultiPropertyChange relies on this
          // field being set first.
          if (fComponentChangeService == null) 
             fComponentChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
          try {
             fComponentChangeService.OnComponentChanging(pControlToChange,null);
          } catch (CheckoutException e) {
             // CheckoutExceptions are the only errors we observe and end the method.
             // all others are genuine errors.
             if (e == CheckoutException.Canceled) return false;
             else throw e;
          }

          return true;
       }
       /// <summary>
       /// Call this after BeforeMultiPropertyChange and after making your property changes.
       /// </summary>
       /// <param name="pControlToChange"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void AfterMultiPropertyChange(Control pControlToChange) {
         if (fComponentChangeService != null) {
             // The change is reported for the control that was passed in, matching the
             // OnComponentChanging call in BeforeMultiPropertyChange.
             fComponentChangeService.OnComponentChanged(pControlToChange, null, null, null);
         } else {
            throw new ArgumentException(@"Must call BeforeMultiPropertyChange first.");
         }
       }
       #endregion
    }
}
