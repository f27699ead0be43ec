using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Xml.XPath;

namespace GarlaNia.DES
{
	#region BaseCalendar
	/// <summary>
	/// BaseCalendar is the base class for Date Picker and the Calendar Windows. It is not meant to be 
	/// a stand-alone component.
	/// </summary>
	public abstract partial class BaseCalendar : BasePopupPanel, 
		IPostBackEventHandler,
		IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
	{
		#region ShowOtherMonthDays - bool
		/// <summary>
		/// True (default) displays the other month's dates in the Day Cells. That way, a week has 7 days in a row.
		/// </summary>
		/// <remarks>
		/// A weeks row is the set of complete 7-day weeks that are in the month shown. Other months' dates that are
		/// in that weeks row can be shown with ShowOtherMonthDays or hidden from view.
		/// </remarks>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server"&gt;
		///	&lt;editable_switchedon open="false" /&gt;
		///	&lt;displaysettings showothermonthweeks="True" showothermonthdays="False" daycellwidth="75"/&gt;
		///&lt;/DES:DatePicker&gt;
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		///DateChooser1.ShowOtherMonthWeeks = True
		///DateChooser1.ShowOtherMonthDays = False
		///</code>
		/// C# Example
		/// <code>
		///DateChooser1.ShowOtherMonthWeeks = true;
		///DateChooser1.ShowOtherMonthDays = false;
		///</code>
		/// </example>
		[Description("Determines if dates that are not in the current month are shown. When not shown, their Day Cells are blank.")]
		[DefaultValue(true)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
		[NotifyParentProperty(true)]
		[Category("Week rows")]
		public bool ShowOtherMonthDays
		{
			get { return fShowOtherMonthDays; }
			set { fShowOtherMonthDays = value; }
		}
		/// <summary>
		/// 1.1-Compatible property
		/// </summary>
		[Obsolete("New property name: ShowOtherMonthDays. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(true)]
		public bool xShowOtherMonthDaysB
		{
			// This always returns the DefaultValue (true), so the designer sees the legacy name as
			// unchanged and never writes it back out. Only the new name gets persisted. Reading it
			// does not reflect the real setting.
			get {return true;}
			// This is forwarded through the new property, so any logic added there also applies to
			// old markup.
			set { ShowOtherMonthDays = value; }
		}
		#endregion

		#region ShowOtherMonthWeeks - bool
		/// <summary>
		/// True (default) shows any extra weeks, where all the days belong to the next month. False hides these weeks entirely.
		/// </summary>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server"&gt;
		///	&lt;editable_switchedon open="false" /&gt;
		///	&lt;displaysettings showothermonthweeks="True" showothermonthdays="False" daycellwidth="75"/&gt;
		///&lt;/DES:DatePicker&gt;
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		///DateChooser1.ShowOtherMonthWeeks = True
		///DateChooser1.ShowOtherMonthDays = False
		///</code>
		/// C# Example
		/// <code>
		///DateChooser1.ShowOtherMonthWeeks = true;
		///DateChooser1.ShowOtherMonthDays = false;
		///</code>
		/// </example>
		[Description("Determines if a row that entirely contains the next month's dates is shown.")]
		[Category("Week rows")]
		[DefaultValue(true)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[NotifyParentProperty(true)]
		public bool ShowOtherMonthWeeks
		{
			get { return fShowOtherMonthWeeks; }
			set { fShowOtherMonthWeeks = value; }
		}
		/// <summary>
		/// 1.1-Compatible property.
		/// </summary>
		[Obsolete("New property name: ShowOtherMonthWeeks. This name still works for SET but not for GET."),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DefaultValue(true)]
		public bool xShowOtherMonthWeeksB
		{
			// This is constant and equal to DefaultValue(true), so the old name is never
			// serialized.
			get { return true; }
			set
			{
				// Old markup that sets this name lands on ShowOtherMonthWeeks.
				ShowOtherMonthWeeks = value;
			}
		}
		#endregion

		#region ShowOutsideRangeDays - bool
		/// <summary>
		/// When false (default), it hides the dates that are outside the range of MinDate and MaxDate. When true, it uses OutsideRangeCssClass to display them.
		/// </summary>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server" &gt;
		///	&lt;editable_switchedon open="false" /&gt;
		///	&lt;displaysettings showoutsiderangedays="True" outsiderangecssclass="MyOutsideRangeClass" /&gt;
		///	&lt;mindate date="1/3/2005" /&gt;
		///	&lt;maxdate date="1/31/2005" /&gt;
		///&lt;/DES:DatePicker&gt;
		/// </code>
		/// C#  Example
		/// <code>
		/// DateChooser1.MinDate = new DateTime ( 2005, 1, 3 );
		/// DateChooser1.MaxDate = new DateTime ( 2005, 1, 31 );
		/// DateChooser1.ShowOutsideRangeDays = true;
		/// DateChooser1.OutsideRangeCssClass = "MyOutsideRangeClass";
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		/// DateChooser1.MinDate = New DateTime ( 2005, 1, 3 )
		/// DateChooser1.MaxDate = New DateTime ( 2005, 1, 31 )
		/// DateChooser1.ShowOutsideRangeDays = True
		/// DateChooser1.OutsideRangeCssClass = "MyOutsideRangeClass"
		/// </code>
		///</example>
		[Description("When true, dates outside of MinDate and MaxDate range are shown using the style sheet OutsideRangeCssClass. When false, they are hidden.")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
		[Category("Week rows")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public virtual bool ShowOutsideRangeDays
		{
			get { return fShowOutsideRangeDays; }
			set { fShowOutsideRangeDays = value; }
		}
		/// <summary>
		/// 1.1 Compatible property
		/// </summary>
		[Obsolete("New property name: ShowOutsideRangeDays. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(false)]
		public bool xShowOutsideRangeDaysB
		{
			// This returns false to match DefaultValue(false), not the current setting.
			get {return false;}
			set { ShowOutsideRangeDays = value; }
		}
		#endregion

		#region ShowWeekendDays - bool
		/// <summary>
		/// True (default) displays the Saturday and Sunday columns. False hides them, dates are not selectable.
		/// </summary>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server"&gt;
		/// &lt;displaysettings showweekenddays="False" showweeknumbers="True" /&gt;
		///	&lt;editable_switchedon open="false" /&gt;
		///&lt;/DES:DatePicker&gt;
		/// </code>
		/// C# Example
		/// <code>
		///DateChooser1.ShowWeekendDays = false;
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		///DateChooser1.ShowWeekendDays = false
		/// </code>
		/// </example>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
		[Category("Week rows")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[Description("Determines if the weekend columns are entirely hidden and unselectable.")]
		public virtual bool ShowWeekendDays
		{
			get { return fShowWeekendDays; }
			set { fShowWeekendDays = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Browsable(false),
		 DefaultValue(true),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Obsolete ( "New property name: ShowWeekendDays. This name still works for SET but not for GET.")]
		public bool xShowWeekendDaysB
		{
			// This is constant and equal to DefaultValue(true), so it is never persisted.
			get {return true;}
			set { ShowWeekendDays = value; }
		}
		#endregion 

		#region FocusBorderColor - Color
		/// <summary>
		/// The color of the border around the Calendar when it has the focus. That way, working the arrow keys
		/// displays a color indicating which Calendar has the focus.
		/// </summary>
		/// <example>
		///<code>&lt;DES:DatePicker FocusBorderColor="Red" .... /&gt;</code>
		/// </example>
		[NotifyParentProperty(true)]
		[Description("The color of a border around the WeeksRows area when the area has focus. (IE browsers only.)")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
		[DefaultValue(typeof(Color), "")]
		[Category("Week rows")]
		public Color FocusBorderColor
		{
			get { return fFocusBorderColor; }
			set { fFocusBorderColor = value; }
		}
		/// <summary>
		/// 1.1 Compatible property - change Color.Empty to default property
		/// </summary>
		[Obsolete ( "New property name: FocusBorderColor. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(typeof(Color), "")]
		public Color xFocusBorderColor
		{
			// Color.Empty matches DefaultValue(typeof(Color), ""), so the legacy name never
			// serializes.
			get {return Color.Empty;}
			set { FocusBorderColor = value; }
		}
		#endregion

		#region WeekRowsCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the table that encloses the Day Header row and Day Cells. 
		/// The default "DES_CalWeekRowsTable" is in Calendar.css. 
		/// </summary>
		/// <para>
		/// Note: the style sheet manager treats this like two style classes.  Names 
		/// that start with ! do not assume the DES_ prefix. Names that start with
		/// DES_ use that prefix. Names that do not start with 
		/// either ! or DES_ assume the DES_ prefix.
		/// </para>
		/// <example>
		/// ASPX example
		///<code>&lt;DES:DatePicker id="DatePicker1" runat="server" WeekRowsCssClass="MyTable"/&gt;</code>
		/// C# Example
		/// <code>
		///string BorderColor = ColorTranslator.ToHtml ( Color.Tan );
		///string HTML = "border-bottom-color: " + BorderColor + ";" 
		///     + "border-right-color: " + BorderColor + ";background-color: Black;";
		///DatePicker1.StyleSheet.Styles.Add ( "BorderLines", HTML );
		///DatePicker1.WeekRowsCssClass = "BorderLines"; 
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		/// Dim BorderColor as String
		/// BorderColor = ColorTranslator.ToHtml ( Color.Tan )
		/// Dim HTML as String = "border-bottom-color: " & BorderColor & ";" & _
		///   "border-right-color: " & BorderColor & ";background-color: Black;"
		/// DatePicker1.StyleSheet.Styles.Add ( "BorderLines", HTML )
		/// DatePicker1.WeekRowsCssClass = "BorderLines"
		/// </code>
		/// </example>
		[Description("The Cascading Style Sheet name that is applied to the table that encloses the Day Header row and Day Cells. The default \"DES_CalWeekRowsTable\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200),
		 Category("Week rows"),
		 DefaultValue("!DES_CalWeekRowsTable")]
		public string WeekRowsCssClass
		{
			get { return fWeekRowsCssClass;	}
			// Trim runs before storing, so a null value throws NullReferenceException. Surrounding
			// spaces are never kept.
			set { fWeekRowsCssClass = value.Trim(); }
		}
		/// <summary>
		/// 1.1 Compatible property
		/// </summary>
		[Obsolete ( "New property name: WeekRowsCssClass. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(""),
		Browsable(false)]
		public string xWeekRowsCSSClass
		{
			// The empty string matches DefaultValue(""), so the legacy name is not serialized.
			get {return "";}
			// This goes through the new setter so the value is trimmed.
			set { WeekRowsCssClass = value; }
		}
		#endregion
		#region ShowGridLines - bool
		/// <summary>
		/// False (default) prevents grid lines from being added to the calendar widget. 
		/// Use true to draw grid lines on all sides of the day cells.
		/// </summary>
		[Description("Adds the grid lines between cells of the calendar."),
		 NotifyParentProperty(true),
		 Category("Week rows"),
		 Browsable(false),
		 DefaultValue(false)]
		public bool ShowGridLines
		{
			get { return fShowGridLines; }
			set { fShowGridLines = value; }
		}
		/// <summary>
		/// 1.1-Compatible property
		/// </summary>
		[Obsolete ( "New property name: ShowGridLines. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 DefaultValue(false),
		 Browsable(false)]
		public bool xShowGridLinesB
		{
			// This returns false to match DefaultValue(false).
			get {return false;}
			set { ShowGridLines = value; }
		}
		#endregion

		#region DayCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the Day Cell in the calendar.
		/// There are other style sheet properties which can override this. 
		/// The default "DES_CalDay" is in Calendar.css. 
		/// </summary>
		/// <para>
		/// Note: the style sheet manager treats this like two style classes.  Names 
		/// that start with ! do not assume the DES_ prefix. Names that start with
		/// DES_ use that prefix. Names that do not start with 
		/// either ! or DES_ assume the DES_ prefix.
		/// </para>
		/// <example>
		/// ASPX example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server" DayCssClass="MyDayClass"/&gt;
		///</code>
		/// C# Example
		/// <code>
		/// string HTML = "background-color: TAN; font-size: larger;" 
		///						+ "font-weight: bolder; text-decoration: underline;";
		/// DatePicker1.StyleSheet.Styles.Add ( "MyDayClass", HTML );
		///DatePicker1.DayCssClass = "MyDayClass";
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		/// Dim HTML as String = "background-color: TAN; font-size: larger;" _
		///						& "font-weight: bolder; text-decoration: underline;"
		/// DatePicker1.StyleSheet.Styles.Add ( "MyDayClass", HTML )
		/// DatePicker1.DayCssClass = "MyDayClass"
		/// </code>
		/// </example>
		[Description("The Cascading Style Sheet name that is applied to the Day Cell in the calendar. There are other style sheet properties which can override this. The default \"DES_CalDay\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0),
		 Category("Week rows - Day Cell Style"),
		 DefaultValue("DES_CalDay")]
		public string DayCssClass
		{
			get { return fDayCssClass; }
			// Trim runs first, so a null value throws NullReferenceException.
			set { fDayCssClass = value.Trim(); }
		}
		/// <summary>
		/// 1.1 Compatible property
		/// </summary>
		[Obsolete ( "New property name: DayCssClass. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 DefaultValue(""),
		 Browsable(false)]
		public string xDayCSSClass
		{
			// The empty string matches DefaultValue(""), so it is never written out.
			get {return "";}
			set { DayCssClass = value; }
		}
		#endregion
		#region OtherMonthDayCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the Day Cell when it is not 
		/// in the current month. It overrides DayCssClass. 
		/// The default "DES_CalOtherMonthDay" is in Calendar.css. 
		/// </summary>
		/// <para>
		/// To create a style sheet class of your own, see SelectedCssClass for details.
		/// </para>
		[Description("The Cascading Style Sheet name that is applied to the Day Cell when it is not in the current month. It overrides DayCssClass. The default \"DES_CalOtherMonthDay\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40),
		 Category("Week rows - Day Cell Style"),
		 DefaultValue("DES_CalOtherMonthDay")]
		public string OtherMonthDayCssClass
		{
			get { return fOtherMonthDayCssClass; }
			// Trim runs first, so a null value throws NullReferenceException.
			set { fOtherMonthDayCssClass = value.Trim(); }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: OtherMonthDayCssClass. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 DefaultValue(""),
		 Browsable(false)]
		public string xOtherMonthDayCSSClass
		{
			get {return "";}
			set { OtherMonthDayCssClass = value; }
		}
		#endregion
		#region SelectedCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the Day Cell with the current selection. 
		/// It overrides DayCssClass. The default "DES_CalSelected" is in Calendar.css. 
		/// </summary>
		/// <para>
		/// For greater flexibility on Day Cells, SelectedCssClass may contain a third part after a '+'
		/// sign. This lets different selectors apply together. For example, "DES_CalSelected+DES_CalMouseOver" will
		/// apply both DES_CalSelected and DES_CalMouseOver to the same cell. This is preferred when you want to
		/// define a new style sheet class, but want to take advantage of style sheet classes that are already
		/// defined.
		/// </para>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server" SelectedCssClass="MyColors +DES_CalButtons"/&gt;
		/// </code>
		/// C# Example
		/// <code>
		/// string HTML = "background-color: TAN; font-size: larger;" 
		///    + "font-weight: bolder; text-decoration: underline;";
		/// DatePicker1.StyleSheet.Styles.Add ( "MySelected", HTML );
		///DatePicker1.SelectedCssClass = "MySelected";
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		/// Dim HTML as String = "background-color: TAN; font-size: larger;" _
		///   & "font-weight: bolder; text-decoration: underline;"
		/// DatePicker1.StyleSheet.Styles.Add ( "MySelected", HTML )
		/// DatePicker1.SelectedCssClass = "MySelected"
		/// </code>
		/// </example>
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
		 Category("Week rows - Day Cell Style"),
		 NotifyParentProperty(true),
		 Description("The Cascading Style Sheet name that is applied to the Day Cell with the current selection. It overrides DayCssClass. The default \"DES_CalSelected\" is in Calendar.css."),
		 DefaultValue("+DES_CalSelected") ]
		public string SelectedCssClass
		{
			get { return fSelectedCssClass; }
			set { 
				// A null value throws NullReferenceException here, because Trim is called before
				// anything is stored. The trimmed value is kept as typed, and the "+" form is
				// cached next to it.
				fSelectedCssClass = value.Trim();
				// The "+" separators become spaces so the value can be written as a multi-class
				// attribute. For example, "DES_CalSelected+DES_CalMouseOver" becomes
				// "DES_CalSelected DES_CalMouseOver", and the default "+DES_CalSelected" becomes "
				// DES_CalSelected". Always set this field together with fSelectedCssClass, or the
				// two drift apart.
				fSelectedCssClassPlus = fSelectedCssClass.Replace ( "+", " " );
			}
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: SelectedCssClass. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue("")]
		public string xSelectedCSSClass
		{
			// The empty string matches DefaultValue(""). The setter below still routes through
			// SelectedCssClass, so the "+" cache is refreshed.
			get {return "";}
			set { SelectedCssClass = value; }
		}
		#endregion
		#region SelectedOtherMonthCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to a selected Day Cell when it is 
		/// not in the current month. When blank, the selection depends on if Multiple Month View is used. 
		/// Without MultiMonthView, it uses SelectedCssClass. With MultiMonthView, they are shown unselected.
		/// </summary>
		/// <para>
		/// To create a style sheet class of your own, see SelectedCssClass for details.
		/// </para>
		/// <para>
		/// For greater flexibility on Day Cells, SelectedOtherMonthCssClass may contain a third part after a '+' sign.
		/// This lets different selectors apply together. For example, "DES_CalSelected+DES_CalMouseOver" will apply both
		/// DES_CalSelected and DES_CalMouseOver to the same cell. This is preferred when you want to define a new
		/// style sheet class, but want to take advantage of style sheet classes that are already defined.
		/// </para>
		[Description("The Cascading Style Sheet name that is applied to a selected Day Cell when it is not in the current month. When blank, the selection depends on if Multiple Month View is used. Without MultiMonthView, it uses SelectedCssClass. With MultiMonthView, they are shown unselected."),
		 Category("Week rows - Day Cell Style"),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 DefaultValue(""),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
		public string SelectedOtherMonthCssClass
		{
			get { return fSelectedOtherMonthCssClass; }
			set { 
				// Trim runs first, so a null value throws. The empty default stays empty, and
				// empty is the case the summary treats as "fall back on MultiMonthView rules".
				fSelectedOtherMonthCssClass = value.Trim();
				// The cache is rebuilt on every set so it always matches the trimmed value. For
				// example, "A+B" becomes "A B".
				fSelectedOtherMonthCssClassPlus = fSelectedOtherMonthCssClass.Replace ( "+", " " );
			}
		}
		#endregion
		#region TodayCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the Day Cell for today's date. 
		/// It overrides DayCssClass. The default "DES_CalToday" is in Calendar.css. 
		/// </summary>
		/// <para>
		/// For greater flexibility on Day Cells, TodayCssClass may contain a third part after a '+'
		/// sign. This lets different selectors apply together. For example, "DES_CalSelected+DES_CalMouseOver" will
		/// apply both DES_CalSelected and DES_CalMouseOver to the same cell. This is preferred when you want to
		/// define a new style sheet class, but want to take advantage of style sheet classes that are already
		/// defined.
		/// </para>
		[Description("The Cascading Style Sheet name that is applied to the Day Cell for today's date. It overrides DayCssClass. The default \"DES_CalToday\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 DefaultValue("+DES_CalToday"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
		public string TodayCssClass
		{
			get { return fTodayCssClass; }
			set { 
				// Trim runs first, so a null value throws NullReferenceException.
				fTodayCssClass = value.Trim();
				// The default "+DES_CalToday" is cached as " DES_CalToday". The cache must be
				// refreshed here because only the setter keeps it in step.
				fTodayCssClassPlus = fTodayCssClass.Replace ( "+", " " );
			}
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: TodayCssClass. This name still works for SET but not for GET."),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DefaultValue("")]
		public string xTodayCSSClass
		{
			// The empty string matches DefaultValue(""). Setting this name still updates the "+"
			// cache through TodayCssClass.
			get {return "";}
			set { TodayCssClass = value; }
		}
		#endregion
		#region xSelectedTodayCSSClass - string
		/// <summary>
		/// For compatibility with version 1.1.x. No longer used.
		/// </summary>
		[Obsolete("This property is ignored. Replaced by the + character on SelectedCssClass. DES merges the SelectedCssClass, TodayCssClass and DayCssClass automatically by using the + character."),
		 DefaultValue(""),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false)]
		public string xSelectedTodayCSSClass
		{
			// This always reads as empty and the setter discards the value. It exists only so old
			// markup naming it still parses.
			get {return "";}
			set { }
		}
		#endregion
		#region SpecialCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the Day cell for SpecialDate. 
		/// It overrides DayCssClass. The default "DES_CalSpecialDay" is in Calendar.css
		/// </summary>
		/// <para>
		/// To create a style sheet class of your own, see SelectedCssClass for details.
		/// </para>
		[Description("The Cascading Style Sheet name that is applied to the Day cell for SpecialDate. It overrides DayCssClass. The default \"DES_CalSpecialDay\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50),
		 Category("Week rows - Day Cell Style"),
		 DefaultValue("+DES_CalSpecialDay")]
		public string SpecialCssClass
		{
			get { return fSpecialCssClass; }
			// Trim runs first, so a null value throws. Unlike Selected and Today, no "+"-replaced
			// copy is cached here.
			set { fSpecialCssClass = value.Trim(); }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: SpecialCssClass. This name still works for SET but not for GET."),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(""),
		Browsable(false)]
		public string xSpecialCSSClass
		{
			// The empty string matches DefaultValue(""), so it is not serialized.
			get {return "";}
			set { SpecialCssClass = value; }
		}		
		#endregion
		#region OutsideRangeCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that is applied to the dates that are outside the range of MinDate and
		/// MaxDate when ShowOutsideRangeDays is true. The default "DES_CalOutsideRangeDay" is in Calendar.css.
		/// </summary>
		[Description("The Cascading Style Sheet name that is applied to the dates that are outside the range of MinDate and MaxDate when ShowOutsideRangeDays is true. The default \"DES_CalOutsideRangeDay\" is in Calendar.css."),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 DefaultValue("DES_CalOutsideRangeDay"),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
		public string OutsideRangeCssClass
		{
			get { return fOutsideRangeCssClass; }
			// Trim runs first, so a null value throws NullReferenceException.
			set { fOutsideRangeCssClass = value.Trim(); }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: OutsideRangeCssClass. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		DefaultValue("")]
		public string xOutsideRangeCSSClass
		{
			// The empty string matches DefaultValue("").
			get {return "";}
			set { OutsideRangeCssClass = value; }
		}
		#endregion
		
		#region WeekendBackground - Color
		/// <summary>
		/// The background color for weekend cells. It's set to Color.Empty by default, which means it will
		/// take on the background color defined in the calendar style sheet, DES_CalDay.
		/// </summary>
		/// <para>
		/// These properties determine which weekend cells use this color:
		/// </para>
		/// <list type="bullet">
		/// <item type="literal">WeekendBackgroundOnOtherMonths</item>
		/// <item type="literal">WeekendBackgroundOnSelectedCell</item>
		/// <item type="literal">WeekendBackgroundOnSpecialCell</item>
		/// <item type="literal">WeekendBackgroundOnTodayCell</item>
		/// </list>
		[Description("The background color for weekend cells."),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
		 DefaultValue ( typeof ( Color ), "")]
		public Color WeekendBackground
		{
			get { return fWeekendBackground; }
			set { fWeekendBackground = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: WeekendBackground. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(typeof(Color), "")]
		public Color xWeekendBackground
		{
			// Color.Empty matches the DefaultValue, so the old name never serializes.
			get {return Color.Empty;}
			set { WeekendBackground = value; }
		}
		#endregion
		#region WeekendBackgroundOnOtherMonths - bool
		/// <summary>
		/// When true, the color from WeekendBackground is applied to weekend cells that are in the other months.
		/// When false, these color is not applied and uses whatever is in the other month day style sheet class.
		/// </summary>
		[Description("Determines if the color from WeekendBackground is applied to weekend cells that are in the Other Months."),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
		 DefaultValue(true)]
		public bool WeekendBackgroundOnOtherMonths
		{
			get { return fWeekendBackgroundOnOtherMonths; }
			set { fWeekendBackgroundOnOtherMonths = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: WeekendBackgroundOnOtherMonths. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(true)]
		public bool xWeekendBackgroundOnOtherMonthsB
		{
			// This returns true to match DefaultValue(true).
			get {return true;}
			set { WeekendBackgroundOnOtherMonths = value; }
		}
		#endregion
		#region WeekendBackgroundOnSelectedCell - bool
		/// <summary>
		/// When true, WeekendBackground is applied to the selected day when it is on a weekend.
		/// </summary>
		[Description("Determines if the color from WeekendBackground is applied to the selected cell when it is on a weekend."),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
		 DefaultValue(false)]
		public bool WeekendBackgroundOnSelectedCell
		{
			get { return fWeekendBackgroundOnSelectedCell; }
			set { fWeekendBackgroundOnSelectedCell = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: WeekendBackgroundOnSelectedCell. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(false)]
		public bool xWeekendBackgroundOnSelectedCellB
		{
			// This returns false to match DefaultValue(false).
			get {return false;}
			set { WeekendBackgroundOnSelectedCell = value; }
		}
		#endregion
		#region WeekendBackgroundOnTodayCell - bool
		/// <summary>
		/// When true, WeekendBackground is applied to the Today cell when it is on a weekend.
		/// </summary>
		[Description("Determines if WeekendBackground is applied to the Today cell when it is on a weekend."),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120),
		 DefaultValue(true)]
		public bool WeekendBackgroundOnTodayCell
		{
			get { return fWeekendBackgroundOnTodayCell; }
			set { fWeekendBackgroundOnTodayCell = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: WeekendBackgroundOnTodayCell. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(true)]
		public bool xWeekendBackgroundOnTodayCellB
		{
			// This returns true to match DefaultValue(true).
			get {return true;}
			set { WeekendBackgroundOnTodayCell = value; }
		}
		#endregion
		#region WeekendBackgroundOnSpecialCell - bool
		/// <summary>
		/// When true, WeekendBackground is applied to Special date or value from SpecialDates control when it is on a weekend.
		/// </summary>
		[Description("Determines if WeekendBackground is applied to Special date or value from SpecialDates control when it is on a weekend."),
		 NotifyParentProperty(true),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
		 DefaultValue(true)]
		public bool WeekendBackgroundOnSpecialCell
		{
			get { return fWeekendBackgroundOnSpecialCell; }
			set { fWeekendBackgroundOnSpecialCell = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete("New property name: WeekendBackgroundOnSpecialCell. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(true)]
		public bool xWeekendBackgroundOnSpecialCellB
		{
			// This returns true to match DefaultValue(true).
			get {return true;}
			set { WeekendBackgroundOnSpecialCell = value; }
		}
		#endregion

		#region xDayCellBorderColor - Color
		/// <summary>
		/// Not used. Here for compatibility with DatePicker 1.1.
		/// </summary>
		[Obsolete("This property is ignored. Replaced by DayCellBorderSides and color attributes defined in the DES_CalDay style sheet class."),
		 DefaultValue(typeof(Color), ""),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false)]
		public Color xDayCellBorderColor
		{
			// This always reads Color.Empty, and the setter ignores input, so old markup still
			// loads.
			get { return Color.Empty; }
			set { }
		}
		#endregion
		#region xOtherMonthDayCellBorderColor - Color
		/// <summary>
		/// Not used. Here for compatibility with DatePicker 1.1.
		/// </summary>
		[Obsolete("This property is ignored. Replaced by DayCellBorderSides and color attributes defined in the DES_CalOtherMonthDay style sheet class."),
		 DefaultValue(typeof(Color), ""),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false)]
		public Color xOtherMonthDayCellBorderColor
		{
			// This always reads Color.Empty, and the setter ignores input.
			get { return Color.Empty; }
			set { }
		}
		#endregion

		#region DayCellBorderSides - DayCellBorderSides
		/// <summary>
		/// Determines if borders appear and on which sides. Borders are only shown when the style sheet 
		/// for Day Cells specifies border colors.
		/// </summary>
		[Description("Determines if borders appear and on which sides. Borders are only shown when the style sheet for Day Cells specifies border colors."),
		 Category("Week rows - Day Cell Style"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 220),
		 NotifyParentProperty(true),
		 DefaultValue(DayCellBorderSides.Both)]
		public virtual DayCellBorderSides DayCellBorderSides
		{
			get { return fDayCellBorderSides; }
			set { fDayCellBorderSides = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: DayCellBorderSides. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(DayCellBorderSides.Both)]
		public DayCellBorderSides xDayCellBorderSides
		{
			// This returns the DefaultValue, Both, so the old name is never serialized.
			get {return DayCellBorderSides.Both;}
			// "this." makes the target explicit, because the property shares its name with the
			// DayCellBorderSides enum type.
			set { this.DayCellBorderSides = value; }
		}
		#endregion
		#region MouseOverCssClass - string
		/// <summary>
		/// The Cascading Style Sheet name that creates the mouse over effect on Day Cells. The default "DES_CalMouseOver" is in Calendar.css. Name the background and foreground colors you want to appear over the Day Cell.
		/// </summary>
		/// <example>
		/// ASPX&nbsp;Example
		///<code>
		///&lt;DES:DatePicker id="DatePicker1" runat="server" MouseOverCssClass="MyColors"/&gt;
		/// </code>
		/// C# Example
		/// <code>
		/// string HTML = "background-color: Tan; font-size: larger;" 
		///    + "font-weight: bolder; text-decoration: underline;";
		/// DatePicker1.StyleSheet.Styles.Add ( "MySelected", HTML );
		///DatePicker1.MouseOverCssClass = "MySelected";
		/// </code>
		/// VB&nbsp;Example
		/// <code>
		/// Dim HTML as String = "background-color: Tan; font-size: larger;" _
		///   & "font-weight: bolder; text-decoration: underline;"
		/// DatePicker1.StyleSheet.Styles.Add ( "MySelected", HTML )
		/// DatePicker1.MouseOverCssClass = "MySelected"
		/// </code>
		/// </example>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 300)]
		[DefaultValue("+DES_CalMouseOver")]
		[NotifyParentProperty(true)]
		[Description("The Cascading Style Sheet name that creates the mouse over effect on Day Cells. The default \"DES_CalMouseOver\" is in Calendar.css.")]
		[Category("Week rows - Day Cell Style")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		public string MouseOverCssClass
		{
			get { return fMouseOverCssClass; }
			set { 
				// Trim runs first, so a null value throws NullReferenceException.
				fMouseOverCssClass = value.Trim();
				// This feeds MouseOverCssClassPlus. The default "+DES_CalMouseOver" is cached as "
				// DES_CalMouseOver".
				fMouseOverCssClassPlus = fMouseOverCssClass.Replace ( "+", " " );
			}
		}
		/// <summary>
		/// This property holds the value of MouseOverCssClass after + symbols have been replaced with spaces. It is not
		/// visible in the Properties Explorer. This property is used internally.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MouseOverCssClassPlus { get {return fMouseOverCssClassPlus;} }

		/// <summary>
		/// Returns the style sheet class names used for the mouse over effect on Day Cells.
		/// When WeekRowsCellSpacing is above 0, MouseOverBordersCssClass is added.
		/// </summary>
		public virtual string GetMouseOverCssClass()
		{
			// With cell spacing, the borders class is appended, and each name is passed through
			// the style sheet manager separately. For example, with the defaults this joins the
			// prepared " DES_CalMouseOver" and "DES_CalMouseOverBorders" with a space. This branch
			// dereferences fDESPage.
			if (WeekRowsCellSpacing > 0)
				return fDESPage.StyleSheetManager.PrepCssClassForBrowser(MouseOverCssClassPlus, this) + " " +
					fDESPage.StyleSheetManager.PrepCssClassForBrowser(MouseOverBordersCssClass, this);
			// With no spacing (0 or below), the cached "+"-replaced string is returned as stored,
			// without going through the style sheet manager.
			return MouseOverCssClassPlus;
		}
		#endregion
		#region MouseOverBordersCssClass - string
		/// <summary>
		/// This CSS class applies a border on the cell when the mouse moves over it. It is only attached when
		/// there are cell spaces, a container that wraps around the whole calendar. It's a best practice when
		/// there are cell spaces to separate the borders into a style sheet class. The other style sheet classes
		/// do not specify border colors to free this property from overriding them.
		/// </summary>
		[Description("The Cascading Style Sheet name that creates the mouse over effect on Day Cells. The default \"DES_CalMouseOverBorders\" is in Calendar.css."),
		 Category("Week rows - Day Cell Style"),
		 Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		 NotifyParentProperty(true),
		 DefaultValue("DES_CalMouseOverBorders"),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 300)]
		public string MouseOverBordersCssClass
		{
			get { return fMouseOverBordersCssClass; }
			// Trim runs first, so a null value throws NullReferenceException.
			set { fMouseOverBordersCssClass = value.Trim(); }
		}
		#endregion
		#region xMouseOverBorderColor - Color
		/// <summary>
		/// Not used. Here for compatibility with DatePicker 1.1.
		/// </summary>
		[Obsolete("This property is ignored. Replaced by MouseOverCssClass property, which defaults to \"DES_CalMouseOver\" in Calendar.css. Transfer the color from here to the border color styles of that style sheet class."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(typeof(Color), "")]
		public Color xMouseOverBorderColor
		{
			// This is ignored on set and reads as Color.Empty, so old markup still loads.
			get { return Color.Empty; }
			set { }
		}
		#endregion
		#region xMouseOverFontColor - Color
		/// <summary>
		/// Not used. Here for compatibility with DatePicker 1.1.
		/// </summary>
		[Obsolete("This property is ignored. Replaced by MouseOverCssClass property, which defaults to \"DES_CalMouseOver\" in Calendar.css. Transfer the color from here to the color style of that style sheet class."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(typeof(Color), "")]
		public Color xMouseOverFontColor
		{
			// This is ignored on set and reads as Color.Empty.
			get { return Color.Empty; }
			set { }
		}
		#endregion


		#region DayVerticalAlign - VerticalAlign
		/// <summary>
		/// The vertical alignment for text within a Day Cell.
		/// </summary>
		[Description("The vertical alignment for text within a day cell."),
		 NotifyParentProperty(true),
		 DefaultValue(VerticalAlign.Middle),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
		 Category("Week rows - Day Cell Layout")]
		public VerticalAlign DayVerticalAlign
		{
			get { return fDayVerticalAlign; }
			set { fDayVerticalAlign = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: DayVerticalAlign. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(VerticalAlign.Middle)]
		public VerticalAlign xDayVerticalAlign
		{
			// This returns VerticalAlign.Middle to match DefaultValue, not the current setting.
			get {return VerticalAlign.Middle;}
			set { DayVerticalAlign = value; }
		}
		#endregion
		#region DayHorizontalAlign - HorizontalAlign
		/// <summary>
		/// The horizontal alignment for text within a Day Cell.
		/// </summary>
		[Description("The horizontal alignment for text within a Day Cell."),
		 NotifyParentProperty(true),
		 DefaultValue(HorizontalAlign.Right),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
		 Category("Week rows - Day Cell Layout")]
		public HorizontalAlign DayHorizontalAlign
		{
			get { return fDayHorizontalAlign; }
			set { fDayHorizontalAlign = value; }
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: DayHorizontalAlign. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(HorizontalAlign.Right)]
		public HorizontalAlign xDayHorizontalAlign
		{
			// This returns HorizontalAlign.Right to match DefaultValue, not the current setting.
			get {return HorizontalAlign.Right;}
			set { DayHorizontalAlign = value; }
		}
		#endregion
		#region DayCellWidth - int
		/// <summary>
		/// Normally, this is not needed. Use this to force a minimum width of any cell within a week row. It's value is the number
		/// of pixels. Leave it at 0 and the software will calculate the width.
		/// </summary>
		[Description("Determines minimum width of any cell within a week row. It's value is the number of pixels. Leave it at 0 to let the software calculate the width."),
		 NotifyParentProperty(true),
		 DefaultValue(0),
		 OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
		 Category("Week rows - Day Cell Layout")]
		public int DayCellWidth
		{
			get { return fDayCellWidth; }
			set { 
				// Negative widths are rejected. 0 is the valid "calculate it" value, so the check
				// is "< 0", not "<= 0". The legacy xDayCellWidth setter also goes through this
				// check.
				if (value < 0) throw new ArgumentException ( "DayCellWidth must be 0 or higher.");
				// Any positive number is taken as a minimum pixel width, with no upper bound.
				fDayCellWidth = value; 
			}
		}
		/// <summary>
		/// 1.1 Compatible Property
		/// </summary>
		[Obsolete ( "New property name: DayCellWidth. This name still works for SET but not for GET."),
		 EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 DefaultValue(0)]
		public int xDayCellWidth
		{
			// This returns 0 to match DefaultValue(0).
			get {return 0;}
			// Negative values set through the old name still throw via DayCellWidth.
			set { DayCellWidth = value; }
		}
		#endregion
	}
	#endregion
}
