using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Threading;
using System.Web.Hosting;

namespace Host
{
  /// <summary>
  /// The stand-in for IIS: serves one ASP.NET site folder on http://127.0.0.1:PORT/, one request at a time.
  /// Usage: mono Host.exe SITE_FOLDER PORT [--exit-on-eof]
  /// </summary>
  public static class Program
  {
    /// <summary>Starts the site and serves requests until killed (or, with --exit-on-eof, until standard input closes).</summary>
    public static int Main(string[] pArgs)
    {
      if (pArgs.Length < 2 || !int.TryParse(pArgs[1], out int lPort))
      {
        Console.Error.WriteLine("usage: mono Host.exe SITE_FOLDER PORT [--exit-on-eof]");
        return 2;
      }
      string lSite = Path.GetFullPath(pArgs[0]);
      if (!File.Exists(Path.Combine(lSite, "bin", "Host.exe")))
      {
        Console.Error.WriteLine("Host.exe is missing from " + Path.Combine(lSite, "bin") + " (build host/Host.csproj first)");
        return 2;
      }
      // Mono compiles pages under $TMPDIR/USER-temp-aspnet-0 and, unless told not to, empties that folder at start,
      // which would pull the compiled pages from under any other host running (the tests give each host its own TMPDIR).
      Environment.SetEnvironmentVariable("MONO_ASPNET_NODELETE", "1");
      SiteWorker lWorker = StartSite(lSite);
      var lListener = new HttpListener();
      lListener.Prefixes.Add("http://127.0.0.1:" + lPort + "/");
      lListener.Start();
      Console.WriteLine("Listening on http://127.0.0.1:" + lPort + "/");
      if (Array.IndexOf(pArgs, "--exit-on-eof") >= 0)
        new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();
      while (true)
      {
        HttpListenerContext lContext = lListener.GetContext();
        // Mono's listener answers a POST without Content-Length (411) itself, closes it and still hands it on.
        if (lContext.Response.StatusCode != 200)
          continue;
        try
        {
          SiteRequest lRequest = ReadRequest(lContext, lSite, lPort);
          SiteResponse lResponse;
          if (lRequest.FilePath == null)
          {
            // A folder asked for without its closing slash: send the browser to it, as IIS does.
            lResponse = new SiteResponse { Status = 301, Body = new byte[0] };
            lResponse.Headers.Add(new[] { "Location", lRequest.Path + "/" + (lRequest.Query == "" ? "" : "?" + lRequest.Query) });
          }
          else try { lResponse = lWorker.Process(lRequest); }
          catch (Exception lError) when (lError is AppDomainUnloadedException || lError is RemotingException)
          {
            // ASP.NET unloads its domain when web.config or bin/ change, or did not take the request: start it afresh
            // and try once more.
            Console.Error.WriteLine("ASP.NET unloaded the site (" + lError.GetType().Name + "): starting it again");
            lWorker = StartSite(lSite);
            lResponse = lWorker.Process(lRequest);
          }
          WriteResponse(lContext.Response, lResponse);
        }
        catch (Exception lError)
        {
          Console.Error.WriteLine(lError);
          try { lContext.Response.StatusCode = 500; lContext.Response.Close(); } catch { }
        }
      }
    }

    static SiteWorker StartSite(string pSite)
    {
      return (SiteWorker)ApplicationHost.CreateApplicationHost(typeof(SiteWorker), "/", pSite);
    }

    static SiteRequest ReadRequest(HttpListenerContext pContext, string pSite, int pPort)
    {
      HttpListenerRequest lIn = pContext.Request;
      var lRequest = new SiteRequest
      {
        Verb = lIn.HttpMethod,
        RawUrl = lIn.RawUrl,
        Path = Uri.UnescapeDataString(lIn.Url.AbsolutePath),
        Query = lIn.Url.Query.TrimStart('?'),
        HeaderNames = lIn.Headers.AllKeys,
        LocalPort = pPort,
        RemoteAddress = lIn.RemoteEndPoint.Address.ToString(),
        RemotePort = lIn.RemoteEndPoint.Port,
      };
      // The file the path names: a folder's Default.aspx, or the first part that is a file (the rest is PathInfo).
      string lFolder = Path.Combine(pSite, lRequest.Path.TrimStart('/'));
      if (Directory.Exists(lFolder))
      {
        if (lRequest.Path.EndsWith("/"))
          lRequest.FilePath = lRequest.Path += Array.Find(new[] { "Default.aspx", "default.aspx", "index.html" }, d => File.Exists(Path.Combine(lFolder, d))) ?? "";
      }
      else
      {
        lRequest.FilePath = lRequest.Path;
        for (int i = lRequest.Path.IndexOf('/', 1); i > 0; i = lRequest.Path.IndexOf('/', i + 1))
          if (File.Exists(Path.Combine(pSite, lRequest.Path.Substring(1, i - 1))))
          {
            lRequest.FilePath = lRequest.Path.Substring(0, i);
            break;
          }
      }
      lRequest.HeaderValues = Array.ConvertAll(lRequest.HeaderNames, lName => lIn.Headers[lName]);
      string lForwarded = lIn.Headers["X-Forwarded-For"];
      if (!string.IsNullOrEmpty(lForwarded))
        lRequest.RemoteAddress = lForwarded.Split(',')[0].Trim();
      using (var lBody = new MemoryStream())
      {
        if (lIn.HasEntityBody)
          lIn.InputStream.CopyTo(lBody);
        lRequest.Body = lBody.ToArray();
      }
      return lRequest;
    }

    static void WriteResponse(HttpListenerResponse pOut, SiteResponse pResponse)
    {
      pOut.StatusCode = pResponse.Status;
      if (!string.IsNullOrEmpty(pResponse.StatusText))
        pOut.StatusDescription = pResponse.StatusText;
      foreach (string[] lHeader in pResponse.Headers)
      {
        switch (lHeader[0].ToLowerInvariant())
        {
          case "content-length": case "transfer-encoding": case "connection": case "keep-alive": break;
          case "content-type": pOut.ContentType = lHeader[1]; break;
          case "location": pOut.RedirectLocation = lHeader[1]; break;
          default: pOut.Headers.Add(lHeader[0], lHeader[1]); break;
        }
      }
      pOut.ContentLength64 = pResponse.Body.Length;
      pOut.OutputStream.Write(pResponse.Body, 0, pResponse.Body.Length);
      pOut.Close();
    }
  }
}
