using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// Base class for DataTypeCheckCondition and CDTDataTypnCheckCondition
    /// </summary>
    public abstract class BaseDataTypeCheckCondition : BaseOneFieldCondition
    {
        /// <summary>
        /// Native forms of Minimum and Maximum, filled by PrepareBody; null means that end of the
        /// range is open.
        /// </summary>
        protected object fMinObj;
        protected object fMaxObj;
        protected string fMinimum = "";
        protected string fMaximum = "";
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseDataTypeCheckCondition() { }
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseDataTypeCheckCondition(Control pOwner) : base(pOwner) { }
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseDataTypeCheckCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate) { }
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseDataTypeCheckCondition(Control pOwner, string pControlIDToEvaluate) :
            base(pOwner, pControlIDToEvaluate) { }
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseDataTypeCheckCondition(Control pOwner, Control pControlToEvaluate) :
            base(pOwner, pControlToEvaluate) { }


        /// <summary>
        /// A string value of the minimum value in the range.  
        /// It must be in the format required by the native type, not the display format.
        /// For example, a Date must be in ISO format: YYYY-MM-DD. It is optional.
        /// If not specified, it will use a non-type sensitive check.
        /// </summary>
        [Category("Condition")]
        [Description("A string representing the minimum value of the range. Its format must be compatible with the DataType property. Leave blank to use no minimum.")]
        [DefaultValue("")]
        [Editor(typeof(DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string Minimum
        {
            get { return fMinimum; }
            // Trimmed on assignment, so "  5 " is stored as "5" and whitespace alone becomes an
            // empty string, which means no limit; assigning null throws here.
            set { fMinimum = value.Trim(); }
        }

        /// <summary>
        /// The Minimum as its native type. This may be set to null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object MinimumAsNative
        {
            // Converts the current text on every read; an empty Minimum goes to the converter as
            // an empty string.
            get { return this.DESTypeConverter.ConvertFrom(this.Minimum); }
            set
            {
                try
                {
                    this.Minimum = DESTypeConverter.NativeToString(this, value);
                }
                catch (Exception)
                {
                    // Any failure from NativeToString is turned into an ArgumentException;
                    // value.ToString() here throws instead if the value assigned was null.
                    throw new ArgumentException("Cannot assign the value [" + value.ToString() +
                        "] to " + GetName() + "MinimumAsNative. The DataType may be incorrectly setup.");
                }
            }
        }

        /// <summary>
        /// A string value of the maximum value in the range. It must be in the 
        /// format of the native type, not the display format.
        /// For example, a Date must be in ISO format: YYYY-MM-DD
        /// If not specified, it will use a non-type sensitive check at runtime.
        /// </summary>
        [Category("Condition")]
        [Description("A string representing the maximum value of the range. Its format must be compatible with the DataType property. Leave blank to use no maximum.")]
        [DefaultValue("")]
        [Editor(typeof(DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string Maximum 
        {
            get { return fMaximum; }
            set { fMaximum = value.Trim(); }
        }
        /// <summary>
        /// The Maximum as its native type. This may be set to null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object MaximumAsNative 
        {
            get { return this.DESTypeConverter.ConvertFrom(this.Maximum); }
            set
            {
                try
                {
                    this.Maximum = DESTypeConverter.NativeToString(this, value);
                }
                catch (Exception)
                {
                    throw new ArgumentException("Cannot assign the value [" + value.ToString() +
                        "] to " + GetName() + "MaximumAsNative. The DataType may be incorrectly setup.");
                }
            }
        }

        public override string InitFunctionName
        {
            get
            {
                // The range init script is picked only when at least one bound is set; otherwise
                // the base init function is used.
                if (!string.IsNullOrEmpty(fMinimum) || !string.IsNullOrEmpty(fMaximum))
                    return "DES_InitRangeCond";
                return base.InitFunctionName;
            }
        }
        protected override string EvalFunctionName
        {
            get
            { return "DES_EvalDTCheckCond"; }
        }
        /// <summary>
        /// This class and the classes below all return 1 for ProductLicense.
        /// </summary>
        protected internal override int ProductLicense
        {
            get { return 1; }
        }

        /// <summary>
        /// Converts Minimum and Maximum to native objects
        /// </summary>
        protected override void PrepareBody()
        {
            // The base preparation runs first, then each non-empty bound is converted and checked
            // against the data type, so a bad bound is reported before any evaluation.
            base.PrepareBody();
            if (this.Minimum.Length > 0)
            {
                this.fMinObj = this.fDESTypeConverter.ConvertFrom(this.Minimum);
                BaseCondition.ValidatePropertyMatchesDataType(this.fMinObj,
                    this.GetName() + "Minimum", this.Minimum, this.fDESTypeConverter.Name);
            }
            else
                this.fMinObj = null;
            if (this.Maximum.Length > 0)
            {
                this.fMaxObj = this.fDESTypeConverter.ConvertFrom(this.Maximum);
                BaseCondition.ValidatePropertyMatchesDataType(this.fMaxObj,
                    this.GetName() + "Maximum", this.Maximum, this.fDESTypeConverter.Name);
            }
            else
                this.fMaxObj = null;
        }
        /// <summary>
        /// Evaluates the condition
        /// </summary>
        public override int EvaluateCondition()
        {
            try
            {
                object lVal = this.fDESTypeConverter.GetControlValue(ControlToEvaluate, Trim);
                // A null value from the converter counts as invalid, not as passing the range
                // check.
                if (lVal != null) // only if its not blank does it care
                {
                    // Each bound is compared with the bound as the left operand: Minimum <= value
                    // and Maximum >= value, so both ends are inclusive. With Minimum "1" and
                    // Maximum "10", a value of 10 is valid and 11 is not.
                    if ((fMinObj == null || BaseCondition.EvalWithOperator(ConditionOperator.LessThanEqual,
                        fMinObj, lVal, fDESTypeConverter.Comparer)) &&
                        (fMaxObj == null || BaseCondition.EvalWithOperator(ConditionOperator.GreaterThanEqual,
                        fMaxObj, lVal, fDESTypeConverter.Comparer)))
                    {
                        return 1; //VALID
                    }
                    else
                        return 0; // INVALID
                }
                else
                    return 0; // INVALID
            }
            catch (Exception)
            {
                // Any exception from reading, converting or comparing is reported as -1 (error),
                // not as invalid.
                return -1; // ERROR
            }
        }

        /// <summary>
        /// Extracts the control value and converts it to the native Type.
        /// It uses DESTypeConverter.GetControlValue().
        /// </summary>
        /// <returns></returns>
        public virtual object ControlToNative()
        {
            // return the native value given to us.
            return this.DESTypeConverter.GetControlValue(this.ControlToEvaluate, this.Trim);
        }


        /// <summary>
        /// The converter and comparer are registered on every render; the range texts are sent only
        /// when they are non-empty.
        /// </summary>
        protected override void DefineProperties(ScriptBuilder pScriptBuilder)
        {
            base.DefineProperties(pScriptBuilder);
            this.RegisterConverter(pScriptBuilder);
            this.RegisterComparer(pScriptBuilder);

            if (this.Minimum.Length > 0 || this.Maximum.Length > 0)
            {
                if (this.Minimum.Length > 0)
                    pScriptBuilder.RegisterValue("MinTxt", this.Minimum);
                if (this.Maximum.Length > 0)
                    pScriptBuilder.RegisterValue("MaxTxt", this.Maximum);
            }
        }
        /// <summary>
        /// The text reads as the control description followed by " is a valid", with no type name
        /// appended here.
        /// </summary>
        protected override string DescribeBody()
        {
            return this.DescribeControlToEvaluate() + " is a valid";
        }
        public override void CopyFrom(BaseCondition pSource)
        {
            base.CopyFrom(pSource);
            // The cast throws InvalidCastException when the source is not a
            // BaseDataTypeCheckCondition; the values go through the trimming setters.
            Minimum = ((BaseDataTypeCheckCondition)pSource).Minimum;
            Maximum = ((BaseDataTypeCheckCondition)pSource).Maximum;
        }
    }
	/// <summary>
	/// This class handles analysis of a value that sits in a control with a String Datatype
	/// and an expected native type. Its value verification simply converts the native
	/// type to/from a string and if both of those operations succeed it is valid. This handles
	/// the validation of all studard .NET datatypes.
    /// An optional Minimum and Maximum property provides a textual string that represents the range. For example, DateTime
    /// can specify 12/1/2002 through 12/31/2003.
	/// </summary>
    [Description("Evaluates the textual value of a control to match the formatting requirements of the data type in the DataType property.")]
    public class DataTypeCheckCondition : BaseDataTypeCheckCondition, IDataTypeProperty
	{
		/// <summary>
		/// Holds the DataType name for the textual check; empty by default.
		/// </summary>
		protected string fDataType="";
		public DataTypeCheckCondition () {}
		public DataTypeCheckCondition (Control pOwner) : base(pOwner) {}
		public DataTypeCheckCondition (string pControlIDToEvaluate) : base(pControlIDToEvaluate) {}
		public DataTypeCheckCondition (Control pOwner, string pControlIDToEvaluate) : 
			base(pOwner, pControlIDToEvaluate) {}
        public DataTypeCheckCondition(Control pOwner, Control pControlToEvaluate) :
            base(pOwner, pControlToEvaluate) { }
		public DataTypeCheckCondition (Control pOwner, string pControlIDToEvaluate, string pDataType) 
			: base(pOwner, pControlIDToEvaluate)
		{
			this.DataType = pDataType;
		}
        public DataTypeCheckCondition(Control pOwner, Control pControlToEvaluate, string pDataType) :
            base(pOwner, pControlToEvaluate) 
		{
			this.DataType = pDataType;
		}

		/// <summary>
		/// The expected data type of the text value in the control being validated.
        /// The default value is "".
		/// </summary>
        [DefaultValue("")]
		[Description("The datatype which the string value of the control represents.")]
		[Editor (typeof(DES.DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Condition")]
		public virtual string DataType 
		{ 
			get { return this.fDataType;} 
			set { this.fDataType = value;}
		}


	}

	/// <summary>
	/// This class handles analysis of a value that sits in a control with a Native Datatype
	/// and DESTypeConverter.IsValueValidForType to evaluate it.
	/// It includes a DESTypeConverter, which must be passed in contructor.
    /// An optional Minimum and Maximum property provides a textual string that represents the range. For example, DateTime
    /// can specify 12/1/2002 through 12/31/2003.
    /// 
    /// Since DESTypeConvert has a DataType property, there is no need for the IDataTypeProperty interface.
	/// </summary>
	public class CDTDataTypeCheckCondition : BaseDataTypeCheckCondition
    {

		/// <summary>
		/// The converter supplies the data type, so this class needs no DataType property; every
		/// constructor must receive it.
		/// </summary>
		public CDTDataTypeCheckCondition (DESTypeConverter pTCD) { this.fDESTypeConverter = pTCD;}
		public CDTDataTypeCheckCondition (Control pOwner, DESTypeConverter pTCD) : base(pOwner) 
			{this.fDESTypeConverter = pTCD;}
		public CDTDataTypeCheckCondition (string pControlIDToEvaluate, DESTypeConverter pTCD) : 
            base(pControlIDToEvaluate) { this.fDESTypeConverter = pTCD; }
		public CDTDataTypeCheckCondition (Control pOwner, string pControlIDToEvaluate, DESTypeConverter pTCD) : 
            base(pOwner, pControlIDToEvaluate)
        { this.fDESTypeConverter = pTCD; }
        public CDTDataTypeCheckCondition(Control pOwner, Control pControlToEvaluate, 
            DESTypeConverter pTCD) :
            base(pOwner, pControlToEvaluate) { this.fDESTypeConverter = pTCD; }

    }
}
