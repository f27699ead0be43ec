using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Microsoft.Win32.SafeHandles;

namespace Host
{
  /// <summary>One HTTP request as it crosses into the site's application domain.</summary>
  [Serializable]
  public class SiteRequest
  {
    public string Verb, RawUrl, Path, FilePath, Query, RemoteAddress;
    public int RemotePort, LocalPort;
    public string[] HeaderNames, HeaderValues;
    public byte[] Body;
  }

  /// <summary>What ASP.NET answered: status, headers in order (Set-Cookie may repeat) and body.</summary>
  [Serializable]
  public class SiteResponse
  {
    public int Status = 200;
    public string StatusText;
    public List<string[]> Headers = new List<string[]>();
    public byte[] Body;
  }

  /// <summary>Lives in the site's application domain (made by ApplicationHost) and runs requests through HttpRuntime.</summary>
  public class SiteWorker : MarshalByRefObject
  {
    /// <summary>Keeps the remote object alive however long the host sits idle.</summary>
    public override object InitializeLifetimeService() { return null; }

    /// <summary>Runs one request through ASP.NET, which answers it on this thread before it returns.</summary>
    public SiteResponse Process(SiteRequest pRequest)
    {
      var lWorkerRequest = new WorkerRequest(pRequest);
      HttpRuntime.ProcessRequest(lWorkerRequest);
      // Mono ends its own error pages (a site that fails to compile or start) without EndOfRequest, and returns a
      // request it does not take (its domain unloading, or queued for want of free threads) unanswered: start afresh.
      if (!lWorkerRequest.Taken)
        throw new AppDomainUnloadedException("ASP.NET did not take the request");
      lWorkerRequest.Response.Body = lWorkerRequest.Output.ToArray();
      return lWorkerRequest.Response;
    }
  }

  /// <summary>The SimpleWorkerRequest that carries a real request's method, path, headers, body and client address.</summary>
  public class WorkerRequest : SimpleWorkerRequest
  {
    readonly SiteRequest fRequest;
    readonly Dictionary<string, string> fHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    internal readonly SiteResponse Response = new SiteResponse();
    internal readonly MemoryStream Output = new MemoryStream();
    internal bool Taken;

    /// <summary>Wraps one request.</summary>
    public WorkerRequest(SiteRequest pRequest) : base(pRequest.FilePath.TrimStart('/'), pRequest.Query, TextWriter.Null)
    {
      fRequest = pRequest;
      for (int i = 0; i < pRequest.HeaderNames.Length; i++)
        fHeaders[pRequest.HeaderNames[i]] = pRequest.HeaderValues[i];
    }

    public override string GetHttpVerbName() => fRequest.Verb;
    public override string GetHttpVersion() => "HTTP/1.1";
    public override string GetRawUrl() => fRequest.RawUrl;
    public override string GetUriPath() => fRequest.Path;
    public override string GetFilePath() => fRequest.FilePath;
    public override string GetPathInfo() => fRequest.Path.Substring(fRequest.FilePath.Length);
    public override string GetFilePathTranslated() => System.IO.Path.Combine(GetAppPathTranslated(), fRequest.FilePath.TrimStart('/'));
    public override string GetQueryString() => fRequest.Query;
    public override byte[] GetQueryStringRawBytes() => Encoding.ASCII.GetBytes(fRequest.Query ?? "");
    public override string GetRemoteAddress() => fRequest.RemoteAddress;
    public override string GetRemoteName() => fRequest.RemoteAddress;
    public override int GetRemotePort() => fRequest.RemotePort;
    public override int GetLocalPort() => fRequest.LocalPort;
    public override string GetServerName() => "127.0.0.1";

    public override string GetKnownRequestHeader(int pIndex)
    {
      fHeaders.TryGetValue(GetKnownRequestHeaderName(pIndex), out string lValue);
      return lValue;
    }

    public override string GetUnknownRequestHeader(string pName)
    {
      fHeaders.TryGetValue(pName, out string lValue);
      return lValue;
    }

    public override string[][] GetUnknownRequestHeaders()
    {
      var lList = new List<string[]>();
      foreach (KeyValuePair<string, string> lHeader in fHeaders)
        if (GetKnownRequestHeaderIndex(lHeader.Key) < 0)
          lList.Add(new[] { lHeader.Key, lHeader.Value });
      return lList.ToArray();
    }

    public override byte[] GetPreloadedEntityBody() => fRequest.Body;
    public override int GetPreloadedEntityBodyLength() => fRequest.Body.Length;
    public override int GetTotalEntityBodyLength() => fRequest.Body.Length;
    public override bool IsEntireEntityBodyIsPreloaded() => true;
    public override int ReadEntityBody(byte[] pBuffer, int pSize) => 0;

    public override void SendStatus(int pStatusCode, string pStatusDescription)
    {
      Taken = true;
      Response.Status = pStatusCode;
      Response.StatusText = pStatusDescription;
    }

    public override void SendKnownResponseHeader(int pIndex, string pValue)
    {
      Response.Headers.Add(new[] { GetKnownResponseHeaderName(pIndex), pValue });
    }

    public override void SendUnknownResponseHeader(string pName, string pValue)
    {
      Response.Headers.Add(new[] { pName, pValue });
    }

    public override void SendResponseFromMemory(byte[] pData, int pLength) => Output.Write(pData, 0, pLength);

    public override void SendResponseFromFile(string pFileName, long pOffset, long pLength)
    {
      using (var lFile = new FileStream(pFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        CopyFrom(lFile, pOffset, pLength);
    }

    public override void SendResponseFromFile(IntPtr pHandle, long pOffset, long pLength)
    {
      using (var lFile = new FileStream(new SafeFileHandle(pHandle, false), FileAccess.Read))
        CopyFrom(lFile, pOffset, pLength);
    }

    void CopyFrom(Stream pFile, long pOffset, long pLength)
    {
      pFile.Seek(pOffset, SeekOrigin.Begin);
      if (pLength < 0)
        pLength = pFile.Length - pOffset;
      var lBuffer = new byte[pLength];
      int lRead = 0, lCount;
      while (lRead < pLength && (lCount = pFile.Read(lBuffer, lRead, (int)pLength - lRead)) > 0)
        lRead += lCount;
      Output.Write(lBuffer, 0, lRead);
    }

    public override void EndOfRequest() => Taken = true;
  }
}
