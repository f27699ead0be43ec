using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GarlaNia.DES;
using Xunit;

namespace Security.Tests
{
  /// <summary>Reads a config folder of its own through ConfigFile, as Globals.Config does for the site and a config
  /// editor does when it polls ReadFilesIfChanged.</summary>
  public class ConfigFileTests
  {
    [Fact]
    public void ConfigFilesMergeOnceInAnyCultureAndAnEditedCustomFileIsReadAgain()
    {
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
      var lConfig = new ConfigFile();
      CultureInfo lCulture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
      try { lConfig.ReadAllFiles(lDir); }
      finally { Thread.CurrentThread.CurrentCulture = lCulture; }
      Assert.Equal("Hi", lConfig.StringLookup["Greeting"]);
      Assert.Equal(0.5, lConfig.DataTypes.Find("Half").OneMultiplier);
      Assert.Equal("DES_Child2", lConfig.GetChildMethods[typeof(System.Web.UI.WebControls.Panel)]);
      Assert.Single(lConfig.RequiredSelectionControls.Cast<RequiredSelectionControl>(), r => r.ControlType == typeof(System.Web.UI.WebControls.ListBox));
      Assert.NotNull(lConfig.RequiredSelectionControls.Find(typeof(System.Web.UI.WebControls.ListView)));

      // Polled every second, as an editor may: a bad edit is reported, and the mended file is read on a later check.
      File.WriteAllText(lCustom, "<DESConfig><StringLookup><add value='Hey' /></StringLookup></DESConfig>");
      Exception lError = null;
      for (int i = 0; i < 8 && lError == null; i++)
      {
        Thread.Sleep(1000);
        lError = Record.Exception(() => lConfig.ReadFilesIfChanged(lDir));
      }
      Assert.Contains("Missing the Name attribute", lError?.Message);
      File.WriteAllText(lCustom, "<DESConfig><StringLookup><add name='Greeting' value='Hey' /></StringLookup></DESConfig>");
      bool lRead = false;
      for (int i = 0; i < 8 && !lRead; i++)
      {
        Thread.Sleep(1000);
        lRead = lConfig.ReadFilesIfChanged(lDir);
      }
      Assert.True(lRead);
      Assert.Equal("Hey", lConfig.StringLookup["Greeting"]);
      Directory.Delete(lDir, true);
    }
  }
}
