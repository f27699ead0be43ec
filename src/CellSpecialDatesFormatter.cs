using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// The formatting used inside the Day Cell when using the SpecialDates control and the date
	/// has a special date defined.
	/// </summary>
   [Description("The formatting used inside the Day Cell when using the SpecialDates control and the date has a special date defined.")]
	public class CellSpecialDatesFormatter : BaseSpecialDatesFormatter
	{
		protected string fTooltipTemplate = "{LABEL}";

		/// <summary>
		/// Construct the object and connect it to a BaseCalendar.
		/// </summary>
		public CellSpecialDatesFormatter(BaseCalendar pOwner) : base(pOwner) {}

      /// <summary>
      /// Required for Serialization and so the Property Grid of Visual Studio works. Normally, you will not use this,
      /// instead using the constructor argument to define the owner.
      /// </summary>
      public CellSpecialDatesFormatter() { }

		/// <summary>
		/// Describes the text of the tooltip. It uses the {LABEL}, {DESC}, or {DATE} tokens.
		/// 
		/// To remove the tooltip, set it to "".
		/// </summary>
		[Description("A tooltip will optionally appear on each Day Cell with Special Dates data assigned. It can show the value from the {LABEL} token by using that token. It can show any other text, although no HTML. It can be removed by using an empty string.")]
      [DefaultValue("{LABEL}"), Category("Appearance")]
		[Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string TooltipTemplate { get {return fTooltipTemplate;} set 
			{fTooltipTemplate = value.Trim();}
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
		[Obsolete("New property name: TooltipTemplate. This name still works for SET but not for GET.")]
		public string xTooltipTemplate { 
			// The getter always returns an empty string, so only TooltipTemplate persists the
			// value.
			get {return "";}
			set {TooltipTemplate = value;}
		}



      //------------------------------------------
      // Now, code for internal use.

      internal override string GetPropertyName()
      {
         return "DayCellFormatter";
      }

      protected override void DefineScriptObjectProperties(SpecialDates pSpecialDates, ScriptBuilder pScript)
      {
         // The base properties are registered first, and the tooltip template is then added to the
         // same client-side object.
         base.DefineScriptObjectProperties(pSpecialDates, pScript);
         // The template is sent as it stands, and the client fills its tokens.
         pScript.RegisterValue("TTp", fTooltipTemplate);
      }
	}
}
