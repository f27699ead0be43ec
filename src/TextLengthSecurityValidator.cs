/*
 * An ASP.NET validator that adds input cleanup settings to TextLengthValidator. These settings are
 * SQL and script cleanup switches, a list of HTML tags to keep, a rule for all other tags, and a
 * second pair of error messages with lookup IDs. The settings live in this control's fields, and
 * TransferProperties copies them onto the TextLengthSecurityCondition and
 * TextLengthSecurityValidatorAction that come from CreateAction. CleanedupText reads the
 * condition's result after that transfer. CleanupInput returns that text and also reports the
 * work, with a comment, to PageSecurityValidator.Current.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using GarlaNia.DES;
using System.Design;
using GarlaNia.DES.Security;

namespace GarlaNia.DES
{
	/// <summary>
	/// The property grid groups the properties below by their Category attributes, in the order
	/// named here separated by "|".
	/// </summary>
	[ToolboxData("<{0}:TextLengthSecurityValidator runat=\"server\" ></{0}:TextLengthSecurityValidator>"),
	ToolboxBitmap(typeof(TextLengthSecurityValidator), "Security.VISEToolIcon.bmp"),
    CategoryOrder("Control ID|Condition|Cleanup Text|Error Messages|Appearance|When to use|Behavior")
	]
	public class TextLengthSecurityValidator: TextLengthValidator
	{
		/// <summary>
		/// Given no initializer here, so it starts at the enum's zero value until assigned.
		/// </summary>
		protected CleanupTagRule fCleanupTagRule;
		protected bool fCleanupSQL = true;
		protected bool fCleanupScript = true;
		/// <summary>
		/// These string fields start empty and not null, so Length checks and Trim calls on them
		/// work before any assignment.
		/// </summary>
		protected string fErrorMessage2 = "";
		protected string fErrorMessage2LookupID ="";
		protected string fSummaryErrorMessage2 = "";
		protected string fSummaryErrorMessage2LookupID = "";
		protected string fValidHTMLTags = "";

		public TextLengthSecurityValidator():base()
		{
		}
		/// <summary>
		/// Each constructor passes the shared settings to the base and then stores the second
		/// messages through their property setters, so those messages are trimmed and a null
		/// argument throws.
		/// </summary>
		public TextLengthSecurityValidator( string pErrorMessage, string pGroup,
			string pControlIDToEvaluate, int pMinimum, int pMaximum, 
			string pErrorMessage2 ):base(pErrorMessage, pGroup, pControlIDToEvaluate, pMinimum, pMaximum )
		{
            ErrorMessage2 = pErrorMessage2;
		}
		public TextLengthSecurityValidator( BaseCondition pEnabler,
			BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, string pGroup,
			string pControlIDToEvaluate, int pMinimum, int pMaximum, 
			string pErrorMessage2, string pSummaryErrorMessage2 
			):base( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
			pGroup, pControlIDToEvaluate, pMinimum, pMaximum )
		{
			this.ErrorMessage2 = pErrorMessage2;
			this.SummaryErrorMessage2 = pSummaryErrorMessage2;
		}
		public TextLengthSecurityValidator( BaseCondition pEnabler,
			BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
			string pGroup,
			string pControlIDToEvaluate, string pSecondControlIDToEvaluate, int pMinimum, int pMaximum,
			string pErrorMessage2, string pSummaryErrorMessage2 
			):base( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, 
			pGroup,
			pControlIDToEvaluate, pSecondControlIDToEvaluate, pMinimum, pMaximum )
		{
			this.ErrorMessage2 = pErrorMessage2;
			this.SummaryErrorMessage2 = pSummaryErrorMessage2;
		}
		public TextLengthSecurityValidator( BaseCondition pEnabler,
			BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
			string pGroup,
			Control pControlToEvaluate, Control pSecondControlToEvaluate, int pMinimum, int pMaximum,
			string pErrorMessage2, string pSummaryErrorMessage2 
			):base( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, 
			pGroup,
			pControlToEvaluate, pSecondControlToEvaluate, pMinimum, pMaximum )
		{
            ErrorMessage2 = pErrorMessage2;
            SummaryErrorMessage2 = pSummaryErrorMessage2;
		}



		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[Category("Cleanup Text")]
		[DefaultValue(true)]
		[Description( "Clean up the text from SQL Injection attacks. Uses the Globals.CleanupInput method.")]
		public virtual bool CleanupSQL
		{
			get{return fCleanupSQL;}
			set{fCleanupSQL = value;}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
		[Category("Cleanup Text")]
		[DefaultValue(true)]
		[Description( "Clean up the text from Script Injection attacks. Uses the Globals.CleanupInput method.")]
		public virtual bool CleanupScript
		{
			get{return fCleanupScript;}
			set{fCleanupScript = value;}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string CleanedupText
		{
        get
        {
            // The current property values are copied onto the condition before it is read, so
            // setting changes made since the last evaluation are reflected. The cast throws if the
            // action's condition is not a TextLengthSecurityCondition.
            CheckValidatorActionProperty();
            TransferProperties();
            return ((TextLengthSecurityCondition)ValidatorAction.Condition).CleanedupText;
        }
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 80)]
		[Category("Error Messages")]
		[DefaultValue("")]
        [Description("The message shown on the validator when it determines the CleanedupText is larger than the original and it exceeds the maximum. If blank, ErrorMessage is used.")]
        [Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor))]
        public virtual string ErrorMessage2
		{
			get{return fErrorMessage2;}
			// Trimmed on assignment, so assigning null throws a NullReferenceException.
			set{fErrorMessage2 = value.Trim();}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 85)]
		[Category("Error Messages")]
		[DefaultValue("")]
		[Description("Alternative to ErrorMessage2 used to lookup from resources, database or files using the key defined here.")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		public string ErrorMessage2LookupID
		{
			get{return fErrorMessage2LookupID;}
			set{fErrorMessage2LookupID = value.Trim();}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 90)]
		[Category("Error Messages")]
		[DefaultValue("")]
        [Description("The message shown on ValidatorSummary when it determines the CleanedupText is larger than the original and it exceeds the maximum. If blank, SummaryErrorMessage is used.")]
        [Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor))]
        public virtual string SummaryErrorMessage2
		{
			get{return fSummaryErrorMessage2;}
			set{fSummaryErrorMessage2 = value.Trim();}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 95)]
		[Category("Error Messages")]
		[DefaultValue("")]
		[Description("Alternative to SummaryErrorMessage2 used to lookup from resources, database or files using the key defined here.")]
		[Editor( typeof(StringTypeEditor), typeof(UITypeEditor) )]
		public string SummaryErrorMessage2LookupID
		{
			get{return fSummaryErrorMessage2LookupID;}
			set{fSummaryErrorMessage2LookupID = value.Trim();}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
		[Category("Cleanup Text")]
		[DefaultValue("")]
		[Description("When CleanupScript is true, this is used to preserve certain HTML tags in their unencoded form. All of the rest of the tags are HtmlEncoded or removed, based on CleanupTagRule.")]
		public virtual string ValidHTMLTags
		{
			get{return fValidHTMLTags;}
			// Unlike the message properties this value is stored untrimmed, and assigning null
			// would later break the Length check in CleanupInput.
			set{fValidHTMLTags = value;}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
		[Category("Cleanup Text")]
		[DefaultValue( GarlaNia.DES.Security.CleanupTagRule.RemoveTag)]
		[Description("When CleanupScript is true and ValidHTMLTags has been assigned, this determines what happens to any illegal HTML tags found during cleanup: encode or remove.")]
		public virtual CleanupTagRule CleanupTagRule
		{
			get{return fCleanupTagRule;}
			set{fCleanupTagRule = value;}
		}

        /// <summary>
        /// The returned action must carry a TextLengthSecurityCondition, because TransferProperties
        /// and CleanedupText cast to that type.
        /// </summary>
        protected override BaseValidatorAction CreateAction()
		{
			return new TextLengthSecurityValidatorAction (this);
		}

		protected override void TransferProperties()
		{
				//do the default first.
			base.TransferProperties();

				// assign the condition
			TextLengthSecurityCondition cond = (TextLengthSecurityCondition) fValidatorAction.Condition;
			// These four values drive the condition's cleanup, and ValidHTMLTags and
			// CleanupTagRule only matter when CleanupScript is true, as the messages in
			// CleanupInput describe.
			cond.CleanupSQL = CleanupSQL;
			cond.CleanupScript = CleanupScript;
			cond.ValidHTMLTags = ValidHTMLTags;
			cond.CleanupTagRule = CleanupTagRule;

				// assign the validator action
            TextLengthSecurityValidatorAction svc = (TextLengthSecurityValidatorAction)ValidatorAction;
			// Copied as they are, including empty strings, and the action decides what to do with
			// blanks.
			svc.ErrorMessage2 = ErrorMessage2;
			svc.ErrorMessage2LookupID = ErrorMessage2LookupID;
			svc.SummaryErrorMessage2 = SummaryErrorMessage2;
			svc.SummaryErrorMessage2LookupID = SummaryErrorMessage2LookupID;
		}


		public virtual string CleanupInput( string pComment)
		{
			// Reading CleanedupText runs TransferProperties, so the returned text follows the
			// settings at the time of the call, and pComment must not be null because its Length
			// is read.
			string strResult = CleanedupText;

			//Report on any cleanup work
			if( pComment.Length == 0 )
			{
				// For example, CleanupScript true, ValidHTMLTags "b,i" and EncodeTag give the
				// encode message naming "b,i", while any other rule gives the removal message. An
				// empty tag list or CleanupScript false gives the plain HtmlEncode message.
				if ( CleanupScript && ValidHTMLTags.Length > 0 )
				{
                    if (CleanupTagRule == CleanupTagRule.EncodeTag)
						pComment = "TextLengthSecurityValidator applied HtmlEncode on all text except these tags: " +
							ValidHTMLTags + ". Any valid tag with attributes found illegal was also encoded.";
					else
						pComment = "TextLengthSecurityValidator applied HtmlEncode on all text except these tags: " +
							ValidHTMLTags + ". Any tag not on the list was removed. Any valid tag with attributes found illegal was also removed.";
				}
				else
					pComment = "TextLengthSecurityValidator applied HtmlEncode.";
			}
			// The report is made on every call, whether or not the text changed, and it is keyed
			// by the ControlToEvaluate ID.
			PageSecurityValidator.Current.ScriptNeutralized( ControlToEvaluate, 
				 pComment );

			// This is the text read at the start of the method, and the report above does not
			// alter it.
			return strResult;
		}


    }//end class
}
