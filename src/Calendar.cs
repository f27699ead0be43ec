/*
 * Keeps one selected date for a calendar control, where DateTime.MinValue means no date is
 * selected. The date comes in through SelectedDate, its nullable and bindable wrappers, view state
 * under the key "Sel", and a hidden form field named UniqueID plus "_SelDate". GetHiddenDataFields
 * writes that field as year|month|day, and ConvertFormFieldToProperty and PostBackOn_SelectDate
 * parse it back on postback. SetupMainObjectProperties registers the client-side values, including
 * the optional ShowSelectedDateControl's client ID and date pattern, and the GetMethodName_
 * overrides return fixed client-side function names. Each obsolete x-prefixed property forwards
 * its setter to the newer property.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data.SqlTypes;


namespace GarlaNia.DES
{
   /// <summary>
   /// A database-savvy Calendar control
   /// </summary>
   [ToolboxBitmap(typeof(Calendar), "DateAndTime.Calendar.bmp")]
   [
   ValidationProperty("SelectedDateToString"),
   ToolboxData("<{0}:Calendar runat=\"server\"></{0}:Calendar>")]
   
   public class Calendar : BaseCalendar, IGetDataTypeName
   {
      // ================================ FIELDS =========================
      
      protected System.DateTime fSelectedDate = System.DateTime.MinValue;
      /// <summary>
      /// Chooses what SelectedDateBindable returns for an empty date and for dates before
      /// SqlDateTime.MinValue. It also decides whether the setter treats such early dates as empty.
      /// </summary>
      protected BindMode fSelectedDateBindableMode = BindMode.Normal;
      /// <summary>
      /// Stays null until the ShowSelectedDateConnection getter first reads it and creates it.
      /// </summary>
      protected CanChangeValueControlConnection fShowSelectedDateConnection = null;
      /// <summary>
      /// Selects the pattern and the numeric format code that SetupMainObjectProperties registers
      /// for the ShowSelectedDateControl.
      /// </summary>
      protected DateFormat fShowSelectedDateControlDateFormat = DateFormat.Short;

      // ================================ PROPERTIES ==================

      #region "SelectedDate"
      [Category("Data")]
      [Description("The selected date.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,0)]
      
      public override System.DateTime SelectedDate
      {
          get 
          {
            // Every read calls EnsureChildControls and then LoadDataOnPostBack before it returns
            // fSelectedDate, so reading this property can run that work first. The setter does
            // neither.
            EnsureChildControls();
            LoadDataOnPostBack();
            return fSelectedDate;
          }
          set
          {
            // Stores the value as given. Assigning DateTime.MinValue is how every getter below
            // recognises the empty state.
            fSelectedDate = value;
          }
      }

     
      #endregion
      
       #region "SelectedDateNullable"
      [Bindable(true)]  
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public virtual System.Nullable<System.DateTime> SelectedDateNullable
      {
          get 
          {
            // MinValue becomes null, so an empty calendar reads as having no value instead of as
            // the minimum date.
            if (SelectedDate == System.DateTime.MinValue)
               return null;
            else
               return new System.Nullable<System.DateTime>(SelectedDate);
          }
          
          set
          {
            // Null is stored as MinValue, so setting null and reading it back gives null again.
            if (value.HasValue)
               SelectedDate = value.Value;
            else
               SelectedDate = System.DateTime.MinValue;
          }
      }

      #region "xSelectedDateNullable"
      /// <summary>
      /// Obsolete alias that forwards both get and set to SelectedDateNullable.
      /// </summary>
      [Obsolete("New property name  SelectedDateNullable. This name still works.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      
      public System.Nullable<System.DateTime> xSelectedDateNullable
      {
          get 
          {
            return SelectedDateNullable;
          }
          
          set
          {
            SelectedDateNullable = value;
          }
      }
      
      #endregion      
      
      #endregion
      
      #region "SelectedDateBindable"
      /// <summary>
      /// TypelessTypeConverter and the object type let databinding expressions assign any of the
      /// accepted types listed in the Description.
      /// </summary>
      [Bindable(true)] 
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [MergableProperty(false)]
      [TypeConverter(typeof(TypelessTypeConverter))]
      [DefaultValue(typeof(System.DateTime), "")]
      [Category("Data")]
      [Description("The date that you are editing. Use with databinding (SelectedDateBindable=<%# code %>) and programmatic assignment only. It allows multiple types: DateTime, SqlDateTime, null, string, or System.DbNull.Value.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1)]
      public virtual object SelectedDateBindable
      {
         get
         {
            // The empty case is checked before the mode switch: SqlTypes mode returns DBNull.Value
            // and the other modes return null.
            if (SelectedDate == System.DateTime.MinValue)
            {
               if (fSelectedDateBindableMode == BindMode.SqlTypes)
                  return System.DBNull.Value;
               else
                  return null;
            }
            
            switch (fSelectedDateBindableMode)
            {
               case BindMode.Normal:
                  return SelectedDate;
               // TwoWay raises dates earlier than SqlDateTime.MinValue to that minimum and still
               // returns a DateTime, so the value fits a SQL datetime column.
               case BindMode.TwoWay:
                  if (SelectedDate < SqlDateTime.MinValue.Value)
                     return
                       SqlDateTime.MinValue.Value;
                  else
                     return SelectedDate;
               // SqlTypes returns SqlDateTime.MinValue for early dates, because a SqlDateTime
               // cannot be built from a date below its range. Any other date is wrapped in a new
               // SqlDateTime.
               case BindMode.SqlTypes:
                  if (SelectedDate < SqlDateTime.MinValue.Value)
                     return SqlDateTime.MinValue;
                  else
                  return new SqlDateTime(SelectedDate);
               default:
                  return SelectedDate;
            }
         }
         set
         {
            // Null and DBNull.Value both clear the selection.
            if (value == null || value == System.DBNull.Value)
            {
               SelectedDate = System.DateTime.MinValue;
               return;
            }
            if (value is System.DateTime)
            {
               // Outside Normal mode, a DateTime at or below SqlDateTime.MinValue counts as empty.
               // The minimum that TwoWay's getter returns for an early date therefore reads back
               // as no selection.
               if (fSelectedDateBindableMode != BindMode.Normal)
               {
                  if (((DateTime)value) <= SqlDateTime.MinValue.Value)
                  {
                     SelectedDate = System.DateTime.MinValue;
                     return;
                  }
               }
               SelectedDate = (DateTime)value;
               return;
            }
            // A SqlDateTime skips the early-date check because its own range already starts at
            // SqlDateTime.MinValue.
            if (value is SqlDateTime)
            {
               // A SqlDateTime that is null clears the selection.
               if (((SqlDateTime)value).IsNull)
                  SelectedDate = System.DateTime.MinValue;
               else
                  SelectedDate = ((SqlDateTime)value).Value;
               return;
            }
            if (value is System.String)
            {
               // The string is trimmed first, so a blank or whitespace-only string clears the
               // selection instead of failing to parse.
               string lString = ((String)value).Trim();
               if (lString.Length == 0)
               {
                  SelectedDate = System.DateTime.MinValue;
                  return;
               }
               
               try
               {
                  // Parses with the page culture's DateTimeFormat, so the same text can give
                  // different dates under different page cultures.
                  SelectedDate = Convert.ToDateTime(lString, fDESPage.CultureInfo.DateTimeFormat);
               }
               catch (System.Exception)
               {
                   // Any parse failure becomes an ArgumentException naming SelectedDateBindable.
                   // The original exception is not attached as the inner exception.
                   throw new ArgumentException("The string [" +
                      lString +
                      "] cannot be converted to a date using the DateTimeFormatInfo.ShortDatePattern.",
                       "SelectedDateBindable");
                  
               }
            }
            else
            {
               // Any other type, such as an int, is rejected with the type's full name in the
               // message.
               throw new ArgumentException("Cannot use the type [" + value.GetType().FullName + "]. It must be a DateTime, SqlDateTime, null, string, or DbNull.Value");
            }
            
         }
      }
      #region "xSelectedDateBindable"
      /// <summary>
      /// Obsolete alias that forwards both get and set to SelectedDateBindable.
      /// </summary>
      [Obsolete("New property name  SelectedDateBindable. This name still works.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      
      public object xSelectedDateBindable
      {
          get 
          {
            return SelectedDateBindable;
          }
          
          set
          {
            SelectedDateBindable = value;
          }
      }
      
      #endregion
      #endregion
      #region "SelectedDateBindableMode"
      [Description("Determines what values are returned by SelectedDateBindable. You determine if it returns DateTime or SqlDateTime (minimized to Jan 1, 1753) and when blank or illegal value, null or DBNull.Value.")]
      [DefaultValue(BindMode.Normal)]
      [Category("Data")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 2)]
      public virtual BindMode SelectedDateBindableMode
      {
          get 
          {
            return fSelectedDateBindableMode;
          }
          
          set
          {
           fSelectedDateBindableMode = value;
          }
      }
      #region "xSelectedDateBindableMode"

      [Obsolete("New property name: SelectedDateBindableMode. This name still works for SET but not for GET.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DefaultValue(BindMode.Normal)]
      
      public BindMode xSelectedDateBindableMode
      {
          // Always returns Normal whatever the current mode is. Only the setter reaches
          // SelectedDateBindableMode.
          get 
          {
            return BindMode.Normal;
          }
          
          set
          {
           SelectedDateBindableMode = value;
          }
      }
      #endregion
      
      #endregion

      /// <summary>
      /// Returns true when pDateToEvaluate matches SelectedDate.
      /// </summary>
      public override bool IsSelectedDate(System.DateTime pDateToEvaluate)
      {
         // DateTime equality compares ticks, so a value with a time of day never matches a date
         // that was stored without one.
         return pDateToEvaluate == SelectedDate;
      }

      /// <summary>
      /// Returns SelectedDate as a string. Empty when SelectedDate is not assigned.
      /// </summary>
      public virtual string SelectedDateAsString()
      {
         // Returns "" when empty; otherwise DateTimeToString formats the date.
         if (SelectedDate == System.DateTime.MinValue)
            return "";
         else
            return DateTimeToString(SelectedDate);
      }

      #region "ShowSelectedDateControlID"
      [Category("Client-Side Hooks")]
      [Description("A Control ID to a TextBox or Label that will be updated when the selection changes.")]
      [MergableProperty(false)]
      [NotifyParentProperty(true)]
      [RefreshProperties(RefreshProperties.All)]
      [Editor(typeof(CanChangeValueControlConnectionTypeEditor), typeof(UITypeEditor))]
      [DefaultValue("")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
      public string ShowSelectedDateControlID
      {
          get 
          {
            // The ID is stored on the connection object, and reading it creates that object if
            // needed.
            return ShowSelectedDateConnection.ControlID;
          }
          
          set
          {
          ShowSelectedDateConnection.ControlID = value;
          }
      }
      #region "xControlToUpdateID"
      [Obsolete("New property name: ShowSelectedDateControlID. This name still works for SET but not for GET.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DefaultValue("")]
       
      public string xControlToUpdateID
      {
          get 
          {
              // Always returns "". Only the setter is forwarded to ShowSelectedDateControlID.
              return "";
          }
          
          set
          {
          ShowSelectedDateControlID = value;
          }
      }
      #endregion

      #endregion
      #region "ShowSelectedDateControl"

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      
      public virtual System.Web.UI.Control ShowSelectedDateControl
      {
          get 
          {
            // The instance is held by the same connection as ShowSelectedDateControlID.
            return ShowSelectedDateConnection.ControlInstance;
          }
          
          set
          {
            ShowSelectedDateConnection.ControlInstance = value;
          }
      }

      #endregion
      #region "ShowSelectedDateConnection"
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

      public CanChangeValueControlConnection ShowSelectedDateConnection
      {
          get 
          {          
          
            // Created on first access with this control as both first and last argument and with
            // the property name "ShowSelectedDateControlID". Later reads reuse the same instance.
            if (fShowSelectedDateConnection == null)
            {
              fShowSelectedDateConnection = new CanChangeValueControlConnection(this, true,
                 "ShowSelectedDateControlID", this);
            }
            return fShowSelectedDateConnection;
          }
      }

      #endregion
      #region "ShowSelectedDateControlDateFormat"
      [Category("Client-Side Hooks")]

      [Description("Determines whether to use a short, abbreviated or long date format for the date assigned to ShowSelectedDateControlID.")]
      [NotifyParentProperty(true)]
      [DefaultValue(DateFormat.Short)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
      public DateFormat ShowSelectedDateControlDateFormat
      {
          get 
          {
            return fShowSelectedDateControlDateFormat;
          }
          
          set
          {
            fShowSelectedDateControlDateFormat = value;
          }
      }
      #region "xControlToUpdateDateFormat"

      [Obsolete("New property name: ShowSelectedDateControlDateFormat. This name still works for SET but not for GET.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DefaultValue(DateFormat.Short)]

      public
         DateFormat xControlToUpdateDateFormat
      {
          get 
          {
              // Always returns Short. Only the setter forwards to
              // ShowSelectedDateControlDateFormat.
              return DateFormat.Short;
          }
          
          set
          {
             ShowSelectedDateControlDateFormat = value;
          }
      }
      #endregion
      #endregion

      #region "AllChangesNotify"

      [Category("Behavior")]
      [Description("Determines when the OnSelectionChangedScript client side function and ShowSelectedDateControlID are called.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100)]
      
      public override AllChangesNotify AllChangesNotify
      {
          get 
          {
            // Forwards to the base property; the override only adds the Behavior category and
            // designer metadata.
            return base.AllChangesNotify;
          }
          
          set
          {
            base.AllChangesNotify = value;
          }
      }
      #endregion

      #region "superclass exposure "
      
      [ Browsable (false)]
      [ NotifyParentProperty(true)]
      public override Unit Left
      {
         // Left, Positioning, Top and ZOrder forward to the base class and are hidden from the
         // property grid with Browsable(false).
         get
         {
            return base.Left;
         }
         set
         {
            base.Left = value;
         }
      }
      
      [ NotifyParentProperty(true)]
      [ Browsable (false)]
      public override Positioning Positioning
      {
         get
         {
            return base.Positioning;
         }
         set
         {
            base.Positioning = value;
         }
      }
      
      [ NotifyParentProperty(true)]
      [ Browsable (false)]
      public override Unit Top
      {
         get
         {
            return base.Top;
         }
         set
         {
            base.Top = value;
         }
      }
      [ NotifyParentProperty(true)]
      [ Browsable (false)]
      public override int ZOrder
      {
         get
         {
            return base.ZOrder;
         }
         set
         {
            base.ZOrder = value;
         }
      }
      #endregion
 
      // ================================ METHODS =============================

      
      /// <summary>
      /// Establish the Xtra Properties needed for the Client Side
      /// </summary>
      protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder)
      {
         // The base class registers its values first, and then the key "OSC" is mapped to the
         // script function DES_CALUpdateOther.
         base.SetupMainObjectProperties(pScriptBuilder);
         
         pScriptBuilder.RegisterMethod("OSC", "DES_CALUpdateOther");
         
         System.Web.UI.Control lControl = ShowSelectedDateControl;
         // The update target is registered only when a control instance resolves. DFC2U receives
         // 0, 1 or 2 for Short, Abbreviated or Long.
         if (lControl != null)
         {
            pScriptBuilder.RegisterValue("C2UID", lControl.ClientID);
            switch (ShowSelectedDateControlDateFormat)
            {
               case DateFormat.Short:
                  // Short passes the culture's ShortDatePattern through unchanged.
                  pScriptBuilder.RegisterValue("DPC2U", fDESPage.CultureInfo.DateTimeFormat.ShortDatePattern);
                  pScriptBuilder.RegisterValue("DFC2U", 0);
                  break;
               case DateFormat.Abbreviated:
                  // Abbreviated and Long both pass the culture's LongDatePattern through
                  // ClientSideCreatesHTML's neighbour ClientSideCultureInfo.GetFmtDatePattern with
                  // false, and differ only in the DFC2U code.
                  pScriptBuilder.RegisterValue("DPC2U",
                     ClientSideCultureInfo.GetFmtDatePattern(fDESPage.CultureInfo.DateTimeFormat.LongDatePattern, false));
                  pScriptBuilder.RegisterValue("DFC2U", 1);
                  break;
               case DateFormat.Long:
                  pScriptBuilder.RegisterValue("DPC2U",
                     ClientSideCultureInfo.GetFmtDatePattern(fDESPage.CultureInfo.DateTimeFormat.LongDatePattern, false));
                  pScriptBuilder.RegisterValue("DFC2U", 2);
                  break;
            }
         }
         
         
      }
      /// <summary>
      /// Establish the Day Cells to respond to the Client side events
      /// </summary>
      protected override void SetupDayCellForClientSide( System.Web.UI.WebControls.TableCell pDayCell, 
         int pRowCount, int pDayCount, int pMonthViewOffset, bool pMouseOverActive, bool pCellsHaveSpacing)
      {
         // Click and mouse-over handlers are attached to the server-rendered cell only when the
         // client side does not create the HTML.
         if (ClientSideCreatesHTML == ClientSideCreatesHTML.None)
         {
            pDayCell.Attributes["onclick"] = "DES_CALDayEvt(event);";
            MouseOverEffects.AddEventsToControl(pDayCell, this, "DES_CALMouseOver");
         }
      }

      /// <summary>
      /// Return the name of the client-side method to call IsSelectedDate
      /// </summary>
      protected override string GetMethodName_IsSelD()
      {
         // Each of these overrides returns a constant client-side function name for one operation.
         return "DES_CALIsSelDate";
      }
      /// <summary>
      /// Return the name of the client-side method to call SetDateValue
      /// </summary>
      protected override string GetMethodName_SetDV()
      {
         return "DES_CALSetDV";
      }
      /// <summary>
      /// Return the name of the client-side method to call GetDateValue
      /// </summary>
      protected override string GetMethodName_GetDV()
      {
         return "DES_CALGetDV";
      }
      /// <summary>
      /// Return the name of the client-side method to call GetDateLabel
      /// </summary>
      protected override string GetMethodName_GetDL()
      {
         return "DES_CALGetDateLbl";
      }
      
      /// <summary>
      /// Returns the client-side function name for the HasClSl operation.
      /// </summary>
      protected override string GetMethodName_HasClSl()
      {
         return "DES_CALHasCellSel";
      }
      
      /// <summary>
      /// Return the name of the client-side method to call IsCellSelected
      /// </summary>
      protected override string GetMethodName_IsClSl()
      {
         return "DES_CALIsCellSel";
      }
      
      /// <summary>
      /// Return the name of the client-side method to call SetCellSelected
      /// </summary>
      protected override string GetMethodName_SetClSl()
      {
         return "DES_CALSetCellSel";
      }
      
      /// <summary>
      /// Return the name of the client-side method to call ClearCellSelected
      /// </summary>
      protected override string GetMethodName_ClearClSl()
      {
         return "DES_CALClearCellSel";
      }

      /// <summary>
      /// Return the name of the client-side method to call FirstClientSelection
      /// </summary>
      protected override string GetMethodName_FirstClSl()
      {
         return "DES_CALFirstClSl";
      }
      /// <summary>
      /// Convert hidden form fields into properties.
      /// </summary>
      protected override bool ConvertFormFieldToProperty()
      {
         // The base conversion runs first. If client-side scripts cannot be output, the method
         // returns false before reading the form field.
         base.ConvertFormFieldToProperty();
         if (CanOutputClientSideScripts() == false)
            return false;
         
         // The key UniqueID plus "_SelDate" matches the name attribute that GetHiddenDataFields
         // writes.
         string lSDate = Page.Request.Form[UniqueID + "_SelDate"];
         System.DateTime lSDateVal;
         // A missing or empty field means no date, which is MinValue.
         if (lSDate != null && lSDate.Length > 0)
         { 
            try
            {
               // The field is split on '|' as year, month, day. Too few parts, text that is not a
               // number, or an impossible day such as month 2 with day 30 all throw.
               string[] lSDateV = lSDate.Split('|');
               lSDateVal = new System.DateTime(Convert.ToInt32(lSDateV[0]),
                  Convert.ToInt32(lSDateV[1]),
                  Convert.ToInt32(lSDateV[2]));
            }
            catch (System.Exception e)
            {
               // Parse errors are rethrown with the original exception attached as the inner
               // exception.
               throw new System.Exception("The user has illegally modified the selected date value of the Calendar that was passed back to the server.", e);
            }
         }
         else
            lSDateVal = System.DateTime.MinValue;
         // Returns true only when the posted date differs from SelectedDate. A blank field on a
         // calendar that has a date therefore clears it and returns true.
         if (lSDateVal != SelectedDate)
         {
            SelectedDate = lSDateVal;            
            return true;
         }
         else
            return false;
      }

      /// <summary>
      /// Placeholder {0} is the ClientID used as the id, {1} is the UniqueID used as the name, and
      /// {2} is the value. The form posts by name, which is why the server reads the field by
      /// UniqueID.
      /// </summary>
      private string strFrmt = "<input type='hidden' id='{0}_SelDate' name='{1}_SelDate' value='{2}' />\n";
      /// <summary>
      /// Create the hidden form fields for this control instance.
      /// Cannot be called in Page Display.
      /// </summary>
      protected override string GetHiddenDataFields()
      {

         // The value is empty when IsEmpty is true. Otherwise it is year|month|day without zero
         // padding, the same form that ConvertFormFieldToProperty parses.
         return string.Format(strFrmt,
            ClientID,
            UniqueID,
            IsEmpty ? "" : 
               SelectedDate.Year.ToString() + "|" +
                 SelectedDate.Month.ToString() + "|" +
                 SelectedDate.Day.ToString());
            
      }
      
      /// <summary>
      /// Gets hidden form fields sent to the server in the Page Request object and determines if the 
      /// corresponding Calendar selects a new date and displays another view.
      /// </summary>
      /// <param name="pViewedMonth"></param>
      /// <returns>true if it reads the data and changes the state of the control. If it doesn't find the
      /// hidden form fields, it returns false.</returns>
      protected override bool PostBackOn_SelectDate(ref DateTime pViewedMonth)
      {
         // Reads the same field but uses only its year and month.
         string lSDate = Page.Request.Form[UniqueID + "_SelDate"];
         if (lSDate != null && lSDate.Length > 0)
         {

            try
            {
               string[] lSDateV = lSDate.Split('|');
               // For example, "2|3|9" sets pViewedMonth to day 1 of month 3 in year 2; the day
               // part is ignored. The method returns true whenever a non-empty field parses, even
               // if the month has not changed.
               pViewedMonth = new System.DateTime(Convert.ToInt32(lSDateV[0]),
                  Convert.ToInt32(lSDateV[1]), 1);
               return true;
            }
            catch (System.Exception e)
            {
               throw new System.Exception("The user has illegally modified the selected date value of the Calendar that was passed back to the server.", e);
            }
         }

         return false;
      }
      

      /// <summary>
      /// Compares the given selected date from the client with the current selected date
      /// in the server. If different, it stores the new one and it returns true.
      /// </summary>
      protected override bool PostBackOn_DateChange(  DateTime pSelectedDate)
      {
         // The comparison is made before the assignment so the return value shows whether the date
         // changed. The assignment happens in both cases.
         bool lReturnVal = this.SelectedDate != pSelectedDate;
         SelectedDate = pSelectedDate;
         return lReturnVal;
        }

      /// <summary>
      /// Convert the Selected Date into a string in the default (short) date format. 
      /// Empty when SelectedDate is not assigned
      /// </summary>
      protected override string MakeCurrentDateFieldLabel()
      {
         // In design mode, today's date is shown as a sample label. At run time the label is ""
         // when no date is selected.
         if (fInDesignModeB)
         {
            return ConvertDateToCurrentDateFormat(System.DateTime.Today);
         }
         else
         {
            if (IsEmpty)
               return "";
            else
               return ConvertDateToCurrentDateFormat(SelectedDate);
         }
      }
      
       #region State Management
      
      // ------------- inherits a lot from BaseCalendar -----------------
      protected override void LoadViewState(object pSavedState)
      {
         // A null saved state skips both the base load and the restore of the selection.
         if (pSavedState != null)
         {
            base.LoadViewState(pSavedState);
            // "Sel" is read only after base.LoadViewState has run, and it overwrites SelectedDate
            // only when the key is present.
            if (ViewStateMgr.ViewState["Sel"] != null)
               SelectedDate = (System.DateTime)ViewStateMgr.ViewState["Sel"];
         }
      }

      protected override object SaveViewState()
      {
         // "Sel" is written only while ViewStateMgr.SavedOnce is false, and always before
         // base.SaveViewState runs.
         if (ViewStateMgr.SavedOnce == false)
         {
            ViewStateMgr.ViewState["Sel"] = SelectedDate;
         }
         return base.SaveViewState();
      }
       #endregion
      // ------------------- IGetDataTypeName ------------------
      /// <summary>
      /// Creates a DESTypeConverter from pDataTypeName. This is used by designer dialogs that provide
      /// a list of Data Type Names, letting the user select one.
      /// </summary>
      /// <returns>A CalendarDESTypeConverter</returns>
      public virtual DESTypeConverter GetDataType(string pDataTypeName )
      {
         // Returns a new CalendarDESTypeConverter on every call.
         return new CalendarDESTypeConverter();
      }
      /// <summary>
      /// Writes the SelectedDate property as a string for rendering in
      /// TextBox.Text. You can override this if you provide drastically different output in GetDataType.
      /// </summary>
      /// <returns>SelectedDate in yyyy-mm-dd format</returns>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string SelectedDateToString
      { 
         get
         {
            // The ValidationProperty attribute on the class points to this property. It returns ""
            // when empty; otherwise it uses zero-padded yyyy-MM-dd, so month 3 and day 5 become
            // "-03-05".
            if (SelectedDate == System.DateTime.MinValue)
               return "";
            else
               return SelectedDate.ToString("yyyy-MM-dd");
         }
      }

   }
}
