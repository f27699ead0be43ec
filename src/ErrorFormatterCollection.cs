/*
 * Keyed and indexed store that admits only BaseErrorFormatter objects: ValidateType passes any
 * other value to Globals.CheckForVSDesignModeBug, then throws ArgumentException. Find returns the
 * formatter stored under a name, or null when there is none.
 */
namespace GarlaNia.DES {
using System;
using System.Web.UI;


/// <summary>ErrorFormatter collection with access by key and indexed access</summary>
public class ErrorFormatterCollection : NameObjectCollection {
  /// <summary>Constructor</summary> 
  public ErrorFormatterCollection() { }
  protected override void ValidateType(object pValue) {
    if (!(pValue is BaseErrorFormatter)) {
      Globals.CheckForVSDesignModeBug(pValue, typeof(BaseErrorFormatter)); 
      throw new ArgumentException("The object passed is not a BaseErrorFormatter.");
   } 
  }
 public BaseErrorFormatter Find(string pName) {
  object lvFormatter;
    lvFormatter = this[pName];
   if (lvFormatter != null) return (BaseErrorFormatter) lvFormatter;
   return null;
 }
}


}
