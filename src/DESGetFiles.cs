using System;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.UI;
using System.Xml.Xsl;
using System.IO;


namespace GarlaNia.DES
{
	/// <summary>
	/// Defines the interface for a class that gets its code via "em0_GetFiles.aspx?type=....".
	/// </summary>
	public abstract class BaseGetFilesResponse
	{
		/// <summary>
		/// Shared by all requests; assigning Factory replaces it for the whole application.
		/// </summary>
		private static CombinedFilesManagerFactory fFactory = new CombinedFilesManagerFactory();

		/// <summary>
		/// The inventory of all files that can be combined and the classes that manage them.
		/// </summary>
		public static CombinedFilesManagerFactory Factory
		{
			set
			{
				fFactory = value;
			}
			get
			{
				return fFactory;
			}
		}

		/// <summary>
		/// Public static so the product's standalone handler can use it.
		/// </summary>
		/// <param name="pContext"></param>
		public static void AddToResponse(HttpContext pContext)
		{
			// Any content written earlier in this request is discarded, so the response holds only
			// the file output or the error status.
			pContext.Response.Clear();

			string typeKey = pContext.Request.QueryString["type"];
			BaseGetFilesResponse manager = null;
			try
			{
				// A missing or unknown type gives the same error, which ends in the 406 status
				// below.
				if ( typeKey == null )
					throw new ArgumentException( "DESGetFiles.aspx Querystring has been tampered with." );

				manager = Factory.GetManager( typeKey );
				if ( manager == null )
					throw new ArgumentException( "DESGetFiles.aspx Querystring has been tampered with." );

				object output = manager.GetOutput( pContext.Request );
				// Byte results are written raw; everything else goes through the text writer.
				if ( output is byte[] )
					pContext.Response.BinaryWrite( (byte[]) output );
				else
					pContext.Response.Write( output );

				// Any failure, including from compression setup, goes to the catch, leaving a 406
				// status with whatever was already written.
				pContext.Response.ContentType = manager.GetContentType();

				SetResponseAttributes( pContext );


			}
			catch ( Exception )
			{
				// 406 makes IIS write some thing of its own.
					pContext.Response.StatusCode = 406;
			}

			// Ends the request, so code after this call does not run.
			pContext.Response.End();
		}

		protected static void SetResponseAttributes(HttpContext pContext)
		{
			// if we are using compression, add the header
			if ( GetFilesHandler.CompressResponses )
			{
				// Compression is used only when this browser check passes and the request accepts
				// gzip or deflate; gzip is preferred.
				TrueBrowser testBrowser = TrueBrowser.GetTrueBrowser( null );
				if ( testBrowser.SupportsHttpCompression  )
				{
					// The new compressing stream wraps the current filter, so output is compressed
					// on its way through the earlier filter.
					System.IO.Stream outStream = pContext.Response.Filter;
					string acceptEncoding = pContext.Request.Headers["Accept-Encoding"];
					if ( ! string.IsNullOrEmpty(acceptEncoding) )
					{
						acceptEncoding = acceptEncoding.ToLower();
						if ( acceptEncoding.Contains( "gzip" ) )
						{
							pContext.Response.AppendHeader( "Content-Encoding", "gzip" );
							pContext.Response.Filter = new System.IO.Compression.GZipStream( outStream,
								System.IO.Compression.CompressionMode.Compress );
						} 
						else if ( acceptEncoding.Contains( "deflate" ) )
						{
							pContext.Response.AppendHeader( "Content-Encoding", "deflate" );
							pContext.Response.Filter = new System.IO.Compression.DeflateStream( outStream,
								System.IO.Compression.CompressionMode.Compress );
						}
					}
				}
			}

			// Don't allow them to cache on the server since this is written on the fly!
			// Allow clients to cache as long as possible
			pContext.Response.Cache.SetCacheability( HttpCacheability.Public );
			// Clients may cache the files until one month from today's date, while server output
			// caching is turned off.
			pContext.Response.Cache.SetExpires(System.DateTime.Today.AddMonths(1));
			pContext.Response.Cache.SetNoServerCaching();

		}

		/// <summary>
		/// Used if this object is the handler for adding the JavaScript to the page.
		/// </summary>
		/// <returns></returns>
		public virtual string GetQueryStringParameters()
		{
			return "type=" + GetTypeParameter();
		}

		/// <summary>
		/// Uses the whole response as the output, and no class will override it, so it is static.
		/// The derived classes do not implement their own object for being this functionality's handler.
		/// </summary>
		public static void OutputToPage( Page pPage )
		{
			AddToResponse( HttpContext.Current );
		}

