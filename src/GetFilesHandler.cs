using System.IO.Compression;
using System.Web;
using System.Web.Caching;

namespace GarlaNia.DES
{
  /// <summary>
  /// An HttpHandler returns either combined scripts or style sheet files.
  /// </summary>
  public sealed class GetFilesHandler : IHttpHandler
  {
    /// <summary>
    /// Set this to false to prevent any compression on the server. 
    /// 
    /// Default is true
    /// </summary>
    private static bool fCompressResponses = true;
    /// <summary>
    /// This makes the appSettings check run only on the first read. Setting the property also skips
    /// it, so an explicit value wins.
    /// </summary>
    private static bool fFirstTimeCompressResponses = true;

    public bool IsReusable
    {
      // Reusable is true because the handler has no instance state and all work goes through
      // BaseGetFilesResponse.AddToResponse.
      get { return true; }
    }

    public static bool CompressResponses {
      get { 
        if (fFirstTimeCompressResponses) {
          // The key's presence disables compression whatever its value.
          if (ADMESettings.AppSettings["DES_NoResponseCompression"] != null) {
            fCompressResponses = false;
          }
          fFirstTimeCompressResponses = false;
        }
        return fCompressResponses;   
      }
      set { fCompressResponses = value; 
        fFirstTimeCompressResponses = false; }
    }

    public void ProcessRequest(HttpContext pContext) {
      BaseGetFilesResponse.AddToResponse(pContext);
    }
}
}
