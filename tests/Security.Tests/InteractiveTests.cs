/*
 * Drives the controls of Interactive.aspx through a Browser on the shared Site fixture and checks
 * the markup that comes back. Each test does a Get, then PostBack calls whose arguments are pairs
 * of field name and value, each one following the reply before it on the same Browser. A Browser
 * made with Site.Gecko gets the scripted rendering, and the tests check that a plain Browser gets
 * no DES_InitCM or DES_InitHints call. The tests cover the calculation, field-state, multi-field
 * and command controllers, a context menu, required-field markers, the change monitor, a native
 * control extender and grid commands.
 */
using Xunit;

namespace Security.Tests
{
  [Collection("Site")]
  public class InteractiveTests
  {
    readonly Site fSite;
    public InteractiveTests(Site pSite) { fSite = pSite; }

    [Fact]
    public void CalculationControllerShowsTheResultOrInvalid()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Interactive.aspx");
      // (10 * (2 + 3) + 5 + 100) / 3 = 51.666…, truncated to two places.
      Reply lPage = lBrowser.PostBack("CalcA", "10", "CalcChk", "on", "CalcList", "five", "CalcB", "3", "CalcButton", "Calculate");
      Assert.Contains(">51.66</span>", lPage.Body);
      // With a result present, the required validator on the calculation stays silent.
      Assert.DoesNotContain("The calculation has no result.", lPage.Body);

      // CalcB of 0 leaves no result, so the result span gets the DES_CalcInvalid class and the
      // divide message, and CalcRequired reports its own message.
      lPage = lBrowser.PostBack("CalcA", "10", "CalcB", "0", "CalcButton", "Calculate");
      Assert.Matches("<span id=\"CalcResult\" class=\"DES_CalcInvalid\"[^>]*>Cannot divide by zero</span>", lPage.Body);
      Assert.Contains("<span id='CalcRequired_Txt'>The calculation has no result.</span>", lPage.Body);
    }

    [Fact]
    public void FieldStateControllerHidesTheFieldAndItsValidationFollows()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Interactive.aspx");
      // FscNick starts hidden and disabled, and the controller's script setup names it with CF_Vis
      // and CF_Enab false.
      const string cHidden = "<input type=\"text\" name=\"FscNick\" disabled=\"disabled\" id=\"FscNick\" style=\"visibility:hidden;\" />";
      Assert.Contains(cHidden, lPage.Body);
      Assert.Contains("IDToChg:'FscNick',CF_Vis:false,CF_Enab:false", lPage.Body);

      // DES_JSE=1 is what the page's script posts in a scripting browser.
      lPage = lBrowser.PostBack("DES_JSE", "1", "FscNick", "", "FscButton", "Save");
      // With FscChk unposted the field stays hidden, and its required validator renders hidden, so
      // the empty box shows no error.
      Assert.Contains(cHidden, lPage.Body);
      Assert.Contains("style='visibility:hidden' class='DESVALErrorText'  id='FscNickRequired'", lPage.Body);

