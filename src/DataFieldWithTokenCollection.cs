using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// DataFieldWithTokenCollection stores a collection of DataFieldWithToken objects
	/// stored in an ArrayList. This is what LoadConfiguration uses to map Datafields to Token Names.
	/// </summary>
  [System.ComponentModel.TypeConverter(typeof(DataFieldWithTokenCollectionConverter))]
  [Editor (typeof (DataFieldWithTokenCollectionEditor), typeof (System.Drawing.Design.UITypeEditor))]
  public class DataFieldWithTokenCollection : System.Collections.ArrayList
	{
    /// <summary>
    /// Overrides ArrayList.Add to accept only DataFieldWithToken objects.
    /// </summary>
    /// <param name="pValue">Must be a DataFieldWithToken object</param>
    /// <returns></returns>
    public override int Add(object pValue)
    {
      // Items are limited to DataFieldWithToken so the collection can be read with a direct cast.
      // Both null and any other type throw an ArgumentException.
      if (pValue is DataFieldWithToken)
        return( base.Add (pValue) );
      else if (pValue != null)
        throw new ArgumentException ("Must only add GarlaNia.DES.DataFieldWithToken objects. You are adding [" + pValue.GetType() + "].");
      else
        throw new ArgumentException ("Cannot add null.");
    }
	}
}
