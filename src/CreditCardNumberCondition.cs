using System;
using System.ComponentModel;
using GarlaNia.DES;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

namespace GarlaNia.DES
{
    /// <summary>
    /// Evaluates a credit card number entered in a textbox against
    /// a set of known brand patterns and Luhn's formula.
    /// </summary>
    [Description("Determines if the value of a TextBox matches several rules for credit card number patterns, including Luhn's formula.")]
    public class CreditCardNumberCondition : BaseOneFieldCondition
    {
        protected bool fAllowSpaces;
        protected bool fIgnoreBlankText = true;
        protected bool fCheckByBrand = true;

        // ===============================================================================
        public CreditCardNumberCondition()
            : base()
        {
        }
        // ===============================================================================
        public CreditCardNumberCondition(System.Web.UI.Control pOwner)
            : base(pOwner)
        {
        }
        // ===============================================================================
        public CreditCardNumberCondition(string pControlIDToEvaluate)
            : base(pControlIDToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate)
            : base(pOwner, pControlIDToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate)
            : base(pOwner, pControlToEvaluate)
        {
        }
        // ===============================================================================
        public CreditCardNumberCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
            bool pCheckByBrand, bool pIgnoreBlankText)
            : base(pOwner, pControlIDToEvaluate)
        {
            CheckByBrand = pCheckByBrand;
            IgnoreBlankText = pIgnoreBlankText;
        }
        // ===============================================================================
        public CreditCardNumberCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate,
            bool pCheckByBrand, bool pIgnoreBlankText)
            : base(pOwner, pControlToEvaluate)
        {
            CheckByBrand = pCheckByBrand;
            IgnoreBlankText = pIgnoreBlankText;
        }

        /// <summary>
        /// Determines how the condition operates when the text is blank. When true,
        /// the condition cannot evaluate. When false, the condition evaluates as "failed".
        /// </summary>
        [Description("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'.")]
        [DefaultValue(true)]
        [Category("Condition")]
        public virtual bool IgnoreBlankText
        {
            get { return fIgnoreBlankText; }
            set { fIgnoreBlankText = value; }
        }

        /// <summary>
        /// Determines if the lists of credit cards in DES.config and custom.DES.config are used.
        /// </summary>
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
		[Description("Determines if the user can insert spaces in the credit card number. The spaces are ignored by the evaluation process and typically the web app should remove them.")]
		[Category("Condition")]
		[DefaultValue(false)]		
		public virtual bool AllowSpaces
		{
			get {return fAllowSpaces;}
			set {fAllowSpaces = value;}
		}


        // ===============================================================================
        /// <summary>
        /// /Implement the expression. Return -1 if no evaluation, 0 if failed, 1 if passed.
        /// </summary>
        public override int EvaluateCondition()
        {
            string TextToTest = this.GetControlTextValue();
            // A blank value returns before space removal, so text holding only spaces is not
            // treated as blank; with AllowSpaces it becomes empty and fails the length test.
            if (TextToTest.Length == 0)
            {
                if (fIgnoreBlankText)
                    return -1;
                else
                    return 0;
            }

			
			if ( AllowSpaces )
			{
				TextToTest = TextToTest.Replace(" ", "");
			}
			int len = TextToTest.Length;
			// Ten digits is the floor because CreditCardDescription rejects any Length below 10,
			// so no brand can match a shorter number.
			if (len < 10) return 0;
			
			// Only ASCII-digit-style characters pass here, which lets the checksum loop below
			// convert each character without a format error.
			if (! Regex.IsMatch(TextToTest, @"^([0-9]+)$")) return 0;
			
			
			PrefixesByLength prefixes;
			if (CheckByBrand)
			{
				prefixes = (fCustomBrands != null) ? fCustomBrands 
					: PrefixesByLength.Current;
				
				// index by length of the card number
				int index = prefixes.IndexOf(
					new CreditCardDescription("", len, "1"));
						// any prefix is okay at this point
						// good for performance if all similar
						// card numbers are together, like MasterCard and
						// Visa

				if (index == -1) return 0; // no match by length

				// Cards of equal length are merged into one description in PrefixesByLength, so a
				// single lookup covers every brand with this length.
				CreditCardDescription card = 
					(CreditCardDescription) prefixes[index];
				
				// The prefixes are wrapped in a group anchored at the start, so "34|37" becomes
				// ^(34|37) and both alternatives are tied to the first digits.
				if (!Regex.IsMatch(TextToTest, "^(" + card.Prefixes + ")"))
					return 0; // no match by prefixes
			}
			
			int checksum = 0;
			bool isOdd = true;
			// Digits are walked from the rightmost, which is never doubled; every second digit
			// leftward is doubled.
			for(int x = len - 1; x >= 0; x--) 
			{
				int digit = Convert.ToInt32(TextToTest[x].ToString());
				if(isOdd) 
				{
					checksum += digit;
				} 
				else 
				{
     				int sum = digit * 2;
					if (sum > 9) 
					{
						// A doubled digit of 10 to 18 contributes the sum of its two digits, 1
						// plus the units; for example 7 doubled is 14, adding 1 + 4 = 5.
						checksum += 1 + (sum % 10);
					}
					else 
					{
						checksum += sum;
					}
				}
				isOdd = !isOdd;
			}

			// Example: 4111111111111111 gives a checksum of 30, which passes; changing the last
			// digit to 2 gives 31 and fails.
			if (checksum % 10 != 0)
				return 0;  // failed final Luhn check

            return 1;

        }
        // ===============================================================================
        /// <summary>
        /// Return the Type of the ControlConnection to use as the value for ControlToEvaluateConnectionType.
        /// </summary>
        protected override System.Type GetControlToEvaluateConnectionType()
        {
            return typeof(TextBoxOnlyControlConnection);
        }

        /// <summary>
        /// Return the JavaScript function name to call on the client side to do the evaluation.
        /// </summary>
        protected override string EvalFunctionName
        {
            get { return "DES_EvalCCNCond"; }
        }

        /// <summary>
        /// The product license that this condition requires.
        /// </summary>
        protected internal override int ProductLicense
        {
            get { return 2; }
        }

        /// <summary>
        /// Makes sure the scripts are available.
        /// </summary>
        /// <param name="pPage"></param>
        public override void DefineJavaScript(DESPage pPage)
        {
            pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
        }

        // ===============================================================================
        /// <summary>
        /// Define any JavaScript properties.
		/// REQUIRED: If you override this function, you need to call the base class.
        /// </summary>
        /// <param name="pScriptBuilder"></param>
        protected override void DefineProperties(ScriptBuilder pScriptBuilder)
        {
            base.DefineProperties(pScriptBuilder);

			if (CheckByBrand)
			{
				pScriptBuilder.StartArrayProperty("PfxByLen");
				PrefixesByLength prefixes = (fCustomBrands != null) 
					? fCustomBrands 
					: PrefixesByLength.Current;
			
				for (int x = 0; x < prefixes.Count; x++)
				{
					CreditCardDescription ccd = 
						(CreditCardDescription) prefixes[x];
					pScriptBuilder.StartObject();
					// REQUIRED!
					pScriptBuilder.RegisterValue("Len", ccd.Length);
					// The client gets the same anchored prefix expression as the server check, so
					// both sides accept the same prefixes.
					pScriptBuilder.RegisterValue("Pref", "^(" + ccd.Prefixes + ")");
					pScriptBuilder.EndElement();
				}
				pScriptBuilder.EndElement();
			}
			// Sent as -1 or 0 to mirror the value EvaluateCondition returns for blank text on the
			// server.
			pScriptBuilder.RegisterValue("IBT", (IgnoreBlankText==true) ? -1 : 0);
			pScriptBuilder.RegisterTrueAsOne("ASp", AllowSpaces);
        }

        // ===============================================================================
        protected override string DescribeBody()
        {
            string result = this.DescribeControlToEvaluate();
            result += " must contain a valid credit card number pattern.";
            return result;
        }

		public override void CopyFrom(BaseCondition pSource)
		{
			base.CopyFrom (pSource);

			// The casts throw if pSource is not a CreditCardNumberCondition; fCustomBrands is not
			// copied, so custom brands stay with the original.
			this.IgnoreBlankText = ((CreditCardNumberCondition) pSource).IgnoreBlankText;
			this.CheckByBrand = ((CreditCardNumberCondition) pSource).CheckByBrand;
			this.AllowSpaces = ((CreditCardNumberCondition) pSource).AllowSpaces;
		}

		
		/// <summary>
		/// Returns the number without any spaces the user inserted.
		/// This would be an appropriate function to use in C# after
		/// calling Validate().
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string CleanedUpNumber
		{
			get 
			{               
				// This removes spaces whether or not AllowSpaces is set, and does not check that
				// the number passed.
				return this.GetControlTextValue().Replace(" ","");
			}
		}

		//===========
		public PrefixesByLength fCustomBrands;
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
				// Created without Fill, so once any brand is added here the configured brands are
				// not used at all by this condition.
				fCustomBrands = new PrefixesByLength(false);
			}
			CreditCardDescription card = new CreditCardDescription(
				"", pLength, pPrefixes);
			int index = fCustomBrands.IndexOf(card);
			if (index > -1)
			{
				card = (CreditCardDescription) fCustomBrands[index];
				// A second brand of the same length is merged by alternation, e.g. "34|37" then
				// "38" gives "34|37|38".
				card.Prefixes += "|" + pPrefixes;
			}
			else
			{
				fCustomBrands.Add(card);
			}
		}
    }
}
