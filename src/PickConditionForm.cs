/*
 * Lets the user pick one of the globally configured conditions, shown by name. The entry whose
 * type matches the current condition is preselected. OK stores a Clone of the chosen configured
 * condition in Instance, and None sets Instance to null.
 */
using System;
using System.Windows.Forms;

namespace GarlaNia.DES
{
	public class PickConditionForm : PickPropertyTypeForm
	{
    public PickConditionForm(BaseCondition pInstance, string pPropertyName) : base(pInstance, pPropertyName)
		{}

    public BaseCondition Condition
    {
      get
      {
        return (BaseCondition) Instance;
      }
      set
      {
        Instance = value;
      }
    }

    protected override void FillInList(ListBox pListBox)
    {
      NamedConditionsCollection conditions = Globals.Config.Conditions;
      for (int i = 0; i < conditions.Count; i++ )
      {
        BaseCondition cond = (BaseCondition) conditions[i];
        pListBox.Items.Add(cond.Name);

        // Only the first entry with the same runtime type as the current condition is preselected,
        // because later matches find SelectedIndex already set.
        if ( Condition != null && cond.GetType() == Condition.GetType() && pListBox.SelectedIndex == -1)
        {
          pListBox.SelectedIndex = pListBox.Items.Count -1;
        }
      }
    }
    protected override string GeneralTypeName()
    {
      return "Condition";
    }


    protected override void ClearData()
    {
      Condition = null;
    }

    protected override void AssignData(ListBox pListBox)
    {
      // List indexes equal Globals.Config.Conditions indexes because FillInList adds one item per
      // entry, in order. A Clone of the entry is stored, not the configured entry itself.
      Condition = (BaseCondition) ((BaseCondition)Globals.Config.Conditions[pListBox.SelectedIndex]).Clone();
    }
    protected override object GetSelectedObject(int pSelectedIndex)
    {
      if ( pSelectedIndex > -1 && pSelectedIndex < Globals.Config.Conditions.Count)
      {
        return Globals.Config.Conditions[pSelectedIndex];
      }
      return null;
    }

	}
}