      // Posting FscChk=on shows and enables the field, and its validator now shows for the empty
      // box.
      lPage = lBrowser.PostBack("FscChk", "on", "FscNick", "", "FscButton", "Save");
      Assert.Contains("<input type=\"text\" name=\"FscNick\" id=\"FscNick\" />", lPage.Body);
      Assert.Contains("style='visibility:inherit' class='DESVALErrorText'  id='FscNickRequired'", lPage.Body);
    }

    [Fact]
    public void ContextMenuRendersForScriptingBrowserAndRaisesMenuSelected()
    {
      // A Browser without Site.Gecko gets no context-menu setup.
      Assert.DoesNotContain("DES_InitCM", new Browser(fSite).Get("Interactive.aspx").Body);

      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Interactive.aspx");
      Assert.Contains("<div id=\"Menu\" class=\"DESMenu\"", lPage.Body);
      // The menu setup lists its commands, and the context-menu setup binds the menu to
      // MenuTarget.
      Assert.Contains("DES_InitMO({id:'Menu',Type:10,BL:1,Cmds:new Array({CID:1,Lbl:'Copy',PB:", lPage.Body);
      Assert.Contains("DES_InitCM({TglID:'MenuTarget',id:'Menu',BT:1});", lPage.Body);

      // An __EVENTTARGET of Menu with argument 2 selects command 2, which the page reports in
      // MenuResult.
      lPage = lBrowser.PostBack("DES_JSE", "1", "__EVENTTARGET", "Menu", "__EVENTARGUMENT", "2");
      Assert.Contains("<span id=\"MenuResult\">Menu selected command 2</span>", lPage.Body);
    }

    [Fact]
    public void RequiredFieldMarkersRenderTextOrImage()
    {
      Reply lPage = new Browser(fSite).Get("Interactive.aspx");
      // NameMarker renders an image with alt '*' and the Required tooltip, and CityMarker renders
      // text. The description embeds the same image.
      Assert.Contains("<span id=\"NameMarker\" title=\"Required\" class=\"DESVALRequiredFieldMarker\">&nbsp;<img src='/DES/Appearance/Validation/RequiredDot.GIF' title='Required' alt='*' /></span>", lPage.Body);
      Assert.Contains("<span id=\"CityMarker\" class=\"DESVALRequiredFieldMarker\">(required)</span>", lPage.Body);
      Assert.Contains("<span id=\"RequiredDescription\" class=\"DESVALRequiredFieldsDescription\">Fields marked&nbsp;<img src='/DES/Appearance/Validation/RequiredDot.GIF' alt='*' /> require an entry.</span>", lPage.Body);
    }

    [Fact]
    public void ChangeMonitorStateDrivesHasChangedAndTheCondition()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Interactive.aspx");
      // DES_ChgMon starts empty, and the change monitor registers CmName in the CONTACT group.
      Assert.Equal("", lPage.Field("DES_ChgMon"));
      Assert.Contains("{id:'CmName',Grp:'CONTACT'}", lPage.Body);

      // A DES_ChgMon of OTHER lacks CONTACT, so the contact group reads unchanged and
      // CmNameRequired renders hidden despite the empty name.
      lPage = lBrowser.PostBack("DES_JSE", "1", "DES_ChgMon", "OTHER", "CmName", "", "CmButton", "Save contact");
      Assert.Contains("<span id=\"CmState\">Contact changed: False</span>", lPage.Body);
      Assert.Contains("style='visibility:hidden' class='DESVALErrorText'  id='CmNameRequired'", lPage.Body);

      // Adding CONTACT to the pipe-separated list makes the group changed. The value is rendered
      // back as posted and the validator shows.
      lPage = lBrowser.PostBack("DES_ChgMon", "OTHER|CONTACT", "CmName", "", "CmButton", "Save contact");
      Assert.Equal("OTHER|CONTACT", lPage.Field("DES_ChgMon"));
      Assert.Contains("<span id=\"CmState\">Contact changed: True</span>", lPage.Body);
      Assert.Contains("style='visibility:inherit' class='DESVALErrorText'  id='CmNameRequired'", lPage.Body);

      // A "*" entry (a control in the "*" group was edited) marks every group as changed.
      lPage = lBrowser.PostBack("DES_ChgMon", "OTHER|*", "CmName", "", "CmButton", "Save contact");
      Assert.Contains("<span id=\"CmState\">Contact changed: True</span>", lPage.Body);
      Assert.Contains("style='visibility:inherit' class='DESVALErrorText'  id='CmNameRequired'", lPage.Body);
    }

    [Fact]
    public void NativeControlExtenderSetsTheToolTipAndTheHint()
    {
      Reply lPage = new Browser(fSite).Get("Interactive.aspx");
      // Without script the extender writes its tooltip as the title attribute and emits no hint
      // script.
      Assert.Contains("<input type=\"text\" name=\"NceBox\" id=\"NceBox\" title=\"Your phone number\" />", lPage.Body);
      Assert.DoesNotContain("DES_InitHints", lPage.Body);

      var lBrowser = new Browser(fSite, Site.Gecko);
      lPage = lBrowser.Get("Interactive.aspx");
      // With Site.Gecko the page also gets a hint format that uses HintArea and a hint entry for
      // NceBox.
      Assert.Contains("var gDES_HFmts=new Array({Md:1,ID:'HintArea',TT:1});", lPage.Body);
      Assert.Contains("DES_InitHints(new Array({CID:'NceBox',H:'Digits only, with the area code.',Idx:0,", lPage.Body);
      Assert.Contains("DES_InitSOC('NceBox',false);", lPage.Body);

      // After a postback both the title and the hint entry are rendered again.
      lPage = lBrowser.PostBack("DES_JSE", "1");
      Assert.Contains("<input type=\"text\" name=\"NceBox\" id=\"NceBox\" title=\"Your phone number\" />", lPage.Body);
      Assert.Contains("{CID:'NceBox',H:'Digits only, with the area code.',Idx:0,", lPage.Body);
    }

    [Fact]
    public void MultiFieldAndCommandControllersSetTheirFields()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Interactive.aspx");
      // Before MfscChk is posted, the multi-field controller renders both address boxes read-only
      // and disabled.
      Assert.Contains("<input type=\"text\" readonly=\"ReadOnly\" name=\"MfscStreet\" disabled=\"disabled\" id=\"MfscStreet\" />", lPage.Body);
      Assert.Contains("<input type=\"text\" readonly=\"ReadOnly\" name=\"MfscCity\" disabled=\"disabled\" id=\"MfscCity\" />", lPage.Body);
      // The command-run controllers show the opposite state until their command runs.
      Assert.Contains("<input type=\"text\" name=\"CmdNotes\" id=\"CmdNotes\" style=\"visibility:hidden;\" />", lPage.Body);
      Assert.Contains("<input type=\"text\" name=\"CmdFirst\" disabled=\"disabled\" id=\"CmdFirst\" />", lPage.Body);
      // CmdLast's controller is tied to CmdEdit in its script setup, with CF_Enab false.
      Assert.Contains("ExHU:new Array('CmdEdit'),IDToChg:'CmdLast',CF_Enab:false", lPage.Body);

      // Posting MfscChk=on makes both boxes editable, and CmdLast then renders disabled.
      lPage = lBrowser.PostBack("DES_JSE", "1", "MfscChk", "on");
      Assert.Contains("<input type=\"text\" name=\"MfscStreet\" id=\"MfscStreet\" />", lPage.Body);
      Assert.Contains("<input type=\"text\" name=\"MfscCity\" id=\"MfscCity\" />", lPage.Body);
      Assert.Contains("<input type=\"text\" name=\"CmdLast\" disabled=\"disabled\" id=\"CmdLast\" />", lPage.Body);
    }

    [Fact]
    public void GridCommandFieldsGetTheLibraryIdsAndGroupAndTheirCommandsWork()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Interactive.aspx");
      // Command buttons are named from the row container and a _1_0 suffix. The Pick button's
      // number varies, so a pattern matches it.
      Assert.Contains("<input type=\"button\" name=\"Grid$ctl02$Edit_1_0\" value=\"Edit\"", lPage.Body);
      Assert.Matches("<input type=\"button\" name=\"Grid\\$ctl03\\$ID\\d+_0\" value=\"Pick\"", lPage.Body);
      // The grid's buttons join the page's submit controls.
      Assert.Matches("DES_InitSIOs\\(new Array\\(\\{id:'Grid_ctl02_Edit_1_0[^']*',CMG:''\\},\\{id:'Grid_ctl02_ID\\d+_0", lPage.Body);

      // An __EVENTARGUMENT of the form command$row raises that command on the grid for that row.
      lPage = lBrowser.PostBack("DES_JSE", "1", "__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Pick$1");
      Assert.Contains("<span id=\"GridResult\">Command Pick on row 1</span>", lPage.Body);

      // Edit$0 puts row 0 in edit mode, where its Update button joins the GRID validation group.
      lPage = lBrowser.PostBack("__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Edit$0");
      Assert.Contains("<input type=\"button\" name=\"Grid$ctl02$Update_1_0\" value=\"Update\"", lPage.Body);
      Assert.Matches("\\{id:'Grid_ctl02_Update_1_0[^']*',Grp:'GRID',", lPage.Body);

      // Update and Cancel end the edit.
      lPage = lBrowser.PostBack("DES_JSE", "1", "__EVENTTARGET", "Grid$ctl02$Update_1_0", "__EVENTARGUMENT", "", "Grid$ctl02$ctl00", "Ann");
      // Grid$ctl02$ctl00 carries the edited value of row 0, and after Update the row shows Edit
      // again.
      Assert.Equal(200, lPage.Status);
      Assert.Contains("<span id=\"GridResult\">Command Update on row 0</span>", lPage.Body);
      Assert.Contains("<input type=\"button\" name=\"Grid$ctl02$Edit_1_0\" value=\"Edit\"", lPage.Body);
      // Row 1 is put in edit mode first, so that Cancel$1 has an edit to end, after which the row
      // shows Edit again.
      lBrowser.PostBack("__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Edit$1");
      lPage = lBrowser.PostBack("__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Cancel$1");
      Assert.Equal(200, lPage.Status);
      Assert.Contains("<span id=\"GridResult\">Command Cancel on row 1</span>", lPage.Body);
      Assert.Contains("<input type=\"button\" name=\"Grid$ctl03$Edit_1_0\" value=\"Edit\"", lPage.Body);
    }
  }
}
