/*
 * Gives a popup calendar control its design-time rendering and its smart-tag panel.
 * GetDesignTimeHtml saves the embedded calendar's width, horizontal alignment and style
 * collection. It then lets the base designer render and writes the saved values back afterwards.
 * The nested action list takes the popup calendar and its inner Calendar from the designer's
 * component once, when it is built. Its setters write through SetPropertyValue. Calendar-wide
 * categories, commands, property items and several getters and setters are handed to static
 * helpers on CalendarDesigner.CalDesignerActionList, so the calendar options shown here come from
 * the same code as that designer's.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Xml.Schema;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace GarlaNia.DES {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PopupCalendarDesigner : BasePopupDesigner {

        public override string GetDesignTimeHtml() {
          // The cast requires ViewControl to be a BasePopupCalendar; any other control throws
          // InvalidCastException before anything is saved.
          BaseCalendar lg_Cal = ((BasePopupCalendar)ViewControl).Calendar;
          // save the width of the control and or style
          Unit luOrigWidth = lg_Cal.Width;
          // The returned object is opaque here; it is handed back unchanged to
          // Globals.RestoreStyleCollection in the finally block.
          object loClone = Globals.SaveStyleCollection(lg_Cal, true);
          HorizontalAlign leHorzAlign = lg_Cal.HorizontalAlign;
          try {
            // The HTML is captured here, so the CompleteDesignTime call on the next line cannot
            // change the string that is returned.
            String lgHTML = base.GetDesignTimeHtml();
            lg_Cal.CompleteDesignTime();    // align properties causing page changes to get the design-time values
            return lgHTML;
          } finally {
            // Runs whether rendering succeeded or threw, so the calendar keeps its pre-render
            // width, alignment and styles either way.
            lg_Cal.Width = luOrigWidth;
            lg_Cal.HorizontalAlign = leHorzAlign;
            Globals.RestoreStyleCollection(lg_Cal, loClone);
          }
        }
      
        public override int GetProductLicenseID(Control pControl) {
          return 6;
        }
        public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
          return new PopupCalendarDesignerActionList(pDesigner);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class PopupCalendarDesignerActionList : BasePopupDesigner.BasePopupDesignerActionList {
          /// <summary>
          /// Both fields are set once in the constructor. fCalendar is the popup's inner calendar
          /// and receives most of the calendar settings below.
          /// </summary>
          private BasePopupCalendar fPopupCalendar;
          private BaseCalendar fCalendar;

          protected HeaderButtonHorzPlacement fJumpButtonHorzPlacement;
          protected HeaderButtonHorzPlacement fIncrementalButtonHorzPlacement = HeaderButtonHorzPlacement.Surround;

          public PopupCalendarDesignerActionList(BaseDESDesigner pParent) : base(pParent) {
            // Throws InvalidCastException if the designer's component is not a BasePopupCalendar.
            fPopupCalendar = (BasePopupCalendar)pParent.Component;
            fCalendar = fPopupCalendar.Calendar;
          }
          /// <summary>
          /// Appearance and Behavior headers follow the base headers, and the shared calendar
          /// headers come last, so the panel's categories appear in that order.
          /// </summary>
          protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
            base.AddCategoryNames(pItems);
            pItems.Add(new DesignerActionHeaderItem("Appearance", "Appearance"));
            pItems.Add(new DesignerActionHeaderItem("Behavior", "Behavior"));

            CalendarDesigner.CalDesignerActionList.AddCategoryNamesShared(this, pItems);
          }
          protected override void AddCommands(DesignerActionItemCollection pItems) {
            base.AddCommands (pItems);
            // The string "DefaultImageUrl" must match the public method of that name below,
            // because the method item calls it by name.
            pItems.Add(new DesignerActionMethodItem(this,  
              "DefaultImageUrl", "Use the default Calendar button image", "Appearance",
              "Assigns the default file, Calendar.jpg, to ImageUrl.", true));
              
            CalendarDesigner.CalDesignerActionList.AddCommandsShared(this, pItems);
          }
          protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
            base.AddPropertyItems (pItems);
            // Each property item names a public property on this action list, not on the control.
            // That lets ImageUrl and Text route through SetToggleInfo.
            pItems.Add(new DesignerActionPropertyItem("ImageUrl",
              "Button ImageUrl", "Appearance", "When assigned, an image is shown instead of text."));
            pItems.Add(new DesignerActionPropertyItem("Text",
              "Button Label", "Appearance", "The label of the button. If the Button uses an image, this is the alternative text for the button."));
            pItems.Add(new DesignerActionPropertyItem("OtherControlID",
              "Show Selected Date On This Control", "Behavior", "The ID of a label, textbox, or panel that will display the currently selected date."));

            CalendarDesigner.CalDesignerActionList.AddPropertyItemsShared(this, pItems);
          }
          protected override string GetFriendlyControlName() {
            return "Calendar";
          }
          [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
          [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
          public string ImageUrl {
            get {
              return fPopupCalendar.ToggleImageUrl;
            }
            set {
              SetToggleInfo(fPopupCalendar.ToggleText, value);
            }
          }
          [Description("The text shown for the Toggle button when no image is supplied in ToggleImageUrl.")]
          [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
          public string Text {
            get {
              return fPopupCalendar.ToggleText;
            }
            set {
              SetToggleInfo(value, fPopupCalendar.ToggleImageUrl);
            }
          }
          /// <summary>
          /// Writes the text, then the URL, then chooses ToggleType. A non-empty URL forces Image.
          /// An empty URL switches to Text unless the current type is Button, which is kept.
          /// Example: Text set to "Pick" with ToggleImageUrl "" and ToggleType Image ends as Text.
          /// pUrl must not be null, since its Length is read.
          /// </summary>
          protected void SetToggleInfo(string pText, string pUrl) {
            SetPropertyValue(fPopupCalendar, "ToggleText", pText);

            SetPropertyValue(fPopupCalendar, "ToggleImageUrl", pUrl);
            if (pUrl.Length > 0) {
              SetPropertyValue(fPopupCalendar, "ToggleType", ToggleType.Image);
            }
            else {
              if (fPopupCalendar.ToggleType != ToggleType.Button) {
                SetPropertyValue(fPopupCalendar, "ToggleType", ToggleType.Text);
              }
            }
          }
          /// <summary>
          /// ToggleType is set to Image before the URL is assigned. The URL keeps the {APPEARANCE}
          /// token exactly as written.
          /// </summary>
          public void DefaultImageUrl() {
            SetPropertyValue(fPopupCalendar, "ToggleType", ToggleType.Image);
            string lsUrl = "{APPEARANCE}/Date And Time/Calendar.jpg";
            SetPropertyValue(fPopupCalendar, "ToggleImageUrl", lsUrl);
          }
          [Editor(typeof(CanChangeValueControlConnectionTypeEditor), typeof(UITypeEditor))]
          public string OtherControlID {
            get {
              // Reads and writes the inner calendar's ShowSelectedDateControlID, not a property of
              // the popup itself.
              return fPopupCalendar.Calendar.ShowSelectedDateControlID;
            }
            set {
              SetPropertyValue(fPopupCalendar.Calendar, "ShowSelectedDateControlID", value);
            }
          }
          public void EditNavButtons() {
            // The editor runs only when BeforePropertyChange returns true, and AfterPropertyChange
            // then closes the change on the same calendar.
            if (BeforePropertyChange(fCalendar)) {
              CalendarDesigner.EditNavButtons(fCalendar);
              AfterPropertyChange(fCalendar);
            }
          }
          /// Placement of the Jump/Normal row relative to the header and other buttons
          public HeaderButtonHorzPlacement JumpButtonHorzPlacement {
            get {
              return fCalendar.JumpButtonHorzPlacement;
            }
            set {
              SetPropertyValue(fCalendar, "JumpButtonHorzPlacement", value);
            }
          }
          /// Placement of the Incremental row relative to the header and other buttons
          public HeaderButtonHorzPlacement IncrementalButtonHorzPlacement {
            get {
              return fCalendar.IncrementalButtonHorzPlacement;
            }
            set {
              SetPropertyValue(fCalendar, "IncrementalButtonHorzPlacement", value);
            }
          }

          
          public CalendarDesigner.CalDesignerActionList.ExtendedMYPFormat MYPFormat {
            get {
              // The getter and the setter both go through the shared helpers. This action list is
              // passed to the setter along with the calendar.
              return CalendarDesigner.CalDesignerActionList.GetMYPFormat(fCalendar);
            }
            set {
              CalendarDesigner.CalDesignerActionList.SetMYPFormat(fCalendar, value, this);
            }
          }
          
          public bool ShowWeekNumberColumn {
            get {
              return fCalendar.ShowWeekNumbers;
            }
            set {
              SetPropertyValue(fCalendar, "ShowWeekNumbers", value);
            }
          }
          [Editor(typeof(SpecialDatesControlConnectionTypeEditor), typeof(UITypeEditor))]
          public string SpecialDatesControlID {
            get {
              return fCalendar.SpecialDatesControlID;
            }
            set {
              SetPropertyValue(fCalendar, "SpecialDatesControlID", value);
            }
          }

          public void EditDayCellFormatter() {
            RunUITypeEditor.EditValue(fDesigner, fCalendar, "DayCellFormatter");
          }
          public void EditExpandedDateFormatter() {
            RunUITypeEditor.EditValue(fDesigner, fCalendar, "ExpandedDateFormatter");
          }

          public bool ShowTodayButton {
            get {
              // True for every placement except None. The setter leaves the choice of placement to
              // the shared helper.
              return ! (fCalendar.TodayButtonPlacement == FooterRowPlacement.None);
            }
            set {
              CalendarDesigner.CalDesignerActionList.SetShowTodayButton(fCalendar, value, this);
            }
          }
          public bool ShowClearButton {
            get {
              // Works like ShowTodayButton but reads ClearButtonPlacement.
              return ! (fCalendar.ClearButtonPlacement == FooterRowPlacement.None);
            }
            set {
              CalendarDesigner.CalDesignerActionList.SetShowClearButton(fCalendar, value, this);
            }
          }



          public CalendarDesigner.CalDesignerActionList.ExtendedCurrentDateFormat CurrentDateFormat {
            get {
              return CalendarDesigner.CalDesignerActionList.GetCurrentDateFormat(fCalendar);
            }
            set {
              CalendarDesigner.CalDesignerActionList.SetCurrentDateFormat(fCalendar, value, this);
            }
          }

          
        }
      }
    }
