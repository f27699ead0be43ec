/*
 * An exception type that passes its message and optional inner exception straight to
 * System.Exception.
 */
using System;

namespace GarlaNia.DES {

  public class DESVSDesignModeException : System.Exception
  {
     public DESVSDesignModeException (string pMessage) : base (pMessage)
     { }

     public DESVSDesignModeException (string pMessage, System.Exception pInnerException) : base (pMessage, pInnerException)
     { }

   }
}
