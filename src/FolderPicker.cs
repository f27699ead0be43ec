using System;
using System.IO;
using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// Design-time folder browser.
  /// </summary>
  public static class FolderPicker
  {
    /// <summary>
    /// Lets the user pick a folder, starting at pStartPath ("" for the default), with pTitle as
    /// the text above the folder tree. Returns the chosen folder ending with a directory
    /// separator, since callers append file names directly, or "" when cancelled.
    /// </summary>
    public static string BrowseDirectories(string pStartPath, string pTitle)
    {
      using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
      {
        lDialog.Description = pTitle;
        lDialog.ShowNewFolderButton = false;
        if (!string.IsNullOrEmpty(pStartPath))
          lDialog.SelectedPath = pStartPath;
        if (lDialog.ShowDialog() != DialogResult.OK || lDialog.SelectedPath.Length == 0)
          return "";
        string lPath = lDialog.SelectedPath;
        if (!lPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
          lPath = lPath + Path.DirectorySeparatorChar;
        return lPath;
      }
    }
  }
}
