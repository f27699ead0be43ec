/*
 * Describes how the security analysis treats one control type: whether its children are analyzed,
 * its ControlInputType, and a SafePropertyName string. The type is either passed in directly or
 * resolved at construction from an assembly name and a full type name. The Comments collection is
 * created on first read.
 */
using System;
using System.Reflection;
using System.Collections.Specialized;
using System.IO;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Describes how SecurityAnalyze treats the control.  It can be a custom WebControl.
  /// </summary>
  public class ControlBehavior
  {
    protected Type fControlType;
    protected StringCollection fComments;
    protected bool fAnalyzeChildren = true;
    protected ControlInputType fInputType = ControlInputType.AnalyzeData;
    protected string fSafePropertyName = "";

    public ControlBehavior( Type pType, bool pAnalyzeChildren, ControlInputType pInputType, string pSafePropertyName)
    {
      ControlType = pType;
      AnalyzeChildren = pAnalyzeChildren;
      InputType = pInputType;
      SafePropertyName = pSafePropertyName;
    }

    /// <summary>
    /// Loads the assembly by name, then asks for the type without throwing and ignoring case, so an
    /// unknown type name leaves ControlType null. A missing assembly file becomes a DESException
    /// naming the assembly; other load failures propagate unchanged.
    /// </summary>
    public ControlBehavior( string pAssemblyName, string pTypeFullName, bool pAnalyzeChildren,
      ControlInputType pInputType, string pSafePropertyName)
    {
      try
      {
        Assembly assemb = Assembly.Load(new AssemblyName(pAssemblyName));
        ControlType = assemb.GetType(pTypeFullName, false, true);
      } catch (FileNotFoundException)
      {
        throw new DESException("User supplied code trying to create a GarlaNia.DES.Security.ControlBehavior object failed. Could not find the assembly '" + pAssemblyName + ".dll' in the web application \\bin folder or the Global Assembly Cache.");
      }
      AnalyzeChildren = pAnalyzeChildren;
      InputType = pInputType;
      SafePropertyName = pSafePropertyName;
    }
    public Type ControlType
    {
      get
      {
        return fControlType;
      }
      set
      {
        fControlType = value;
      }
    }
    public bool AnalyzeChildren
    {
      get
      {
        return fAnalyzeChildren;
      }
      set
      {
        fAnalyzeChildren = value;
      }
    }
    public ControlInputType InputType
    {
      get
      {
        return fInputType;
      }
      set
      {
        fInputType = value;
      }
    }
    public StringCollection Comments
    {
      get
      {
        // Created lazily, so callers always get a collection they can add to.
        if (fComments == null)
          fComments = new StringCollection();
        return fComments;
      }
    }

    public string SafePropertyName
    {
      get
      {
        return fSafePropertyName;
      }
      set
      {
        fSafePropertyName = value;
      }
    }
  }
}
