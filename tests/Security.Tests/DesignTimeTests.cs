/*
 * Opens the control library's design-time editors in a WinForms DesignHost and answers their
 * dialogs the way a user would. Design shows a control in a HostForm's property grid on its own
 * STA thread and runs the test's edit calls there. Each dialog that opens is matched against a
 * queue of (form type name, step) pairs and handled by the matching step. A polling timer finds
 * the next form by its type name, and the grid's drop-down is caught through its VisibleChanged
 * event instead. Errors raised on that thread are collected and rethrown on the test thread, and
 * any unused step fails the test. The editors save into a copy of the example site's config
 * folder, made once by MakeSite and read back through CustomConfig.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DesignHost;
using GarlaNia.DES;
using Xunit;
using WebControl = System.Web.UI.Control;

namespace Security.Tests
{
  /// <summary>Opens the design-time editors through the DesignHost's property grid (needs an X display: run under xvfb-run).</summary>
  public class DesignTimeTests
  {
    /// <summary>A copy of the example site's web.config, DES.config and DES/Licenses (no licence): the config folder the editors write to.</summary>
    static readonly string cSite = MakeSite();

    /// <summary>
    /// Walks up from the output folder to the first folder that holds "example". If no such folder
    /// exists, GetDirectoryName reaches null and Path.Combine throws.
    /// </summary>
    static string MakeSite()
    {
      string lDir = AppDomain.CurrentDomain.BaseDirectory;
      while (!Directory.Exists(Path.Combine(lDir, "example")))
        lDir = Path.GetDirectoryName(lDir);
      string lSite = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignSite");
      // Any DesignSite from an earlier run is deleted, so every run starts from fresh copies of
      // the config files.
      if (Directory.Exists(lSite))
        Directory.Delete(lSite, true);
      // This creates DES and DES/Licenses in one call. Only ReadMe.txt is copied into Licenses, so
      // no licence file is present.
      Directory.CreateDirectory(Path.Combine(lSite, "DES", "Licenses"));
      File.Copy(Path.Combine(lDir, "example", "web.config"), Path.Combine(lSite, "web.config"));
      foreach (string lFile in new[] { "DES.config", "custom.DES.config", Path.Combine("Licenses", "ReadMe.txt") })
        File.Copy(Path.Combine(lDir, "example", "DES", lFile), Path.Combine(lSite, "DES", lFile));
      return lSite;
    }

    /// <summary>
    /// The file is read again on each use, so the assertions see what the editors have just saved.
    /// </summary>
    static string CustomConfig { get { return File.ReadAllText(Path.Combine(cSite, "DES", "custom.DES.config")); } }

    /// <summary>Shows pControl in the grid on a UI thread, runs pEdit there and answers each dialog by its steps
    /// (form type name, action) as the dialogs open; fails after a minute rather than hang.</summary>
    static void Design(WebControl pControl, Action<HostForm> pEdit, params (string Form, Action<Form> Step)[] pSteps)
    {
      // Both lists are shared with the UI thread, and the test thread reads them only after Join.
      var lErrors = new List<Exception>();
      var lSteps = new Queue<(string Form, Action<Form> Step)>(pSteps);
      var lThread = new Thread(() =>
      {
        try
        {
          using (var lHost = new HostForm(cSite, pControl))
          {
            lHost.Show();
            // The grid's drop-down runs a message loop of its own that fires no timers: its steps run when it shows.
            Control lView = All(lHost.Grid).First(c => c.GetType().Name == "PropertyGridView");
            // The drop-down form is a private field of the grid's view, reached by reflection. If
            // the field is missing, GetValue throws and the error is rethrown below.
            var lDropDown = (Form)lView.GetType().GetField("dropdown_form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lView);
            // This handler runs a step only when the step at the head of the queue names the
            // drop-down.
            lDropDown.VisibleChanged += (s, e) => { if (lDropDown.Visible && lSteps.Count > 0 && lSteps.Peek().Form == "PropertyGridDropDown") Run(lSteps.Dequeue().Step, lDropDown, lErrors); };
            // The timer starts before pEdit because each Edit call blocks in a modal dialog, and
            // the timer ticks inside that dialog's message loop.
            Answer(lSteps, lErrors);
            pEdit(lHost);
          }
        }
        catch (Exception e) { lErrors.Add(e); }
      });
      // A background thread stops a hung designer from keeping the test process alive after the
      // 60-second wait fails.
      lThread.IsBackground = true;
      // WinForms controls and their dialogs need a single-threaded apartment.
      lThread.SetApartmentState(ApartmentState.STA);
      lThread.Start();
      // On timeout, the message names the form still awaited and lists the open forms with their
      // titles.
      Assert.True(lThread.Join(60000), "the dialogs did not close in time, waiting for " + (lSteps.Count > 0 ? lSteps.Peek().Form : "the grid")
        + "; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
      // Only the first error is passed on, as the inner exception.
      if (lErrors.Count > 0)
        throw new Exception("design-time edit failed", lErrors[0]);
      // A step left in the queue means its dialog never opened.
      Assert.Empty(lSteps);
    }

    /// <summary>
    /// When a step throws, its form is closed so that the modal dialog returns and the UI thread
    /// can finish; the error is kept for the test thread.
    /// </summary>
    static void Run(Action<Form> pStep, Form pForm, List<Exception> pErrors)
    {
      try { pStep(pForm); }
      catch (Exception e) { pErrors.Add(e); pForm.Close(); }
    }

    /// <summary>A timer that waits for the next step's form and runs the step on it; each step gets a fresh timer,
    /// so that a dialog opened from a step is answered too.</summary>
    static void Answer(Queue<(string Form, Action<Form> Step)> pSteps, List<Exception> pErrors)
    {
      var lTimer = new System.Windows.Forms.Timer { Interval = 50 };
      lTimer.Tick += (s, e) =>
      {
        // LastOrDefault takes the most recently opened visible form of the awaited type. With no
        // steps left, the tick does nothing.
        Form lForm = pSteps.Count == 0 ? null : Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == pSteps.Peek().Form);
        if (lForm == null)
          return;
        // The timer is stopped before the step runs, so a later tick cannot run the same step
        // again.
        lTimer.Stop();
        lTimer.Dispose();
        var lStep = pSteps.Dequeue().Step;
        // The next timer is armed before the step runs. A step that opens a modal dialog blocks
        // inside Run until that dialog closes, and only the new timer can answer it.
        Answer(pSteps, pErrors);
        Run(lStep, lForm, pErrors);
      };
      lTimer.Start();
    }

    static T Find<T>(Control pParent, string pName) where T : Control
    {
      // Searches every descendant by Name. First throws when nothing matches, and the cast throws
      // when the control is of another type.
      return (T)pParent.Controls.Find(pName, true).First();
    }

    static void Click(Control pParent, string pButton)
    {
      Find<System.Windows.Forms.Button>(pParent, pButton).PerformClick();
    }

    /// <summary>Picks pItem in the drop-down's (or picker form's) list and clicks it (the picker's OK), as the user does.</summary>
    static void Pick(Form pForm, string pItem)
    {
      // Takes the first ListBox in depth-first order.
      ListBox lList = All(pForm).OfType<ListBox>().First();
      // Items match by prefix, so "TextBox2" picks the row "TextBox2    (TextBox)".
      lList.SelectedItem = lList.Items.Cast<object>().First(i => i.ToString().StartsWith(pItem));
      // In the grid's drop-down a click on the list commits the choice, so OnClick is raised
      // through reflection; other picker forms commit with their OK button.
      if (pForm.GetType().Name == "PropertyGridDropDown")
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lList, new object[] { EventArgs.Empty });
      else
        Click(pForm, "OKButton");
    }

    static IEnumerable<Control> All(Control pParent)
    {
      // Yields every descendant lazily in depth-first preorder, each parent before its children.
      foreach (Control lChild in pParent.Controls)
      {
        yield return lChild;
        foreach (Control lGrandChild in All(lChild))
          yield return lGrandChild;
      }
    }

    [Fact]
    public void StringTokenAndSkinEditorsSetTheValidatorAndSaveTheSkin()
    {
      var lValidator = new RequiredTextValidator();
      string lToken = null, lSkin = null;
      // Five edits open dialogs in the order of the steps. The first ErrorFormatter edit saves the
      // formatter as the skin RedSkin, and ErrorFormatterSkinID then picks it. The second
      // ErrorFormatter edit opens the skin form, changes HTMLBefore, and is then cancelled in the
      // grid form.
      Design(lValidator, h => { h.Edit("ErrorMessageLookupID"); h.Edit("ErrorMessage"); h.Edit("ErrorFormatter"); h.Edit("ErrorFormatterSkinID"); h.Edit("ErrorFormatter"); },
        ("StringEditorForm", f => { Find<System.Windows.Forms.TextBox>(f, "ValueTextBox").Text = "Msg1"; Click(f, "OKBtn"); }),
        ("TokenInTextForm", f =>
        {
          var lBox = Find<System.Windows.Forms.TextBox>(f, "ValueTextBox");
          lBox.Text = "Enter ";
          // The caret is placed at the end, so the token is appended after "Enter ".
          lBox.Select(lBox.TextLength, 0);
          var lButton = Find<Panel>(f, "TokensPanel").Controls.OfType<System.Windows.Forms.Button>().First();
          // The button's Tag holds the text the button inserts, which the assertion below expects
          // after "Enter ".
          lToken = (string)lButton.Tag;
          lButton.PerformClick();
          Click(f, "OKBtn");
        }),
        ("ErrorFormatterPropertyGridForm", f => Click(f, "SaveBtn")),
        ("SaveErrorFormatterForm", f => { Find<System.Windows.Forms.TextBox>(f, "textBox1").Text = "RedSkin"; Click(f, "SaveBtn"); }),
        ("ErrorFormatterPropertyGridForm", f => Click(f, "OKBtn")),
        ("PropertyGridDropDown", f => Pick(f, "RedSkin")),
        ("ErrorFormatterSkinForm", f =>
        {
          var lFormatter = (TextErrorFormatter)Find<PropertyGrid>(f, "propertyGrid1").SelectedObject;
          lSkin = lFormatter.Name;
          lFormatter.HTMLBefore = "<b>";
          Click(f, "OKButton");
        }),
        ("ErrorFormatterPropertyGridForm", f => Click(f, "CancelBtn")));
      Assert.Equal("Msg1", lValidator.ErrorMessageLookupID);
      Assert.Equal("Enter " + lToken, lValidator.ErrorMessage);
      Assert.Equal("RedSkin", lValidator.ErrorFormatter.Name);
      Assert.Contains("<ErrorFormatter name=\"RedSkin\"", CustomConfig);
      Assert.Equal("RedSkin", lValidator.ErrorFormatterSkinID);
      Assert.Equal("RedSkin", lSkin);
      // The change to HTMLBefore is checked on the skin held by Globals, not on the validator.
      Assert.Equal("<b>", ((TextErrorFormatter)Globals.GetErrorFormatterByName("RedSkin")).HTMLBefore);
    }

    [Fact]
    public void ControlIdDropDownsListThePagesMatchingControlsAndSetTheId()
    {
      var lValidator = new RequiredTextValidator();
      var lCounter = new TextCounter();
      string[] lValidatorList = null, lCounterList = null;
      Design(lValidator, h => h.Edit("ControlIDToEvaluate"),
        ("PropertyGridDropDown", f => { lValidatorList = Rows(f); Pick(f, "TextBox2"); }));
      Design(lCounter, h => h.Edit("TextBoxControlID"),
        ("PropertyGridDropDown", f => { lCounterList = Rows(f); Pick(f, "TextBox1"); }));
      // The validator's list includes the DropDownList while the counter's shows only TextBoxes.
      // Each row is the ID, four spaces and the type in parentheses.
      Assert.Equal(new[] { "DropDownList1    (DropDownList)", "TextBox1    (TextBox)", "TextBox2    (TextBox)" }, lValidatorList);
      Assert.Equal("TextBox2", lValidator.ControlIDToEvaluate);
      Assert.Equal(new[] { "TextBox1    (TextBox)", "TextBox2    (TextBox)" }, lCounterList);
      Assert.Equal("TextBox1", lCounter.TextBoxControlID);
    }

    [Fact]
    public void RegExEditorTestsSavesAndPicksAPattern()
    {
      var lValidator = new RegexValidator();
      string lTest = null;
      Design(lValidator, h => h.Edit("Expression"),
        ("RegExEditorForm", f =>
        {
          Find<System.Windows.Forms.TextBox>(f, "ExpressionTextBox").Text = @"^\d{3}$";
          Find<System.Windows.Forms.TextBox>(f, "TestTextBox").Text = "123";
          Click(f, "TestBtn");
          lTest = Find<System.Windows.Forms.Label>(f, "TestResultsLabel").Text;
          // SaveBtn opens SaveRegExForm, which the next step names ThreeDigits. ChooseBtn then
          // opens RegExListForm, whose choice replaces the "x" typed just before.
          Click(f, "SaveBtn");
          Find<System.Windows.Forms.TextBox>(f, "ExpressionTextBox").Text = "x";
          Click(f, "ChooseBtn");
          Click(f, "OKBtn");
        }),
        ("SaveRegExForm", f => { Find<System.Windows.Forms.TextBox>(f, "textBox1").Text = "ThreeDigits"; Click(f, "SaveBtn"); }),
        ("RegExListForm", f => { Find<ListBox>(f, "listBox1").SelectedItem = "ThreeDigits"; Click(f, "OKBtn"); }));
      Assert.Equal("Pattern matches the text", lTest);
      Assert.Contains("ThreeDigits", CustomConfig);
      Assert.Contains(@"^\d{3}$", CustomConfig);
      // Expression holds the saved pattern rather than "x", which shows that the choice from the
      // list was applied.
      Assert.Equal(@"^\d{3}$", lValidator.Expression);
    }

    [Fact]
    public void RegExEditorSavesWithoutACustomFileReplacesAPatternAndReportsABadOne()
    {
      // A site may have no custom.DES.config yet: the first save creates it.
      File.Delete(Path.Combine(cSite, "DES", "custom.DES.config"));
      var lValidator = new RegexValidator();
      string lTest = null;
      Design(lValidator, h => h.Edit("Expression"),
        ("RegExEditorForm", f =>
        {
          var lBox = Find<System.Windows.Forms.TextBox>(f, "ExpressionTextBox");
          // "(ab" has an unclosed group, so Test reports an invalid pattern.
          lBox.Text = "(ab";
          Click(f, "TestBtn");
          lTest = Find<System.Windows.Forms.Label>(f, "TestResultsLabel").Text;
          lBox.Text = "^a$";
          Click(f, "SaveBtn");
          lBox.Text = "^b$";
          // The second save under the name Letters raises a message box. Setting DialogResult on
          // that modal form closes it with Yes, and the pattern is replaced.
          Click(f, "SaveBtn");
          Click(f, "OKBtn");
        }),
        ("SaveRegExForm", f => { Find<System.Windows.Forms.TextBox>(f, "textBox1").Text = "Letters"; Click(f, "SaveBtn"); }),
        ("SaveRegExForm", f => { Find<System.Windows.Forms.TextBox>(f, "textBox1").Text = "Letters"; Click(f, "SaveBtn"); }),
        ("MessageBoxForm", f => f.DialogResult = DialogResult.Yes));
      Assert.StartsWith("Invalid pattern", lTest);
      // The file keeps only the replacing pattern ^b$ under the name Letters.
      Assert.Contains("<RegExPattern name=\"Letters\">^b$</RegExPattern>", CustomConfig);
      Assert.Equal("^b$", Globals.FindRegExPattern("Letters"));
    }

    [Fact]
    public void ConfigFilesMergeOnceInAnyCultureAndAnEditedCustomFileIsReadAgain()
    {
      // A GUID-named folder keeps this test's config files apart from the shared DesignSite.
      string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N"))).FullName;
      string lCustom = Path.Combine(lDir, "custom.vam.config");
      // The vam.config pair is used when there is no DES.config; each file is read once, and the custom file's names win.
      const string cPanel = "type='System.Web.UI.WebControls.Panel, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a'";
      File.WriteAllText(Path.Combine(lDir, "vam.config"), "<DESConfig><StringLookup><add name='Greeting' value='Hello' /></StringLookup>"
        + "<GetChildMethods><GetChildMethod method='DES_Child' " + cPanel + " /></GetChildMethods>"
        + "<RequiredSelectionControls><RequiredSelectionControl " + cPanel.Replace("Panel", "ListBox") + " /></RequiredSelectionControls>"
        + "<DataTypes><DataType name='Half' type='GarlaNia.DES.DoubleDESTypeConverter'><Property name='OneMultiplier' value='0.5' /></DataType></DataTypes></DESConfig>");
      File.WriteAllText(lCustom, "<DESConfig><StringLookup><add name='Greeting' value='Hi' /></StringLookup>"
        + "<GetChildMethods><GetChildMethod method='DES_Child2' " + cPanel + " /></GetChildMethods></DESConfig>");
      // A config editor polls ReadFilesIfChanged in the designer; the host is up first, as for the other editors.
      Design(new RegexValidator(), h => { });
      var lConfig = new ConfigFile();
      CultureInfo lCulture = Thread.CurrentThread.CurrentCulture;
      // de-DE uses a comma as its decimal separator, so reading OneMultiplier as 0.5 shows the
      // value is parsed independently of the current culture. The old culture is restored in
      // finally.
      Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
      try { lConfig.ReadAllFiles(lDir); }
      finally { Thread.CurrentThread.CurrentCulture = lCulture; }
      Assert.Equal("Hi", lConfig.StringLookup["Greeting"]);
      Assert.Equal(0.5, lConfig.DataTypes.Find("Half").OneMultiplier);
      // Both files map Panel to a method, and the custom file's DES_Child2 is the one kept.
      Assert.Equal("DES_Child2", lConfig.GetChildMethods[typeof(System.Web.UI.WebControls.Panel)]);
      Assert.Single(lConfig.RequiredSelectionControls.Cast<RequiredSelectionControl>(), r => r.ControlType == typeof(System.Web.UI.WebControls.ListBox));
      // ListView is found although neither file lists it.
      Assert.NotNull(lConfig.RequiredSelectionControls.Find(typeof(System.Web.UI.WebControls.ListView)));

      // Polled every second, as an editor may: a bad edit is reported, and the mended file is read on a later check.
      File.WriteAllText(lCustom, "<DESConfig><StringLookup><add value='Hey' /></StringLookup></DESConfig>");
      Exception lError = null;
      // Up to 8 checks run one second apart, and the loop stops at the first exception.
      for (int i = 0; i < 8 && lError == null; i++)
      {
        Thread.Sleep(1000);
        lError = Record.Exception(() => lConfig.ReadFilesIfChanged(lDir));
      }
      // If no check threw, lError?.Message is null and this assertion fails.
      Assert.Contains("Missing the Name attribute", lError?.Message);
      File.WriteAllText(lCustom, "<DESConfig><StringLookup><add name='Greeting' value='Hey' /></StringLookup></DESConfig>");
      bool lRead = false;
      for (int i = 0; i < 8 && !lRead; i++)
      {
        Thread.Sleep(1000);
        // ReadFilesIfChanged returns true once it has read the changed files again.
        lRead = lConfig.ReadFilesIfChanged(lDir);
      }
      Assert.True(lRead);
      Assert.Equal("Hey", lConfig.StringLookup["Greeting"]);
      // The temporary folder is removed only when every assertion above has passed.
      Directory.Delete(lDir, true);
    }
    [Fact]
    public void ImagePickerSetsTheThemeAndTheExpandedEditorOpens()
    {
      var lCalendar = new GarlaNia.DES.Calendar();
      // Both image URLs are cleared first, so the values asserted below can only have come from
      // the picker.
      lCalendar.PrevMonthButtonImageUrl = lCalendar.NextMonthButtonImageUrl = "";
      string[] lObjects = null;
      Design(lCalendar, h => { h.Edit("PrevMonthButtonImageUrl"); h.Edit("PopupMonthYearPicker"); },
        ("ImagePickerForm", f => { All(f).OfType<RadioButton>().First().PerformClick(); Click(f, "OKBtn"); }),
        ("ExpandedPropertiesEditorForm", f => { lObjects = Find<ComboBox>(f, "comboBox1").Items.Cast<string>().ToArray(); Click(f, "OKBtn"); }));
      // The picker sets the properties in place and returns the edited one unchanged, which the grid leaves alone.
      Assert.Equal("{APPEARANCE}/Date And Time/LeftCmd_3DBlue.GIF", lCalendar.PrevMonthButtonImageUrl);
      Assert.Equal("{APPEARANCE}/Date And Time/RightCmd_3DBlue.GIF", lCalendar.NextMonthButtonImageUrl);
      // JumpForwardButtonImageUrl is set too, although only PrevMonthButtonImageUrl was edited.
      Assert.Equal("{APPEARANCE}/Date And Time/RightCmd2_3DBlue.GIF", lCalendar.JumpForwardButtonImageUrl);
      Assert.NotEmpty(lObjects);
    }

    [Fact]
    public void ConditionFormsBuildAndEditAValidatorsConditions()
    {
      var lValidator = new MultiConditionValidator();
      var lController = new FieldStateController();
      Action<Form> lPickMulti = f => Pick(f, "MultiCondition"), lPickText = f => Pick(f, "RequiredTextCondition");
      Design(lValidator, h => h.Edit("Conditions"),
        ("MultiConditionForm", f =>
        {
          var lTree = Find<TreeView>(f, "treeView1");
          // The first Add opens the picker, which is answered with MultiCondition followed by its
          // property grid.
          Click(f, "AddBtn");
          // Clearing the selection makes the second Add a top-level RequiredTextCondition.
          lTree.SelectedNode = null;
          Click(f, "AddBtn");
          lTree.SelectedNode = lTree.Nodes[1];
          // MoveToBtn on the second node opens MoveConditionForm. The last radio button leaves the
          // text condition inside the MultiCondition, as the assertions check.
          Click(f, "MoveToBtn");
          Click(f, "OKBtn");
        }),
        ("PickConditionForm", lPickMulti), ("PropertyGridForm", f => Click(f, "OKButton")),
        ("PickConditionForm", lPickText), ("PropertyGridForm", f => Click(f, "OKButton")),
        ("MoveConditionForm", f => { All(f).OfType<RadioButton>().Last().PerformClick(); Click(f, "OKBtn"); }));
      Design(lController, h => h.Edit("Condition"),
        ("PickConditionForm", lPickText),
        ("OneConditionPropertyGridForm", f => { Click(f, "ChangeButton"); Click(f, "OKButton"); }),
        ("PickConditionForm", f => Pick(f, "CompareToValueCondition")));
      var lMulti = Assert.IsType<MultiCondition>(Assert.Single(lValidator.Conditions));
      Assert.IsType<RequiredTextCondition>(Assert.Single(lMulti.Conditions));
      // The changed choice replaces the RequiredTextCondition that was picked first.
      Assert.IsType<CompareToValueCondition>(lController.Condition);
    }

    [Fact]
    public void AddToTimePickerAddsItemsAndTheAssistantOpensForAValidator()
    {
      // Both are reached only from the designers' verbs (TimePickerDesigner, BaseDESDesigner), which Mono can't
      // construct: the test makes the calls those verbs make, on controls sited in the DesignHost.
      var lTimePicker = new TimePicker();
      var lValidator = new RequiredTextValidator();
      bool lAssistant = false;
      // AddToTimePicker opens its form on the sited TimePicker, and OK adds items to it.
      Design(lTimePicker, h => AddToTimePickerForm.AddToTimePicker(lTimePicker),
        ("AddToTimePickerForm", f => Click(f, "OKBtn")));
      Design(lValidator, h => new ExpandedPropertiesEditorComponentEditor().EditComponent(lValidator),
        ("ExpandedPropertiesEditorForm", f =>
        {
          // Mono's grid shows the added "Best Order" tab as a button with no tool tip, and raises no PropertyTabChanged
          // when it is pressed (.NET's grid does): the test presses it and raises the event as .NET's grid would.
          var lGrid = Find<PropertyGrid>(f, "propertyGrid1");
          // The Best Order tab's button is taken to be the last toolbar button with an empty tool
          // tip.
          All(lGrid).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).Last(i => i.ToolTipText == "").PerformClick();
          typeof(PropertyGrid).GetMethod("OnPropertyTabChanged", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(lGrid, new object[] { new PropertyTabChangedEventArgs(lGrid.PropertyTabs[0], lGrid.SelectedTab) });
          // AssistantBtn opens PropertiesAssistantForm as a modal dialog, and its step records
          // that it appeared.
          Click(f, "AssistantBtn");
          Click(f, "OKBtn");
        }),
        ("PropertiesAssistantForm", f => { lAssistant = true; Click(f, "OKBtn"); }));
      Assert.NotEmpty(lTimePicker.Items);
      Assert.True(lAssistant);
    }

    static string[] Rows(Form pDropDown)
    {
      // Returns the text of every row in the first list box, in the order the list shows it.
      return All(pDropDown).OfType<ListBox>().First().Items.Cast<object>().Select(i => i.ToString()).ToArray();
    }
  }
}
