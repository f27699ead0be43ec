namespace GarlaNia.DES {

using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;

/// <summary>Evaluates if there are any duplicate values amongst the controls in ControlsToMatch.</summary>
[Description ("Determines if there are any duplicate values amongst the controls defined in the ControlsToMatch property.")]
public class DuplicateEntryCondition : BaseCondition {

  protected LabeledControlsCollection fControlsToMatch;
  protected DuplicateMatchMode        fMatchMode;
  /// <summary>
  /// The default is true, so blanks or no selection never count as duplicates unless this is turned
  /// off.
  /// </summary>
  protected bool                      fIgnoreUnassigned = true;
  protected string                    fUnassignedText = "";
  /// <summary>
  /// The value -1 matches a list with nothing selected.
  /// </summary>
  protected int                       fUnassignedIndex = -1;
  protected internal string           fMatchTextValue = "";
  protected internal string           fMatchLabel1 = "";
  protected internal string           fMatchLabel2 = "";

  /// <summary>Constructor</summary>
  public DuplicateEntryCondition():base() {}


  /// <commentfrom cref="BaseCondition.ctor1" />
  public DuplicateEntryCondition(System.Web.UI.Control pOwner):base(pOwner) {}


  /// <commentfrom cref="DuplicateEntryCondition.ctor2" />
  public DuplicateEntryCondition(System.Web.UI.Control pOwner, DuplicateMatchMode pMatchMode, bool pIgnoreUnassigned):this(pOwner) {
    MatchMode = pMatchMode;
    IgnoreUnassigned = pIgnoreUnassigned;
  }

 /// <summary>A list of TextBoxes and optionally their labels.
 /// These controls will be compared by this validator to find any duplicates
 /// </summary>
  [Description("A list of Melsatix's TextBoxes and optionally their labels. These controls will be compared by this validator to find any duplicates.")]
  [Category("Condition")]
  [TypeConverter(typeof(LabeledControlTypeConverter))]
  [Editor(typeof(LabeledControlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [PersistenceMode(PersistenceMode.InnerProperty)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [MergableProperty(false)]
  public virtual LabeledControlsCollection ControlsToMatch {
    get { 
      if (fControlsToMatch == null) fControlsToMatch = new LabeledControlsCollection(Owner);
      return fControlsToMatch;
    }
  }

  /// <summary>
  /// Match in a case sensitive manner or determine case-insensitive
  /// match. Use SelectedIndex to match based on the currently selected
  /// item.
  /// Yes, you should always use either exact or case insensitive for text
  /// controlsToMatch, and use SelectedIndex for lists.
  /// </summary>
  /// 
  [Description("Rules to match two values. When using lists, if you want to match by their selected index, use SelectedIndex. All other cases should use either Exact or CaseInsensitive for textual comparisons.")]
  [Category("Condition")]
  [DefaultValue(DuplicateMatchMode.Exact)]
  public virtual DuplicateMatchMode MatchMode {
    get { return fMatchMode; }
    set { fMatchMode = value; }
  }
  

 /// <summary>When IgnoreUnassigned is true, all default values are ignored from the comparison.
 /// If only a single control has a value, then comparison fails.
 /// True by default.
 /// </summary>
  [Description("When true, values matching UnassignedText or UnassignedIndex are not evaluated. When false, the are.")]
  [Category("Condition")]
  [DefaultValue(true)]
  public virtual bool IgnoreUnassigned {
    get { return fIgnoreUnassigned; }
    set { fIgnoreUnassigned = value; }
  }

 /// <summary>When IgnoreUnassigned is true, this specifies the value to 
 /// ignore. It's considered unassigned. Default is "". Text mode only.
 /// </summary>
  [Description("When IgnoreUnassigned is true, values matching this will never be used to match others. It is considered blank and should be ignored.")]
  [Category("Condition")]
  [DefaultValue("")]
  public virtual string UnassignedText {
    get { return fUnassignedText; }
    set { fUnassignedText = value; }
  }

 /// <summary>When IgnoreUnassigned is true, this specifies the SelectedIndex 
 /// value to ignore. It's considered unassigned. Default is -1.
 /// </summary>
 /// <exception cref="System.Exception">Cannot assign value less than -1 to UnassignedIndex</exception>
  [Description("When IgnoreUnassigned is true, lists with this SelectedIndex value will never be used to match others. It is considered 'no selection' and should be ignored.")]
  [Category("Condition")]
  [DefaultValue(-1)]
  public virtual int UnassignedIndex {
    get { return fUnassignedIndex; }
    set { 
      if (value < -1) throw new ArgumentException("Cannot assign value less than -1 to UnassignedIndex", "UnassignedIndex");
      fUnassignedIndex = value; 
    }
  }

  /// <value>After evaluation, this is the match text value that 
  /// was found for duplicate comparison.
  /// </value>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  protected internal string MatchTextValue { get { return fMatchTextValue; } }

  /// <value>After evaluation, this is the first match label that 
  /// was found for duplicate comparison.
  /// </value>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  protected internal string MatchLabel1 { get { return fMatchLabel1; } }
 
  /// <value>After evaluation, this is the second match label that 
  /// was found for duplicate comparison.
  /// </value>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  protected internal string MatchLabel2 { get { return fMatchLabel2; } }


  /// <value>Read-only: the function name registered on the page for the
  /// client-side object initialization</value>
  public override string InitFunctionName { get { return "DES_InitDupEntryCond";  } }
  
  /// <value>Read-only: the function name defined .</value>
  protected override string EvalFunctionName {
   get { return "DES_EvalDupEntryCond";  }
  }

  protected internal override int ProductLicense { get {   return 2; } }

  // Handle the case where we need to directly add the controls to the condition.
  protected override void SetOwner(System.Web.UI.Control pControl) {
     base.SetOwner(pControl);
     if (ControlsToMatch != null) {
      // Reading ControlInstance right after assigning the owner makes each entry resolve its
      // control against the new owner.
      foreach (LabeledControl lc1 in ControlsToMatch) { // force it to assign the owner
        lc1.Owner = pControl;
        Control myControl = lc1.ControlInstance;
      }
     }
  }

  protected override void PrepareBody() {
    base.PrepareBody();
    // Be sure to give the controls a link to their naming object.
    // If BaseAction did this in AddControls(), it might miss the link.
    // It works in VS.NET, but not that well in a deployed app.
    foreach (LabeledControl lc1 in ControlsToMatch) {
      // The owner is reassigned here because a link set earlier may not be in place by this point.
      lc1.Owner = Owner; 
    }
    ControlsToMatch.ParentNamingObject = this;
  }


/// <summary>
/// Overrides the base to check for 2 or more controls entered for the match.
/// If there's 1 or less control to match, it returns false.
/// </summary>
  public override bool CanEvaluate() {

    bool lvYes = base.CanEvaluate();
    // At least two controls are required, because fewer than two can never produce a duplicate.
    if (lvYes) lvYes = (ControlsToMatch.Count >= 2);
    return lvYes;

  }

  public override void ValidateProperties() {
     base.ValidateProperties();
     if (ControlsToMatch != null) {
       foreach (LabeledControl lc1 in ControlsToMatch) {
        Control myControl = lc1.ControlInstance;
       }
     }
  }


 /// <summary>
 /// Overrides the base to provide the Duplicate-Entry evaluation using the controls listed in 
 /// ControlsToMatch.
 /// </summary>
  public override int EvaluateCondition() {

    // The match details are cleared at the start of every run, so they describe only the latest
    // evaluation.
    fMatchTextValue = "";  // may specify the text value found
    fMatchLabel1 = ""; // label of the first matching control
    fMatchLabel2 = "";  // label of the second matching control

    // Returns -1, meaning not evaluated, when there are fewer than two controls.
    if (ControlsToMatch.Count < 2) return -1; // not enough to match.  Prevents development errors.

    bool lvFound = false;

    ArrayList lvMatches = new ArrayList();  // holds the match data for comparison.  Types depend on match type.
    int lvInt, lvInt2;
    string lvTxt, lvUnassignedText;
    if (MatchMode == DuplicateMatchMode.SelectedIndex) {
      foreach (LabeledControl lc1 in ControlsToMatch) {
        lvInt = lc1.GetSelectedIndex(this);
        for (lvInt2 = 0; lvInt2 < lvMatches.Count; lvInt2++) {
          // An unassigned value is skipped when comparing, but it is still added to lvMatches. Two
          // unassigned entries therefore never match each other.
          if (!(IgnoreUnassigned && lvInt == UnassignedIndex)) {
            if ((int) lvMatches[lvInt2] == lvInt) {
              // found a match
              fMatchLabel1 = ((LabeledControl) ControlsToMatch[lvInt2]).Label.GetText();
              fMatchLabel2 = lc1.Label.GetText();
              lvFound = true;
              break;
            }
          }
        }
        if (lvFound) break;
        lvMatches.Add(lvInt);
      }
    } else {
      // The unassigned text is uppercased as well so that it can be compared with the uppercased
      // values.
      lvUnassignedText = (MatchMode == DuplicateMatchMode.CaseInsensitive ? UnassignedText.ToUpper() : UnassignedText);
      foreach (LabeledControl lc1 in ControlsToMatch) {
        lvTxt =lc1.GetTextValue(this);
        // For example, "abc" and "ABC" both become "ABC" and therefore match.
        if (MatchMode == DuplicateMatchMode.CaseInsensitive) { lvTxt = lvTxt.ToUpper(); }

        for (lvInt2 = 0; lvInt2 < lvMatches.Count; lvInt2++) {
          // need to verify text matches, not its case.
          // Cannot use SelectedIndex if ignoring case.
          if (!(IgnoreUnassigned && lvTxt == lvUnassignedText)) {
            if ((string) lvMatches[lvInt2] == lvTxt) {
              // found a match
              fMatchTextValue = lc1.GetTextValue(this);
              fMatchLabel1 = ((LabeledControl) ControlsToMatch[lvInt2]).Label.GetText();
              fMatchLabel2 = lc1.Label.GetText();
              lvFound = true;
              break;
            }
          }
        }
        if (lvFound) break;
        lvMatches.Add(lvTxt);
      }
    }
    // Returns 0 when a duplicate is found, which fails validation, and 1 when every value is
    // distinct.
    return (lvFound ? 0 : 1);
  }

  /// <summary>Override this to define any Javascript needed by the condition.</summary> 
  public override void DefineJavaScript(DESPage pPage) {
     base.DefineJavaScript(pPage);
     pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
  }

  protected override void DefineProperties(ScriptBuilder pScriptBuilder) {

    base.DefineProperties(pScriptBuilder);

    pScriptBuilder.StartArrayProperty("Ctls");
    for (int lc1=0; lc1< ControlsToMatch.Count; lc1++) {
      LabeledControl ctl = (LabeledControl) ControlsToMatch[lc1];
      ctl.DefineProperties(pScriptBuilder, this);
    }
    pScriptBuilder.EndElement();
    // The client reads the mode as an integer.
    pScriptBuilder.RegisterValue("Md", (int) Convert.ToInt16(MatchMode));
    pScriptBuilder.RegisterValue("IU", IgnoreUnassigned);
    switch (MatchMode) {
      case DuplicateMatchMode.SelectedIndex:
        pScriptBuilder.RegisterValue("UIdx", UnassignedIndex);
        break;
      case DuplicateMatchMode.Exact:
        pScriptBuilder.RegisterValue("UTxt", UnassignedText);
        break;
      case DuplicateMatchMode.CaseInsensitive:
        // The text is sent uppercased, matching the server side, for the case-insensitive client
        // comparison.
        pScriptBuilder.RegisterValue("UTxt", UnassignedText.ToUpper());
        break;
    }
  }
 
 protected override string DescribeBody() {
   return "ControlsToMatch defined: " + ControlsToMatch.Count.ToString() + " MatchMode: " + MatchMode.ToString();
 }

 public override void GetDataConnections(System.Collections.Generic.List<BaseDataConnection> pConnections, bool pSearchEverywhere) {
  base.GetDataConnections(pConnections, pSearchEverywhere);
  foreach (LabeledControl lc1 in ControlsToMatch) {
    pConnections.Add(lc1.ControlConnection);
  }
 }
 public override void CopyFrom(BaseCondition pSource) {
   base.CopyFrom(pSource);
   IgnoreUnassigned = ((DuplicateEntryCondition) pSource).IgnoreUnassigned;
   UnassignedIndex = ((DuplicateEntryCondition) pSource).UnassignedIndex;
   UnassignedText = ((DuplicateEntryCondition) pSource).UnassignedText;
   MatchMode = ((DuplicateEntryCondition) pSource).MatchMode;
   // The collection is cloned so that the copy does not share its controls list with the source.
   fControlsToMatch = (LabeledControlsCollection) ((DuplicateEntryCondition) pSource).ControlsToMatch.Clone();
 }
}


}
