namespace GarlaNia.DES
{
  using System;

	/// <summary>
	/// Base type for license failures. fCleanupB defaults to true, and only the two-argument
	/// constructor can set it to false.
	/// </summary>
	internal class LicenseException : Exception 
	{
    internal bool fCleanupB = true;

	  internal LicenseException(string pMessage) : base (pMessage) 
		{
      this.fCleanupB = true;
		}
    internal LicenseException(string pMessage, bool pCleanupB) : base(pMessage) 
		{
      this.fCleanupB = pCleanupB;
    }
  }
  /// <summary>
  /// Used when a recoverable error has happened and the client program sholud try to find it elsewhere.
  /// For example, the Suite uses it for an individual license that no longer exists while trying the
  /// page level license. (extra control for handling the licenses)
  /// </summary>
  internal class LicenseContinueException :LicenseException
  {
    internal LicenseContinueException(string pMessage) : base (pMessage)
    {
    }
    internal LicenseContinueException(string pMessage, bool pCleanupB) : base(pMessage, pCleanupB)
    {
    }
  }

}
