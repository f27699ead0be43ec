using System;
using System.Web;

namespace GarlaNia.DES {
  /// <summary>
  /// Based off the type parameter, this returns the correct instance of
  /// BaseGetFilesResponse
  /// </summary>
  public class CombinedFilesManagerFactory {
    public virtual BaseGetFilesResponse GetManager(String pTypeParameter) {
      // Matching is case-sensitive against the managers' GetTypeParameter values. Any other value,
      // including null, returns null.
      switch (pTypeParameter) {
        case "scripts":
          return new CombinedScriptFilesManager(ScriptFileManager.DefaultReadScriptsFromFile);
        case "styles":
          return new CombinedStyleSheetFilesManager(StyleSheetManager.DefaultCompression);
      }
      return null;
    }
  }
}
