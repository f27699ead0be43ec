using System;
namespace GarlaNia.DES
{
	/// <summary>
	/// This collection holds a set of BaseCondition instances.
	/// It is a NameObjectCollection collection, so you can refer to each instance by the name 
  /// assigned to it as you add the instance to this collection.
	/// </summary>
  public class NamedConditionsCollection : NameObjectCollection
	{
    /// <summary>
    /// NamedConditionsCollection constructor.
    /// </summary>
    public NamedConditionsCollection( ) { }
  /// <summary>
  /// Protected Override of ValidateType() from NameObjectCollection
  /// </summary>
  /// <param name="pValue">the value to be validated</param>
  protected override void ValidateType( object pValue )
  {
    // Anything that is not a BaseCondition is rejected, so Find can cast every stored value
    // without checking it.
    if (!(pValue is BaseCondition))
    {
      Globals.CheckForVSDesignModeBug(pValue,typeof(BaseCondition));
      throw new ArgumentException("The object passed is not a BaseCondition.");
    }
  }
    /// <summary>
    /// Finds the condition given its name.  If not found, it returns null.
    /// </summary>
    /// <param name="pName">Name of the BaseCondition to find</param>
    /// <returns></returns>
    public BaseCondition Find(string pName)
    {
      // An unknown name gives null from the indexer, and that null is passed back to the caller as
      // it is.
      object obj = this[pName];
      return obj == null ? null : (BaseCondition) obj;
    }
  }
}