		/// <summary>
		/// Handles errors with an error response. It can return the actual output of the manager or could override
		/// it to return something specific (Like an alert() in JavaScript).
		/// Return null if you want the default response object to handle it.
		/// </summary>
		/// <param name="pE"></param>
		/// <returns></returns>
		public virtual object GetOutputForError(Exception pE)
		{ return null; }

		/// <summary>
		/// Obtains the content type to write to the headers on the response for errors. This does not have any 
		/// effect if the output is not being send to the browser (such as a server-side JavaScript file)
		/// </summary>
		/// <returns></returns>
		public abstract string GetContentTypeForError();

		/// <summary>
		/// Determines the content type of the response to send to the client-side
		/// </summary>
		/// <returns></returns>
		protected abstract string GetContentType();

		/// <summary>
		/// Defines the code to identify this type as the type to the setter of BaseGetFilesResponse.factory.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetTypeParameter();

		/// <summary>
		/// Gets the requested output for inserting into the HTTP response stream.  
		/// In most cases, this is the actual JavaScript code for the client-side which is why I made this a 
		/// HTTP Handler rather than have the JavaScript actually in the page.
		/// </summary>
		/// <param name="pRequest">The HttpRequest from the HttpContext.Current instance</param>
		public abstract object GetOutput(HttpRequest pRequest);

		protected BaseGetFilesResponse()
		{
		}
	}

	/// <summary>
	/// This is the base class for all features that need to identify a group of client-side files
	/// to request using em0_GetFiles.aspx?type=
	/// </summary>
	public abstract class CombinedFilesManager : BaseGetFilesResponse
	{
		/// <summary>
		/// Starts inverted so the first Request sets both bounds; with nothing requested the loops
		/// over this range do not run.
		/// </summary>
		protected int fFirstIncludedID = 9999;
		protected int fLastIncludedID = -1;

		protected System.Collections.BitArray fIncludedIDs;

		/// <summary>
		/// Gets the collection from the Application and creates it.
		/// </summary>
		/// <returns></returns>
		protected abstract CachedCombinedFiles GetCachedCombinedFiles();
		/// <summary>
		/// Returns true if the file should use the Debug template to create a header.
		/// </summary>
		/// <returns></returns>
		protected abstract bool GetDebug();
		/// <summary>
		/// The template to use as header between each file.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetDebugTemplate();
		/// <summary>
		/// Gets the contents of file, given its ID.
		/// </summary>
		/// <param name="pID"></param>
		/// <returns></returns>
		protected abstract CachedCombinedFile GetContents( int pID );
		/// <summary>
		/// Gets the template tag with formatting that should be emitted to the page for the client-side file.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetTagTemplate();
		/// <summary>
		/// Returns the version of the product.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetVersion();

		/// <summary>
		/// Called by GetOutput if an error occurs when obtaining the files. Typically it is the
		/// error message, but doesn't have to be it.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetOutputErrorMessage();

		/// <summary>
		/// Writes any global output that is being define by the manager by using the following
		/// task: string.format(GetDebugTemplate(), "")
		/// </summary>
		/// <returns></returns>
		protected abstract void GetOutputHeader(StringBuilder pOutput);

		protected CombinedFilesManager()
		{
		}

