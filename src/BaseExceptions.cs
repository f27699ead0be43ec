using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base Exception class for DES
  /// </summary>
  public class DESException : Exception
  {
    /// <summary>
    /// Both constructors pass straight to Exception, so DES errors can be caught as one family
    /// apart from framework exceptions.
    /// </summary>
    public DESException( String pMessage ) : base( pMessage ){}
    public DESException( String pMessage, Exception pInnerException ) : base( pMessage, pInnerException ){}
  }

	/// <summary>
	/// Thrown when DES fails to calculate something, such as when a calculated value results in 
  /// DateTime.MaxValue or Number.MaxValue.
	/// </summary>
  public class DESCalculationException : DESException {
    /// <summary>
    /// With no message given, callers get a fixed generic text.
    /// </summary>
    public DESCalculationException() : base( "Calculation error." ) { }
    public DESCalculationException( String pMessage ) : base( pMessage ) { }
  }
}
