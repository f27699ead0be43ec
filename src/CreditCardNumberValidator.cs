using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GarlaNia.DES;
using System.Text.RegularExpressions;

namespace GarlaNia.DES
{
    /// <summary>
    /// The validator for CreditCardNumberCondition with an TextBox to evaluate.
    /// </summary>
    [ToolboxData("<{0}:CreditCardNumberValidator runat=\"server\" ></{0}:CreditCardNumberValidator>")]
    [Designer(typeof(GarlaNia.DES.CreditCardNumberValidatorDesigner))]
    public class CreditCardNumberValidator : BaseOneFldValidator
    {
        protected bool fAllowSpaces;
        protected bool fIgnoreBlankText = true;
        protected bool fCheckByBrand = true;

        #region Constructors
        // ===============================================================================
        public CreditCardNumberValidator()
            : base()
        {
        }
        // ===============================================================================
        public CreditCardNumberValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate)
            : base(pErrorMessage, pGroup, pControlIDToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberValidator(BaseCondition pEnabler, GarlaNia.DES.BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage,
            string pGroup, string pControlIDToEvaluate)
            : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
                pGroup, pControlIDToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage,
            string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
            string pGroup,
            System.Web.UI.Control pControlToEvaluate)
            : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID,
            pGroup, pControlToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage,
            string pGroup, string pControlIDToEvaluate,
            bool pCheckByBrand, bool pIgnoreBlankText)
            : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
                pGroup, pControlIDToEvaluate)
        {
            CheckByBrand = pCheckByBrand;
            IgnoreBlankText = pIgnoreBlankText;
        }
        // ===============================================================================
        public CreditCardNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage,
            string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
            string pGroup,
            System.Web.UI.Control pControlToEvaluate, bool pCheckByBrand, bool pIgnoreBlankText)
            : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID,
            pGroup, pControlToEvaluate)
        {
            CheckByBrand = pCheckByBrand;
            IgnoreBlankText = pIgnoreBlankText;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Determines how the condition operates when the text is blank. When true,
        /// the condition cannot evaluate. When false, the condition evaluates as "failed".
        /// </summary>
        [Description("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'.")]
        [DefaultValue(true)]
        [Category("Condition")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)]
        public virtual bool IgnoreBlankText
        {
            get { return fIgnoreBlankText; }
            set { fIgnoreBlankText = value; }
        }
        /// <summary>
        /// Determines if the lists of credit cards in DES.config and custom.DES.config are used.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [DefaultValue(true)]
        [Category("Condition")]
        [Description("Determines if the lists of credit cards in DES.config and custom.DES.config are used.")]
        public virtual bool CheckByBrand
        {
            get { return fCheckByBrand; }
            set { fCheckByBrand = value; }
        }

        /// <summary>
        /// Determines if the user can insert spaces in the credit card number. The spaces
        /// are ignored by the evaluation process and typically the web app should remove them.
        /// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
		[Category("Condition")]
		[DefaultValue(false)]
		[Description("Determines if the user can insert spaces in the credit card number. The spaces are ignored by the evaluation process and typically the web app should remove them.")]
		public virtual bool AllowSpaces
		{
			get {return fAllowSpaces;}
			set {fAllowSpaces = value;}
		}

        

        #endregion
        #region Methods

        /// <summary>
        /// Creates a ValidatorAction to do the rule evaluation.
        /// </summary>
        protected override BaseValidatorAction CreateAction()
        {
            // The action gets this validator as owner and is the object whose Condition
            // TransferProperties casts to CreditCardNumberCondition.
            return new CreditCardNumberValidatorAction(this);
        }
        /// <summary>
        /// Allows the developer to change the condition of the action connected to
        /// this validator. If TRUE, the ValidatorAction Class Editor
        /// is shown at design time and you can create and configure a new condition.
        /// 
        /// For validators set to FALSE. For all other use, set to TRUE.
        /// </summary>        
        protected override bool CanSetValidationAction
        {
            get { return false; }
        }

        // ===============================================================================
        /// <summary>
        /// Transfer all properties from the Validator to the ValidatorAction and Condition.
        /// Use it to transfer all your specifc properties too.
        /// You must call the base method.
        /// Override this method, call the base method and transfer any additional properties.
        /// </summary>
        protected override void TransferProperties()
        {
            base.TransferProperties();
            // The cast relies on CreateAction having built a CreditCardNumberValidatorAction,
            // whose condition is always a CreditCardNumberCondition.
            CreditCardNumberCondition myCond = (CreditCardNumberCondition)this.fValidatorAction.Condition;
            myCond.IgnoreBlankText = this.IgnoreBlankText;
            myCond.CheckByBrand = this.CheckByBrand;
			// The condition shares this list instance rather than a copy, so brands added to the
			// validator later also reach the condition.
			myCond.fCustomBrands = fCustomBrands;
			myCond.AllowSpaces = fAllowSpaces;
        }

		//===========
		protected PrefixesByLength fCustomBrands;
		//===========
		
		/// <summary>
		/// Adds prefix/length pairs that will be evaluated against a number.
		/// These will be used instead of the ones in DES.config and custom.DES.config.
		/// </summary>
		
		/// <param name="pPrefixes">A regex expression of all valid prefixes
		/// for card numbers (see DES.config)</param>
		/// <param name="pLength">The length of card numbers for this brand</param>
		/// <remarks>
		/// Example: ("34|37" 15) is for American Express Corparate cards
		/// Use the "|" operator for 'or's and " [3-5] " for "between".
		/// </remarks>
		
		// ===============================================================================
		public virtual void AddBrand(string pPrefixes, int pLength)
		{
			if (fCustomBrands == null)
			{
				// Created empty; adding any brand replaces the configured brand list for this
				// validator instead of adding to it.
				fCustomBrands = new PrefixesByLength(false);
			}
			CreditCardDescription card = new CreditCardDescription(
				"", pLength, pPrefixes);
			int index = fCustomBrands.IndexOf(card);
			if (index > -1)
			{
				card = (CreditCardDescription) fCustomBrands[index];
				// Same-length brands are joined into one regex alternation, since lookups find a
				// single description per length.
				card.Prefixes += "|" + pPrefixes;
			}
			else
			{
				fCustomBrands.Add(card);
			}
		}
		
		/// <summary>
		/// Returns the number without any spaces the user inserted.
		/// This would be an appropriate function to use in C# after
		/// calling Validate().
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual string CleanedUpNumber
		{          
			get 
			{
                // This reads the condition's raw control text, so it depends on fValidatorAction
                // having been created before use.
                return ((CreditCardNumberCondition)this.fValidatorAction.Condition).CleanedUpNumber;
			}
		}

	

        #endregion
    }
    /// <summary>
	/// A container for the data held in one credit card description.
	/// </summary>
	public class CreditCardDescription
	{
		/// <summary>
		/// Zero only means unset in a default-constructed instance; the setter never stores
		/// anything under 10.
		/// </summary>
		protected int fLength; // 0 not defined
		protected string fName = "";
		protected string fPrefixes = "";
		
		// ===============================================================================
		public CreditCardDescription()
		{
		}

		// ===============================================================================
		/// <summary>
		/// Constructor for indexing.
		/// </summary>
		public CreditCardDescription(string pName, int pLength, string pPrefixes)
		{
			Name = pName;
			Length = pLength;
			Prefixes = pPrefixes;
		}

		// ===============================================================================
		/// <summary>
		/// The customized name of the description.
		/// </summary>
		public string Name
		{
			get
			{
				return fName;
			}
			set
			{
				// A null name throws here because Trim is called on the value.
				fName = value.Trim();
			}
		}

		// ===============================================================================
		/// <summary>
		/// The # of characters in the credit card number
		/// </summary>
		public int Length
		{
			get
			{
				return fLength;
			}
			set
			{
				if (value >= 10)
				{
					fLength = value;
				}
				else
					throw new ArgumentException("Credit card length must be at least 10 characters. See the credit card manufacturer for the actual length.");
			}
		}

		// ===============================================================================
		/// <summary>
		/// The Regex expression for a valid prefix.
		/// </summary>
		public string Prefixes
		{
			get
			{
				return fPrefixes;
			}
			set
			{
				// A null value throws from Trim rather than from the ArgumentException branch.
				if (value.Trim().Length > 0)
				{
					fPrefixes = value.Trim();
				}
				else
					throw new ArgumentException("The prefix must be assigned.");
			}
		}		
	}

	/// <summary>
	/// Object comparator for comparing the lengths of 
	/// CreditCardDescriptions objects.
	/// </summary>
	internal class CompareCCDesc : IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Only Length is compared, so all descriptions of one length are equal; IndexOf relies on
		/// this to find a brand by length.
		/// </summary>
		public int Compare(object x, object y)
		{
			if (((CreditCardDescription) x).Length < ((CreditCardDescription) y).Length)
			{
				return -1;
			}
			else if (((CreditCardDescription) x).Length > ((CreditCardDescription) y).Length)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		#endregion
		
	}

	/// <summary>
	/// A container for arrays (sorted by card number length)
	/// for all credit card descriptions used by
	/// the CreditCardNumberCondition and the Globals object.
	/// </summary>
	public class PrefixesByLength : AutoSortArrayList
	{
		// ===========
		protected static PrefixesByLength fCurrent;
		// ===========
		
		// ===============================================================================
		public PrefixesByLength(bool pFill)
		{
			// The comparer must be set before Fill, because Fill uses IndexOf, which compares by
			// length.
			this.IComparer = new CompareCCDesc();
			if (pFill) this.Fill();
		}

		// ===============================================================================
		/// <summary>
		/// Fills an empty PrefixesByLength collection from the CreditCards collection
		/// within Globals.
		/// </summary>
		public void Fill()
		{
			this.Clear();
			// The collection is read once into a local and used for both the empty check and the
			// loop.
			Hashtable t = Globals.CreditCards; // just do this once here IMPORTANT!
			if (t == null || t.Count == 0)
			{
				throw new GarlaNia.DES.DESException("No credit cards are defined in the Globals.CreditCards collection. Add them in the <CreditCards> section of custom.DES.config or in Application_Start.");
			}
			foreach (CreditCardDescription ccd in t.Values)
			{
				int index = this.IndexOf(ccd);
				if (index == -1)
				{
					// A fresh instance is stored because merging appends prefixes to it, and
					// editing the Globals description would change the shared configuration.
					Add(new CreditCardDescription("", ccd.Length, ccd.Prefixes));
					// separate instance!
				}
				else
				{
					CreditCardDescription card = 
						(CreditCardDescription) this[index];
					card.Prefixes += "|" + ccd.Prefixes;
				}
			}
		}

		// ===============================================================================
		/// <summary>
		/// Return the shared instance built from Globals, filling it if its not ready.
		/// </summary>
		public static PrefixesByLength Current
		{
			get
			{
				// The shared list is built on first use and never rebuilt, so later changes to
				// Globals.CreditCards are not picked up; the null check has no lock.
				if (fCurrent == null)
				{
					fCurrent = new PrefixesByLength(true);
				}
				return fCurrent;
			}
		}
	}

}
