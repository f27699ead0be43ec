using System;
using System.Collections;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// An ArrayList that accepts only RuleType and its subclasses through Add. Other members
  /// inherited from ArrayList are not checked.
  /// </summary>
  public class InputElementRules : ArrayList {
    protected Type fRuleType;

    public InputElementRules(Type pRuleType) {
      fRuleType = pRuleType;
    }
    /// <summary>
    /// Returns the type required when calling Add
    /// </summary>
    public Type RuleType { get { return fRuleType; } }

    #region Add methods

    /// <summary>
    /// must make sure its the correct type
    /// </summary>
    /// <remarks>
    /// </remarks>
    /// <param name="pItem"></param>
    /// <returns></returns>
    public override int Add(Object pItem) {
      // A null item throws NullReferenceException here. An exact type match or a subclass is
      // accepted; interface implementation is not.
      if (pItem.GetType() == fRuleType || pItem.GetType().IsSubclassOf(fRuleType)) {
        return base.Add(pItem);
      }
      // Detects child tags written with the full namespace instead of a registered prefix. These
      // arrive as generic HTML controls.
      if (pItem is HtmlGenericControl && ((HtmlGenericControl)pItem).TagName.ToLower().StartsWith("garlania")) {
        throw new DESException("The syntax of the PageSecurityValidator must be corrected. First add <% @Register TagPrefix='des' Namespace='GarlaNia.DES.Security' Assembly='GarlaNia.DES' %>. Replace 'GarlaNia.DES.Security.' with 'des:' in any child tags of this control.");
      }
      throw new DESException ("Cannot add the class " + pItem.GetType().FullName + ". This collection requires the class " + fRuleType.FullName + ".");
    }

    #endregion

    #region ICloneable methods
    /// <summary>
    /// Copies all elements from the provided collection to this collection.
    /// Strongtyped methods shoud call this and also override it to check with
    /// the correct type.
    /// </summary>
    /// <remarks>
    /// </remarks>
    /// <param name="pCol"></param>
    public virtual void CopyFrom(InputElementRules pCol) {
      foreach (Object wObj in pCol) {
        this.Add(wObj);
      }
    }

    public override Object Clone() {
      // clone myself
      Object[] wCompilerParameters = { this.RuleType };
      // Derived collections must have a public constructor taking a single Type, or CreateInstance
      // throws.
      InputElementRules wRules = (InputElementRules)Activator.CreateInstance(this.GetType(), wCompilerParameters);
      // progress through every item and clone it (because they are references, not values)
      foreach (BaseRule wR in this) {
        wRules.Add(wR.Clone());
      }
      return wRules;
    }

    #endregion

    #region Misc Methods

    /// <summary>
    /// Returns the rule based on its name, ignoring case
    /// </summary>
    /// <param name="pName"></param>
    /// <returns></returns>
    public virtual BaseRule FindName(string pName) {
      foreach (BaseRule wR in this) {
        // Case-insensitive, and the first match wins when names repeat.
        if (String.Compare(pName, wR.GetName(), true) == 0) {
          return wR;
        }
      }
      return null;   // Not Found
    }
    #endregion

  }
}
