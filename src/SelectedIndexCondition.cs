/*
 * Decides whether the list item at a zero-based Index has the selection state given by Selected.
 * On the server this runs through EvaluateCondition, and in the browser through the script
 * function, which receives Sel and Idx from DefineProperties. CanEvaluate adds a range check
 * against the list's item count to the base checks. EvaluateCondition reads the item's own
 * Selected flag for CheckBoxList and multi-select ListBox, and compares SelectedIndex for other
 * ListControl types. For anything else it falls back to GetListItemsSelectedValue and turns any
 * exception there into an unknown result. The evaluated control is connected through
 * SelectedIndexConditionControlConnection, whose allowed types start from ListControl and are
 * cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
  [Description("Determines if a list has a selection matching the SelectedIndex property. It supports List, DropDownList, CheckBoxList, and RadioButtonList.")]
  public class SelectedIndexCondition : BaseOneFieldCondition
  {
    #region Constructors
    public SelectedIndexCondition() {}
    public SelectedIndexCondition(Control pOwner) : base (pOwner)
    {
    }
    public SelectedIndexCondition(String pControlIDToEvaluate) : 
      base(pControlIDToEvaluate)
    {
    }
    public SelectedIndexCondition(Control pOwner, String pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    {
    }
    public SelectedIndexCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    {
    }

    public SelectedIndexCondition(Control pOwner, String pControlIDToEvaluate, int pIndex, Boolean pSelected) :
    base(pOwner, pControlIDToEvaluate)
    {
      // Assigning through the properties rather than the fields keeps the non-negative check of
      // Index.
      Index = pIndex;
      Selected = pSelected;
    }
    public SelectedIndexCondition(Control pOwner, Control pControlToEvaluate, int pIndex, Boolean pSelected) :
      base(pOwner, pControlToEvaluate)
    {
      Index = pIndex;
      Selected = pSelected;
    }

   #endregion

   // Local variables
    protected int         fIndex;
    protected bool        fSelected = true;


    [Category("Condition")]
    [Description("The position within the list to have its state evaluated. Starts at 0.")]
    [DefaultValue(0)]
    public virtual int Index
    {
      get { return fIndex;}
      set {
        // Zero is the first item and is accepted. Any negative value is rejected with
        // ArgumentException and leaves the previous index in place.
        if (value >= 0) {
          fIndex = value;
        } else {
          throw new ArgumentException("Index must be greater or equal to 0.");
        }
      }
    }

    [Category("Condition")]
    [DefaultValue(true)]
    [Description("Determines the state of the list's selection at the position in Index. When true, the condition will return true when that position is selected or checked.")]
    public virtual bool Selected
    {
      get { return fSelected; }
      set {
        fSelected = value;
      }
    }

    #region OBSOLETE NotCondition, Trim
    // Here to prevent the property from being used.
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override bool Trim
    {
      // The override only forwards to the base, so stored values still round-trip while the
      // attributes hide the property from editors and the property grid.
      get
      {
        return base.Trim;
      }
      set
      {
        base.Trim = value;
      }
    }

    // Here to prevent the property from being used.
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override bool NotCondition
    {
      get
      {
        return base.NotCondition;
      }
      set
      {
        base.NotCondition = value;
      }
    }
    #endregion


    protected override String EvalFunctionName {
      get {
        return "DES_EvalSelIdxListCond";
      }
    }


    protected internal override int ProductLicense 
    {
      get {
        return 1;
      }
    }

    protected override Type GetControlToEvaluateConnectionType()
    {
      return typeof(SelectedIndexConditionControlConnection);
    }


    public override bool CanEvaluate()
    {
      bool       lCanEvaluate = false;

      lCanEvaluate = base.CanEvaluate();
      if (lCanEvaluate)
      {
        Control  lControlToEvaluate = ControlToEvaluate;
        // For a ListControl, an index past the end blocks evaluation: with three items, Index 3
        // gives false. EvaluateCondition indexes Items[Index] without its own range check, so this
        // test keeps that access in range when CanEvaluate is consulted first. Controls that are
        // not ListControl pass on the base result alone.
        if (lControlToEvaluate is ListControl && Index >= ((ListControl) lControlToEvaluate).Items.Count)
        {
          lCanEvaluate = false;
        }
      }

      return lCanEvaluate;
    }

    /// <summary>
    /// Evaluates the condition and returns its state.
    /// </summary>
    public override int EvaluateCondition()
    {
      Control  lControlToEvaluate = ControlToEvaluate;
      // CheckBoxList is tested first because each box carries its own Selected flag, so the item
      // at Index is read directly instead of relying on SelectedIndex.
      if (lControlToEvaluate is CheckBoxList)
      {
        if (((CheckBoxList)lControlToEvaluate).Items[Index].Selected == Selected)
        {
          return BaseCondition.IsEvaluatedTrue;
        } else
        {
          return BaseCondition.IsEvaluatedFalse;
        }
      } else
      {
        if (lControlToEvaluate is ListControl) {
          // Check for the ListBox set to support Multiple. ListBox is the only Multiple support version, so
          // SelectedIndex just returns the first selected item. If we use that for a Multiple ListBox,
          // the user can see that nothing was selected and still get back the index of 0.
          if (lControlToEvaluate is ListBox && ((ListBox)lControlToEvaluate).SelectionMode == ListSelectionMode.Multiple && this.Index > -1 )
          {
            if (((ListControl)lControlToEvaluate).Items[Index].Selected != Selected)
            {
              return BaseCondition.IsEvaluatedFalse;
            } else
            {
              return BaseCondition.IsEvaluatedTrue;
            }
          } else
          {
            // Parsed as (SelectedIndex == Index) != Selected. With SelectedIndex 2, Index 2 and
            // Selected true, true != true is false, so the result is IsEvaluatedTrue. With nothing
            // selected (-1), Index 0 and Selected false, false != false is false, which is also
            // IsEvaluatedTrue.
            if (((ListControl)lControlToEvaluate).SelectedIndex == this.Index != this.Selected)
            {
              return BaseCondition.IsEvaluatedFalse;
            }
            else
            {
              return BaseCondition.IsEvaluatedTrue;
            }
          }
          
        } else
        {
          // Controls outside ListControl are read through GetListItemsSelectedValue, and any
          // exception it raises becomes IsEvaluatedUnknown rather than reaching the caller.
          try
          {
            if (BaseCondition.GetListItemsSelectedValue(lControlToEvaluate, Index) ==
              Selected)
            {
              return BaseCondition.IsEvaluatedTrue;
            }
            else
            {
              return BaseCondition.IsEvaluatedFalse;
            }
          } catch (Exception )
          {
            return BaseCondition.IsEvaluatedUnknown;
          }
        }
      }
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      pScriptBuilder.RegisterValue("Sel", Selected);
      pScriptBuilder.RegisterValue("Idx", Index);
    }

    protected override String DescribeBody()
    {
      // With Index 2 and Selected false, the text reads "<control> index at 2 is not selected".
      String lsDesc = DescribeControlToEvaluate() + " index at " + Index.ToString() + " is ";
      if (!Selected)
      {
        lsDesc += "not ";
      }
      lsDesc += "selected";
      return lsDesc;
    }

    #region CopyFrom()
    public override void CopyFrom(BaseCondition pSource)
    {
      // pSource is cast to SelectedIndexCondition, so a source of another condition type raises
      // InvalidCastException after the base copy has already run.
      base.CopyFrom(pSource);

      Selected = ((SelectedIndexCondition)pSource).Selected;
      Index = ((SelectedIndexCondition)pSource).Index;
    }
    #endregion

  }

  public class SelectedIndexConditionControlConnection : TypeListControlConnection
  {
    // Local variable.
    protected static TypeCollection fSavedControlTypes;

    #region Construction
    public SelectedIndexConditionControlConnection(Control pOwner, bool pAllowNoControl,
         String pPropertyName, INamingObject pParentNamingObject) :
         base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    {
    }
    #endregion

    #region OVERRIDES
    protected override void InitControlTypes()
    {
      // ListControl covers ListBox, DropDownList, CheckBoxList and RadioButtonList, which all
      // derive from it in ASP.NET.
      fControlTypes.Add(typeof(ListControl));
    }

    #region GetInitialControlTypes() override
    public override TypeCollection GetInitialControlTypes()
    {
      // The collection is computed once from the base and kept in a static field shared by every
      // instance, so all later calls return that same collection object.
      if (fSavedControlTypes == null)
        fSavedControlTypes = base.GetInitialControlTypes();
      return fSavedControlTypes;
    }
    #endregion
    #endregion


  }
}
