using System;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// DayCellFormatter is a base class for derived classes that manage
	/// Day Cell formatting for the SpecialDates control.
	/// </summary>
    [TypeConverter( typeof(DayCellFormatterConverter))]
    public abstract class BaseDayCellFormatter
    {
        /// <summary>
        /// This is set once in the constructor and has no setter, so a formatter stays bound to a
        /// single owner.
        /// </summary>
        protected BaseSpecialDatesFormatter fOwner;

        public BaseDayCellFormatter(BaseSpecialDatesFormatter pOwner )
		{
			fOwner = pOwner;
		}

        /// <summary>
        /// Points to the control that contains the formatter
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)
        ]
        public BaseSpecialDatesFormatter Owner
        {
            get
            {
                return fOwner;
            }
        }
        [
        Browsable(false),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete("New property name  Owner. This name still works.")]
        public BaseSpecialDatesFormatter xOwner
        {
            get
            {
                return Owner;
            }
        }


        internal virtual int GetExtraDayCellWidth()
        {
            // Subclasses override this to reserve a different extra width; 20 is only the base
            // value.
            return 20;
        }

        protected internal virtual string GetHTMLFormattingFunctionName()
        {
            // Any subclass that writes script properties must override this, because
            // DefineScriptObjectProperties calls it and the base version throws.
            throw new Exception( "Must assign a client-side function name to GetHTMLFormattingFunctionName.");
        }
        /// <summary>
        /// Formats each special date to output.  
        /// </summary>
        /// <param name="pSpecialDatesFormatter"></param>
        /// <param name="pSpecialDates"></param>
        /// <param name="pItem"></param>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public abstract string GetHTMLFormatting
            (BaseSpecialDatesFormatter pSpecialDatesFormatter,
            SpecialDates pSpecialDates, BaseSpecialDate pItem, System.DateTime pDate);

 
        /// <summary>
        /// If any JavaScript requires registration, this method
        /// should perform it.
        /// </summary>
        public virtual void DefineJavaScript( SpecialDates pSpecialDates )
        {
        }

        /// <summary>
        /// Defines the values of the script object for the renderer
        /// to link.
        /// </summary>
        protected internal virtual void DefineScriptObjectProperties( 
            BaseSpecialDatesFormatter pSpecialDatesFormatter,
            SpecialDates pSpecialDates, ScriptBuilder pScript )
        {
            // GetHTML carries the name of a client-side function, not a value, so the client calls
            // that function to format each cell.
            pScript.RegisterMethod( "GetHTML", GetHTMLFormattingFunctionName());
        }


        /// <summary>
        /// This text is shown by DayCellFormatterConverter, so every concrete formatter must supply
        /// it.
        /// </summary>
        internal abstract string GetTypeConverterText();
    }

	/// <summary>
	/// Uses information from DayCellFormatting.
	/// </summary>
	public class StandardDayCellFormatter : BaseDayCellFormatter
	{

        public StandardDayCellFormatter( BaseSpecialDatesFormatter pOwner ) : base(pOwner)
        {
        }

        public override void DefineJavaScript( SpecialDates pSpecialDates )
        {
            // The DES_DCFStnd function returned below comes from this script file, so the
            // registration is needed whenever this formatter is used.
            Globals.Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DayCellFmt);
        }


        protected internal override string GetHTMLFormattingFunctionName()
        {
            // This name must match the function defined in the DayCellFmt script file.
            return "DES_DCFStnd";
        }


        /// <summary>
		/// Uses DayCellFormatting properties.
		/// </summary>
		/// <param name="pSpecialDatesFormatter"></param>
		/// <param name="pSpecialDates"></param>
		/// <param name="pItem"></param>
		/// <param name="pDate"></param>
		/// <returns></returns>
		public override string GetHTMLFormatting
            (BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates,
             BaseSpecialDate pItem, System.DateTime pDate)
		{
			// Return the original Day Cell Formatting
			return pSpecialDates.GetDayCellFormatting( pItem);
		}

        internal override string GetTypeConverterText()
        {
            return "Uses DayCellFormatting properties";
        }

    }
}
