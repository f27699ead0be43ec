/*
 * Runs one host process for the example site on a free loopback port and gives the tests a small
 * HTTP client. Site walks up from the test binaries to the "example" folder, starts mono Host.exe
 * with its own TMPDIR and event-log folder, and waits until the host prints "Listening". Browser
 * keeps a User-Agent, an X-Forwarded-For address, its cookies, and the last reply and path.
 * PostBack builds a form from the last reply's hidden inputs. Send makes each request without
 * following redirects, turns error statuses into a Reply, and stores the cookies the host sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
  /// <summary>Serves example/ through the short host on a free loopback port, once for all tests.</summary>
  public class Site : IDisposable
  {
    public const string Gecko = "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0";
    Process fHost;
    string fTempFolder;
    /// <summary>
    /// Root ends with "/", and Send joins paths to it after trimming their leading "/".
    /// </summary>
    public string Root;
    public string SiteFolder;

    public Site()
    {
      string lDir = AppDomain.CurrentDomain.BaseDirectory;
      // If no parent folder contains "example", GetDirectoryName eventually returns null and
      // Path.Combine throws.
      while (!Directory.Exists(Path.Combine(lDir, "example")))
        lDir = Path.GetDirectoryName(lDir);
      SiteFolder = Path.Combine(lDir, "example");
      // Port 0 makes the system choose a free port. The probe is stopped so that the host can bind
      // that port.
      var lProbe = new TcpListener(IPAddress.Loopback, 0);
      lProbe.Start();
      int lPort = ((IPEndPoint)lProbe.LocalEndpoint).Port;
      lProbe.Stop();
      Root = "http://127.0.0.1:" + lPort + "/";
      // Dispose closes the host's standard input, and the --exit-on-eof argument goes with that.
      var lStart = new ProcessStartInfo("mono", "\"" + Path.Combine(SiteFolder, "bin", "Host.exe") + "\" \"" + SiteFolder + "\" " + lPort + " --exit-on-eof")
      { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
      // Mono compiles the pages under $TMPDIR: a folder of this host's own keeps other hosts from emptying it.
      fTempFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "security-tests-" + lPort)).FullName;
      lStart.EnvironmentVariables["TMPDIR"] = fTempFolder;
      // Mono's EventLog writes one file per entry under this folder (LogAndRespond.UseEventLog in Global.asax).
      lStart.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(SiteFolder, "App_Data", "EventLog");
      fHost = Process.Start(lStart);
      string lLine = fHost.StandardOutput.ReadLine();
      // A null line means the host's output closed before it printed anything.
      if (lLine == null || !lLine.StartsWith("Listening"))
        throw new InvalidOperationException("The host did not start: " + lLine);
      // What ASP.NET prints later is read off, so that a full pipe never stops the host.
      new System.Threading.Thread(() => fHost.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
      // The steps run in order: close input, wait five seconds, kill if still running, delete the
      // temp folder. Any failure ends the cleanup quietly.
      try { fHost.StandardInput.Close(); if (!fHost.WaitForExit(5000)) fHost.Kill(); Directory.Delete(fTempFolder, true); } catch { }
    }
  }

  /// <summary>
  /// Every class marked [Collection("Site")] gets this one Site instance, created before the first
  /// of them runs and disposed after the last.
  /// </summary>
  [CollectionDefinition("Site")]
  public class SiteCollection : ICollectionFixture<Site> { }

  /// <summary>What the host answered.</summary>
  public class Reply
  {
    public int Status;
    public WebHeaderCollection Headers;
    public string Body;

    /// <summary>The value of the hidden or text input named pName, or null.</summary>
    public string Field(string pName)
    {
      // Finds the first input whose name attribute is exactly pName, wherever the value attribute
      // sits in the tag. It returns "" for an input with no value attribute.
      Match lInput = Regex.Match(Body, "<input[^>]*name=[\"']" + Regex.Escape(pName) + "[\"'][^>]*>");
      if (!lInput.Success) return null;
      Match lValue = Regex.Match(lInput.Value, "value=[\"']([^\"']*)[\"']");
      return lValue.Success ? WebUtility.HtmlDecode(lValue.Groups[1].Value) : "";
    }
  }

  /// <summary>One browser: its User-Agent, its cookies and the last page it got, posted back as a browser posts a form.</summary>
  public class Browser
  {
    readonly Site fSite;
    public string UserAgent;
    /// <summary>
    /// Sent as X-Forwarded-For, which the host takes as the client address.
    /// </summary>
    public string ForwardedFor;
    public readonly Dictionary<string, string> Cookies = new Dictionary<string, string>();
    public Reply Last;
    /// <summary>
    /// Path of the last Get or Post, query string included; PostBack posts back to it.
    /// </summary>
    string fLastPath;

    public Browser(Site pSite, string pUserAgent = null) { fSite = pSite; UserAgent = pUserAgent; }

    public Reply Get(string pPath, Dictionary<string, string> pHeaders = null)
    {
      fLastPath = pPath;
      return Last = Send("GET", pPath, null, pHeaders);
    }

    /// <summary>Posts the last page's hidden ASP.NET fields with pFields (name, value, name, value …) to the same path.</summary>
    public Reply PostBack(params string[] pFields)
    {
      var lFields = new List<KeyValuePair<string, string>>();
      foreach (Match lHidden in Regex.Matches(Last.Body, "<input[^>]*type=[\"']hidden[\"'][^>]*>", RegexOptions.IgnoreCase))
      {
        Match lName = Regex.Match(lHidden.Value, "name=[\"']([^\"']*)[\"']");
        Match lValue = Regex.Match(lHidden.Value, "value=[\"']([^\"']*)[\"']");
        // A hidden field is skipped when its name stands at an even index of pFields, so the
        // caller's value replaces it. For PostBack("OrderKey", "x"), IndexOf gives 0 and OrderKey
        // is skipped; for a name not given, -1 % 2 is -1, so that field is kept.
        if (lName.Success && Array.IndexOf(pFields, lName.Groups[1].Value) % 2 != 0)
          lFields.Add(new KeyValuePair<string, string>(lName.Groups[1].Value, lValue.Success ? WebUtility.HtmlDecode(lValue.Groups[1].Value) : ""));
      }
      // With an odd count, the last unpaired name is ignored.
      for (int i = 0; i + 1 < pFields.Length; i += 2)
        lFields.Add(new KeyValuePair<string, string>(pFields[i], pFields[i + 1]));
      return Post(fLastPath, lFields);
    }

    public Reply Post(string pPath, List<KeyValuePair<string, string>> pFields, Dictionary<string, string> pHeaders = null)
    {
      var lBody = new StringBuilder();
      foreach (var lField in pFields)
        lBody.Append(lBody.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(lField.Key)).Append('=').Append(Uri.EscapeDataString(lField.Value ?? ""));
      fLastPath = pPath;
      return Last = Send("POST", pPath, lBody.ToString(), pHeaders);
    }

    Reply Send(string pMethod, string pPath, string pBody, Dictionary<string, string> pHeaders)
    {
      var lRequest = (HttpWebRequest)WebRequest.Create(fSite.Root + pPath.TrimStart('/'));
      lRequest.Method = pMethod;
      // Redirects are not followed, so tests see the 302 and its Location header.
      lRequest.AllowAutoRedirect = false;
      lRequest.Timeout = 120000;
      if (UserAgent != null) lRequest.UserAgent = UserAgent;
      if (ForwardedFor != null) lRequest.Headers["X-Forwarded-For"] = ForwardedFor;
      // All cookies go out in one Cookie header, as name=value joined by "; ".
      if (Cookies.Count > 0)
      {
        var lCookies = new List<string>();
        foreach (var lCookie in Cookies) lCookies.Add(lCookie.Key + "=" + lCookie.Value);
        lRequest.Headers["Cookie"] = string.Join("; ", lCookies);
      }
      if (pHeaders != null)
        foreach (var lHeader in pHeaders) lRequest.Headers[lHeader.Key] = lHeader.Value;
      if (pBody != null)
      {
        byte[] lBytes = Encoding.UTF8.GetBytes(pBody);
        lRequest.ContentType = "application/x-www-form-urlencoded";
        using (Stream lOut = lRequest.GetRequestStream()) lOut.Write(lBytes, 0, lBytes.Length);
      }
      HttpWebResponse lResponse;
      try { lResponse = (HttpWebResponse)lRequest.GetResponse(); }
      catch (WebException lError) when (lError.Response != null) { lResponse = (HttpWebResponse)lError.Response; }
      using (lResponse)
      using (var lReader = new StreamReader(lResponse.GetResponseStream()))
      {
        var lReply = new Reply { Status = (int)lResponse.StatusCode, Headers = lResponse.Headers, Body = lReader.ReadToEnd() };
        // Several Set-Cookie headers come joined by commas. "A=1; path=/, B=2; HttpOnly" yields
        // A=1 and B=2. Cookies are replaced by name and never removed.
        string lSetCookie = lResponse.Headers["Set-Cookie"];
        if (lSetCookie != null)
          foreach (Match lCookie in Regex.Matches(lSetCookie, @"(?:^|,)\s*([^=;,\s]+)=([^;,]*)"))
            if (!Regex.IsMatch(lCookie.Groups[1].Value, "^(path|expires|domain|HttpOnly)$", RegexOptions.IgnoreCase))
              Cookies[lCookie.Groups[1].Value] = lCookie.Groups[2].Value;
        return lReply;
      }
    }
  }
}
