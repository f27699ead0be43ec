using System;
using System.Xml.Serialization;

namespace GarlaNia.DES
{
  /// <summary>
  /// A condition object that checks if data types can be converted based on the rules of its DataTypes.
  /// </summary>

  public class DTTBADataTypeCheckCondition : CDTDataTypeCheckCondition
  {

    /// <summary>
    /// A field rather than a constant, so code in this assembly can change the value that
    /// ProductLicense reports.
    /// </summary>
    internal int fProductLicense = 3;

    public DTTBADataTypeCheckCondition( DESTypeConverter pTCD ) : base( pTCD ) { }

    public DTTBADataTypeCheckCondition( System.Web.UI.Control pOwner, DESTypeConverter pTCD )
        : base( pOwner, pTCD ) { }

    /// <summary>
    /// Accepts only data type text boxes, through DataTypeTextBoxControlConnection.
    /// </summary>
    protected override Type GetControlToEvaluateConnectionType()
    {
        return typeof( DataTypeTextBoxControlConnection );
    }


    protected internal override int ProductLicense {
      get { return fProductLicense; } 
    }

  }
}
