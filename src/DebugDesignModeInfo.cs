using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.IO;
using System.Configuration;


namespace GarlaNia.DES
{
  /// <summary>
  /// This control is intended to help us debug problems in Design Mode.
  /// It displays a lot of information about the current
  /// Design Mode environment to simplify debugging. Drag and drop to
  /// to any page.
  /// 
  /// It is a WYSIWYG control that you can drop on any page to see its output.
  /// </summary>
  [ToolboxItem(false),
   Designer(typeof(DebugDesignModeInfoDesigner))]
  public class DebugDesignModeInfo : Control
  {
    protected string fVirtualUrl = "";

    /// <summary>
    /// Use this to enter a url path from the root directory of the project.
    /// Then DesignInfo will tell you what MapPath(VirtualUrl) will return, and
    /// whether the file or folder exists.
    /// </summary>
    public string VirtualUrl
    {
      get {  return fVirtualUrl; }
      // Trimmed, so a value of only spaces becomes empty and the designer skips the MapPath check.
      set {  fVirtualUrl = value.Trim(); }
    }

    public DebugDesignModeInfo()
    {
    }
  }

  public class DebugDesignModeInfoDesigner : ControlDesigner
  {
    /// <summary>
    /// The returned string is HTML that is shown in place of the control at design time. Each entry
    /// ends with a line break.
    /// </summary>
    public override string GetDesignTimeHtml()
    {
      string lStr = "";

      IWebApplication lIWebApp =
          (IWebApplication)ViewControl.Site.GetService(
                typeof(IWebApplication));

      // Without the IWebApplication service, the report is this single line and nothing else is
      // read.
      if (lIWebApp == null)
        lStr = "Cannot get IWebApplication Interface";
      else
      {
        lStr += "ADMELoaded: " + ADMESettings.ADMELoaded.ToString()
                + "<br />";
        // ADMESettings values and the VirtualUrl check appear only when ADMESettings reports it is
        // loaded. The project root and web.config settings below are listed either way.
        if (ADMESettings.ADMELoaded)
        {
          lStr += "AppRootFolder: " + ADMESettings.AppRootFolder + "<br />";
          lStr += "UrlToWebApp: " + ADMESettings.UrlToWebApp + "<br />";

          lStr += "<br />";
          foreach (string aKey in ADMESettings.AppSettings.AllKeys)
          {
            lStr += "AppSettings Key=" + aKey +
                    "&nbsp;&nbsp;Value: " + ADMESettings.AppSettings[aKey] + "<br />";
          }
          lStr += "<br />";
          string lsVirtUrl = ((DebugDesignModeInfo)ViewControl).VirtualUrl;
          if (lsVirtUrl.Length > 0)
          {
            string lsPath = ADMESettings.MapPath(lsVirtUrl);
            lStr += "MapPath('" + lsVirtUrl + "') = " + lsPath + "<br />";
            // A trailing slash selects the directory test and anything else is tested as a file.
            // For example, "images/" checks a folder and "images" checks a file.
            if (lsVirtUrl.EndsWith("/"))
            {
              if (Directory.Exists(lsPath))
                lStr += " Directory found<br />";
              else
                lStr += " Directory not found<br />";
            }
            else
            {
              if (File.Exists(lsPath))
                lStr += " File found<br />";
              else
                lStr += " File not found<br />";
            }
          }
          lStr += "<br />";
        }
        lStr += "RootProjectItem.PhysicalPath: " +
                  lIWebApp.RootProjectItem.PhysicalPath + "<br />";
        lStr += "RootProjectItem.Name: " + lIWebApp.RootProjectItem.Name + "<br />";

        lStr += "<br />";
        // These settings come from the project's web.config opened read-only through the designer
        // host, so they can differ from the ADMESettings list above.
        System.Configuration.Configuration lConfig =
                    lIWebApp.OpenWebConfiguration(true);
        foreach (string aKey in lConfig.AppSettings.Settings.AllKeys)
        {
          lStr += "AppSettings Key=" + aKey +
                  "&nbsp;&nbsp;Value: " +
                  lConfig.AppSettings.Settings[aKey].Value + "<br />";
        }
      }
      return lStr;
    }

    /// <summary>
    /// The design-time rendering has a fixed size.
    /// </summary>
    public override bool AllowResize
    {
      get { return false; }
    }

  }
}
