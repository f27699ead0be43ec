/*
 * A web control that shows a live count of the characters or words typed into one linked textbox.
 * Its message and CSS class change as the count drops below a minimum, passes two milestones
 * counted back from the maximum, or goes over the maximum. During pre-render it works out the
 * effective Minimum and Maximum and builds a client-side object of messages, classes and
 * thresholds. That object is registered as a startup script or added to an AJAX callback. Message
 * text can come from a string lookup, cached per instance, and changing CountType rewrites the
 * unit word in all six messages.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Web.UI;
  using System.Web;
  using System.ComponentModel;
  using System.Web.UI.WebControls;
  using System.Drawing;
	using System.Drawing.Design;
	using System.Text.RegularExpressions;
  /// <summary>
  /// ParseChildren(true) with PersistChildren(false) makes inner markup parse as properties rather
  /// than as child controls. The control builds its own children only in RenderAtDesignTime.
  /// </summary>
  [ ToolboxData("<{0}:TextCounter runat=\"server\" ></{0}:TextCounter>"),
    Designer (typeof(TextCounterDesigner)),
    ParseChildren(true),
    PersistChildren(false),
    ToolboxBitmap(typeof(TextCounter),
    "InteractivePages.TextCounter.bmp"),
    DefaultProperty("Validators"),
    CategoryOrder(@"Control ID|TextBox|Messages|"+
                  @"Appearance|Behavior"),

  ]
  public class TextCounter : WebControl, INamingObject,
           IControlSupportsAJAXPanels, IRenderAtDesignTime,
           IRenderOnDemand, IExpandedPropertiesEditor,
           IViewStateMgr, IVisibleEdited, IEnabledNotUsed,
           HintManager.IHintTokenControl
  {
    /// <summary>
    /// Sets the same class named in the CssClass DefaultValue attribute, so the property only
    /// counts as changed when a different class is assigned.
    /// </summary>
    public TextCounter() : base()
    {
      this.CssClass = "DES_TCCNormal";
    }
    /// <summary>
    /// The assignment goes through TextBoxControlConnection, which creates the connection object on
    /// first use.
    /// </summary>
    public TextCounter(Control pTextBoxControl) : this()
    {
      this.TextBoxControl = pTextBoxControl;
    }
    /// <summary>
    /// Both setters throw ArgumentException for negative values. A 0 left here tells
    /// AddScriptsToPage to look for a Maximum elsewhere.
    /// </summary>
    public TextCounter(Control pTextBoxControl, int pMinimum, int pMaximum) : this(pTextBoxControl)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }
    /// <summary>
    /// Configure the TextCounter to show just the Normal Message.
    /// </summary>
    /// <param name="pTextBoxControl"></param>
    /// <param name="pNormalMessage"></param>
    public TextCounter(Control pTextBoxControl, string pNormalMessage) : this(pTextBoxControl)
    {
      this.NormalMessage = pNormalMessage;
    }
    /// <summary>
    /// A null pNormalMessage keeps the default NormalMessage. The two limit messages are assigned
    /// unconditionally, and their setters call Trim, so they must be non-null strings.
    /// </summary>
    public TextCounter(Control pTextBoxControl, int pMinimum, int pMaximum, string pNormalMessage, string pBelowMinimumMessage,
                    string pAboveMaximumMessage) : this(pTextBoxControl, pMinimum, pMaximum)
    {
      if (pNormalMessage != null)
        this.NormalMessage = pNormalMessage;
      this.BelowMinimumMessage = pBelowMinimumMessage;
      this.AboveMaximumMessage = pAboveMaximumMessage;
    }

    /// <summary>
    /// True only while RenderAtDesignTime runs. OnPreRender skips its JavaScript-support check
    /// while it is set.
    /// </summary>
    protected bool fInDesignModeB = false;
    protected TextBoxOnlyControlConnection fTextBoxControlConnection = null;
    /// <summary>
    /// A Maximum of 0 means "not set" and triggers discovery from validators or the textbox. A
    /// Minimum of 0 sends no minimum to the client.
    /// </summary>
    protected int fMinimum = 0;
    protected int fMaximum = 0;
    /// <summary>
    /// Milestones are distances back from Maximum, not absolute counts. MakeTextCounterScriptObject
    /// converts them, and a value of 0 disables that milestone.
    /// </summary>
    protected int fMilestone1 = 0;
    protected int fMilestone2 = 10;
    protected CountType fCountType = CountType.Characters;
    /// <summary>
    /// The word inserted by _LeadTrailReplace. UpdateMessagesUsingCountType sets it before running
    /// any replacement, so the evaluator must not be used on its own.
    /// </summary>
    private string fReplaceText = "";

    [ Category("Control ID"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
    ]
    public override string ID
    {
      set {
        // Need this to make sure the VS generates the code <SnippetControl1.ID = "SnippetControl1";
        base.ID = value;
      }
      get {
        return base.ID;
      }
    }
    [ Category("TextBox"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10),
      Description("The ID to the textbox control whose text will be counted. Alternatively, you can programmatically assign a control instance to TextBoxControl."),
      Editor(typeof(TextBoxOnlyControlTypeEditor), typeof(UITypeEditor)),
    ]
    public virtual string TextBoxControlID {
      // The ID is stored in the shared connection object, so it and TextBoxControl describe the
      // same link.
      get { return this.TextBoxControlConnection.ControlID; }
      set { this.TextBoxControlConnection.ControlID = value; }
    }
		[
		 Browsable(false),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public virtual Control TextBoxControl {
      // Assigning an instance here goes to the same connection that TextBoxControlID reads from.
      get { return this.TextBoxControlConnection.ControlInstance; }
      set { this.TextBoxControlConnection.ControlInstance = value; }
    }
		/// <summary>
		/// Provides access to the underlying class that connects TextCounter to the other 
		/// control that it counts. Lets you change the ControlID expression.
		/// </summary>
		[ Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public TextBoxOnlyControlConnection TextBoxControlConnection {
      get {
        // Lazily created, so every getter and setter of TextBoxControlID and TextBoxControl shares
        // one connection object for this control's lifetime.
        if (fTextBoxControlConnection == null) {
          fTextBoxControlConnection = new TextBoxOnlyControlConnection(this, false, "TextBoxControl", this);
        }
        return fTextBoxControlConnection;
      }
    }
		[ Category("TextBox"),
			Description(@"The page should not be saved when the text is below this" +
      @" limit. If 0, TextCounter gets the Minimum from the TextLengthValidator."+
      @" If not found, no Minimum is used."),
		  DefaultValue(0),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)
		]
		public virtual int Minimum {
			get { return fMinimum; }
			// Negative values throw. This is only the configured value; AddScriptsToPage may
			// replace it with a validator's Minimum when Maximum is 0.
			set { if (value < 0)
					throw new ArgumentException("Minimum must be 0 or higher.");
				fMinimum = value; }
		}
		[ Category("TextBox"),
			Description(@"The page should not be saved when the text is above this" +
      @" limit. If 0, TextCounter gets the Maximum from either the TextLengthValidator or TextBox."+
      @" If both sources also are 0, then Maximum is not used. This is a boundry but it doesn't"+
      @" stop the typing (which must be enforced on the textbox or through a validator)."),
		  DefaultValue(0),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)
		]
		public virtual int Maximum {
			get { return fMaximum; }
			// Negative values throw. When 0, AddScriptsToPage tries a matching validator and then
			// the textbox MaxLength.
			set { if (value < 0)
					throw new ArgumentException("Maximum must be 0 or higher.");
				fMaximum = value; }
		}
		[ Category("TextBox"),
      Description(@"The number of characters before Maximum is reached when Milestone1Message is first displayed and Milestone1CssClass is applied."),
		  DefaultValue(0),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
		]
		public virtual int Milestone1
		{
			get { return fMilestone1; }
			// Negative values throw. A value of 0, or one not below the effective Maximum, leaves
			// milestone 1 out of the client script.
			set { if (value < 0)
					throw new ArgumentException("Milestone1 must be 0 or higher.");
				fMilestone1 = value; }
		}
		[ Category("TextBox"),
      Description(@"The number of characters before Maximum is reached when Milestone2Message is first displayed and Milestone2CssClass is applied."),
		  DefaultValue(10),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)
		]
		public virtual int Milestone2 {
			get { return fMilestone2; }
			// Negative values throw. It follows the same rule as Milestone1, with a default of 10.
			set { if (value < 0)
					throw new ArgumentException("Milestone2 must be 0 or higher.");
				fMilestone2 = value; }
		}
		[ Category("TextBox"),
      Description("Determines if it counts by characters or words."),
		  DefaultValue(CountType.Characters),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)
		]
		public virtual CountType CountType {
			get { return fCountType; }
			// Every assignment, including one with the current value, rewrites the six message
			// properties at once.
			set {
        fCountType = value;
        this.UpdateMessagesUsingCountType();
      }
		}
    /// <summary>
    /// Public so that DESPage can Localize the property for the current culture.
    /// </summary>
    public void UpdateMessagesUsingCountType()
    {
      // vWord is the unit word to remove and fReplaceText is the unit word to insert. For
      // Characters, "word" becomes "character"; for Words, the reverse.
      string vWord = "";
      if (fCountType == CountType.Characters)
      {
        vWord = "word";
        fReplaceText = "character";
      }
      else
      {
        vWord = "character";
        fReplaceText = "word";
      }
      // Matches one non-word character, then the unit word in any case, then an optional s.
      // Requiring a leading non-word character keeps it from matching inside a longer word such as
      // "password". The leading character is part of the match, so the evaluator has to put it
      // back.
      Regex vActive = new Regex(@"\W(" + vWord + @")[sS]?", RegexOptions.IgnoreCase);
      // The delegate is created once and reused on later CountType changes.
      if (fLeadTrailMatchEvaluator == null)
        fLeadTrailMatchEvaluator = new MatchEvaluator(_LeadTrailReplace);
      // Brackets the six assignments so a designer host can record the edit as one component
      // change. Outside the designer both calls do nothing.
      this.BeforePropertyChange();
      // For example, with CountType Words, "{COUNT} of {MAXIMUM} characters" becomes "{COUNT} of
      // {MAXIMUM} words". Tokens such as "{COUNT:character:characters}" become
      // "{COUNT:word:words}", because the colon before each unit word is the matched non-word
      // character. Cached looked-up messages are not refreshed by this rewrite.
      NormalMessage = vActive.Replace(NormalMessage, fLeadTrailMatchEvaluator);
      NoMaximumMessage = vActive.Replace(NoMaximumMessage, fLeadTrailMatchEvaluator);
      Milestone1Message = vActive.Replace(Milestone1Message, fLeadTrailMatchEvaluator);
      Milestone2Message = vActive.Replace(Milestone2Message, fLeadTrailMatchEvaluator);
      AboveMaximumMessage = vActive.Replace(AboveMaximumMessage, fLeadTrailMatchEvaluator);
      BelowMinimumMessage = vActive.Replace(BelowMinimumMessage, fLeadTrailMatchEvaluator);
      this.AfterPropertyChange();

    }

    /// <summary>
    /// Rebuilds one match. It keeps the leading non-word character, inserts fReplaceText, and adds
    /// s when the match ended in s or S. A match is always at least the separator plus the unit
    /// word long, so indexes 0 and 1 exist.
    /// </summary>
    private string _LeadTrailReplace(Match pMatch)
    {
      string vReplace = "";
      // Keep the case of the first character in the matched text as is.
      vReplace = pMatch.Value[0].ToString();
      // If the second char is upper case, then the replacement word expects it to be uppercase
      if (char.IsUpper(pMatch.Value[1]))
        vReplace += System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ToTitleCase(fReplaceText);
      else
        vReplace += fReplaceText;
      // For example, " Characters" with fReplaceText "word": index 1 is upper case, so it becomes
      // " " + "Word", then the last char 's' adds "s", giving " Words". " character" becomes "
      // word" unchanged in case.
      char vLast = pMatch.Value[pMatch.Value.Length - 1];
      if (vLast == 's' || vLast == 'S')
        vReplace += "s";
      return vReplace;
    }

    /// <summary>
    /// In the default text, "{COUNT:character:characters}" holds a singular and a plural form for
    /// the client script to choose between. The client script fills in COUNT and NEARNESS.
    /// </summary>
    protected string fNoMaximumMessage = "{COUNT} {COUNT:character:characters}";
		[ Category("Messages"),
      Description(@"The message when there is no Maximum."),
      DefaultValue("{COUNT} {COUNT:character:characters}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 5)
		]
		public virtual string NoMaximumMessage {
			get { return fNoMaximumMessage; }
			// This setter and the other message setters trim what is assigned. A null therefore
			// throws instead of being stored.
			set { fNoMaximumMessage = value.Trim(); }
		}
    protected string fNoMaximumMessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to NoMaximumMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 6)
		]
		public virtual string NoMaximumMessageLookupID {
			get { return fNoMaximumMessageLookupID; }
			set { fNoMaximumMessageLookupID = value; }
		}
    /// <summary>
    /// Null means "not looked up yet". An empty string returned by the lookup is cached like any
    /// other result.
    /// </summary>
    protected string fLookedupNoMaximumMessage = null;
    /// <summary>
    /// Performs a string lookup on NoMaximumMessageLookupID. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpNoMaximumMessage() {
      // The first call fixes the result. Later changes to NoMaximumMessage, its lookup ID or
      // CountType are not seen by this instance.
      if (fLookedupNoMaximumMessage == null) {
        // The lookup gets the key and the property text, together with the TextCounter group.
        fLookedupNoMaximumMessage = StringLookup.StringIDLookup(NoMaximumMessageLookupID, NoMaximumMessage,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupNoMaximumMessage;
    }
    /// <summary>
    /// Used only when a Maximum is known; otherwise NoMaximumMessage is sent. Its {MINIMUM} and
    /// {MAXIMUM} tokens are replaced on the server before the script is written.
    /// </summary>
    protected string fNormalMessage = "{COUNT} of {MAXIMUM} characters";
		[ Category("Messages"),
			Description(@"The message when the count is between the Minimum and Maximum." +
      @" If any milestones are used, it must be less than the milestone. Supports tokens including {COUNT}" +
      @" and {NEARNESS}."),
      DefaultValue("{COUNT} of {MAXIMUM} characters"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)
		]
		public virtual string NormalMessage {
			get { return fNormalMessage; }
			set { fNormalMessage = value.Trim(); }
		}
    protected string fNormalMessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to NormalMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 11)
		]
		public virtual string NormalMessageLookupID {
			get { return fNormalMessageLookupID; }
			set { fNormalMessageLookupID = value; }
		}
    protected string fLookedupNormalMessage = null;
    /// <summary>
    /// Performs a string lookup on NormalMessage. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpNormalMessage() {
      // This cache follows the same pattern as GetLookedUpNoMaximumMessage: one lookup per
      // instance, kept in a field that starts as null.
      if (fLookedupNormalMessage == null) {
        fLookedupNormalMessage = StringLookup.StringIDLookup(NormalMessageLookupID, NormalMessage,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupNormalMessage;
    }
    /// <summary>
    /// Sent only when Milestone1 is above 0 and below the effective Maximum.
    /// </summary>
    protected string fMilestone1Message = "{COUNT} {COUNT:character:characters} - {NEARNESS} {NEARNESS:character remains:characters remain}";
		[ Category("Messages"),
			Description(@"The message when the count reaches Milestone1. If left blank, it uses " +
      "the text from NormalMessage."),
      DefaultValue("{COUNT} {COUNT:character:characters} - {NEARNESS} {NEARNESS:character remains:characters remain}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)
		]
		public virtual string Milestone1Message {
			get { return fMilestone1Message; }
			set { fMilestone1Message = value.Trim(); }
		}
    protected string fMilestone1MessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to Milestone1Message used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 21)
		]
		public virtual string Milestone1MessageLookupID {
			get { return fMilestone1MessageLookupID; }
			set { fMilestone1MessageLookupID = value; }
		}
    protected string fLookedupMilestone1Message = null;
    /// <summary>
    /// Performs a string lookup on Milestone1. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpMilestone1Message() {
      // Cached on first call like the other message lookups. MakeTextCounterScriptObject reads it
      // only when milestone 1 is active.
      if (fLookedupMilestone1Message == null) {
        fLookedupMilestone1Message = StringLookup.StringIDLookup(Milestone1MessageLookupID, Milestone1Message,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupMilestone1Message;
    }
    /// <summary>
    /// Sent only when Milestone2 is above 0 and below the effective Maximum.
    /// </summary>
    protected string fMilestone2Message = "{COUNT} {COUNT:character:characters} - {NEARNESS} {NEARNESS:character remains:characters remain}";
		[ Category("Messages"),
      NotifyParentProperty(true),
			Description(@"The message when the count reaches Milestone2. If left blank, it uses " +
      "the text from Milestone1 or NormalMessage."),
      DefaultValue("{COUNT} {COUNT:character:characters} - {NEARNESS} {NEARNESS:character remains:characters remain}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)
		]
		public virtual string Milestone2Message {
			get { return fMilestone2Message; }
			set { fMilestone2Message = value.Trim(); }
		}
    protected string fMilestone2MessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to Milestone2Message used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 31)
		]
		public virtual string Milestone2MessageLookupID {
			get { return fMilestone2MessageLookupID; }
			set { fMilestone2MessageLookupID = value; }
		}
    protected string fLookedupMilestone2Message = null;
    /// <summary>
    /// Performs a string lookup on Milestone2. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpMilestone2Message() {
      // Cached on first call. It is read only when milestone 2 is active.
      if (fLookedupMilestone2Message == null) {
        fLookedupMilestone2Message = StringLookup.StringIDLookup(Milestone2MessageLookupID, Milestone2Message,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupMilestone2Message;
    }
    /// <summary>
    /// Sent with the maximum block, so it never reaches the client when no Maximum is found.
    /// </summary>
    protected string fAboveMaximumMessage = "{COUNT} {COUNT:character:characters} - Exceeded by {NEARNESS} {NEARNESS:character:characters}";
		[ Category("Messages"),
      NotifyParentProperty(true),
			Description(@"The message when the count exceeds the maximum. If left blank, it uses " +
                  "the text from NormalMessage."),
      DefaultValue("{COUNT} {COUNT:character:characters} - Exceeded by {NEARNESS} {NEARNESS:character:characters}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40)
		]
		public virtual string AboveMaximumMessage {
			get { return fAboveMaximumMessage; }
			set { fAboveMaximumMessage = value.Trim(); }
		}
    protected string fAboveMaximumMessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to AboveMaximumMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 41)
		]
		public virtual string AboveMaximumMessageLookupID {
			get { return fAboveMaximumMessageLookupID; }
			set { fAboveMaximumMessageLookupID = value; }
		}
    protected string fLookedupAboveMaximumMessage = null;
    /// <summary>
    /// Performs a string lookup on AboveMaximumMessage. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpAboveMaximumMessage() {
      // Cached on first call. It is read only when the effective Maximum is above 0.
      if (fLookedupAboveMaximumMessage == null) {
        fLookedupAboveMaximumMessage = StringLookup.StringIDLookup(AboveMaximumMessageLookupID, AboveMaximumMessage,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupAboveMaximumMessage;
    }
    /// <summary>
    /// Sent only when the effective Minimum is above 0.
    /// </summary>
    protected string fBelowMinimumMessage = "{COUNT} {COUNT:character:characters} - Requires at least {MINIMUM}";
		[ Category("Messages"),
      NotifyParentProperty(true),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
			Description(@"The message when the count exceeds the Minimum. If left blank, it uses " +
                  "the text from NormalMessage."),
      DefaultValue("{COUNT} {COUNT:character:characters} - Requires at least {MINIMUM}"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)
		]
		public virtual string BelowMinimumMessage {
			get { return fBelowMinimumMessage; }
			set { fBelowMinimumMessage = value.Trim(); }
		}
    protected string fBelowMinimumMessageLookupID = "";
		[ Category("Messages"),
      Description(@"Alternative to BelowMinimumMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: TextCounter"),
      NotifyParentProperty(true),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 51)
		]
		public virtual string BelowMinimumMessageLookupID {
			get { return fBelowMinimumMessageLookupID; }
			set { fBelowMinimumMessageLookupID = value; }
		}
    protected string fLookedupBelowMinimumMessage = null;
    /// <summary>
    /// Performs a string lookup on BelowMinimumMessage. Only done on the first call, so
    /// a new instance of TextCounter must be created between page requests to force the lookup
    /// again.
    /// </summary>
    /// <returns></returns>
    public virtual string GetLookedUpBelowMinimumMessage() {
      // Cached on first call. It is read only when the effective Minimum is above 0.
      if (fLookedupBelowMinimumMessage == null) {
        fLookedupBelowMinimumMessage = StringLookup.StringIDLookup(BelowMinimumMessageLookupID, BelowMinimumMessage,
                                   StringLookup.StringLookupGroup.TextCounter);
      }
      return fLookedupBelowMinimumMessage;
    }
		[ Category("Appearance"),
			Description("Determines where the messages are shown. They can appear within this control " +
                  "and in the textbox's Hint feature."),
      DefaultValue(TextCounterDisplayMode.Here),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
		]
		public virtual TextCounterDisplayMode DisplayMode {
			// This value is sent to the client as the numeric "DM" entry. OnPreRender also hides
			// the control when it is Hint, and GetHintTokenControl reads it.
			get { return fDisplayMode; }
			set { fDisplayMode = value; }
		}
		protected TextCounterDisplayMode fDisplayMode = TextCounterDisplayMode.Here;
		[ Category("Appearance"),
			Description("The Cascading Style Sheet applied when text count is between the Minimum and Maximum, and has not reached any milestones"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCNormal"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)
		]
		public override string CssClass {
			// Sent as "NCss", the class used for the normal range.
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}
    protected string fNormalTokenCssClass = "DES_TCCNormalToken";
    [ Category("Appearance"),
      Description("The Cascading Style Sheet applied to the {COUNT} and {NEARNESS} tokens when text count is between the Minimum and Maximum, and has not reached any milestones"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCNormalToken"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 45)
    ]
    public virtual string NormalTokenCssClass
    {
      get { return fNormalTokenCssClass; }
      // Unlike the other class setters, this one trims, so a null assignment throws.
      set { fNormalTokenCssClass = value.Trim(); }
    }
    protected string fMilestone1CssClass = "DES_TCCMilestone1";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied when the text count has reached milestone1. Only used by Milestone1 is not 0."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCMilestone1"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)
		]
		public virtual string Milestone1CssClass {
			get { return fMilestone1CssClass; }
			set { fMilestone1CssClass = value; }
		}
    protected string fMilestone1TokenCssClass = "DES_TCCMilestone1Token";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied to the {COUNT} and {NEARNESS} tokens when the text count has reached Milestone1Token. Only used by Milestone1Token is not 0."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCMilestone1Token"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)
		]
		public virtual string Milestone1TokenCssClass {
			get { return fMilestone1TokenCssClass; }
			set { fMilestone1TokenCssClass = value; }
		}
    protected string fMilestone2CssClass = "DES_TCCMilestone2";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied when the message has reached Milestone2."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCMilestone2"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)
		]
		public virtual string Milestone2CssClass {
			get { return fMilestone2CssClass; }
			set { fMilestone2CssClass = value; }
		}
    protected string fMilestone2TokenCssClass = "DES_TCCMilestone2Token";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied to the {COUNT} and {NEARNESS} tokens when the text count has reached Milestone2Token. Only used by Milestone2Token is not 0."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCMilestone2Token"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)
		]
		public virtual string Milestone2TokenCssClass {
			get { return fMilestone2TokenCssClass; }
			set { fMilestone2TokenCssClass = value; }
		}
    protected string fAboveMaximumCssClass = "DES_TCCAboveMax";
		[ Category("Appearance"),
			Description("The Cascading Style Sheet applied when the text size is above the Maximum."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCAboveMax"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70)
		]
		public virtual string AboveMaximumCssClass {
			get { return fAboveMaximumCssClass; }
			set { fAboveMaximumCssClass = value; }
		}
    protected string fAboveMaximumTokenCssClass = "DES_TCCAboveMaxToken";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied to the {COUNT} and {NEARNESS} tokens when the text size is above the Maximum."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCAboveMaxToken"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 75)
		]
		public virtual string AboveMaximumTokenCssClass {
			get { return fAboveMaximumTokenCssClass; }
			set { fAboveMaximumTokenCssClass = value; }
		}
    protected string fBelowMinimumCssClass = "DES_TCCBelowMin";
		[ Category("Appearance"),
			Description("The Cascading Style Sheet applied when the text size is below the Minimum."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCBelowMin"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 80)
		]
		public virtual string BelowMinimumCssClass {
			get { return fBelowMinimumCssClass; }
			set { fBelowMinimumCssClass = value; }
		}
    protected string fBelowMinimumTokenCssClass = "DES_TCCBelowMinToken";
		[ Category("Appearance"),
      Description("The Cascading Style Sheet applied to the {COUNT} and {NEARNESS} tokens when the text size is below the Minimum."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("DES_TCCBelowMinToken"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 85)
		]
		public virtual string BelowMinimumTokenCssClass {
			get { return fBelowMinimumTokenCssClass; }
			set { fBelowMinimumTokenCssClass = value; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)
		]
		public override FontInfo Font {
			// Read-only here.
			get { return base.Font; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 105)
		]
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)
		]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 115)
		]
		public override BorderStyle BorderStyle {
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 116)
		]
		public override Color BorderColor {
			get { return base.BorderColor; }
			set { base.BorderColor = value; }
		}
		[ Category("Appearance"),
      Description(@"Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 117)
		]
		public override Unit BorderWidth {
			get { return base.BorderWidth; }
			set { base.BorderWidth = value; }
		}
		[ Category("Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)
		]
		public override string ToolTip {
			get { return base.ToolTip; }
			set { base.ToolTip = value; }
		}
		[ Category("Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)
		]
		public override Unit Height {
			get { return base.Height; }
			set { base.Height = value; }
		}
		[ Category("Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 160)
		]
		public override Unit Width {
			get { return base.Width; }
			set { base.Width = value; }
		}
    [
      Category("Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1000)
    ]
    public override string SkinID
    {
      get
      {
        return base.SkinID;
      }
      set
      {
        base.SkinID = value;
      }
    }
    [
      Category("Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1010)
    ]
    public override bool EnableTheming
    {
      get
      {
        return base.EnableTheming;
      }
      set
      {
        base.EnableTheming = value;
      }
    }
		/// <summary>
		/// true when the TextCounter and the other controls it manages are in an AJAX callback.
		/// </summary>
		protected bool fInAJAXUpdate;
		[ Category("Behavior"),
			DefaultValue(false),
			Description("When true, the TextCounter control and the TextBox it counts will be part of a block of HTML that is being updated by an AJAX callback."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
    ]
		public virtual bool InAJAXUpdate {
			get { return fInAJAXUpdate; }
			set { fInAJAXUpdate = value; }
		}
		[ Category("Behavior"),
			Description("When false, this control is not used."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)
		]
		public override bool Visible {
			// The getter is the base Control getter, so it also reports false when a parent is
			// hidden.
			get { return base.Visible;  }
			set { base.Visible = value;
        // Marks the property as edited only once view state is tracked and the new value actually
        // shows through. Setting true under a hidden parent leaves base.Visible false, so it is
        // not flagged. The Visible = false in OnPreRender sets the flag.
        if (IsTrackingViewState == true && base.Visible == value)
          fVisibleEdited = true;
      }
		}
		/// <summary>
		/// Exposed read-only through VisibleEdited.
		/// </summary>
		internal bool fVisibleEdited = false;
		[ Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
		public bool VisibleEdited {
			get { return fVisibleEdited; }
		}
		[ OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)
    ]
    public override bool EnableViewState
    {
      get
      {
        return base.EnableViewState;
      }
      set
      {
        // Every assignment leaves view state enabled; the assigned value is ignored.
        base.EnableViewState=true;
      }
    }
		/// <summary>
		/// @hidden
		/// </summary>
	  [ EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
		public override string AccessKey
		{
		  get
		  {
			  return base.AccessKey;
		  }
		  set
		  {
			  base.AccessKey = value;
		  }
		}
    [ EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
		public override short TabIndex
		{
		  get
		  {
			  return base.TabIndex;
		  }
		  set
		  {
			  base.TabIndex = value;
     }
		}
    [ Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public override bool Enabled
    {
    	// Always reports true. Setting false during a request throws; outside a request, as in a
    	// designer, the assignment is silently ignored.
    	get {return true;}
      set {
        if (value == false && HttpContext.Current != null)
          throw new ArgumentException("The Enabled property should not be used on this control. Use the Visible property to shut it off.");
      }
    }

		#region Rendering
		/// <summary>
		/// With the textbox hidden, nothing is registered and this control still renders. Otherwise
		/// it checks client support, declares its page needs, and passes off to AddScriptsToPage.
		/// </summary>
		protected override void OnPreRender(EventArgs pE)
		{
		  base.OnPreRender(pE);
			// Do nothing when the textbox control is hidden
      Control vControl = this.TextBoxControl;
      if (vControl.Visible == false)
        return;
      DESPage vDESPage = Globals.Page;
      if (! this.fInDesignModeB) {
        // At run time, a page with JavaScript off or a browser without JavaScript 1.2 hides the
        // counter. Rendering then stops, since the count only works client-side.
        if (! vDESPage.JavaScriptEnabled || ! vDESPage.Browser.SupportsJavaScript1_2) {
          this.Visible = false;
          return;
        }
      } // end of outside the design mode check
      // It needs root level code to do its work
      vDESPage.RequiresInteractivePages();
      // It needs a CSS file, so indicate that it is used.
      vDESPage.StyleSheetManager.Include(StyleSheetFiles.TextCounter);
      // Registers this control with the AJAX manager for the request; the result is not used here.
      if (HttpContext.Current != null)
        vDESPage.AJAXManager.ControlInAJAXUpdate(this);

      if (HttpContext.Current != null) {
        // Hint mode: hide us since the code will move us to the hint
        if (DisplayMode == TextCounterDisplayMode.Hint) {
          // Both styles are set so the control takes no space while it waits for the client script
          // to move it into the hint.
          this.Style.Add("visibility", "hidden");
          this.Style.Add("display", "none");
        }
        AddScriptsToPage(vDESPage);
      }
		}
		/// <summary>
		/// Registers the client script files, then settles the effective limits and emits the init
		/// object. Word counting also needs the Validation3 file.
		/// </summary>
		protected virtual void AddScriptsToPage(DESPage pDESPage)
		{
			pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextCounter);
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
      if (this.CountType == CountType.Words)
        pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
      Control vControl = this.TextBoxControl;
      int vMaximum = this.Maximum;
      int vMinimum = this.Minimum;
      // Discovery only runs when Maximum is 0. A configured Maximum keeps the configured Minimum
      // as well, even when a validator is present.
      if (vMaximum == 0) {
        // Only validators of the kind matching CountType whose ControlToEvaluate is this textbox
        // are used. Each match overwrites both limits, including the configured Minimum.
        foreach (BaseAnyValidator vVal in pDESPage.Validators) {
          switch (this.fCountType) {
            case CountType.Characters :
		          if (vVal is TextLengthValidator &&
			            ((TextLengthValidator) vVal).ControlToEvaluate == vControl) {
			          vMaximum = ((TextLengthValidator) vVal).Maximum;
			          vMinimum = ((TextLengthValidator) vVal).Minimum;
              }
              break;
            case CountType.Words :
		          if (vVal is WordCountValidator &&
			            ((WordCountValidator) vVal).ControlToEvaluate == vControl) {
			          vMaximum = ((WordCountValidator) vVal).Maximum;
			          vMinimum = ((WordCountValidator) vVal).Minimum;
              }
              break;
          }
          // The first match with a Maximum above 0 stops the loop. A match with Maximum 0 still
          // leaves its Minimum and the search goes on. For example, a TextLengthValidator with
          // Minimum 5 and Maximum 200 gives vMinimum 5 and vMaximum 200.
          if (vMaximum > 0)
            break;
        } // loop thru validators
        // The last fallback, used only for character counting on a standard TextBox. A MaxLength
        // of 0 leaves vMaximum at 0, so the no-maximum message is used.
        if (vMaximum == 0 && this.fCountType == CountType.Characters && vControl is System.Web.UI.WebControls.TextBox)
          vMaximum = ((System.Web.UI.WebControls.TextBox) vControl).MaxLength;
      } // still haven't found Maximum
      // Register the text counter object that does the work.
      ScriptBuilder vInitScript = new ScriptBuilder();
      this.MakeTextCounterScriptObject(vInitScript, vMinimum, vMaximum);
      // When in an AJAX update, track the script in the AJAX manager.
      // Add to AJAX Callback
      AJAXManager vAJAXManager = pDESPage.AJAXManager;
      // During a callback the script is added only when this control is part of the AJAX update;
      // otherwise nothing is emitted.
      if (vAJAXManager.InCallback == true) {
        if (vAJAXManager.ControlInAJAXUpdate(this)) {
          vAJAXManager.AddScriptToCallback(this, vInitScript, ScriptFunction.DES_TextCounter,
                              ClientScriptManager.BlockOrder.RegisterAfterArrays);
        }
      } // added to callback
      else
				// Outside of a callback, register it as a startup script.
        pDESPage.ClientScripts.RegisterStartupScript(this.UniqueID + "_TCO", "DES_TCOInit(" + vInitScript.GetScript() + ");\n", true,
                              ClientScriptManager.BlockOrder.RegisterAfterArrays);
		}
    /// <summary>
    /// Makes the Javascript for initializing the TextCounter.
    /// </summary>
    /// <param name="pMinimum">the discovered Minimum</param>
    /// <param name="pMaximum">the discovered Maximum</param>
    /// <param name="pScript"></param>
    protected virtual void MakeTextCounterScriptObject(ScriptBuilder pScript,int pMinimum,int pMaximum)
    {
      Control vControl = TextBoxControl;
      pScript.StartObject();
      pScript.RegisterValue("id", this.ClientID);
      ThirdPartyControlClientSideDef vThirdParty = null;
			// For a third-party control, the client id can be rewritten through its template. The
			// client script then reads text from that element or through the registered GetText
			// function.
			string vTID = vControl.ClientID;
      vThirdParty = Globals.Config.ThirdPartyControls.FindClientSide(vControl);
      if (vThirdParty != null && vThirdParty.ClientIDTemplate.Length > 0)
        vTID = vThirdParty.ClientIDTemplate.Replace("{CLIENTID}", vTID);
      pScript.RegisterValue("Tid", vTID);
      if (vThirdParty != null && vThirdParty.GetTextScript.Length > 0)
        pScript.RegisterMethod("GetText", 
          Globals.Page.RegisterThirdPartyFunction(vControl, vThirdParty.GetTextScript,
                  "GetTextScript"));
      // "CT" is written only for non-character counting, so the character count type is sent by
      // leaving the key out.
      if (this.CountType != CountType.Characters)
        pScript.RegisterValue("CT", (int) this.CountType);
      pScript.RegisterValue("DM", (int) DisplayMode);
      string vMinimum = pMinimum.ToString() ;
      string vMaximum = pMaximum.ToString() ;

      // With a known maximum, the normal message gets both limits filled in. An empty message
      // falls back to "{COUNT} of 200" when the Maximum is 200.
      if (pMaximum > 0 ) {
        if (this.GetLookedUpNormalMessage().Length > 0)
          pScript.RegisterStringWhenAssigned("NMsg", GetLookedUpNormalMessage().Replace("{MINIMUM}", vMinimum).Replace("{MAXIMUM}", vMaximum));
        else
          pScript.RegisterStringWhenAssigned("NMsg", "{COUNT} of " + vMaximum);
      }
      else {
        // Without a maximum only {MINIMUM} is filled in, and an empty message falls back to the
        // bare count.
        if (this.GetLookedUpNoMaximumMessage().Length > 0)
          pScript.RegisterStringWhenAssigned("NMsg", GetLookedUpNoMaximumMessage().Replace("{MINIMUM}", vMinimum));
        else
          pScript.RegisterStringWhenAssigned("NMsg", "{COUNT}");
      }
      pScript.RegisterStringWhenAssigned("NCss", CssClass);
      pScript.RegisterStringWhenAssigned("NCCss", NormalTokenCssClass);
      // The below-minimum group is written only for a Minimum above 0.
      if (pMinimum > 0 ) {
        pScript.RegisterValue("Min", pMinimum);
        pScript.RegisterStringWhenAssigned("MinMsg", GetLookedUpBelowMinimumMessage().Replace("{MINIMUM}", vMinimum).Replace("{MAXIMUM}", vMaximum));
        pScript.RegisterStringWhenAssigned("MinCss", this.BelowMinimumCssClass);
        pScript.RegisterStringWhenAssigned("MinCCss", this.BelowMinimumTokenCssClass);
      }
      // The maximum group and both milestones depend on a known Maximum, so without one no
      // milestone is ever sent.
      if (pMaximum > 0) {
        pScript.RegisterValue("Max", pMaximum);
        pScript.RegisterStringWhenAssigned("MaxMsg", GetLookedUpAboveMaximumMessage().Replace("{MINIMUM}", vMinimum).Replace("{MAXIMUM}", vMaximum));
        pScript.RegisterStringWhenAssigned("MaxCss", this.AboveMaximumCssClass);
        pScript.RegisterStringWhenAssigned("MaxCCss", this.AboveMaximumTokenCssClass);
        // Milestones go to the client as absolute counts. For example, Maximum 200 with Milestone1
        // 30 sends MS1 170. Milestone1 0 or 250 leaves milestone 1 out.
        if (Milestone1 > 0 && Milestone1 < pMaximum ) {
          pScript.RegisterValue("MS1", pMaximum - Milestone1);
          pScript.RegisterStringWhenAssigned("MS1Msg", GetLookedUpMilestone1Message().Replace("{MINIMUM}", vMinimum).Replace("{MAXIMUM}", vMaximum));
          pScript.RegisterStringWhenAssigned("MS1Css", Milestone1CssClass);
          pScript.RegisterStringWhenAssigned("MS1CCss", Milestone1TokenCssClass);
        }
        // With the default Milestone2 of 10 and Maximum 200, MS2 is 190; with Maximum 8 it is
        // skipped.
        if (Milestone2 > 0 && Milestone2 < pMaximum ) {
          pScript.RegisterValue("MS2", pMaximum - Milestone2);
          pScript.RegisterStringWhenAssigned("MS2Msg", GetLookedUpMilestone2Message().Replace("{MINIMUM}", vMinimum).Replace("{MAXIMUM}", vMaximum));
          pScript.RegisterStringWhenAssigned("MS2Css", Milestone2CssClass);
          pScript.RegisterStringWhenAssigned("MS2CCss", Milestone2TokenCssClass);
        }
      }
      // Closes the object opened by StartObject above.
      pScript.EndElement();
    }

    protected override void Render(HtmlTextWriter pWriter)
    {
      // After the control's own markup, any scripts queued for this control in an AJAX callback
      // are written; this only happens during a real request.
      base.Render(pWriter);
      if (System.Web.HttpContext.Current != null)
        AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
    }
		#endregion
		#region ViewState
    protected ViewStateMgr fViewStateMgr = null;
		[ Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual ViewStateMgr ViewStateMgr {
      get {
				// Created on first access around this control's ViewState. LoadViewState and
				// SaveViewState both route through it, so they share one instance.
				if (fViewStateMgr == null)
					fViewStateMgr = new ViewStateMgr(this, ViewState);
        return fViewStateMgr;
      }
    }
		protected override void LoadViewState(object pSavedState)
		{
			// The manager unpacks the saved state first, and the base class loads the result.
			base.LoadViewState(ViewStateMgr.LoadViewState(pSavedState));
		}
		protected override object SaveViewState()
		{
			// The base state is saved first, and the manager wraps it.
			return ViewStateMgr.SaveViewState(base.SaveViewState());
		}
		#endregion
    #region RenderAtDesignTime
		/// <summary>
		/// Shows only the raw NormalMessage text, with its tokens unreplaced, or "{COUNT}" when it
		/// is empty. The try/finally keeps fInDesignModeB from staying set if rendering setup
		/// throws.
		/// </summary>
		public void RenderAtDesignTime()
    {
      try {
        fInDesignModeB = true;
        // Clearing first keeps repeated design-time renders from stacking literals.
        this.Controls.Clear();
        // Use CSS only, no other properties are relevant.
        Globals.Page.StyleSheetManager.Include(StyleSheetFiles.TextCounter);
        if (NormalMessage.Length > 0)
          this.Controls.Add(new LiteralControl(this.NormalMessage));
        else
          this.Controls.Add(new LiteralControl("{COUNT}"));
        return;
      }
      finally {
        fInDesignModeB = false;
      }
    }

    #endregion
    #region Properties unneeded
		[ Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public INamingObject ParentNamingObject
    {
      // Always null, and assignments are ignored.
      get { return null;}
      set { }
    }
    public virtual string GetName() {
      // The trailing dot lets callers append a member name to this control's name.
      return Globals.GetControlName(this) + ".";
    }

		#endregion
		#region IControlSupportsAJAXPanels Implementation
    /// <summary>
    /// Force the TextBoxControl to also be InAJAXUpdate.
    /// In some cases, it will be in another panel, but we'll leave that unresolved.
    /// </summary>
    public virtual void SetChildrenInAJAXUpdate()
    {
      // Only a standard TextBox is marked. Any other kind of connected control is left out of the
      // AJAX update.
      Control vCtrl = this.TextBoxControl;
      if (vCtrl != null && vCtrl is System.Web.UI.WebControls.TextBox) {
        AJAXManager.MarkInAJAXUpdate(vCtrl);
      }
    }
    public virtual void GetConnectedControls(UniqueControls pControls) {
      // Uses the same TextBox-only rule as SetChildrenInAJAXUpdate.
      Control vCtrl = this.TextBoxControl;
      if (vCtrl != null && vCtrl is System.Web.UI.WebControls.TextBox)
        pControls.Add(vCtrl);
    }
    private InAJAXUpdateModified fInAJAXUpdateModified = InAJAXUpdateModified.No ;
    [ Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public InAJAXUpdateModified InAJAXUpdateModified {
      get { return fInAJAXUpdateModified; }
      set { fInAJAXUpdateModified = value; }
    }
		#endregion
    #region IExpandedPropertiesEditor
    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      // Supplies the type name and an icon key to the expanded properties editor.
      return new ExpandedPropertiesEditorForm.ControlDescription
                 (this.GetType().Name, "Validator_Icon");
    }
    #endregion IExpandedPropertiesEditor
    #region IRenderOnDemand
    /// <summary>
    /// Lets this control be rendered outside the normal page cycle. The order matters: child
    /// controls exist first, pre-render registers the scripts, then output is written.
    /// </summary>
    public void RenderOnDemand(HtmlTextWriter pWriter)
    {
      EnsureChildControls();
      OnPreRender(EventArgs.Empty);
      RenderControl(pWriter);
    }
    #endregion

    #region HintManager.IHintTokenControl
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Requests a hint token on every load; GetHintTokenControl then decides whether one is used.
      Globals.Page.HintManager.RequiresHintToken(this);
    }
    /// <summary>
    /// Return the TextBoxControl when the TextCounter's mode is Hint.
    /// </summary>
    /// <returns></returns>
    public Control GetHintTokenControl()
    {
      // Any mode other than Here, not only Hint, links the counter to the textbox's hint.
      if (this.DisplayMode != TextCounterDisplayMode.Here)
        return TextBoxControl;
      else
        return null;
    }
    #endregion HintManager.IHintTokenControl
    /// <summary>
    /// Created once by UpdateMessagesUsingCountType and reused on later calls.
    /// </summary>
    private MatchEvaluator fLeadTrailMatchEvaluator = null;
    /// <summary>
    /// Fetched from the site the first time BeforePropertyChange runs in a designer.
    /// AfterPropertyChange does nothing until it is set.
    /// </summary>
    protected System.ComponentModel.Design.IComponentChangeService fComponentChangeService = null;
    /// <summary>
    /// Indicates that the content is changing. Do not change the content within the method!
    /// </summary>
    protected bool BeforePropertyChange()
    {
      // Acts only in a designer, meaning no HTTP context and a sited component. At run time it
      // always returns true.
      if (System.Web.HttpContext.Current == null && this.Site != null) {
        if (fComponentChangeService == null)
          fComponentChangeService = (System.ComponentModel.Design.IComponentChangeService)
                            this.Site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
        try {
          fComponentChangeService.OnComponentChanging(this, null);
        }
        catch (System.ComponentModel.Design.CheckoutException vE) {
          // A cancelled checkout returns false; any other CheckoutException is thrown again.
          if (vE == System.ComponentModel.Design.CheckoutException.Canceled)
            return false;
          else throw vE;
        }
      }
      return true;
    }
    /// <summary>
    /// Indicates that the content has changed.
    /// </summary>
    protected void AfterPropertyChange()
    {
      // Pairs with BeforePropertyChange and needs the service that call cached.
      if (System.Web.HttpContext.Current == null && this.Site != null && fComponentChangeService != null)
          fComponentChangeService.OnComponentChanged(this, null, null, null);
    }

	}
}