		#region Response Methods
		/// <summary>
		/// Requests that a client-side file also be processed.
		/// </summary>
		/// <param name="pID"></param>
		public virtual void Request(int pID)
		{
			// Holds IDs 0 to 99; a larger or negative ID throws here.
			if ( fIncludedIDs == null ) fIncludedIDs = new System.Collections.BitArray( 100, false );

			fIncludedIDs[pID] = true;
			if ( pID < fFirstIncludedID ) fFirstIncludedID = pID;
			if ( pID > fLastIncludedID ) fLastIncludedID = pID;

			CachedCombinedFiles cacheOfFiles = GetCachedCombinedFiles();
			// Double-checked lock: the shared cache is checked outside the lock for speed, then
			// again inside so only one thread loads a missing file.
			if ( ! cacheOfFiles.Contains( pID ) )
			{
				lock( typeof( CombinedFilesManager ) )
				{
					// Again check. It might have been added while we were waiting for the lock
					if ( ! cacheOfFiles.Contains( pID ) )
					{
						CachedCombinedFile ccf = GetContents(pID);
						// A null result is not cached, so the file is looked up again on the next
						// request.
						if ( ccf != null )
						{
							try 
							{
								cacheOfFiles.Add( ccf );
							}
							catch (Exception)
							{
								// in case someone else requested it and wrote it to us.
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks for an included ID before it is included.
		/// </summary>
		/// <param name="pID"></param>
		/// <returns></returns>
		public virtual bool HasID(int pID)
		{
			return (fIncludedIDs != null && fIncludedIDs[pID]);
		}


		/// <summary>
		/// Combines all the files requsted so far using GetTagTemplate.
		/// </summary>
		/// <returns></returns>
		public virtual string GetTagForPage()
		{
			// Empty when nothing was requested, which gives no tag at all.
			string files = GetQueryStringParameters();
			if ( files.Length > 0 )
			{
				return string.Format( GetTagTemplate(),	files );
			}
			else return "";
		}

		/// <summary>
		/// Overrides base implementation to define the fileIds of what to include in em0_GetFiles.aspx.
		/// </summary>
		/// <returns></returns>
		public override string GetQueryStringParameters()
		{
			if ( fIncludedIDs != null)
			{
				string ids = "";
				// IDs are joined with underscores in ascending order; for example IDs 3, 7 and 12
				// give "files=3_7_12".
				for ( int id = fFirstIncludedID; id <= fLastIncludedID; id++ )
				{
					// unused IDs just don't appear in the bit array
					if (fIncludedIDs[id])
					{
						if (ids.Length>0) ids += "_";
						ids += id.ToString(CultureInfo.InvariantCulture);
					}
				}
				// The version is part of the query string, so a new version changes the URL and
				// avoids the client copies cached for a month.
				return base.GetQueryStringParameters() +
					"&version=" + HttpUtility.UrlEncode(GetVersion()) +
					"&files=" + ids;
			}
			else return "";
		}
		#endregion

		#region Response

		/// <summary>
		/// Returns the sum of the FileDateTimes.
		/// </summary>
		/// <returns></returns>
		protected long GetTotalFileDateTimes()
		{
			long sum = 0;

			CachedCombinedFiles cacheOfFiles = GetCachedCombinedFiles();
			// Only files already in the cache add to the sum.
			for ( int id = fFirstIncludedID; id <= fLastIncludedID; id++ )
			{
				if (fIncludedIDs[id])
				{
					int cacheIndex = cacheOfFiles.Find( id );
					if ( cacheIndex > -1 )
						sum += ((CachedCombinedFile)cacheOfFiles[ cacheIndex ]).FileDateTime;
				}
			}

			// A zero sum is returned as is; a negative total is made positive so the result is
			// never below zero.
			if ( sum == 0 ) return 0;
			// now make sure it is positive. Sometimes VB DateTimes were negative and if we combine negative
			// via a customize version of ourselves, we will get a zero sum on them sometimes.
			if ( sum < 0 ) sum = -sum;

			return sum;
		}

		public override object GetOutput(HttpRequest pRequest)
		{
			try
			{
				string ids = pRequest.QueryString["files"];
				char[] idSeperator = new char[1];
				idSeperator[0] = '_';
				// A missing "files" parameter throws here, and AddToResponse turns that into a
				// 406.
				string[] idList = ids.Split( idSeperator );

				StringBuilder output = new StringBuilder();
				GetOutputHeader(output);
				GetOutputBody( output, idList );
				return output.ToString();
			}
			catch (Exception e)
			{
				// Caller handles errors better than we do
				throw e;
			}
		}

		/// <summary>
		/// Writes the contents of each requested file to the output.
		/// </summary>
		/// <param name="pOutput"></param>
		protected internal virtual void GetOutputBody( StringBuilder pOutput, string[] pIDs )
		{
			bool debug = GetDebug();
			CachedCombinedFiles cacheOfFiles = GetCachedCombinedFiles();

			// break up ids
			int newID;
			int index;
			CachedCombinedFile file;
			foreach( string id in pIDs )
			{
				// Convert the fileId into a number
				try 
				{
					newID = int.Parse( id, CultureInfo.InvariantCulture );
				}
				catch( System.FormatException )
				{
					throw new System.FormatException( "Cannot convert [" + id + "] to an integer." );
				}
				// Check it for a valid value
				if ( newID < 0 || newID > 99 )
					throw new Exception( "ID out of range:" + newID.ToString() );

				// Find the contents of the file
				index = cacheOfFiles.Find( newID );
				if ( index < 0 )
				{
					// Loads a file not yet cached; the lookup is then repeated to get its
					// position.
					Request( newID );
					index = cacheOfFiles.Find( newID );
				}
				// If Request could not load the file, the index is still negative and this lookup
				// fails, ending the whole response with an error.
				file = (CachedCombinedFile) cacheOfFiles[index];

				if ( debug )
				{
					// In debug mode each file is preceded by a header made from the debug template
					// and the file's name.
					pOutput.Append( string.Format( GetDebugTemplate(), file.Name ) );
					pOutput.Append( Environment.NewLine );
				}
				pOutput.Append( file.Contents );
				pOutput.Append( Environment.NewLine );
			}
		}
		#endregion
	}
}
