using System;
using System.Collections;
using System.Globalization;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base of the control builders of controls that parse their child tags as objects
  /// (ParseChildren(false)) and take them in AddParsedSubObject. A child tag is mapped to the type
  /// the control takes by the tag's name without its prefix, so both &lt;des:Name&gt; and
  /// &lt;Name&gt; work without runat="server". White space between the tags is dropped.
  /// </summary>
  public abstract class ChildTagsControlBuilder : ControlBuilder
  {
    /// <summary>
    /// White space between the child tags is not passed to the control.
    /// </summary>
    public override bool AllowWhitespaceLiterals()
    {
      return false;
    }

    /// <summary>
    /// Returns the type of the object to create for a child tag, or null to leave the tag to the
    /// page parser.
    /// </summary>
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      string lName = pTagName;
      int lPos = lName.IndexOf(':');
      if (lPos > -1)
        lName = lName.Substring(lPos + 1);
      Type lType = GetChildType(lName);
      if (lType != null)
        return lType;
      return base.GetChildControlType(pTagName, pAttribs);
    }

    /// <summary>
    /// Returns the type for a child tag name given without its prefix, or null.
    /// </summary>
    protected abstract Type GetChildType(string pName);

    /// <summary>
    /// Returns the type of pTypes whose class name is pName, ignoring case, or null.
    /// </summary>
    protected static Type FindType(string pName, params Type[] pTypes)
    {
      foreach (Type lType in pTypes)
        if (String.Compare(lType.Name, pName, true, CultureInfo.InvariantCulture) == 0)
          return lType;
      return null;
    }
  }
}
