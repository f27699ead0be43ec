/*
 * Server-side web calendar that keeps a set of selected dates and lets users toggle single days,
 * whole weeks, whole months or one weekday across a month. Optional rules keep the selection
 * contiguous or cap its size. Postback clicks go through PostBackOn_DateChange,
 * PostBackOn_ToggleGroup and ToggleRange, which edit fSelectedDates and move an anchor held in
 * fLastDateToggled and fLastDateSelected. SetMinMax sets a window of months. GetHiddenDataFields
 * writes the selection as one day bitmask per month of that window plus a checksum, and
 * ConvertFormFieldToProperty decodes it on the next request. Rendering adds the message center,
 * toggle buttons and values for the client script.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
	/// <summary>
	/// Calendar used to multiple selections and range selections.
	/// </summary>
	[
	ToolboxBitmapAttribute(typeof(MultiSelectionCalendar), "DateAndTime.MultiSelectionCalendar.bmp"),
	DesignerAttribute(typeof(MultiSelectionCalendarDesigner)),
	CategoryOrder("Control ID|Selection Rules|Week Rows|Week Rows - Day Cell Layout|Week Rows - Day Cell Style|Overall Appearance|Header|Header - Month Navigation|Header - Month and Year|Header - Other Commands|Day Header|Command Area Appearance|Command Area Buttons|Current Date View|Footer|Multiple Months View|Week Number Column|Message Center|Context Menu|Data|Special Dates|Month Viewed|Behavior|Postbacks and Callbacks|Client-Side Hooks|Commands|Keyboard|Accessibility"), // define order of categories in PropertyGrid
	ToolboxData("<{0}:MultiSelectionCalendar runat=\"server\"></{0}:MultiSelectionCalendar>")
	]
	public class MultiSelectionCalendar : BaseCalendar, IDataSourceProperties {
		#region Properties - Data
		/// <summary>
		/// DateTime objects that indicate which dates are selected.
		/// </summary>
		[
		System.ComponentModel.Category("Data"),
		System.ComponentModel.Description("DateTime objects that indicate which dates are selected."),
		System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)
		]
		public SelectedDatesCollection SelectedDates {
			// LoadDataOnPostBack runs before the collection is returned. FirstSelectedDate,
			// LastSelectedDate, the SelectedDate getter and IsSelectedDate make the same call, so
			// every read path sees the same state. The collection object itself is returned, so
			// callers that add or remove dates edit the selection directly.
			get {
				LoadDataOnPostBack();
				return fSelectedDates;
			}
		}

		#region Obsolete
		/// <summary>
		/// Alias that forwards to SelectedDates and returns the same collection instance.
		/// </summary>
		[Obsolete("New property name: SelectedDates. This name still works.")]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public SelectedDatesCollection xSelectedDates {
			get { return SelectedDates; }
		}
		#endregion

		/// <summary>
		/// The first selected date
		/// </summary>
		[
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DateTime FirstSelectedDate {
			// Returns element 0, or DateTime.MinValue when nothing is selected, so callers test
			// for MinValue instead of guarding the index. "First" means position 0 in the
			// collection; this getter does no sorting of its own.
			get {
				LoadDataOnPostBack();
				if ( fSelectedDates.Count > 0 )
					return (DateTime) fSelectedDates[0];
				else
					return System.DateTime.MinValue;
			}
		}

		#region Obsolete
		[Obsolete("New property name: FirstSelectedDate. This name still works.")]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public DateTime xFirstSelectedDate {
			get { return FirstSelectedDate; }
		}
		#endregion


		/// <summary>
		/// The last selected date
		/// </summary>
		[
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DateTime LastSelectedDate {
			// Returns the element at Count-1, or MinValue when empty. With one selected date this
			// is the same date FirstSelectedDate returns.
			get {
				LoadDataOnPostBack();
				if ( fSelectedDates.Count > 0 )
					return (DateTime) fSelectedDates[fSelectedDates.Count - 1];
				else
					return System.DateTime.MinValue;
			}
		}

		#region Obsolete
		[Obsolete("New property name: LastSelectedDate. This name still works.")]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public DateTime xLastSelectedDate {
			get { return LastSelectedDate; }
		}
		#endregion


		#region IDataSourceProperties implementation

		/// <summary>
		/// Gets or sets the data source that populates the SelectedDates property on DataBind.
		/// </summary>
		[
		System.ComponentModel.Bindable(true),
		System.ComponentModel.Category("Data"),
		System.ComponentModel.DefaultValue(null),
		System.ComponentModel.Description("Gets or sets the data source that populates the SelectedDates property on DataBind."),
		System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 50)
		]
		public virtual object DataSource {
			get {
				return fDataSource;
			}
			// Accepts null, or any object implementing IListSource or IEnumerable. Anything else
			// throws ArgumentException at assignment time, so an unusable source fails here rather
			// than later in OnDataBinding.
			set {
				if ( value == null ||
					 value is IListSource || value is IEnumerable )
					fDataSource = value;
				else
					throw new ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
			}
		}

		/// <summary>
		/// Gets or sets the specific table in the DataSource to bind to the control.
		/// </summary>
		[
		System.ComponentModel.Category("Data"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Gets or sets the specific table in the DataSource to bind to the control."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 55)
		]
		public virtual string DataMember {
			get {
				return fDataMember;
			}
			set {
				fDataMember = value;
			}
		}

		/// <summary>
		/// Gets or sets the field of the DataSource that provides the strings for the SelectedDates collection.
		/// </summary>
		[
		System.ComponentModel.Category("Data"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Gets or sets the field of the DataSource that provides the strings for the SelectedDates collection."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 60)
		]
		public virtual string DataField {
			get {
				return fDataField;
			}
			set {
				fDataField = value;
			}
		}
		#endregion

		/// <summary>
		/// The first selected date. Assigning it replaces all selections with this date.
		/// </summary>
		[
		System.ComponentModel.Browsable(false),
		System.ComponentModel.Description("The first selected date or DateTime.MinValue if no selection. Generally you should use SelectedDates to work with all selected dates."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 0)
		]
		public override DateTime SelectedDate {
			// Base-class code that reads SelectedDate gets the first selected date, or MinValue
			// when the collection is empty, the same value as FirstSelectedDate.
			get {
				LoadDataOnPostBack();
				if ( fSelectedDates.Count == 0 )
					return System.DateTime.MinValue;
				return (DateTime) fSelectedDates[0];
			}
			// Assignment replaces the whole selection. The collection is cleared and the value is
			// added unless it is DateTime.MinValue, so assigning MinValue leaves no dates
			// selected. Unlike the getter, the setter does not call LoadDataOnPostBack first.
			set {
				fSelectedDates.Clear();
				if ( value != System.DateTime.MinValue )
					fSelectedDates.Add(value);
			}
		}

		/// <summary>
		/// Goes through the SelectedDates property rather than the field, so LoadDataOnPostBack
		/// runs before the Contains test.
		/// </summary>
		public override bool IsSelectedDate(DateTime pDateToEvaluate) {
			return SelectedDates.Contains(pDateToEvaluate);
		}
		#endregion

		#region Properties - Behavior
		/// <summary>
		/// Establishes a limited number of months that can be viewed.
		///		It will override MinDate and MaxDate to ensure they are in the limits.
		/// </summary>
		[
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.DefaultValue(48),
		System.ComponentModel.Description("Establishes a limited number of months that can be viewed. It will override MinDate and MaxDate to ensure they are in the limits."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 50)
		]
		public virtual int MonthsLimit {
			get { return fMonthsLimit; }
			// Accepts 1 through 240 and throws ArgumentException outside that range. SetMinMax
			// uses the value as the span between MinDate and MaxDate. With the default 48 and
			// neither bound set, MinDate becomes 24 months before today and MaxDate 48 months
			// after MinDate.
			set {
				if ( value < 1 )
					throw new ArgumentException("MonthsLimit must be a positive number.");
				if ( value > 240 )
					throw new ArgumentException("MonthsLimit cannot be larger than 20 years (240 months).");
				fMonthsLimit = value;
			}
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MonthsLimit. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(48) ]
		public int xMonthsLimit {
			// The setter forwards to MonthsLimit, but the getter returns the constant 48 rather
			// than the current value, so reading it says nothing about the control. Every property
			// in the ObsoleteSetter regions of this class works this way: a forwarding setter and
			// a getter that returns its own fixed constant.
			get { return 48; }
			set { MonthsLimit = value; }
		}
		#endregion
		#endregion

		#region Properties - Selection Rules
		/// <summary>
		/// Determines if selections must be contiguous lists of dates or allow gaps
		/// between selections.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Determines if selections must be contiguous lists of dates or allow gaps between selections."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 50)
		]
		public virtual bool RangeMode {
			get { return fRangeMode; }
			set {
				fRangeMode = value;
			}
		}

		#region ObsoleteSetter
		[Obsolete("New property name: RangeMode. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xRangeModeB {
			get { return false; }
			set { RangeMode = value; }
		}
		#endregion

		/// <summary>
		/// The limit to the number of dates that can be selected.
		/// Not used when 0.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Description("The limit to the number of dates that can be selected. Not used when 0."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 60)
		]
		public virtual int MaximumSelectedDates {
			get { return fMaximumSelectedDates; }
			set {
				if ( value < 0 )
					throw new ArgumentException("Cannot set MaximumSelectedDates to a value below 0.");
				fMaximumSelectedDates = value;
			}
		}
		
		#region ObsoleteSetter
		[Obsolete("New property name: MaximumSelectedDates. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(0) ]
		public int xMaximumSelectedDates {
			get { return 0; }
			set { MaximumSelectedDates = value; }
		}
		#endregion

		/// <summary>
		/// Determines if the user can select individual dates.
		/// If not, you still may set up the ability to select weeks, months, or days of weeks.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(true),
		System.ComponentModel.Description("Determines if the user can select individual dates. If not, you still may set up the ability to select weeks, months, or days of weeks."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 100)
		]
		public virtual bool SelectSingleDates {
			get { return fSelectSingleDates; }
			set { fSelectSingleDates = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectSingleDates. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(true) ]
		public bool xSelectSingleDatesB {
			get { return true; }
			set { SelectSingleDates = value; }
		}
		#endregion

		/// <summary>
		/// Determines if the user can select an entire week row by clicking on the cell to the
		/// left of the weeks.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Determines if the user can select an entire week row by clicking on the cell to the left of the weeks."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 200)
		]
		public virtual bool SelectWeeks {
			get { return fSelectWeeks; }
			set { fSelectWeeks = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectWeeks. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xSelectWeeksB {
			get { return false; }
			set { SelectWeeks = value; }
		}
		#endregion

		/// <summary>
		/// When SelectWeeks is true, this is the URL to an image that appears in the week numbers column to tell
		/// the user that selection is available.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("{APPEARANCE}/Date And Time/ToggleWeekSolidGray.GIF"),
		System.ComponentModel.Description("When SelectWeeks is true, this is the URL to an image that appears in the week numbers column to tell the user that selection is available."),
		System.Web.UI.UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
		System.ComponentModel.Editor(typeof(MSCalImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 210)
		]
		public virtual string SelectWeeksImageUrl {
			get { return fSelectWeeksImageUrl; }
			// The setter trims surrounding whitespace, so assigning null throws
			// NullReferenceException from Trim. The same holds for every setter in this class that
			// calls Trim.
			set { fSelectWeeksImageUrl = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectWeeksImageUrl. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectWeeksImageUrl {
			get { return ""; }
			set { SelectWeeksImageUrl = value; }
		}
		#endregion


		/// <summary>
		/// When SelectWeeksImageUrl is used, this is the alt= text for the image.
		/// When its not used, this is literally used. It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("&gt;"),
		System.ComponentModel.Description("When SelectWeeksImageUrl is used, this is the alt= text for the image. When its not used, this is literally used. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 220),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectWeeksText {
			get { return fSelectWeeksText; }
			set { fSelectWeeksText = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectWeeksText. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectWeeksText {
			get { return ""; }
			set { SelectWeeksText = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to SelectWeeksText used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectWeeksText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 221),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectWeeksTextLookupID {
			get { return fSelectWeeksTextLookupID; }
			set { fSelectWeeksTextLookupID = value; }
		}
		public virtual string GetLookedUpSelectWeeksText() {
			// Resolves the text once. StringLookup.StringIDLookup receives
			// SelectWeeksTextLookupID, the literal SelectWeeksText and the DateTime group, and the
			// result is stored in fLookedupSelectWeeksText, where null means not yet looked up.
			// The setters leave the cached field alone, so later changes to either property do not
			// reach this method. Each GetLookedUp method in the class works the same way with its
			// own pair of properties and its own cache field.
			if ( fLookedupSelectWeeksText == null)
				fLookedupSelectWeeksText = StringLookup.StringIDLookup(
					SelectWeeksTextLookupID,
					SelectWeeksText,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectWeeksText;
		}


		/// <summary>
		/// When SelectWeeks is true, this is a tooltip for the Week numbers column to describe selecting a week.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("Toggle this week"),
		System.ComponentModel.Description("When SelectWeeks is true, this is a tooltip for the Week numbers column to describe selecting a week."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 240),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectWeeksToolTip {
			get { return fSelectWeeksToolTip; }
			set { fSelectWeeksToolTip = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectWeeksToolTip. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectWeeksTooltip {
			get { return ""; }
			set { SelectWeeksToolTip = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to SelectWeeksToolTip used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectWeeksToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 241),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectWeeksToolTipLookupID {
			get { return fSelectWeeksToolTipLookupID; }
			set { fSelectWeeksToolTipLookupID = value; }
		}

		public virtual string GetLookedUpSelectWeeksToolTip() {
			if ( fLookedupSelectWeeksToolTip == null)
				fLookedupSelectWeeksToolTip = StringLookup.StringIDLookup(
					SelectWeeksToolTipLookupID,
					SelectWeeksToolTip,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectWeeksToolTip;
		}
		

		/// <summary>
		/// When SelectWeeks is true, this is used in the week numbers column to separate the image or text for the
		/// SelectWeeks feature from the Week number, if its shown by ShowWeekNumber.
		/// It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("&nbsp;"),
		System.ComponentModel.Description("When SelectWeeks is true, this is used in the week numbers column to separate the image or text for the SelectWeeks feature from the Week number, if its shown by ShowWeekNumber. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 250),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectWeeksSeparator {
			get { return fSelectWeeksSeparator; }
			set { fSelectWeeksSeparator = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectWeeksSeparator. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectWeeksSeparator {
			get { return ""; }
			set { SelectWeeksSeparator = value; }
		}
		#endregion
		

		/// <summary>
		/// Determines if the user can select an entire month by clicking on the cell to the
		/// left of the days of weeks header.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Determines if the user can select an entire month by clicking on the cell to the left of the days of weeks header."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 300)
		]
		public virtual bool SelectMonth {
			get { return fSelectMonth; }
			set { fSelectMonth = value; }
		}
       
		/// <summary>
		/// When SelectMonth is true, this is the URL to an image that appears in the leftmost cell of
		/// the day of weeks header to tell the user that selection is available.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("{APPEARANCE}/Date And Time/ToggleMonthSolidGray.GIF"),
		System.ComponentModel.Description("When SelectMonth is true, this is the URL to an image that appears in the leftmost cell of the day of weeks header to tell the user that selection is available."),
		System.Web.UI.UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 310),
		System.ComponentModel.Editor(typeof(MSCalImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthImageUrl {
			get { return fSelectMonthImageUrl; }
			set { fSelectMonthImageUrl = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectMonthImageUrl. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectMonthImageUrl {
			get { return ""; }
			set { SelectMonthImageUrl = value; }
		}
		#endregion

		/// <summary>
		/// When SelectMonthImageUrl is used, this is the alt= text for the image.
		/// When its not used, this is literally used. It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("+"),
		System.ComponentModel.Description("When SelectMonthImageUrl is used, this is the alt= text for the image. When its not used, this is literally used. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 320),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthText {
			get { return fSelectMonthText; }
			set { fSelectMonthText = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectMonthText. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectMonthText {
			get { return ""; }
			set { SelectMonthText = value; }
		}
		#endregion

		/// <summary>
		/// Alternative to SelectMonthText used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectMonthText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 321),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthTextLookupID {
			get { return fSelectMonthTextLookupID; }
			set { fSelectMonthTextLookupID = value; }
		}
		public virtual string GetLookedUpSelectMonthText() {
			if ( fLookedupSelectMonthText == null)
				fLookedupSelectMonthText = StringLookup.StringIDLookup(
					SelectMonthTextLookupID,
					SelectMonthText,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectMonthText;
		}


		/// <summary>
		/// When SelectMonth is true, this is a tooltip for the leftmost cell of
		/// the day of weeks header to describe selecting a month.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("Toggle this month"),
		System.ComponentModel.Description("When SelectMonth is true, this is a tooltip for the leftmost cell of the day of weeks header to describe selecting a month."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 330),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthToolTip {
			get { return fSelectMonthToolTip; }
			set { fSelectMonthToolTip = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectMonthToolTip. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectMonthTooltip {
			get { return ""; }
			set { SelectMonthToolTip = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to SelectMonthToolTip used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectMonthToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 331),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthToolTipLookupID {
			get { return fSelectMonthToolTipLookupID; }
			set { fSelectMonthToolTipLookupID = value; }
		}
		public virtual string GetLookedUpSelectMonthToolTip() {
			if ( fLookedupSelectMonthToolTip == null)
				fLookedupSelectMonthToolTip = StringLookup.StringIDLookup(
					SelectMonthToolTipLookupID,
					SelectMonthToolTip,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectMonthToolTip;
		}
		

		/// <summary>
		/// When SelectMonth is true, this is used in the week numbers column title to
		/// separate the image or text for the SelectWeeks feature from the column title.
		/// It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("<br />"),
		System.ComponentModel.Description("When SelectMonth is true, this is used in the week numbers column title to separate the image or text for the SelectWeeks feature from the column title. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 340),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectMonthSeparator {
			get { return fSelectMonthSeparator; }
			set { fSelectMonthSeparator = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectMonthSeparator. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectMonthSeparator {
			get { return ""; }
			set { SelectMonthSeparator = value; }
		}
		#endregion


		/// <summary>
		/// Determines if the user can select an entire day of week by clicking on
		/// the cell in the days of weeks header.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Determines if the user can select an entire day of week by clicking on the cell in the days of weeks header."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 400)
		]
		public virtual bool SelectDOW {
			get { return fSelectDOW; }
			set { fSelectDOW = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectDOW. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xSelectDOWB {
			get { return false; }
			set { SelectDOW = value; }
		}
		#endregion

	   
		/// <summary>
		/// When SelectDOW is true, this is the URL to an image that appears to the right of day of week name to tell
		/// the user that selection is available.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("{APPEARANCE}/Date And Time/ToggleDOWSolidGray.GIF"),
		System.ComponentModel.Description("When SelectDOW is true, this is the URL to an image that appears to the right of day of week name to tell the user that selection is available."),
		System.Web.UI.UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 410),
		System.ComponentModel.Editor(typeof(MSCalImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWImageUrl {
			get { return fSelectDOWImageUrl; }
			set { fSelectDOWImageUrl = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectDOWImageUrl. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectDOWImageUrl {
			get { return ""; }
			set { SelectDOWImageUrl = value; }
		}
		#endregion

		/// <summary>
		/// When SelectDOWImageUrl is used, this is the alt= text for the image.
		/// When its not used, this is literally used. It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("v"),
		System.ComponentModel.Description("When SelectDOWImageUrl is used, this is the alt= text for the image. When its not used, this is literally used. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 420),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWText {
			get { return fSelectDOWText; }
			set { fSelectDOWText = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectDOWText. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectDOWText {
			get { return ""; }
			set { SelectDOWText = value; }
		}
		#endregion

		/// <summary>
		/// Alternative to SelectDOWText used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectDOWText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 421),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWTextLookupID {
			get { return fSelectDOWTextLookupID; }
			set { fSelectDOWTextLookupID = value; }
		}
		public virtual string GetLookedUpSelectDOWText() {
			if ( fLookedupSelectDOWText == null)
				fLookedupSelectDOWText = StringLookup.StringIDLookup(
					SelectDOWTextLookupID,
					SelectDOWText,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectDOWText;
		}


		/// <summary>
		/// When SelectDOW is true, this is a tooltip for the cell containing of day of week name
		/// to describe selecting a day of week.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("Toggle this day of the week"),
		System.ComponentModel.Description("When SelectDOW is true, this is a tooltip for the cell containing of day of week name to describe selecting a day of week."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 430),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWToolTip {
			get { return fSelectDOWToolTip; }
			set { fSelectDOWToolTip = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectDOWToolTip. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectDOWToolTip {
			get { return ""; }
			set { SelectDOWToolTip = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to SelectDOWToolTip used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to SelectDOWToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 431),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWToolTipLookupID {
			get { return fSelectDOWToolTipLookupID; }
			set { fSelectDOWToolTipLookupID = value; }
		}
		public virtual string GetLookedUpSelectDOWToolTip() {
			if ( fLookedupSelectDOWToolTip == null)
				fLookedupSelectDOWToolTip = StringLookup.StringIDLookup(
					SelectDOWToolTipLookupID,
					SelectDOWToolTip,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupSelectDOWToolTip;
		}


		/// <summary>
		/// When SelectDOW is true, this is used in day of week cells to separate the image or text for the
		/// SelectDOW feature from the column title.
		/// It supports HTML.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue("<br />"),
		System.ComponentModel.Description("When SelectDOW is true, this is used in day of week cells to separate the image or text for the SelectDOW feature from the column title. It supports HTML."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 440),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string SelectDOWSeparator {
			get { return fSelectDOWSeparator; }
			set { fSelectDOWSeparator = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectDOWSeparator. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xSelectDOWSeparator {
			get { return ""; }
			set { SelectDOWSeparator = value; }
		}
		#endregion
		
		/// <summary>
		/// When toggling a week or day of week, only select dates within the current month being viewed. When false, select all dates represented
		/// on the current month view, including those before or after the current month. 
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("When toggling a week or day of week, only select dates within the current month being viewed. When false, select all dates represented on the current month view, including those before or after the current month."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 500)
		]
		public virtual bool SelectOnlyCurrentMonthForWeekOrDOW {
			get { return fSelectOnlyCurrentMonthForWeekOrDOW; }
			set { fSelectOnlyCurrentMonthForWeekOrDOW = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: SelectOnlyCurrentMonthForWeekOrDOW. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xSelectOnlyCurrentMonthForWeekOrDOWB {
			get { return false; }
			set { SelectOnlyCurrentMonthForWeekOrDOW = value; }
		}
		#endregion


		/// <summary>
		/// When true, any click will unselect everything else on the calendar. This allows you to enforce a
		/// 1 day, 1 week, 1 month rule.
		/// When false, dates, weeks, and months are toggled when clicked.
		/// When RangeMode=true, it unselects with a range already selected.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("When true, any click will unselect everything else on the calendar. This allows you to enforce a 1 day, 1 week, 1 month rule. When false, dates, weeks, and months are toggled when clicked. When RangeMode=true, it unselects with a range already selected."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 510)
		]
		public virtual bool UnselectOthersFirst {
			get { return fUnselectOthersFirst; }
			set { fUnselectOthersFirst = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: UnselectOthersFirst. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xUnselectOthersFirstB {
			get { return false; }
			set { UnselectOthersFirst = value; }
		}
		#endregion
		

		/// <summary>
		/// When true, the user can hold down the shift key and click to extend or remove a range of selections
		/// from the last clicked date.
		/// </summary>
		[
		System.ComponentModel.Category("Selection Rules"),
		System.ComponentModel.DefaultValue(true),
		System.ComponentModel.Description("When true, the user can hold down the shift key and click to extend or remove a range of selections from the last clicked date."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 530)
		]
		public virtual bool ShiftKeyForRange {
			get { return fShiftKeyForRange; }
			set { fShiftKeyForRange = value; }
		}
		#endregion

		#region HiliteRange
		/// <summary>
		/// The style sheet class that hilites day cells when a range will be selected, such as from Select Week, Select Month, Select Day Of Week, or shift key is down. The default "DES_MSCHiliteToSelect" is in MultiSelectionCalendar.css. 
		/// </summary>
		[ 
		System.ComponentModel.Category("Week rows - Day Cell Style"),
		System.ComponentModel.DefaultValue("DES_MSCHiliteToSelect"),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Description("The style sheet class that hilites day cells when a range will be selected, such as from Select Week, Select Month, Select Day Of Week, or shift key is down. The default \"DES_MSCHiliteToSelect\" is in MultiSelectionCalendar.css."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 400)
		]
		public string HiliteToSelectCssClass {
			get { return fHiliteToSelectCssClass; } 
			set { fHiliteToSelectCssClass = value; }
		}
		

		/// <summary>
		/// The style sheet class that hilites day cells when a range will be unselected, such as from Select Week, Select Month, Select Day Of Week, or shift key is down. The default "DES_MSCHiliteToUnselect" is in MultiSelectionCalendar.css. 
		/// </summary>
		[
		System.ComponentModel.Category("Week rows - Day Cell Style"),
		System.ComponentModel.DefaultValue("DES_MSCHiliteToUnselect"),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Description("The style sheet class that hilites day cells when a range will be selected, such as from Select Week, Select Month, Select Day Of Week, or shift key is down. The default \"DES_MSCUnhiliteToSelect\" is in MultiSelectionCalendar.css."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 410)
		]
		public string HiliteToUnselectCssClass {
			get { return fHiliteToUnselectCssClass; }
			set { fHiliteToUnselectCssClass = value; }
		}
		#endregion
		#region ObsoleteHiliteRangeColors
		/// <summary>
		/// Both colour properties in this region are inert. The getters return Color.Empty and the
		/// setters discard the value, so assigning them changes nothing. The highlight comes only
		/// from HiliteToSelectCssClass and HiliteToUnselectCssClass.
		/// </summary>
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.HiliteToSelectCssClass property, which defaults to \"DES_MSCHiliteToSelect\" in the file MultiSelCalendar.css. Transfer the color from here to the color attribute of that style sheet class.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(typeof(Color), "")]
		public Color xHiliteRangeSelectColor {
			get { return Color.Empty; }
			set { }
		}
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.HiliteToUnselectCssClass property, which defaults to \"DES_MSCHiliteToUnselect\" in the file MultiSelCalendar.css. Transfer the color from here to the color attribute of that style sheet class.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(typeof(Color), "")]
		public Color xHiliteRangeUnselectColor {
			get { return Color.Empty; }
			set { }
		}
		#endregion


		#region Properties - Current Date
		/// <summary>
		/// When using the CurrentDate field, this text is shown when there are no dates selected.
		/// </summary>
		[
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("When using the CurrentDate field, this text is shown when there are no dates selected."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 100),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_NoSel {
			get { return fCurrentDateLabel_NoSel; }
			set { fCurrentDateLabel_NoSel = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: CurrentDateLabel_NoSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xCurrentDateLabel_NoSel {
			get { return ""; }
			set { CurrentDateLabel_NoSel = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to CurrentDateLabel_NoSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to CurrentDateLabel_NoSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 101),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_NoSelLookupID {
			get { return fCurrentDateLabel_NoSelLookupID; }
			set { fCurrentDateLabel_NoSelLookupID = value; }
		}
		public virtual string GetLookedUpCurrentDateLabel_NoSel() {
			if ( fLookedupCurrentDateLabel_NoSel == null)
				fLookedupCurrentDateLabel_NoSel = StringLookup.StringIDLookup(
					CurrentDateLabel_NoSelLookupID,
					CurrentDateLabel_NoSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupCurrentDateLabel_NoSel;
		}


		/// <summary>
		/// When using the CurrentDate field, this text is shown when there is one date selected. The token {FIRSTDATE} is replaced by the
		/// selected date.
		/// </summary>
		[
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue("{DATE}"),
		System.ComponentModel.Description("When using the CurrentDate field, this text is shown when there is one date selected. The token {FIRSTDATE} is replaced by the selected date."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 110),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_OneSel {
			get { return fCurrentDateLabel_OneSel;}
			set { fCurrentDateLabel_OneSel = value.Trim();}
		}

		#region ObsoleteSetter
		[Obsolete("New property name: CurrentDateLabel_OneSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xCurrentDateLabel_OneSel {
			get { return ""; }
			set { CurrentDateLabel_OneSel = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to CurrentDateLabel_OneSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to CurrentDateLabel_OneSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 111),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_OneSelLookupID {
			get { return fCurrentDateLabel_OneSelLookupID; }
			set { fCurrentDateLabel_OneSelLookupID = value; }
		}
		public virtual string GetLookedUpCurrentDateLabel_OneSel() {
			if ( fLookedupCurrentDateLabel_OneSel == null)
				fLookedupCurrentDateLabel_OneSel = StringLookup.StringIDLookup(
					CurrentDateLabel_OneSelLookupID,
					CurrentDateLabel_OneSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupCurrentDateLabel_OneSel;
		}


		/// <summary>
		/// When using the CurrentDate field, this text is shown when there are multiple dates selected.
		/// Use the tokens {FIRSTDATE}, {LASTDATE}, and {COUNT}.
		/// </summary>
		[
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue("{COUNT} selected"),
		System.ComponentModel.Description("When using the CurrentDate field, this text is shown when there are multiple dates selected. Use the tokens {FIRSTDATE}, {LASTDATE}, and {COUNT}."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 120),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_MultiSel {
			get { return fCurrentDateLabel_MultiSel; }
			set { fCurrentDateLabel_MultiSel = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: CurrentDateLabel_MultiSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xCurrentDateLabel_MultiSel {
			get { return ""; }
			set { CurrentDateLabel_MultiSel = value; }
		}
		#endregion

		/// <summary>
		/// Alternative to CurrentDateLabel_MultiSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to CurrentDateLabel_MultiSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 121),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string CurrentDateLabel_MultiSelLookupID {
			get { return fCurrentDateLabel_MultiSelLookupID; }
			set { fCurrentDateLabel_MultiSelLookupID = value; }
		}
		public virtual string GetLookedUpCurrentDateLabel_MultiSel() {
			if ( fLookedupCurrentDateLabel_MultiSel == null)
				fLookedupCurrentDateLabel_MultiSel = StringLookup.StringIDLookup(
					CurrentDateLabel_MultiSelLookupID,
					CurrentDateLabel_MultiSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupCurrentDateLabel_MultiSel;
		}

		/// <summary>
		/// When using the CurrentDateLabel_MultiSel, the tokens {FIRSTDATE} and {LASTDATE} use this to format the date. It allows the date
		/// to be much shorter than the format supplied by CurrentDateFormat.
		/// </summary>
		[
		System.ComponentModel.Category("Current Date View"),
		System.ComponentModel.DefaultValue(DateFormat.ShortNoYear),
		System.ComponentModel.Description("When using the CurrentDateLabel_MultiSel, the tokens {FIRSTDATE} and {LASTDATE} use this to format the date. It allows the date to be much shorter than the format supplied by CurrentDateFormat."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 15),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual DateFormat CurrentDateFormatMultiSel {
			get { return fCurrentDateFormatMultiSel; }
			set { fCurrentDateFormatMultiSel = value; }
		}
		
		#region ObsoleteSetter
		[Obsolete("New property name: CurrentDateFormatMultiSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(DateFormat.ShortNoYear) ]
		public DateFormat xCurrentDateFormatMultiSel {
			get { return DateFormat.ShortNoYear; }
			set { CurrentDateFormatMultiSel = value; }
		}
		#endregion
		#endregion

		#region Properties - Message Center
		/// <summary>
		/// Shows the Message Center in the footer.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue(true),
		System.ComponentModel.Description("Shows the Message Center in the footer."),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 0)
		]
		public virtual bool ShowMessageCenter {
			get {
				return fShowMessageCenter;
			}
			set {
				fShowMessageCenter = value;
			}
		}

		#region ObsoleteSetter
		[Obsolete("New property name: ShowMessageCenter. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(true) ]
		public bool xShowMessageCenterB {
			get { return true; }
			set { ShowMessageCenter = value; }
		}
		#endregion


		/// <summary>
		/// When true, the Message Center is enclosed in a FieldSet with the Legend using MessageCenterTitle.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("When true, the Message Center is enclosed in a FieldSet with the Legend using MessageCenterTitle."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 10)
		]
		public virtual bool MessageCenterInFieldSet {
			get { return fMessageCenterInFieldSet; }
			set { fMessageCenterInFieldSet = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterInFieldSet. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool xMessageCenterInFieldSetB {
			get { return false; }
			set { MessageCenterInFieldSet = value; }
		}
		#endregion

		/// <summary>
		/// The title of the message center, shown as a row above the message text.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("The title of the message center, shown as a row above the message text."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 20),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterTitle {
			get { return fMessageCenterTitle; }
			set { fMessageCenterTitle = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterTitle. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterTitle {
			get { return ""; }
			set { MessageCenterTitle = value; }
		}
		#endregion

		/// <summary>
		/// Alternative to MessageCenterTitle used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterTitle used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 21),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterTitleLookupID {
			get { return fMessageCenterTitleLookupID; }
			set { fMessageCenterTitleLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterTitle() {
			if ( fLookedupMessageCenterTitle == null)
				fLookedupMessageCenterTitle = StringLookup.StringIDLookup(
					MessageCenterTitleLookupID,
					MessageCenterTitle,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterTitle;
		}
		

		/// <summary>
		/// The style sheet class name applied to the enclosure for the Message Center. The default "DES_MSCMessageCenter" is in MultiSelectionCalendar.css.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("DES_MSCMessageCenter"),
		System.ComponentModel.Description("The style sheet class name applied to the enclosure for the Message Center. The default \"DES_MSCMessageCenter\" is in MultiSelectionCalendar.css."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 30),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterCssClass {
			get { return fMessageCenterCssClass; }
			set { fMessageCenterCssClass = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterCssClass. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterCssClass {
			get { return ""; }
			set { MessageCenterCssClass = value; }
		}
		#endregion


		/// <summary>
		/// The style sheet class name applied to the title row of the Message Center. The default "DES_MSCMessageCenterTitle" is in MultiSelectionCalendar.css.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("DES_MSCMessageCenterTitle"),
		System.ComponentModel.Description("The style sheet class name applied to the title row of the Message Center. The default \"DES_MSCMessageCenterTitle\" is in MultiSelectionCalendar.css."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 40),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterTitleCssClass {
			get { return fMessageCenterTitleCssClass; }
			set { fMessageCenterTitleCssClass = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterTitleCssClass. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterTitleCssClass {
			get { return ""; }
			set { MessageCenterTitleCssClass = value; }
		}
		#endregion


		/// <summary>
		/// The Style Sheet class name applied to the Body section of the Message Center. The default "DES_MSCMessageCenterBody" is in MultiSelectionCalendar.css.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("DES_MSCMessageCenterBody"),
		System.ComponentModel.Description("The Style Sheet class name applied to the Body section of the Message Center. The default \"DES_MSCMessageCenterBody\" is in MultiSelectionCalendar.css."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 50),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterBodyCssClass {
			get { return fMessageCenterBodyCssClass; }
			set { fMessageCenterBodyCssClass = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterBodyCssClass. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterBodyCssClass {
			get { return ""; }
			set { MessageCenterBodyCssClass = value; }
		}
		#endregion


		/// <summary>
		/// The horizontal alignment applied to the contents of the Message center.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(System.Web.UI.WebControls.HorizontalAlign.NotSet),
		System.ComponentModel.Description("The horizontal alignment applied to the contents of the Message center."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 60)
		]
		public virtual System.Web.UI.WebControls.HorizontalAlign MessageCenterHorizontalAlign {
			get { return fMessageCenterHorizontalAlign; }
			set { fMessageCenterHorizontalAlign = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterHorizontalAlign. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(System.Web.UI.WebControls.HorizontalAlign.NotSet) ]
		public System.Web.UI.WebControls.HorizontalAlign xMessageCenterHorizontalAlign {
			get { return System.Web.UI.WebControls.HorizontalAlign.NotSet; }
			set { MessageCenterHorizontalAlign = value; }
		}
		#endregion

		#region Message Center - Messages
		/// <summary>
		/// Message shown in the Message Center when there are no selections.
		/// Gives the user instructions on making selections.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click on dates to toggle their selection."),
		System.ComponentModel.Description("Message shown in the Message Center when there are no selections. Gives the user instructions on making selections."),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 100),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNoSel {
			get { return fMessageCenterNoSel; }
			set { fMessageCenterNoSel = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNoSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNoSel {
			get { return ""; }
			set { MessageCenterNoSel = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNoSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNoSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 101),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNoSelLookupID {
			get { return fMessageCenterNoSelLookupID; }
			set { fMessageCenterNoSelLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNoSel() {
			if ( fLookedupMessageCenterNoSel == null)
				fLookedupMessageCenterNoSel = StringLookup.StringIDLookup(
					MessageCenterNoSelLookupID,
					MessageCenterNoSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNoSel;
		}
		

		/// <summary>
		/// Message shown in the Message Center when there is one date selected.
		/// Supports the tokens {CLEAR} and {DATE}.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click on dates to toggle their selection."),
		System.ComponentModel.Description("Message shown in the Message Center when there is one date selected. Supports the tokens {CLEAR} and {DATE}."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 110),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterOneSel {
			get { return fMessageCenterOneSel; }
			set { fMessageCenterOneSel = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterOneSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterOneSel {
			get { return ""; }
			set { MessageCenterOneSel = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterOneSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterOneSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 111),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterOneSelLookupID {
			get { return fMessageCenterOneSelLookupID; }
			set { fMessageCenterOneSelLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterOneSel() {
			if ( fLookedupMessageCenterOneSel == null)
				fLookedupMessageCenterOneSel = StringLookup.StringIDLookup(
					MessageCenterOneSelLookupID,
					MessageCenterOneSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterOneSel;
		}


		/// <summary>
		/// Message shown in the Message Center when there are multiple dates selected.
		/// Supports the tokens {CLEAR}, {FIRSTDATE}, {LASTDATE}, and {COUNT}.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click on dates to toggle their selection. Click {CLEAR} to clear all selections."),
		System.ComponentModel.Description("Message shown in the Message Center when there are multiple dates selected. Supports the tokens {CLEAR}, {FIRSTDATE}, {LASTDATE}, and {COUNT}."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 120),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterMultiSel {
			get { return fMessageCenterMultiSel; }
			set { fMessageCenterMultiSel = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterMultiSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterMultiSel {
			get { return ""; }
			set { MessageCenterMultiSel = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterMultiSel used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterMultiSel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 121),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterMultiSelLookupID {
			get { return fMessageCenterMultiSelLookupID; }
			set { fMessageCenterMultiSelLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterMultiSel() {
			if ( fLookedupMessageCenterMultiSel == null)
				fLookedupMessageCenterMultiSel = StringLookup.StringIDLookup(
					MessageCenterMultiSelLookupID,
					MessageCenterMultiSel,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterMultiSel;
		}
		

		/// <summary>
		/// Message shown in the Message Center when there are multiple dates selected.
		/// Supports the tokens {CLEAR}, {FIRSTDATE}, and {TOGGLEDDATE}.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("SHIFT+Click to extend the selection from the last date clicked."),
		System.ComponentModel.Description("Message shown in the Message Center when there are multiple dates selected. Supports the tokens {CLEAR}, {FIRSTDATE}, and {TOGGLEDDATE}."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 130),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterShiftKey {
			get { return fMessageCenterShiftKey; }
			set { fMessageCenterShiftKey = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterShiftKey. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterShiftKey {
			get { return ""; }
			set { MessageCenterShiftKey = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterShiftKey used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterShiftKey used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 131),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterShiftKeyLookupID {
			get { return fMessageCenterShiftKeyLookupID; }
			set { fMessageCenterShiftKeyLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterShiftKey() {
			if ( fLookedupMessageCenterShiftKey == null)
				fLookedupMessageCenterShiftKey = StringLookup.StringIDLookup(
					MessageCenterShiftKeyLookupID,
					MessageCenterShiftKey,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterShiftKey;
		}
		

		/// <summary>
		/// Message shown in the Message Center when the user attempts to exceed MaximumSelectedDates.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("<span style='color:red'>Do not select more than {MAXIMUM} dates.</span><br />"),
		System.ComponentModel.Description("Message shown in the Message Center when the user attempts to exceed MaximumSelectedDates."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 140),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterMaxExceeded {
			get { return fMessageCenterMaxExceeded; }
			set { fMessageCenterMaxExceeded = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterMaxExceeded. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterMaxExceeded {
			get { return ""; }
			set { MessageCenterMaxExceeded = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterMaxExceeded used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterMaxExceeded used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 141),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterMaxExceededLookupID {
			get { return fMessageCenterMaxExceededLookupID; }
			set { fMessageCenterMaxExceededLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterMaxExceeded() {
			if ( fLookedupMessageCenterMaxExceeded == null)
				fLookedupMessageCenterMaxExceeded = StringLookup.StringIDLookup(
					MessageCenterMaxExceededLookupID,
					MessageCenterMaxExceeded,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterMaxExceeded;
		}

		#endregion

		#region Message Center - Next Click
		/// <summary>
		/// Describes which date will be selected when the user clicks.
		/// The token {DATE} shows the date to be selected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click to select {DATE}."),
		System.ComponentModel.Description("Describes which date will be selected when the user clicks. The token {DATE} shows the date to be selected."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 200),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextOneSelection {
			get { return fMessageCenterNextOneSelection; }
			set { fMessageCenterNextOneSelection = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextOneSelection. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextOneSelection {
			get { return ""; }
			set { MessageCenterNextOneSelection = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNextOneSelection used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNextOneSelection used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 201),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextOneSelectionLookupID {
			get { return fMessageCenterNextOneSelectionLookupID; }
			set { fMessageCenterNextOneSelectionLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNextOneSelection() {
			if ( fLookedupMessageCenterNextOneSelection == null)
				fLookedupMessageCenterNextOneSelection = StringLookup.StringIDLookup(
					MessageCenterNextOneSelectionLookupID,
					MessageCenterNextOneSelection,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNextOneSelection;
		}
		

		/// <summary>
		/// Describes which date will be unselected when the user clicks.
		/// The token {DATE} shows the date to be unselected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click to unselect {DATE}."),
		System.ComponentModel.Description("Describes which date will be unselected when the user clicks. The token {DATE} shows the date to be unselected."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 210),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextOneUnselection {
			get { return fMessageCenterNextOneUnselection; }
			set { fMessageCenterNextOneUnselection = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextOneUnselection. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextOneUnselection {
			get { return ""; }
			set { MessageCenterNextOneUnselection = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNextOneUnselection used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNextOneUnselection used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 211),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextOneUnselectionLookupID {
			get { return fMessageCenterNextOneUnselectionLookupID; }
			set { fMessageCenterNextOneUnselectionLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNextOneUnselection() {
			if ( fLookedupMessageCenterNextOneUnselection == null)
				fLookedupMessageCenterNextOneUnselection = StringLookup.StringIDLookup(
					MessageCenterNextOneUnselectionLookupID,
					MessageCenterNextOneUnselection,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNextOneUnselection;
		}
		

		/// <summary>
		/// Describes the range of dates that will be selected when the user clicks.
		/// The tokens {FIRSTDATE} and {LASTDATE} show the date range to be selected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click to select from {FIRSTDATE} to {LASTDATE}."),
		System.ComponentModel.Description("Describes the range of dates that will be selected when the user clicks. The tokens {FIRSTDATE} and {LASTDATE} show the date range to be selected."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 220),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextMultiSelection {
			get { return fMessageCenterNextMultiSelection; }
			set { fMessageCenterNextMultiSelection = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextMultiSelection. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextMultiSelection {
			get { return ""; }
			set { MessageCenterNextMultiSelection = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNextMultiSelection used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNextMultiSelection used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 221),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextMultiSelectionLookupID {
			get { return fMessageCenterNextMultiSelectionLookupID; }
			set { fMessageCenterNextMultiSelectionLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNextMultiSelection() {
			if ( fLookedupMessageCenterNextMultiSelection == null)
				fLookedupMessageCenterNextMultiSelection = StringLookup.StringIDLookup(
					MessageCenterNextMultiSelectionLookupID,
					MessageCenterNextMultiSelection,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNextMultiSelection;
		}
		

		/// <summary>
		/// Describes the range of dates that will be unselected when the user clicks.
		/// The tokens {FIRSTDATE} and {LASTDATE} show the date range to be unselected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click to unselect from {FIRSTDATE} to {LASTDATE}."),
		System.ComponentModel.Description("Describes the range of dates that will be unselected when the user clicks. The tokens {FIRSTDATE} and {LASTDATE} show the date range to be unselected."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 230),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextMultiUnselection {
			get { return fMessageCenterNextMultiUnselection; }
			set { fMessageCenterNextMultiUnselection = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextMultiUnselection. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextMultiUnselection {
			get { return ""; }
			set { MessageCenterNextMultiUnselection = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNextMultiUnselection used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNextMultiUnselection used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 231),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextMultiUnselectionLookupID {
			get { return fMessageCenterNextMultiUnselectionLookupID; }
			set { fMessageCenterNextMultiUnselectionLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNextMultiUnselection() {
			if ( fLookedupMessageCenterNextMultiUnselection == null)
				fLookedupMessageCenterNextMultiUnselection = StringLookup.StringIDLookup(
					MessageCenterNextMultiUnselectionLookupID,
					MessageCenterNextMultiUnselection,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNextMultiUnselection;
		}
		

		/// <summary>
		/// Describes the day of week that will be toggled when clicking on a Day of week header.
		/// The token {DOW} shows the day of week name.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("Click to toggle {DOW}."),
		System.ComponentModel.Description("Describes the day of week that will be toggled when clicking on a Day of week header. The token {DOW} shows the day of week name."),
		System.ComponentModel.Localizable(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 240),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextDOW {
			get { return fMessageCenterNextDOW; }
			set { fMessageCenterNextDOW = value; }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextDOW. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextDOW {
			get { return ""; }
			set { MessageCenterNextDOW = value; }
		}
		#endregion


		/// <summary>
		/// Alternative to MessageCenterNextDOW used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MessageCenterNextDOW used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 241),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextDOWLookupID {
			get { return fMessageCenterNextDOWLookupID; }
			set { fMessageCenterNextDOWLookupID = value; }
		}
		public virtual string GetLookedUpMessageCenterNextDOW() {
			if ( fLookedupMessageCenterNextDOW == null)
				fLookedupMessageCenterNextDOW = StringLookup.StringIDLookup(
					MessageCenterNextDOWLookupID,
					MessageCenterNextDOW,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMessageCenterNextDOW;
		}
		

		/// <summary>
		/// The style sheet class name applied to enclosure for the Next Click description in the
		/// Message Center. The default "DES_MSCMessageCenterNextClick" is in MultiSelectionCalendar.css.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue("DES_MSCMessageCenterNextClick"),
		System.ComponentModel.Description("The style sheet class name applied to enclosure for the Next Click description in the Message Center. The default \"DES_MSCMessageCenterNextClick\" is in MultiSelectionCalendar.css."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.SometimesUsed, 250),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MessageCenterNextClickCssClass {
			get { return fMessageCenterNextClickCssClass; }
			set { fMessageCenterNextClickCssClass = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterNextClickCssClass. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMessageCenterNextClickCssClass {
			get { return ""; }
			set { MessageCenterNextClickCssClass = value; }
		}
		#endregion

		#endregion

		#region Message Center - Date Format
		/// <summary>
		/// The format used in the {DATE} token shown in the message center when there is one date selected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(DateFormat.Short),
		System.ComponentModel.Description("The format used in the {DATE} token shown in the message center when there is one date selected."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 300)
		]
		public virtual DateFormat MessageCenterDateFormat {
			get { return fMessageCenterDateFormat; }
			set { fMessageCenterDateFormat = value; }
		}
		
		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterDateFormat. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(DateFormat.Short) ]
		public DateFormat xMessageCenterDateFormat {
			get { return DateFormat.Short; }
			set { MessageCenterDateFormat = value; }
		}
		#endregion

		/// <summary>
		/// The format used in the {DATE}, {FIRSTDATE}, and {LASTDATE} tokens shown in
		/// the message center when there are multiple dates selected.
		/// </summary>
		[
		System.ComponentModel.Category("Message Center"),
		System.ComponentModel.DefaultValue(DateFormat.ShortNoYear),
		System.ComponentModel.Description("The format used in the {DATE}, {FIRSTDATE}, and {LASTDATE} tokens shown in the message center when there are multiple dates selected."),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 310)
		]
		public virtual DateFormat MessageCenterDateFormatMultiSel {
			get { return fMessageCenterDateFormatMultiSel; }
			set { fMessageCenterDateFormatMultiSel = value; }
		}
		
		#region ObsoleteSetter
		[Obsolete("New property name: MessageCenterDateFormatMultiSel. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue(DateFormat.ShortNoYear) ]
		public DateFormat xMessageCenterDateFormatMultiSel {
			get { return DateFormat.ShortNoYear; }
			set { MessageCenterDateFormatMultiSel = value; }
		}
		#endregion
		#endregion
		#endregion

		#region Properties - Text
		#region Other
		/// <summary>
		/// When MaximumSelectedDates is exceeded and this string is assigned, an alert appears with this string
		/// as the message. The token {MAXIMUM} is replaced by MaximumSelectedDates.
		/// </summary>
		[
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.DefaultValue("Do not select more than {MAXIMUM} dates."),
		System.ComponentModel.Description("When MaximumSelectedDates is exceeded and this string is assigned, an alert appears with this string as the message. The token {MAXIMUM} is replaced by MaximumSelectedDates."),
		System.ComponentModel.Localizable(true),
		System.ComponentModel.NotifyParentProperty(true),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.Recommended, 400),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MaxExceededAlert {
			get { return fMaxExceededAlert; }
			set { fMaxExceededAlert = value.Trim(); }
		}

		#region ObsoleteSetter
		[Obsolete("New property name: MaxExceededAlert. This name still works for SET but not for GET.")]
		[ System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never) ]
		[ System.ComponentModel.Browsable(false) ]
		[ System.ComponentModel.DefaultValue("") ]
		public string xMaxExceededAlert {
			get { return ""; }
			set { MaxExceededAlert = value; }
		}
		#endregion

		/// <summary>
		/// Alternative to MaxExceededAlert used to lookup from resources, database or files using the key defined here.
		/// String must be stored in the String Lookup System Group: DateTime
		/// </summary>
		[
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Alternative to MaxExceededAlert used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
		GarlaNia.DES.OrderedPropertyTabRules(GarlaNia.DES.OrderedPropertyTabImportance.RarelyUsed, 401),
		System.ComponentModel.Editor(typeof(StringTypeEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public virtual string MaxExceededAlertLookupID {
			get { return fMaxExceededAlertLookupID; }
			set { fMaxExceededAlertLookupID = value; }
		}
		public virtual string GetLookedUpMaxExceededAlert() {
			if ( fLookedupMaxExceededAlert == null)
				fLookedupMaxExceededAlert = StringLookup.StringIDLookup(
					MaxExceededAlertLookupID,
					MaxExceededAlert,
					StringLookup.StringLookupGroup.DateTime  );
			return fLookedupMaxExceededAlert;
		}
		#endregion
		#endregion
		#region Ignored Properties
		/// <summary>
		/// Left, Positioning, Top and ZOrder are overridden only to add Browsable(false), which
		/// hides them from the property grid. Each accessor forwards to the base class unchanged.
		/// </summary>
		[ System.ComponentModel.Browsable(false) ]
		public override System.Web.UI.WebControls.Unit Left {
			get { return base.Left; }
			set { base.Left = value; }
		}

		[ System.ComponentModel.Browsable(false) ]
		public override Positioning Positioning {
			get { return base.Positioning; }
			set { base.Positioning = value; }
		}
		
		[ System.ComponentModel.Browsable(false) ]
		public override Unit Top {
			get { return base.Top; }
			set { base.Top = value; }
		}

		[ System.ComponentModel.Browsable(false) ]
		public override int ZOrder {
			get { return base.ZOrder; }
			set { base.ZOrder = value; }
		}
		#endregion

		#region Fields
		/// <summary>
		/// Pixels that DefaultWeekNumberColWidth adds to the week-number column width when week or
		/// month toggle buttons occupy that column.
		/// </summary>
		protected const int cDefaultWeekToggleButtonWidth = 15;

		/// <summary>
		/// Holds the selection. LoadViewState may replace this instance with one read from view
		/// state, so code should reach the collection through this field or SelectedDates when it
		/// needs it, not through an older reference.
		/// </summary>
		protected SelectedDatesCollection fSelectedDates = new SelectedDatesCollection();

		protected object fDataSource;
		protected string fDataMember = "";
		protected string fDataField = "";

		protected bool fRangeMode;
		protected int fMaximumSelectedDates;
		/// <summary>
		/// Set to true by PostBackOn_DateChange and ToggleRange when a click would go past
		/// MaximumSelectedDates. SetupMainObjectProperties does not read it; SetupMessageCenter
		/// checks it and then puts MessageCenterMaxExceeded at the start of the body. This class
		/// only ever sets it to true.
		/// </summary>
		protected bool fMaximumExceededB;
		protected bool fSelectWeeks;

		protected string fSelectWeeksImageUrl = "{APPEARANCE}/Date And Time/ToggleWeekSolidGray.GIF";

		protected string fSelectWeeksText = "&gt;";
		protected string fSelectWeeksTextLookupID = "";
		/// <summary>
		/// Cache for GetLookedUpSelectWeeksText, null until the first call. Each fLookedup field
		/// below plays the same role for its matching GetLookedUp method.
		/// </summary>
		protected string fLookedupSelectWeeksText;
		protected string fSelectWeeksToolTip = "Toggle this week";
		protected string fSelectWeeksToolTipLookupID = "";
		protected string fLookedupSelectWeeksToolTip;
		protected string fSelectWeeksSeparator = "&nbsp;";
		protected bool fSelectMonth;

		protected string fSelectMonthImageUrl = "{APPEARANCE}/Date And Time/ToggleMonthSolidGray.GIF";

		protected string fSelectMonthText = "+";
		protected string fSelectMonthTextLookupID = "";
		protected string fLookedupSelectMonthText;
		protected string fSelectMonthToolTip = "Toggle this month";
		protected string fSelectMonthToolTipLookupID = "";
		protected string fLookedupSelectMonthToolTip;
		protected string fSelectMonthSeparator = "<br />";
		protected bool fSelectDOW;

		protected string fSelectDOWImageUrl = "{APPEARANCE}/Date And Time/ToggleDOWSolidGray.GIF";

		protected string fSelectDOWText = "v";
		protected string fSelectDOWTextLookupID = "";
		protected string fLookedupSelectDOWText;
		protected string fSelectDOWToolTip = "Toggle this day of the week";
		protected string fSelectDOWToolTipLookupID = "";
		protected string fLookedupSelectDOWToolTip;
		protected string fSelectDOWSeparator = "<br />";
		protected bool fSelectOnlyCurrentMonthForWeekOrDOW;
		protected bool fUnselectOthersFirst;
		protected bool fShiftKeyForRange = true;

		/// <summary>
		/// Matches DefaultValue(48) on MonthsLimit. SetMinMax reads the field directly, so the
		/// range check in the setter does not apply to this initial value.
		/// </summary>
		protected int fMonthsLimit = 48;
		protected bool fSelectSingleDates = true;

		#region HiliteRange
		protected string fHiliteToSelectCssClass = "DES_MSCHiliteToSelect";
		protected string fHiliteToUnselectCssClass = "DES_MSCHiliteToUnselect";
		#endregion
		protected string fCurrentDateLabel_NoSel = "";
		protected string fCurrentDateLabel_NoSelLookupID = "";
		protected string fLookedupCurrentDateLabel_NoSel;
		protected string fCurrentDateLabel_OneSel = "{DATE}";
		protected string fCurrentDateLabel_OneSelLookupID = "";
		protected string fLookedupCurrentDateLabel_OneSel;
		protected string fCurrentDateLabel_MultiSel = "{COUNT} selected";
		protected string fCurrentDateLabel_MultiSelLookupID = "";
		protected string fLookedupCurrentDateLabel_MultiSel;
		protected DateFormat fCurrentDateFormatMultiSel = DateFormat.ShortNoYear;
		protected bool fShowMessageCenter = true;
		protected bool fMessageCenterInFieldSet;
		protected string fMessageCenterTitle = "";
		protected string fMessageCenterTitleLookupID = "";
		protected string fLookedupMessageCenterTitle;
		protected string fMessageCenterCssClass = "DES_MSCMessageCenter";
		protected string fMessageCenterTitleCssClass = "DES_MSCMessageCenterTitle";
		protected string fMessageCenterBodyCssClass = "DES_MSCMessageCenterBody";
		protected System.Web.UI.WebControls.HorizontalAlign fMessageCenterHorizontalAlign;
		protected string fMessageCenterNoSel = "Click on dates to toggle their selection.";
		protected string fMessageCenterNoSelLookupID = "";
		protected string fLookedupMessageCenterNoSel;
		protected string fMessageCenterOneSel = "Click on dates to toggle their selection.";
		protected string fMessageCenterOneSelLookupID = "";
		protected string fLookedupMessageCenterOneSel;
		protected string fMessageCenterMultiSel = "Click on dates to toggle their selection. Click {CLEAR} to clear all selections.";
		protected string fMessageCenterMultiSelLookupID = "";
		protected string fLookedupMessageCenterMultiSel;
		protected string fMessageCenterShiftKey = "SHIFT+Click to extend the selection from the last date clicked.";
		protected string fMessageCenterShiftKeyLookupID = "";
		protected string fLookedupMessageCenterShiftKey;
		protected string fMessageCenterMaxExceeded = "<span style='color:red'>Do not select more than {MAXIMUM} dates.</span><br />";
		protected string fMessageCenterMaxExceededLookupID = "";
		protected string fLookedupMessageCenterMaxExceeded;
		protected string fMessageCenterNextOneSelection = "Click to select {DATE}.";
		protected string fMessageCenterNextOneSelectionLookupID = "";
		protected string fLookedupMessageCenterNextOneSelection;
		protected string fMessageCenterNextOneUnselection = "Click to unselect {DATE}.";
		protected string fMessageCenterNextOneUnselectionLookupID = "";
		protected string fLookedupMessageCenterNextOneUnselection;
		protected string fMessageCenterNextMultiSelection = "Click to select from {FIRSTDATE} to {LASTDATE}.";
		protected string fMessageCenterNextMultiSelectionLookupID = "";
		protected string fLookedupMessageCenterNextMultiSelection;
		protected string fMessageCenterNextMultiUnselection = "Click to unselect from {FIRSTDATE} to {LASTDATE}.";
		protected string fMessageCenterNextMultiUnselectionLookupID = "";
		protected string fLookedupMessageCenterNextMultiUnselection;
		protected string fMessageCenterNextDOW = "Click to toggle {DOW}.";
		protected string fMessageCenterNextDOWLookupID = "";
		protected string fLookedupMessageCenterNextDOW;
		protected string fMessageCenterNextClickCssClass = "DES_MSCMessageCenterNextClick";
		protected DateFormat fMessageCenterDateFormat;
		protected DateFormat fMessageCenterDateFormatMultiSel = DateFormat.ShortNoYear;
		protected string fMaxExceededAlert = "Do not select more than {MAXIMUM} dates.";
		protected string fMaxExceededAlertLookupID = "";
		protected string fLookedupMaxExceededAlert;

		/// <summary>
		/// Anchor for range work: the last date a click selected or unselected, or MinValue when
		/// there is none. Range clicks in PostBackOn_DateChange extend or trim from it.
		/// PostBackOn_SelectDate shows its month, and it round-trips through the fourth part of the
		/// hidden value.
		/// </summary>
		protected DateTime fLastDateToggled = DateTime.MinValue;
		/// <summary>
		/// True when the toggle at fLastDateToggled selected that date, false when it unselected
		/// it. GetHiddenDataFields marks false with a trailing dash, and ConvertFormFieldToProperty
		/// reads that dash back.
		/// </summary>
		protected bool fLastDateSelected;

		/// <summary>
		/// Set in OnPreRender: true when the message center is shown and at least one next-click
		/// text is non-empty. The next-click values are registered for the client only while it is
		/// true.
		/// </summary>
		private bool fUseMessageCenterForNextClick = true;
		#region HiliteRange
		/// <summary>
		/// Set in OnPreRender from the two highlight class names. When both are empty, HRSC and
		/// HRUC are not registered.
		/// </summary>
		private bool fUseHiliteRange = true;
		#endregion
		
		/// <summary>
		/// Month index of MinDate, counted as Year*12 + Month-1. Set by SetMinMax and restored from
		/// view state. Month 3 of year 10 gives 10*12+2 = 122. Bitmask number i in the hidden field
		/// covers month fFirstMonthCount + i.
		/// </summary>
		private int fFirstMonthCount;
		/// <summary>
		/// Number of months from MinDate's month to MaxDate's month inclusive, which is also the
		/// number of bitmasks in the hidden field. It stays zero until SetMinMax runs or view state
		/// restores it. SetMinMax treats zero as a sign that the bounds still need computing.
		/// </summary>
		private int fTotalMonthsCount;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// 
		/// </summary>
		public MultiSelectionCalendar() {
		}
		#endregion

		#region SetLastDateToggled
		/// <summary>
		/// Sets the date last toggled and whether that toggle selected it.
		/// </summary>
		public void SetLastDateToggled(DateTime pDate, bool pSelected) {
			// Sets the anchor pair that GetHiddenDataFields writes and that range clicks and
			// PostBackOn_SelectDate read. Passing MinValue leaves the last-toggled part of the
			// hidden value empty.
			fLastDateToggled = pDate;
			fLastDateSelected = pSelected;
		}
		#endregion

		#region Overrides - GetDefaultWeekNumberColWidth
		/// <summary>
		/// Widens the base width by cDefaultWeekToggleButtonWidth when week or month toggles share
		/// the column, so a base width of 20 pixels becomes 35.
		/// </summary>
		protected override int DefaultWeekNumberColWidth() {
			int lPixels;
			lPixels = base.DefaultWeekNumberColWidth();
			if ( SelectWeeks || SelectMonth )
				lPixels += cDefaultWeekToggleButtonWidth;
			return lPixels;
		}
		#endregion
		#region DataSource operations
		 /// <summary>
		 /// Adds one date per data item without clearing first, so a direct call appends to the
		 /// current selection; OnDataBinding clears before calling it. Throws when DataField is
		 /// empty, because each item needs a field name to read.
		 /// </summary>
		 public virtual void AppendDataSourceToSelectedDates() {
			if ( DataField.Length == 0 )
				throw new Exception("DataField must be assigned when using the DataSource.");

			System.Collections.IEnumerable lenum;
			// Globals.GetResolvedDataSource combines DataSource and DataMember into an enumerable.
			// A null result leaves the selection untouched.
			lenum = Globals.GetResolvedDataSource( DataSource, DataMember );

			if ( lenum != null ) {
				object lValue;
				DateTime ldate;
				foreach( object item in lenum ) {
					//if its a string, its useless
					if ( ! (item is string) ) {
						lValue = DataBinder.GetPropertyValue(item, DataField);
						
						// The field value goes through Globals.NormalizeDate. A MinValue result
						// counts as no date and is not added.
						ldate = Globals.NormalizeDate(lValue);
						if ( ldate != DateTime.MinValue )
							SelectedDates.Add(ldate);
					}
				}
			}
		}

		/// <summary>
		/// Loads the control with data from DataSource.
		/// The SelectedDates collection is emptied and filled with the data.
		/// </summary>
		protected override void OnDataBinding(System.EventArgs e) {
			// The base handler runs first, then the selection is replaced with the dates from
			// DataSource. When DataSource is null the current selection is left as it was.
			base.OnDataBinding(e);
			if ( DataSource != null ) {
				SelectedDates.Clear();
				AppendDataSourceToSelectedDates();
			}
		}
		#endregion
		#region GetSelectedDateRanges
		/// <summary>
		/// Returns an array list of SelectedDateRanges instances. Each item lists the first and last date
		/// selected in a string of dates that go to the end of a month, the entire month,
		/// or to the beginning of a month. They never span over more than a month.
		/// This is a utility for converting the selections to a database form.
		/// </summary>
		public virtual void GetSelectedDateRanges(ArrayList pList) {
			// Walks the dates in collection order and starts a new range when a date is more than
			// one day after the previous one or falls in a different month. Example: 1, 2, 3 and 5 March give 1–3 March and 5–5
			// March. This relies on the collection being in ascending order.
			pList.Clear();
			if ( fSelectedDates.Count > 0 ) {
				DateTime ldLast = DateTime.MinValue;
				DateTime ldFirst = DateTime.MinValue;
				int li;
				for ( li = 0; li < fSelectedDates.Count; li++ ) {
					DateTime ldDate;
					ldDate = (DateTime) fSelectedDates[li];
					if ( li == 0 ) {
						ldFirst = ldDate;
					}
					else if ( ldLast.AddDays( 1 ) < ldDate || ldLast.Month != ldDate.Month ) {
						pList.Add( new SelectedDateRange( ldFirst, ldLast ) );
						ldFirst = ldDate;
					}
					ldLast = ldDate;
				}
				// The last open range is added after the loop. A single selected date yields one
				// range that starts and ends on that date.
				pList.Add( new SelectedDateRange( ldFirst, ldLast ) );
			}
		}
		#endregion
		#region MinDate, MaxDate, MonthsLimit Checking
		/// <summary>
		/// Computes the selectable window and the month counters the hidden field depends on.
		/// MinDate and MaxDate are recomputed only on the first request, when fIgnorePostBack is
		/// set, or while fTotalMonthsCount is still zero. On other postbacks the bounds already
		/// held are kept, and only the counters are refreshed from fMinDate and fMaxDate.
		/// </summary>
		protected virtual void SetMinMax() {
			if ( ! Page.IsPostBack || fIgnorePostBack || fTotalMonthsCount == 0 ) {
				// Today's date is clamped into MinDate..MaxDate. It is used only when both bounds
				// are unset, as the centre of the generated window.
				DateTime ldTodaysDate = TodaysDate;
				if ( ldTodaysDate == DateTime.MinValue )
					ldTodaysDate = DateTime.Today;
				if ( ldTodaysDate < MinDate )
					ldTodaysDate = MinDate;
				if ( MaxDate != DateTime.MinValue && ldTodaysDate > MaxDate )
					ldTodaysDate = MaxDate;

				// There are four cases. Neither bound set: MinDate is today minus MonthsLimit/2
				// months, using integer division so 49 gives 24, and MaxDate is MinDate plus
				// MonthsLimit. Only MaxDate set: MinDate is MaxDate minus MonthsLimit. Only
				// MinDate set: MaxDate is MinDate plus MonthsLimit. Both set: MaxDate is pulled in
				// when it lies more than MonthsLimit months after MinDate, so MinDate always takes
				// priority.
				if ( MinDate == DateTime.MinValue ) {
					if ( MaxDate == DateTime.MinValue ) {
						MinDate = ldTodaysDate.AddMonths( - (fMonthsLimit / 2) );
						MaxDate = MinDate.AddMonths( fMonthsLimit );
					}
					else {
						MinDate = MaxDate.AddMonths( - fMonthsLimit );
					}
				}
				else {
					if ( MaxDate == DateTime.MinValue ) {
						MaxDate = MinDate.AddMonths( fMonthsLimit );
					}
					else {
						DateTime ldMax = MinDate;
						if ( ldMax.AddMonths(fMonthsLimit) < MaxDate ) {
							MaxDate = MinDate.AddMonths( fMonthsLimit );
						}
					}
				}
			}
			// Counting months as Year*12 + Month-1 makes consecutive months differ by 1, even
			// across a year end. With MinDate at month count 122 and MaxDate 48 months later at
			// 170, fTotalMonthsCount is 170-122+1 = 49.
			fFirstMonthCount = fMinDate.Year * 12 + (fMinDate.Month - 1);
			int liEndMonth = fMaxDate.Year * 12 + ( fMaxDate.Month - 1 );
			fTotalMonthsCount = liEndMonth - fFirstMonthCount + 1;
		}
		#endregion
		#region OnPreRender
		/// <summary>
		/// The property-conflict check and the window computation run only when an HTTP context
		/// exists. RangeMode together with SelectDOW throws here, before anything renders. The two
		/// flags that SetupMainObjectProperties reads are set before the base call.
		/// </summary>
		protected override void OnPreRender( EventArgs e ) {
			if ( HttpContext.Current != null ) {
				//Confirm no conflicting properties
				if ( this.RangeMode && this.SelectDOW )
					throw new Exception("Property conflict. Cannot have both RangeMode=true and SelectDOW=true on " + this.UniqueID + ".");

				// Sets the window and the month counters that GetHiddenDataFields and
				// GetSelectRangeScript depend on.
				SetMinMax();
			}

			// The five next-click texts are looked up here, which also fills their caches.
			fUseMessageCenterForNextClick = this.ShowMessageCenter
				&& ( GetLookedUpMessageCenterNextDOW().Length > 0
				|| GetLookedUpMessageCenterNextMultiSelection().Length > 0
				|| GetLookedUpMessageCenterNextMultiUnselection().Length > 0
				|| GetLookedUpMessageCenterNextOneSelection().Length > 0
				|| GetLookedUpMessageCenterNextOneUnselection().Length > 0 );

			#region HiliteRange
			// Highlighting is on when at least one of the two class names is non-empty.
			fUseHiliteRange = HiliteToSelectCssClass.Length > 0 || HiliteToUnselectCssClass.Length > 0;
			#endregion
			
			base.OnPreRender( e );
		}
		#endregion

		#region Overrides - File Manager and Client Scripts
		/// <summary>
		/// Adds the MultiSelectionCalendar style sheet after the base sheets.
		/// </summary>
		protected override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
			base.SetupStyleSheetFiles (pStyleSheetManager);
			pStyleSheetManager.Include(StyleSheetFiles.MultiSelectionCalendar);
		}
		/// <summary>
		/// Registers the MSCalendar and CalendarCmds script files after the base scripts.
		/// </summary>
		protected override void RegisterScriptFiles(ScriptFileManager pScriptFileManager) {
			base.RegisterScriptFiles (pScriptFileManager);
			pScriptFileManager.Register(ScriptFileManager.ScriptFiles.MSCalendar);
			pScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalendarCmds);
		}
		#endregion

		#region Overrides - Set up Scripts
		#region CSS Class conversions to client
		/// <summary>
		/// Passes each message-center class name through PrepCssClassForBrowser and writes the
		/// result back through the property setters, which trim it. SetupMessageCenter and the
		/// registered MCNCss value then read the converted names.
		/// </summary>
		protected override void FixCssClassProperties() {
			base.FixCssClassProperties();
			this.MessageCenterTitleCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( this.MessageCenterTitleCssClass, this);
			this.MessageCenterBodyCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( this.MessageCenterBodyCssClass, this);
			this.MessageCenterCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( this.MessageCenterCssClass, this);
			this.MessageCenterNextClickCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( this.MessageCenterNextClickCssClass, this);
		}
		#endregion
		
		#region SetupMainObjectProperties - part of SetupClientScripts
		/// <summary>
		/// Publishes the calendar's settings to the client object as short named values, after the
		/// base values. Flags go through RegisterValue with 1, RegisterTrueAsOne or
		/// RegisterBoolAsInt. Several keys are written only when the matching feature is on.
		/// </summary>
		protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder) {
			base.SetupMainObjectProperties (pScriptBuilder);

			//Main object
			pScriptBuilder.RegisterValue("MSC", 1);
			pScriptBuilder.RegisterTrueAsOne("RngMd", this.RangeMode);
			pScriptBuilder.RegisterValue("MaxSel", this.MaximumSelectedDates);
			// SelCMO is sent as false in RangeMode, whatever SelectOnlyCurrentMonthForWeekOrDOW
			// says. ToggleRange likewise drops that rule in RangeMode once dates are selected.
			pScriptBuilder.RegisterBoolAsInt("SelCMO", this.SelectOnlyCurrentMonthForWeekOrDOW && !this.RangeMode);

			// When week toggles are on but week numbers are hidden, WeekNumberCssClass is still
			// sent. The week toggle button effects registered below also use that class.
			if ( SelectWeeks ) {
				pScriptBuilder.RegisterValue("SelWk", 1);
				if ( ! this.ShowWeekNumbers )
					pScriptBuilder.RegisterStringWhenAssigned("WNCss", this.WeekNumberCssClass);
			}
			if ( SelectMonth )
				pScriptBuilder.RegisterValue("SelMth", 1);
			if ( SelectDOW )
				pScriptBuilder.RegisterValue("SelDOW", 1);
			if ( ! SelectSingleDates )
				pScriptBuilder.RegisterValue("NoSelDC", 1);

			// UnselectOthersFirst is sent as UnselF outside RangeMode and as UnselR in RangeMode.
			// This matches the server, which clears every date before a click only outside
			// RangeMode.
			if ( UnselectOthersFirst && ! RangeMode )
				pScriptBuilder.RegisterValue("UnselF", 1);
			else if ( UnselectOthersFirst )
				pScriptBuilder.RegisterValue("UnselR", 1);

			pScriptBuilder.RegisterTrueAsOne("NoSft", ! ShiftKeyForRange);


			// The current-date labels and the multi-selection date format are sent only when
			// CurrentDatePlacement is non-zero.
			if ( CurrentDatePlacement != 0 ) {
				pScriptBuilder.RegisterValue("CDL0", this.GetLookedUpCurrentDateLabel_NoSel());
				pScriptBuilder.RegisterValue("CDL1", this.GetLookedUpCurrentDateLabel_OneSel());
				pScriptBuilder.RegisterValue("CDL2", this.GetLookedUpCurrentDateLabel_MultiSel());
				ClientSideCultureInfo.AddDateFormatToScriptBuilder(this.CurrentDateFormatMultiSel, 
					"CDPat2", "CDFmt2", pScriptBuilder, fDESPage.CultureInfo.DateTimeFormat);

			}
			
			// The message texts go to the client already resolved through their lookup IDs. Tokens
			// other than {MAXIMUM} are left in place.
			if ( ShowMessageCenter ) {
				pScriptBuilder.RegisterValue("MCD0", this.GetLookedUpMessageCenterNoSel() );
				pScriptBuilder.RegisterValue("MCD1", this.GetLookedUpMessageCenterOneSel() );
				pScriptBuilder.RegisterValue("MCD2", this.GetLookedUpMessageCenterMultiSel() );
				// The shift-key hint is left out in RangeMode, and SetupMessageCenter leaves it
				// out there too.
				if ( ! RangeMode )
					pScriptBuilder.RegisterValue("MCDSK", this.GetLookedUpMessageCenterShiftKey() );
				// {MAXIMUM} is filled on the server, so with MaximumSelectedDates at 5 the client
				// receives the message with 5 already in place.
				pScriptBuilder.RegisterValue("MCDEX", this.GetLookedUpMessageCenterMaxExceeded().Replace("{MAXIMUM}",this.MaximumSelectedDates.ToString()) );
				ClientSideCultureInfo.AddDateFormatToScriptBuilder(this.MessageCenterDateFormat, 
					"MCDPat", "MCDFmt", pScriptBuilder, fDESPage.CultureInfo.DateTimeFormat);
				ClientSideCultureInfo.AddDateFormatToScriptBuilder(this.MessageCenterDateFormatMultiSel, 
					"MCDPat2", "MCDFmt2", pScriptBuilder, fDESPage.CultureInfo.DateTimeFormat);

				// The clear link is built only when ClearButtonText has text. Its label is
				// ClearCommandName, and it calls DES_CALSetNoSelection with this ClientID.
				if ( ClearButtonText.Length > 0 )
					pScriptBuilder.RegisterValue("MCDClear", "<a href=\"javascript:DES_CALSetNoSelection('" + this.ClientID + "',false,true);\">" + ClearCommandName + "</a>");
				
				// MCNOn is registered as 1 first. Each of the five next-click texts and the
				// next-click class are then sent only when non-empty.
				if ( fUseMessageCenterForNextClick ) {
					pScriptBuilder.RegisterValue("MCNOn", 1);	
					if ( this.GetLookedUpMessageCenterNextOneSelection().Length > 0 )
						pScriptBuilder.RegisterValue("MCN1S", this.GetLookedUpMessageCenterNextOneSelection());		
					if ( this.GetLookedUpMessageCenterNextOneUnselection().Length > 0 )
						pScriptBuilder.RegisterValue("MCN1U", this.GetLookedUpMessageCenterNextOneUnselection());		
					if ( this.GetLookedUpMessageCenterNextMultiSelection().Length > 0 )
						pScriptBuilder.RegisterValue("MCN2S", this.GetLookedUpMessageCenterNextMultiSelection());		
					if ( this.GetLookedUpMessageCenterNextMultiUnselection().Length > 0 )
						pScriptBuilder.RegisterValue("MCN2U", this.GetLookedUpMessageCenterNextMultiUnselection());		
					if ( this.GetLookedUpMessageCenterNextDOW().Length > 0 )
						pScriptBuilder.RegisterValue("MCNDOW", this.GetLookedUpMessageCenterNextDOW());		

					if ( fMessageCenterNextClickCssClass.Length > 0 )
						pScriptBuilder.RegisterValue("MCNCss", fMessageCenterNextClickCssClass);
				}
			}

			
			if ( this.GetLookedUpMaxExceededAlert().Length > 0 )
				pScriptBuilder.RegisterValue("MaxSelMsg", this.GetLookedUpMaxExceededAlert().Replace("{MAXIMUM}",this.MaximumSelectedDates.ToString()));

			#region HiliteRange
			// Highlight class names are sent with a leading space, for example "
			// DES_MSCHiliteToSelect". When only one name is set, the other is sent as an empty
			// string.
			if ( fUseHiliteRange ) {
				if ( HiliteToSelectCssClass.Length > 0 )
					pScriptBuilder.RegisterValue("HRSC", " " + HiliteToSelectCssClass); 
				else
					pScriptBuilder.RegisterValue("HRSC", ""); 
				if ( HiliteToUnselectCssClass.Length > 0 )
					pScriptBuilder.RegisterValue("HRUC", " " + HiliteToUnselectCssClass); 
				else
					pScriptBuilder.RegisterValue("HRUC", ""); 
			}
			#endregion

			// InitMSCEv is 1 only when ClientSideCreatesHTML is None. That is the same case in
			// which SetupDayCellForClientSide attaches day-cell events on the server.
			pScriptBuilder.RegisterBoolAsInt("InitMSCEv", this.ClientSideCreatesHTML == ClientSideCreatesHTML.None );
			
			// When fServerSideHTML is false, the toggle texts, tooltips, separators and button
			// effects are sent as values. Each of the three blocks runs only if its Select flag is
			// on.
			if ( ! this.fServerSideHTML ) {
				if ( this.SelectWeeks ) {
					pScriptBuilder.RegisterStringWhenAssigned("MSWTxt", this.GetLookedUpSelectWeeksText());
					pScriptBuilder.RegisterStringWhenAssigned("MSWTT", this.GetLookedUpSelectWeeksToolTip());
					pScriptBuilder.RegisterStringWhenAssigned("MSWSep", this.SelectWeeksSeparator);
					ButtonEffects.CreateBEOScript(pScriptBuilder, "MSWBEO", this.SelectWeeksImageUrl, WeekNumberCssClass, true, fDESPage);
				}
				if ( this.SelectMonth ) {
					pScriptBuilder.RegisterStringWhenAssigned("MSMTxt", this.GetLookedUpSelectMonthText());
					pScriptBuilder.RegisterStringWhenAssigned("MSMTT", this.GetLookedUpSelectMonthToolTip());
					pScriptBuilder.RegisterStringWhenAssigned("MSMSep", this.SelectMonthSeparator);
					ButtonEffects.CreateBEOScript(pScriptBuilder, "MSMBEO", this.SelectMonthImageUrl, WeekNumberCssClass, true, fDESPage);
				}
				if ( this.SelectDOW ) {
					pScriptBuilder.RegisterStringWhenAssigned("MSDTxt", this.GetLookedUpSelectDOWText());
					pScriptBuilder.RegisterStringWhenAssigned("MSDTT", this.GetLookedUpSelectDOWToolTip());
					pScriptBuilder.RegisterStringWhenAssigned("MSDSep", this.SelectDOWSeparator);
					ButtonEffects.CreateBEOScript(pScriptBuilder, "MSDBEO", this.SelectDOWImageUrl, DayHeaderCellCssClass, true, fDESPage);
				}
			}
		}
		#endregion
		#endregion
		#region SetupWeekRows
		protected override void SetupWeekRows() {
			base.SetupWeekRows();
		}
		#endregion
		#region Client-Side -
		#region SetupCommandsArea
		/// <summary>
		/// The message center is built right after the base command area.
		/// </summary>
		protected override void SetupCommandsArea() {
			base.SetupCommandsArea();
			SetupMessageCenter();
		}
		#endregion
		#region SetupMessageCenter
		/// <summary>
		/// Renders the initial message-center HTML into a new row of a footer table; nothing is
		/// added when fShowMessageCenter is false. The text depends on the selection count at
		/// render time. Tokens are substituted on the server, and the body div gets the id
		/// ClientID_MsgBody.
		/// </summary>
		protected virtual void SetupMessageCenter() {
			if ( fShowMessageCenter ) {
				fFooterContainer.Visible = true;
				// The table comes from CreateHeaderOrFooterRow with the suffix _MsgCenter, inside
				// fFooterContainer, which is made visible first.
				Table lTable = CreateHeaderOrFooterRow(fFooterContainer, "_MsgCenter");
				lTable.Visible = true;
				lTable.Parent.Parent.Visible = true;	//make wrapper table and container panel visible

				TableRow lRow;
				TableCell lCell;
				lRow = new TableRow();
				lTable.Rows.Add(lRow);
				lCell = new TableCell();
				lCell.HorizontalAlign = fMessageCenterHorizontalAlign;
				lCell.CssClass = fMessageCenterCssClass;
				lRow.Cells.Add(lCell);

				System.Text.StringBuilder lBuilder = new StringBuilder(500);
				// With MessageCenterInFieldSet the title becomes a legend inside a fieldset that
				// also wraps the body; otherwise the title is a plain div above the body. An empty
				// looked-up title adds no title element in either case.
				if ( MessageCenterInFieldSet ) {
					lBuilder.Append("<fieldset>");
					if(this.GetLookedUpMessageCenterTitle().Length > 0) {
						lBuilder.Append("<legend class='");
						lBuilder.Append(MessageCenterTitleCssClass);
						lBuilder.Append("'>");
						lBuilder.Append(this.GetLookedUpMessageCenterTitle());
						lBuilder.Append("</legend>");
					}
				}
				else {
					if(this.GetLookedUpMessageCenterTitle().Length > 0) {
						lBuilder.Append("<div class='");
						lBuilder.Append(MessageCenterTitleCssClass);
						lBuilder.Append("'>");
						lBuilder.Append(this.GetLookedUpMessageCenterTitle());
						lBuilder.Append("</div>");
					}
				}
				
				// The body div id is ClientID followed by _MsgBody.
				lBuilder.Append("<div id='");
				lBuilder.Append(this.ClientID);
				lBuilder.Append("_MsgBody' class='");
				lBuilder.Append(MessageCenterBodyCssClass);
				lBuilder.Append("'>");
				// The max-exceeded notice comes first inside the body, before the normal message,
				// with {MAXIMUM} already filled.
				if ( fMaximumExceededB )
					lBuilder.Append(this.GetLookedUpMessageCenterMaxExceeded().Replace("{MAXIMUM}", this.MaximumSelectedDates.ToString()));
				if ( SelectedDates.Count == 0 ) {
					lBuilder.Append(this.GetLookedUpMessageCenterNoSel());
				}
				else if ( SelectedDates.Count == 1 ) {
					lBuilder.Append(this.GetLookedUpMessageCenterOneSel());
					// With one date, the shift-key hint follows the message unless RangeMode is on
					// or client scripts cannot be output. {TOGGLEDDATE} is filled from
					// fLastDateToggled in MessageCenterDateFormat.
					if ( ! this.RangeMode && this.CanOutputClientSideScripts() ) {
						lBuilder.Append(" ");
						string lsStr = this.GetLookedUpMessageCenterShiftKey();
						if ( lsStr.IndexOf("{") > -1 )
							lsStr = lsStr.Replace("{TOGGLEDDATE}", fLastDateToggled.ToString( ClientSideCultureInfo.GetDateFormatPattern(this.MessageCenterDateFormat,fDESPage.CultureInfo.DateTimeFormat)));
						lBuilder.Append(lsStr);
					}
				}
				else {
					lBuilder.Append(this.GetLookedUpMessageCenterMultiSel());
					// With several dates the hint also requires UnselectOthersFirst to be false,
					// and {TOGGLEDDATE} uses MessageCenterDateFormatMultiSel instead.
					if ( ! this.RangeMode && this.CanOutputClientSideScripts() && ! this.UnselectOthersFirst ) {
						lBuilder.Append(" ");
						string lsStr = this.GetLookedUpMessageCenterShiftKey();
						if ( lsStr.IndexOf("{") > -1 )
							lsStr = lsStr.Replace("{TOGGLEDDATE}", fLastDateToggled.ToString( ClientSideCultureInfo.GetDateFormatPattern(this.MessageCenterDateFormatMultiSel,fDESPage.CultureInfo.DateTimeFormat)));
						lBuilder.Append(lsStr);
					}
				}
				lBuilder.Append("</div>");

				if ( MessageCenterInFieldSet )
					lBuilder.Append("</fieldset>");
					
				string lsValue = lBuilder.ToString();
				#region Substitutions
				// Substitution runs over the whole built string, title included, and only when a
				// brace appears. With 3 dates and the default multi-selection text, {COUNT}
				// becomes 3.
				if ( lsValue.IndexOf("{") > -1 ) { 
					lsValue = lsValue.Replace("{COUNT}", SelectedDates.Count.ToString());
					// {CLEAR} becomes a server postback link with argument _Clear, unlike the
					// client-side link registered as MCDClear. It is replaced only when
					// ClearButtonText has text.
					if ( ClearButtonText.Length > 0 ) {
						string lsLinkText = "<a href=\"javascript:" +
							this.Page.ClientScript.GetPostBackEventReference(this,"_Clear") + "\">" +
							ClearCommandName + "</a>";
						lsValue = lsValue.Replace("{CLEAR}", lsLinkText);
					}
					// With one date, {DATE} and {FIRSTDATE} get the same text in
					// MessageCenterDateFormat.
					if ( SelectedDates.Count == 1 ) {
						string lsDate = SelectedDate.ToString(ClientSideCultureInfo.GetDateFormatPattern(this.MessageCenterDateFormat, fDESPage.CultureInfo.DateTimeFormat));
						lsValue = lsValue.Replace("{DATE}", lsDate);
						lsValue = lsValue.Replace("{FIRSTDATE}", lsDate);
					}
					else if ( SelectedDates.Count > 0 ) {
						// With several dates, {DATE} and {FIRSTDATE} both show element 0 and
						// {LASTDATE} shows the last element, all in
						// MessageCenterDateFormatMultiSel.
						string lsFormat = ClientSideCultureInfo.GetDateFormatPattern(this.MessageCenterDateFormatMultiSel,fDESPage.CultureInfo.DateTimeFormat);
						string lsDate = ((DateTime)fSelectedDates[0]).ToString(lsFormat);
						lsValue = lsValue.Replace("{FIRSTDATE}", lsDate);
						lsValue = lsValue.Replace("{DATE}", lsDate);
						lsValue = lsValue.Replace("{LASTDATE}", ((DateTime)fSelectedDates[fSelectedDates.Count-1]).ToString(lsFormat));
					}
				}
				#endregion
				// Added as a LiteralControl, so the text is emitted as raw HTML. Message texts may
				// carry markup, like the span in the default max-exceeded message.
				lCell.Controls.Add(new LiteralControl(lsValue));
			}
		}
		#endregion
		#region Client Script DOM method names
		/// <summary>
		/// Each override returns the name of a DES_MSC client function that the base class uses in
		/// place of its own for that operation.
		/// </summary>
		protected override string GetMethodName_IsSelD() {
			return "DES_MSCIsSelDate";
		}
		protected override string GetMethodName_SetDV() {
			return "DES_MSCSetDV";
		}
		protected override string GetMethodName_GetDV() {
			return "DES_MSCGetDV";
		}
		protected override string GetMethodName_GetDL() {
			return "DES_MSCGetDateLbl";
		}
		protected override string GetMethodName_HasClSl() {
			return "DES_MSCHasCellSel";
		}
		protected override string GetMethodName_IsClSl() {
			return "DES_MSCIsCellSel";
		}
		protected override string GetMethodName_SetClSl() {
			return "DES_MSCSetCellSel";
		}
		protected override string GetMethodName_ClearClSl() {
			return "DES_MSCClearCellSel";
		}
		protected override string GetMethodName_FirstClSl() {
			return "DES_MSCFirstClSl";
		}
		#endregion
		#endregion

		#region Overrides - Support Calendar (SaveControlState/RestoreControlState)
		/// <summary>
		/// Rebuilds SelectedDates from the hidden field that GetHiddenDataFields writes. Returns
		/// false when the field is absent. Throws when the field is present but empty or cannot be
		/// decoded. Otherwise returns true only when the checksum rebuilt from the decoded dates
		/// differs from the checksum sent back.
		/// </summary>
		protected override bool ConvertFormFieldToProperty()
		{
			base.ConvertFormFieldToProperty();
			long llChecksum = 0;
			long llChecksumPass = 0;
			// The form key uses UniqueID, which matches the name attribute GetHiddenDataFields
			// writes; the id attribute uses ClientID.
			string lsVal = Page.Request.Form[this.UniqueID + "_SelDates"];
			if ( lsVal != null && lsVal.Length > 0 ) {
				// Cleared before parsing, so a value that fails to decode leaves the collection
				// empty when the exception propagates.
				SelectedDates.Clear();
				try	{
					string[] larrSel = lsVal.Split('|');
					// At least six parts are required: five header parts plus one month mask. Part
					// 4, the date count, is not read here.
					if ( larrSel.Length <= 5 )
						throw new Exception("The hidden field " + this.UniqueID + "_SelDates has too few elements.");
					//first item is checksum, second is the 1st month count, third, is the total months count, 4th is the date of the last toggled date
					llChecksumPass = Convert.ToInt64(larrSel[0]);
					int liFMC = Convert.ToInt32(larrSel[1]);
					int liTMC = Convert.ToInt32(larrSel[2]);
					// Part 3 is empty when nothing was toggled. Otherwise it is Y-M-D after a
					// selection or Y-M-D- after an unselection. Splitting on '-' gives three
					// pieces, or four with an empty last piece, so three pieces means the date was
					// selected.
					if ( larrSel[3].Length == 0 ) {
						fLastDateToggled = DateTime.MinValue;
						fLastDateSelected = false;
					}
					else {
						string[] larrD = larrSel[3].Split('-');
						fLastDateSelected = larrD.Length == 3;
						fLastDateToggled = new DateTime(Convert.ToInt32(larrD[0]), Convert.ToInt32(larrD[1]), Convert.ToInt32(larrD[2]));
					}
					int li;
					int liDayCount = 1;
					// Part 5 onward holds one mask per month. Bit b set means day b+1 is selected,
					// so a mask of 5 (bits 0 and 2) selects days 1 and 3. Masks written as 0 are
					// skipped without parsing.
					for (li = 5; li < larrSel.Length; li++) {
						if ( larrSel[li] != "0" ) {
							uint luiSel = Convert.ToUInt32( larrSel[li] );
							for ( int lbi = 0; lbi < 31; lbi++ ) {
								if ( (luiSel & ((long)1 << lbi)) != 0 ) {
									// Mask i belongs to month count i-5 plus the first month
									// count, which is turned back into year = count/12 and month =
									// count%12+1. Count 122 gives year 10, month 3. A bit for a
									// day the month lacks, such as day 31 in a 30-day month, makes
									// the DateTime constructor throw, and the catch below wraps
									// that error.
									int liMonth = li - 5 + liFMC;
									int liYear = liMonth / 12;
									DateTime ldDate = new DateTime( liYear, liMonth % 12 + 1, lbi + 1 );
									SelectedDates.Add( ldDate );
									try	{
										// Uses the same checksum recipe as GetHiddenDataFields:
										// absolute Ticks plus the running position, counted from
										// 1. If the addition raises OverflowException, the sum is
										// negated instead.
										llChecksum += Math.Abs( ldDate.Ticks ) + liDayCount;
									}
									catch(OverflowException) {
										llChecksum = -llChecksum;
									}
									liDayCount++;
								}
							}
						}
					}
				}
				catch(Exception e) {
					// Any failure while decoding, including the too-few-parts check and parse
					// errors, is wrapped in one exception with the original as the inner
					// exception.
					throw new Exception("The user has illegally modified the selected date value of the Calendar that was passed back to the server.", e);
				}
			}
			else if ( lsVal == null ) {
				//Calendar may be out of the view
				return false;
			}
			else {
				// A present but empty field is rejected outright; only a missing field returns
				// false and leaves the selection untouched.
				throw new Exception("The hidden field " + this.UniqueID + "_SelDates has been tampered with.");
			}
			// For decoded dates d1..dn, the expected checksum is the sum of their Ticks plus
			// 1+2+...+n. A match returns false.
			if ( llChecksum != llChecksumPass )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Serialises the selection into a hidden input as checksum|first month count|total
		/// months|last toggled|date count, followed by one mask per month. The mask array is sized
		/// by fTotalMonthsCount, so SetMinMax must already have set the window. Example: a
		/// three-month window, no toggle yet, and days 1 and 3 selected in the middle month give
		/// C|F|3||2|0|5|0. Here C is the checksum and F is fFirstMonthCount.
		/// </summary>
		protected override string GetHiddenDataFields()
		{
			//Store it as a bit array for each month. The bit array is the day of month
			uint[] larrDates = new uint[fTotalMonthsCount];
			uint li;
			for ( li = 0; li < fTotalMonthsCount; li++ )
				larrDates[li] = 0;
			long llChecksum = 0;
			int liDayCount = 1;	//used to drive point count algorithm for checksum
			foreach( DateTime dt in this.SelectedDates ) {
				// A date outside the window gives an index below zero or at least
				// fTotalMonthsCount and is skipped: no bit, no checksum share, no count.
				// ConvertFormFieldToProperty clears the collection and rebuilds only from the
				// masks, so such dates are not restored on the next postback.
				int liIndex = dt.Year * 12 + (dt.Month - 1) - fFirstMonthCount;
				if ( liIndex >= 0 && liIndex < fTotalMonthsCount ) {
					// Day d sets bit d-1, so days 1 to 31 fit in the 32-bit mask.
					larrDates[liIndex] = larrDates[liIndex] | ((uint)1 << (dt.Day - 1));
					try	{
						// Each written date adds its absolute Ticks plus its position 1, 2, 3 and
						// so on. The positions always sum to n(n+1)/2, so apart from the overflow
						// path the total does not depend on collection order. That lets it match
						// the value ConvertFormFieldToProperty rebuilds in ascending month and day
						// order.
						llChecksum += Math.Abs( dt.Ticks ) + liDayCount;
					}
					catch(OverflowException) {
						llChecksum = -llChecksum;
					}
					liDayCount++;
				}
			}
			System.Text.StringBuilder sb = new StringBuilder(1000);
			sb.AppendFormat("<input type='hidden' id='{0}_SelDates' name='{1}_SelDates' ", this.ClientID, this.UniqueID);
			sb.Append("value='");
			sb.Append(llChecksum);
			sb.Append("|");
			sb.Append(fFirstMonthCount);
			sb.Append("|");
			sb.Append(fTotalMonthsCount);
			sb.Append("|");
			// The last toggled date is written as Year-Month-Day without zero padding, with a
			// trailing dash when the toggle unselected it. Nothing is written when it is MinValue,
			// which leaves that part empty.
			if ( fLastDateToggled != System.DateTime.MinValue ) {
				sb.Append(fLastDateToggled.Year);
				sb.Append("-");
				sb.Append(fLastDateToggled.Month);
				sb.Append("-");
				sb.Append(fLastDateToggled.Day);
				if ( ! this.fLastDateSelected )
					sb.Append("-");
			}
			sb.Append("|");
			// liDayCount started at 1, so liDayCount-1 is the number of dates actually written
			// into the masks.
			sb.Append(liDayCount - 1);
			//Now output all the bit arrays for each month
			for ( li = 0; li < fTotalMonthsCount; li++ ) {
				sb.Append("|");
				sb.Append(larrDates[li]);
			}
			sb.Append("' />\n");

			return sb.ToString();
		}

		/// <summary>
		/// There is a selection for a Goto Date (clicking on a cell). Return switches needed to display the new month view.
		/// Return true, if date is valid (its a selectable date, etc).
		/// </summary>
		protected override bool PostBackOn_SelectDate( ref DateTime pViewedMonth ) {
			// With no toggled date there is nothing to show and false is returned. Otherwise the
			// viewed month becomes the month of the last toggled date, whether that toggle
			// selected or unselected it.
			if ( fLastDateToggled == System.DateTime.MinValue )
				return false;
			pViewedMonth = fLastDateToggled;
			return true;
		}
		
		/// <summary>
		/// The date has been changed by the postback event. Return true if it changed.
		/// This assumes the user is trying to toggle the date.
		///		
		/// Note: The Date Picker Dialog also sets the date from the user and calls DateChanged.
		/// Programmers that override this must take into account when
		/// the event is not a result of the user clicked on a cell. Check PopupManager.DateSetExternally,
		/// OR don't depend on check the event.
		/// </summary>
		protected override bool PostBackOn_DateChange(DateTime pSelectedDate) {
			// Toggles one clicked date and always reports a change. Outside RangeMode it adds or
			// removes just that date. In RangeMode, once a selection and an anchor exist, it
			// removes the span between anchor and click, or fills toward the click from the nearer
			// end of the range, so the selection stays contiguous. MaximumSelectedDates stops
			// additions and sets fMaximumExceededB.
			bool lbChanged = false;

			// Clearing first outside RangeMode means the Contains test below is always false, so
			// every click selects. Clicking an already selected date leaves it as the only
			// selection.
			if ( UnselectOthersFirst && ! RangeMode )
				SelectedDates.Clear();

			if ( SelectedDates.Contains( pSelectedDate ) ) {
				//toggle it off
				if ( ! RangeMode || SelectedDates.Count == 1 || fLastDateToggled == DateTime.MinValue ) {
					// Removes just the clicked date when RangeMode is off, when it is the only
					// date, or when there is no anchor. The anchor moves to the removed date, or
					// to MinValue once the selection is empty.
					SelectedDates.Remove( pSelectedDate );
					//Changed the selection and the cell is NOT a date cell
					fLastDateSelected = false;
					fLastDateToggled = SelectedDates.Count > 0 ? pSelectedDate : DateTime.MinValue; 
				}
				else {
					// Range removal from the anchor to the clicked date inclusive, walking up or
					// down. Example: days 3 to 10 selected with the anchor on 10. Clicking 6 walks
					// 10, 9, 8, 7, 6, leaves 3 to 5, and puts the anchor on 6.
					bool lbUp = pSelectedDate >= fLastDateToggled;
					int liIncDec = lbUp ? 1 : -1;
					DateTime ld;
					for ( ld = fLastDateToggled; lbUp ? ld <= pSelectedDate : ld >= pSelectedDate; ld = ld.AddDays(liIncDec) ) {
						SelectedDates.Remove( ld );
						//Changed the selection and the cell is NOT a date cell
						fLastDateSelected = false;
						fLastDateToggled = SelectedDates.Count > 0 ? pSelectedDate : DateTime.MinValue; 
					}
				}
			}
			else {
				// With the limit already reached, nothing is added and only the flag is set, so a
				// click on an unselected date is refused.
				if ( fMaximumSelectedDates > 0 && SelectedDates.Count >= fMaximumSelectedDates ) {
					fMaximumExceededB = true;
				}
				else if ( ! RangeMode || SelectedDates.Count == 0 || fLastDateToggled == DateTime.MinValue ) {
					// A single addition applies outside RangeMode, for the first date, or when
					// there is no anchor. The clicked date becomes the anchor and is marked as
					// selected.
					SelectedDates.Add( pSelectedDate );
					//Changed the selection and the cell is a date cell
					fLastDateSelected = true;
					fLastDateToggled = pSelectedDate;
				}
				else {
					// Range filling starts at the anchor. When the click lies before the first or
					// after the last selected date, the start moves to that end so no gap appears.
					// Example: days 5 to 8 selected, anchor on 5, click on 12. The start becomes 8
					// and the walk runs 8 through 12.
					int liIncDec = (pSelectedDate >= fLastDateToggled) ? 1 : -1;
					DateTime ldStart = fLastDateToggled;
					if ( RangeMode ) {
						//Don't allow a hole in between, so extend the fLastDateToggled to
						//be the beginning of end of the range
						if ( pSelectedDate < (DateTime) SelectedDates[0] )
							ldStart = (DateTime) SelectedDates[0];
						else if ( pSelectedDate > (DateTime)SelectedDates[SelectedDates.Count-1] )
							ldStart = (DateTime)SelectedDates[SelectedDates.Count-1];
					}
					for ( DateTime ld = ldStart; (pSelectedDate >= ldStart) ? ld <= pSelectedDate : ld >= pSelectedDate; ld = ld.AddDays(liIncDec) ) {
						// The limit is checked before each addition. Once it is reached, the walk
						// stops with the anchor on the last date actually added.
						if ( fMaximumSelectedDates > 0 && SelectedDates.Count >= fMaximumSelectedDates ) {
							fMaximumExceededB = true;
							break;
						}
						SelectedDates.Add( ld );
						//Changed the selection and the cell is a date cell
						fLastDateSelected = true;
						fLastDateToggled = ld;
					}
				}
			}
			lbChanged = true;
			return lbChanged;
		}
		/// <summary>
		/// Builds the current-date text for the selection size. One date fills {DATE} through
		/// ConvertDateToCurrentDateFormat. Several dates fill {COUNT} first, then {FIRSTDATE} and
		/// {LASTDATE} in CurrentDateFormatMultiSel, but only if a brace remains. The default
		/// "{COUNT} selected" with four dates gives "4 selected".
		/// </summary>
		protected override string MakeCurrentDateFieldLabel()
		{
			if ( fSelectedDates.Count == 0 )
				return this.GetLookedUpCurrentDateLabel_NoSel();
			else if ( fSelectedDates.Count == 1 )
				return GetLookedUpCurrentDateLabel_OneSel().Replace("{DATE}",ConvertDateToCurrentDateFormat(this.SelectedDate));
			else {
				string lsText = this.GetLookedUpCurrentDateLabel_MultiSel();
				lsText = lsText.Replace("{COUNT}", fSelectedDates.Count.ToString());
				if ( lsText.IndexOf("{") > -1 ) {
					string lsFormat = ClientSideCultureInfo.GetDateFormatPattern(this.CurrentDateFormatMultiSel,fDESPage.CultureInfo.DateTimeFormat);
					lsText = lsText.Replace("{FIRSTDATE}", ((DateTime)fSelectedDates[0]).ToString( lsFormat ));
					lsText = lsText.Replace("{LASTDATE}", ((DateTime)fSelectedDates[fSelectedDates.Count-1]).ToString(lsFormat));
				}
				return lsText;
			}
		}
		#endregion

		#region Overrides - CreateWeekRows
		/// <summary>
		/// The week-number column holds the week numbers and also the week and month toggles, so
		/// any one of the three flags turns it on.
		/// </summary>
		protected override bool ShowWeekNumberColumn() {
			return fShowWeekNumbers || fSelectWeeks || fSelectMonth;
		}
		/// <summary>
		/// Adds the week toggle to one week row's number cell: a separator if week numbers are
		/// shown, then an image or the text, and a tooltip on the whole cell. pFirstDate is the
		/// row's first date and goes into the postback argument.
		/// </summary>
		protected override void AddControlToWeekNumberColumn(TableCell pCell, DateTime pFirstDate, int pRowCount, int pMonthViewOffset) {
			// For extra month views the control ID gains cMonthViewIDModifier and the offset, so
			// images in several months get distinct IDs. Offset 0 uses ID alone.
			string lsID = pMonthViewOffset == 0 ? this.ID : this.ID + cMonthViewIDModifier + pMonthViewOffset.ToString();
			string lsText = this.GetLookedUpSelectWeeksText();

			if ( SelectWeeks ) {
				if ( ShowWeekNumbers && SelectWeeksSeparator.Length > 0 )
					pCell.Controls.Add(new LiteralControl(SelectWeeksSeparator));
				if ( SelectWeeksImageUrl.Length > 0 ) {
					System.Web.UI.WebControls.Image lImage = new System.Web.UI.WebControls.Image();
					lImage.ID = lsID + "_WRI" + pRowCount.ToString();
					lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot(SelectWeeksImageUrl);
					// The text may contain HTML entities, so it is decoded for the alt text; the
					// default &gt; becomes >.
					lImage.AlternateText = System.Web.HttpUtility.HtmlDecode(lsText);
					lImage.ToolTip = GetLookedUpSelectWeeksToolTip();
					pCell.Controls.Add(lImage);
					if ( ! fInDesignModeB )
						fDESPage.RegisterButtonEffect(lImage,lImage.ImageUrl, WeekNumberCssClass, true);
				}
				else if ( lsText.Length > 0 ) {
					pCell.Controls.Add(new LiteralControl(lsText));
					if ( ! fInDesignModeB )
						fDESPage.RegisterButtonEffect(pCell, "", WeekNumberCssClass, false);
				}
				pCell.ToolTip = GetLookedUpSelectWeeksToolTip();
				// A postback handler is attached only when JavaScript is enabled and the browser
				// is not flagged SupportsCalendar. PostBackOn_ToggleGroup parses the argument
				// ToggleWeek|year|month|day.
				if ( fDESPage.JavaScriptEnabled && ! fDESPage.Browser.SupportsCalendar ) {
					string lsOnClick = "";
					lsOnClick=this.Page.ClientScript.GetPostBackEventReference(this,
						"ToggleWeek|" + pFirstDate.Year.ToString() + "|" + pFirstDate.Month.ToString() +
						"|" + pFirstDate.Day);
					pCell.Attributes.Add("onclick",lsOnClick);
				}
			}
		}

		/// <summary>
		/// Adds the month toggle to the first cell of a day-of-week header row and the weekday
		/// toggles to the day cells. Month postbacks carry pYear and pMonth as passed. Weekday
		/// postbacks first add pMonthViewOffset months.
		/// </summary>
		protected override void AddControlsToDayOfWeekHeader(TableRow pDayOfWeekRow,
			int pYear, int pMonth, int pMonthViewOffset)
		{
			string lsID = pMonthViewOffset == 0 ? this.ID : this.ID + cMonthViewIDModifier + pMonthViewOffset.ToString();
			string lsText = this.GetLookedUpSelectMonthText();

			if ( SelectMonth ) {
				// Cell 0 is the cell above the week-number column. The month toggle is placed
				// there whether or not week numbers are shown.
				TableCell lCell = pDayOfWeekRow.Cells[0];
				if ( ShowWeekNumbers && SelectMonthSeparator.Length > 0 )
					lCell.Controls.Add(new LiteralControl(SelectMonthSeparator));
				if ( SelectMonthImageUrl.Length > 0 ) {
					System.Web.UI.WebControls.Image lImage = new System.Web.UI.WebControls.Image();
					lImage.ID = lsID + "_MImg";
					lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot(SelectMonthImageUrl);
					lImage.AlternateText = System.Web.HttpUtility.HtmlDecode(lsText);
					lImage.ToolTip = GetLookedUpSelectMonthToolTip();
					lCell.Controls.Add(lImage);
					if ( ! fInDesignModeB )
						fDESPage.RegisterButtonEffect(lImage,lImage.ImageUrl, WeekNumberCssClass, true);
				}
				else if ( lsText.Length > 0 ) {
					lCell.Controls.Add(new LiteralControl(lsText));
				}
				if ( ! ShowWeekNumbers || WeekNumberColTitle.Length == 0 ) 
					lCell.VerticalAlign = VerticalAlign.Bottom;
				lCell.ToolTip = GetLookedUpSelectMonthToolTip();
				if ( fDESPage.JavaScriptEnabled && ! fDESPage.Browser.SupportsCalendar ) {
					string lsOnClick = "";
					lsOnClick=this.Page.ClientScript.GetPostBackEventReference(this,
						"ToggleMonth|" + pYear.ToString() + "|" + pMonth.ToString());
					lCell.Attributes.Add("onclick",lsOnClick);
				}
			} //If months can be selected

			if ( SelectDOW ) {
				string lsDText = this.GetLookedUpSelectDOWText();
				// A row of exactly 7 cells has no week-number cell; otherwise the first day cell
				// is at index 1. The posted column index is li minus that offset, so the first
				// weekday column is always 0.
				int liFirstDayPos = (pDayOfWeekRow.Cells.Count == 7 ? 0 : 1);
				for ( int li = liFirstDayPos; li < pDayOfWeekRow.Cells.Count; li++ ) {
					TableCell lCell = pDayOfWeekRow.Cells[li];
					if ( SelectDOWSeparator.Length > 0 )
						lCell.Controls.Add(new LiteralControl(SelectDOWSeparator));
					if ( SelectDOWImageUrl.Length > 0 ) {
						System.Web.UI.WebControls.Image lImage = new System.Web.UI.WebControls.Image();
						lImage.ID = lsID + "_DOWI" + li.ToString();
						lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot(SelectDOWImageUrl);
						lImage.AlternateText = System.Web.HttpUtility.HtmlDecode(lsDText);
						lImage.ToolTip = GetLookedUpSelectDOWToolTip();
						lCell.Controls.Add(lImage);
						if ( ! fInDesignModeB )
							fDESPage.RegisterButtonEffect(lImage,lImage.ImageUrl, DayHeaderCellCssClass, true);
					}
					else if ( lsDText.Length > 0 ) {
						lCell.Controls.Add(new LiteralControl(lsDText));
					}
					lCell.ToolTip = GetLookedUpSelectDOWToolTip();
					if ( fDESPage.JavaScriptEnabled && ! fDESPage.Browser.SupportsCalendar ) {
						string lsOnClick = "";
						// The posted month is the header month moved by pMonthViewOffset.
						// PostBackOn_ToggleGroup rebuilds the grid from that month.
						DateTime ldMonth = (new DateTime(pYear,pMonth,1)).AddMonths(pMonthViewOffset);
						lsOnClick=this.Page.ClientScript.GetPostBackEventReference(this,
							"ToggleDOW|" + ldMonth.Year.ToString() + "|" + ldMonth.Month.ToString() + 
							"|" + Convert.ToString(li - liFirstDayPos));
						lCell.Attributes.Add("onclick",lsOnClick);
					}
				}
			} //SelectDOW
		}

		/// <summary>
		/// Wires day cells only when ClientSideCreatesHTML is None. The click handler is added when
		/// single dates are selectable, and mouse-over events are added in every such case.
		/// </summary>
		protected override void SetupDayCellForClientSide(TableCell pDayCell, int pRowCount, int pDayCount, int pMonthViewOffset,
			bool pMouseOverActive, bool pCellsHaveSpacing) {

			if ( this.ClientSideCreatesHTML == ClientSideCreatesHTML.None ) {
				if ( SelectSingleDates )
					pDayCell.Attributes.Add("onclick", "DES_MSCDayEvt(event);");
				MouseOverEffects.AddEventsToControl(pDayCell,this, "DES_CALMouseOver");
			}
		}
		#endregion

		#region Overrides - GetPostBackData
		/// <summary>
		/// Handles group toggles posted as Name|args. When single-date selection is off, it also
		/// treats a bare date string as a week click. Any argument containing | returns true, and
		/// pDateChanged is set when ToggleRange changed something. False is returned only for a
		/// bare argument while SelectSingleDates is true.
		/// </summary>
		protected override bool PostBackOn_ToggleGroup(string pArgument, ref bool pDateChanged)
		{
			if ( pArgument.IndexOf("|") > -1 ) {
				string[] larrArg = pArgument.Split('|');
				switch ( larrArg[0] ) {
					case "ToggleWeek":
						// A week toggle starts at the posted first date of the row and covers 7
						// consecutive days.
						pDateChanged = ToggleRange(new DateTime(Convert.ToInt32(larrArg[1]),
							Convert.ToInt32(larrArg[2]),Convert.ToInt32(larrArg[3])),1,7) != 0;
						break;
					case "ToggleMonth":
					{
						// A month toggle covers day 1 through the last day. The last day comes
						// from adding a month and stepping back one day, so a 29-day February
						// gives 29 dates.
						DateTime ldBegin = new DateTime(Convert.ToInt32(larrArg[1]),Convert.ToInt32(larrArg[2]),1);
						DateTime ldEnd = ldBegin.AddMonths(1).AddDays(-1);
						pDateChanged = ToggleRange(ldBegin,1,ldEnd.Day) != 0;
						break;
					}
					case "ToggleDOW":
					{
						int liMonth = Convert.ToInt32(larrArg[2]);
						DateTime ldDate = new DateTime(Convert.ToInt32(larrArg[1]),liMonth,1);
						// Finds the first date in the month's grid by moving day 1 back to the
						// first day of week. Example: day 1 with position 3 and a week-start
						// position of 1 moves back 2 days. With a week-start position of 6, it
						// moves 6-3-7 = -4 days. The posted column index is then added to reach
						// the clicked weekday.
						short liFirstPos = Convert.ToInt16(ldDate.DayOfWeek);
						short liStartPos = this.GetFirstDayOfWeekPos();
						if ( liFirstPos != liStartPos ) {
							if ( liStartPos > liFirstPos )
								ldDate = ldDate.AddDays(liStartPos - liFirstPos - 7);
							else
								ldDate = ldDate.AddDays(liStartPos - liFirstPos);
						}
						DateTime ldStart = ldDate;
						int liExtra = Convert.ToInt32(larrArg[3]);
						if ( liExtra != 0 ) {
							ldStart = ldStart.AddDays(liExtra);
						}
						// Six weekly steps by default. When other months' weeks are hidden, the
						// sixth row is dropped if its first date falls outside the month, and the
						// fifth too if its first date is also outside. A 28-day month starting on
						// the first weekday gives 4 rows.
						int liRows = 6;
						if ( ! this.ShowOtherMonthWeeks ) {
							//Confirm we are not spilling into the following month's week!
							DateTime ldDateRows = ldDate.AddDays(7 * 5);
							if ( ldDateRows.Month != liMonth ) {
								liRows--;
								if ( ldDate.AddDays(7 * 4).Month != liMonth )
									liRows--;
							}
						}
						// ToggleRange with a step of 7 touches one date per row. ToggleRange
						// throws for steps other than 1 in RangeMode, and OnPreRender already
						// rejects RangeMode together with SelectDOW.
						pDateChanged = ToggleRange(ldStart,7,liRows) != 0;
						break;
					}
				} //switch
				return true;
			}
			else if ( ! SelectSingleDates ) {
				// The bare argument is parsed with Convert.ToDateTime and moved back to the start
				// of its week with the same arithmetic as ToggleDOW, then toggled for 7 days. With
				// SelectWeeks off, the argument is ignored but still reported as handled.
				if ( SelectWeeks ) {
					if ( fUnselectOthersFirst && ! fRangeMode )
						SelectedDates.Clear();
					DateTime ld = Convert.ToDateTime(pArgument);
					short liFirstPos = Convert.ToInt16(ld.DayOfWeek);
					short liStartPos = this.GetFirstDayOfWeekPos();
					if ( liFirstPos != liStartPos ) {
						if ( liStartPos > liFirstPos )
							ld = ld.AddDays(liStartPos - liFirstPos - 7);
						else
							ld = ld.AddDays(liStartPos - liFirstPos);
					}
					pDateChanged = ToggleRange( ld, 1, 7 ) != 0;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Toggles pTotalDates dates from pStartDate, stepping pAddDays days at a time. If any
		/// eligible date in the run is unselected, all eligible dates are selected; if all are
		/// already selected, they are all removed. Eligible means inside the viewed month when that
		/// rule applies and passing IsDateSelectable. In RangeMode the run is first stretched so
		/// the result stays contiguous, and the anchor moves to an end of the range.
		/// </summary>
		public virtual int ToggleRange(DateTime pStartDate, int pAddDays, int pTotalDates) {
			// In RangeMode only steps of 1 are accepted, because the range stretching below walks
			// single days.
			if ( fRangeMode && pAddDays != 1 )
				throw new ArgumentException("When using RangeMode=true, pAddDays must be 1.");

			if ( fUnselectOthersFirst && ! fRangeMode )
				SelectedDates.Clear();

			int liChanged = 0;	// 0 = unchanged, 1 = deselect occurred, 2 = select occurred
			bool lbCurrentMonth = SelectOnlyCurrentMonthForWeekOrDOW;

			//check if RangeMode and there's a gap
			DateTime ldFirst, ldLast;
			if ( fRangeMode && SelectedDates.Count > 0 ) {
				// The current-month rule is dropped in RangeMode once dates exist, so a stretched
				// run can cross months.
				lbCurrentMonth = false;
				
				ldFirst = (DateTime) SelectedDates[0];
				ldLast = (DateTime) SelectedDates[SelectedDates.Count - 1];
				// Run starting before the first selected date. If its end passes the last selected
				// date, a recursive call from the last date first toggles the part beyond. The run
				// is then redirected to walk backward from the first selected date down to
				// pStartDate. Example: 10 to 12 selected and a week from 5. Since 5+7 = 12 is not
				// past 12, the walk runs 10, 9, ..., 5, six dates.
				if ( pStartDate < ldFirst ) {
					DateTime ld = pStartDate.AddDays(pTotalDates);
					if ( ld > ldLast ) {
						//must first extend selection through gap
						if ( ToggleRange(ldLast, 1, ld.Subtract(ldLast).Days) > 0 )
							liChanged = 2;
					}
					//will handle extended range
					pTotalDates = ldFirst.Subtract(pStartDate).Days + 1;
					pAddDays = -1;	//move down the list
					pStartDate = ldFirst;
				}
				else if ( pStartDate > ldLast ) {
					// Run starting after the last selected date: it is stretched back to start at
					// that date, covering the gap. Example: 1 to 3 selected and a week from 8
					// gives 5+7 = 12 dates, 3 through 14.
					pTotalDates = pStartDate.Subtract(ldLast).Days + pTotalDates;
					pStartDate = ldLast;
				}
				else if ( pStartDate < ldLast && pStartDate > ldFirst ) { 
					// Run starting inside the range: it is lengthened to reach the last selected
					// date. Example: 1 to 20 selected and a week from 5 grows to 16 dates, 5
					// through 20. Since all of those are selected they are removed, leaving 1 to 4
					// contiguous.
					if ( ldLast.Subtract(pStartDate).Days + 1 > pTotalDates )
						pTotalDates = ldLast.Subtract(pStartDate).Days + 1;
				}
			}

			//if one or more of the dates are not selected, make them selected
			//If all dates are selected, toggle them
			bool lbSelectMode = true;
			// This pass only decides the mode. It stops at the first eligible unselected date and
			// chooses selection. If there is no such date the flag stays true and the run is
			// removed.
			DateTime ld2 = pStartDate;
			for ( int li = 0; li < pTotalDates; li++ ) {
				if ( IsViewedMonth(lbCurrentMonth, ld2) && IsDateSelectable(ld2) && SelectedDates.IndexOf( ld2 ) == -1 ) {
					lbSelectMode = false;
					break;
				}
				ld2 = ld2.AddDays( pAddDays );
			}
			if ( lbSelectMode ) {
				//deselect
				ld2 = pStartDate;
				for ( int li = 0; li < pTotalDates; li++ ) {
					if ( IsViewedMonth(lbCurrentMonth, ld2) && IsDateSelectable(ld2) && SelectedDates.Contains( ld2 ) ) {
						SelectedDates.Remove( ld2 );
						//Changed the selection and the cell is NOT a date cell
						fLastDateSelected = false;
						fLastDateToggled = SelectedDates.Count > 0 ? ld2 : DateTime.MinValue; 
						liChanged = 1;
					}
					ld2 = ld2.AddDays( pAddDays );
				}
				// In RangeMode the anchor goes to the first remaining date when the walk ended
				// before it, otherwise to the last one, so later range clicks start from an end of
				// what remains.
				if ( fRangeMode && SelectedDates.Count > 0 ) {
					if ( ld2 < (DateTime) SelectedDates[0] )
						fLastDateToggled = (DateTime) SelectedDates[0];
					else
						fLastDateToggled = (DateTime) SelectedDates[SelectedDates.Count - 1];
				}
			}
			else {
				//select
				ld2 = pStartDate;
				for ( int li = 0; li < pTotalDates; li++ ) {
					if ( IsViewedMonth(lbCurrentMonth, ld2) && IsDateSelectable(ld2) && ! SelectedDates.Contains( ld2 ) ) {
						// The limit is checked before each addition. Once it is reached the flag
						// is set and the rest of the run is skipped, so part of the run can stay
						// selected.
						if ( MaximumSelectedDates > 0 && SelectedDates.Count >= MaximumSelectedDates ) {
							fMaximumExceededB = true;
							break;
						}
						SelectedDates.Add( ld2 );
						//Changed the selection and the cell is a date cell
						fLastDateSelected = true;
						fLastDateToggled = ld2;
						liChanged = 2;
					}
					ld2 = ld2.AddDays( pAddDays );
				}
				// In RangeMode the anchor goes to the end the walk moved toward: the first date
				// for a backward walk, the last one otherwise.
				if ( fRangeMode ) {
					if ( pAddDays == -1 )
						fLastDateToggled = (DateTime) SelectedDates[0];
					else
						fLastDateToggled = (DateTime) SelectedDates[SelectedDates.Count - 1];
				}
			}
			return liChanged;
		}
		/// <summary>
		/// Only the month number is compared with fLastMonthViewed, not the year. With
		/// pCurrentMonthOnly false every date passes.
		/// </summary>
		internal bool IsViewedMonth(bool pCurrentMonthOnly, DateTime pDateTime) {
			return ( ! pCurrentMonthOnly ) || ( pDateTime.Month == fLastMonthViewed );  
		}
		/// <summary>
		/// A date is selectable when all four tests pass. It must be on or after fMinDate and not
		/// after fMaxDate, where a MinValue maximum means no upper bound. It must not be a Saturday
		/// or Sunday while weekend days are hidden. It must not be marked Unselectable in the
		/// linked SpecialDates control.
		/// </summary>
		public bool IsDateSelectable(DateTime pDateTime) {
			if ( pDateTime < fMinDate )
				return false;
			if ( fMaxDate != System.DateTime.MinValue && pDateTime > fMaxDate )
				return false;
			if (! fShowWeekendDays) {
				if ( pDateTime.DayOfWeek == DayOfWeek.Saturday || pDateTime.DayOfWeek == DayOfWeek.Sunday )
					return false;	//Not selectable since weekends aren't shown
			}

			SpecialDates lSpecialDates = SpecialDates.GetSpecialDatesControl(this, this.SpecialDatesControlID);
			// When no SpecialDates control is found, special dates add no restriction.
			if ( lSpecialDates != null ) {
				//because we sequentially search through ranges, make sure its initialized.
				lSpecialDates.InitSequentialSearch();
				BaseSpecialDate lSpecialDate = lSpecialDates.SequentialSearch( pDateTime, true );
				if ( lSpecialDate != null && lSpecialDate.Selectable == SelectableState.Unselectable )
					return false; //Not selectable, let the user see the day though
			}
			return true;
		}
		#region GetSelectRangeScript
		/// <param name="pAction">0=unselect, 1=select, 2=toggle</param>
		public virtual string GetSelectRangeScript(DateTime pStartDate, DateTime pEndDate, int pAction) {
			// Builds a client call to DES_MSCSetRange with action 0, 1 or 2; any other action
			// throws. SetMinMax runs first so the window is known. Reversed dates are swapped, and
			// both ends are clamped into MinDate..MaxDate.
			if ( pAction < 0 || pAction > 2 )
				throw new ArgumentException("Pass 0=unselect, 1=select, 2=toggle to the pAction parameter.");
			SetMinMax();
			if ( pEndDate < pStartDate ) {
				DateTime ldTemp = pStartDate;
				pStartDate = pEndDate;
				pEndDate = ldTemp;
			}
			if ( pStartDate < this.MinDate )
				pStartDate = this.MinDate;
			if ( pEndDate > this.MaxDate )
				pEndDate = this.MaxDate;
			// For a calendar with ClientID cal, selecting days 5 to 9 of month 3 in year Y gives
			// DES_MSCSetRange('cal',DES_MakeUTCDate(Y,2,5),DES_MakeUTCDate(Y,2,9),1);
			StringBuilder sb = new StringBuilder(100);
			sb.Append("DES_MSCSetRange('");
			sb.Append(this.ClientID);
			sb.Append("',DES_MakeUTCDate(");
			sb.Append(pStartDate.Year);
			sb.Append(",");
			sb.Append(pStartDate.Month-1);			//JS month is 0-11
			sb.Append(",");
			sb.Append(pStartDate.Day);
			sb.Append("),DES_MakeUTCDate(");
			sb.Append(pEndDate.Year);
			sb.Append(",");
			sb.Append(pEndDate.Month-1);			//JS month is 0-11
			sb.Append(",");
			sb.Append(pEndDate.Day);
			sb.Append("),");
			sb.Append( pAction );
			sb.Append(");");
			return sb.ToString();
		}
		/// <param name="pAction">0=unselect, 1=select, 2=toggle</param>
		public virtual string GetSelectRangeScript(QuickDateItem pQuickDateItem, int pAction) {
			// Delegates to the QuickDateItem, which builds the script for this calendar; pAction
			// is not range-checked here.
			return pQuickDateItem.GetMultiSelectionCalendarScript(this, pAction);
		}
		#endregion
		#endregion
		#region Overrides - GetPostBackData - Saving/Restoring Control State
		/// <summary>
		/// Restores the month counters and, when present, the selection saved by SaveViewState. The
		/// restored fTotalMonthsCount matters because SetMinMax treats a non-zero count on a
		/// postback as bounds already in place.
		/// </summary>
		protected override void LoadViewState(object pSavedState)
		{
			if (pSavedState != null) {
				base.LoadViewState( pSavedState);
                
				if ( ViewStateMgr.ViewState["TMC"] != null )
					fTotalMonthsCount = (int) ViewStateMgr.ViewState["TMC"];
				if ( ViewStateMgr.ViewState["FMC"] != null )
					fFirstMonthCount = (int) ViewStateMgr.ViewState["FMC"];
				if ( ViewStateMgr.ViewState["Sel"] != null ) {
					//This works for .NET 3.5 and less, where its an ArrayList
					object loSel = ViewStateMgr.ViewState["Sel"];
					// A stored SelectedDatesCollection replaces the field's object itself. An
					// ArrayList is copied into the existing collection after clearing it.
					if ( loSel is SelectedDatesCollection )
						fSelectedDates = (SelectedDatesCollection) loSel;
					else {
						fSelectedDates.Clear();
						foreach( DateTime item in (System.Collections.ArrayList) loSel)
							fSelectedDates.Add( item );
					}
				}
			}
		}

		/// <summary>
		/// Writes only while ViewStateMgr.SavedOnce is false, storing the two month counters and,
		/// for a hidden control, the selection. It then returns the base result.
		/// </summary>
		protected override object SaveViewState()
		{
			if ( ! ViewStateMgr.SavedOnce ) {
				ViewStateMgr.ViewState["TMC"] = fTotalMonthsCount;
				ViewStateMgr.ViewState["FMC"] = fFirstMonthCount;
				if ( ! Visible )	//If not visible, ConvertFormFieldToProperties is not called
					ViewStateMgr.ViewState["Sel"] = fSelectedDates;
					
			}
			return base.SaveViewState();
		}
		#endregion

		#region Overrides - PreLoadForAJAX
		/// <summary>
		/// After the base preparation, registers the MultiSelectionCalendar feature with
		/// AJAXManager.
		/// </summary>
		public override void PreLoadForAJAX() {
			base.PreLoadForAJAX ();
			AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.MultiSelectionCalendar);
		}
		#endregion
	}

}
