using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   #region FSCOnCommandAction
   /// <summary>
   /// Performs all the work for FSCOnCommand to modify the appearance of the ControlToChange.
   /// </summary>
   public class FSCOnCommandAction : FieldStateAction
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public FSCOnCommandAction() : base()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      public FSCOnCommandAction(Control pOwner) : base(pOwner)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pCondition"></param>
      public FSCOnCommandAction(BaseCondition pCondition) : base(pCondition)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      /// <param name="pCondition"></param>
      public FSCOnCommandAction(Control pOwner, BaseCondition pCondition) : base(pOwner, pCondition)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      /// <param name="pCondition"></param>
      /// <param name="pControlIDToChange"></param>
      public FSCOnCommandAction(Control pOwner, BaseCondition pCondition, string pControlIDToChange) : base(pOwner, pCondition, pControlIDToChange)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      /// <param name="pCondition"></param>
      /// <param name="pControlToChange"></param>
      public FSCOnCommandAction(Control pOwner, BaseCondition pCondition, Control pControlToChange) : base(pOwner, pCondition, pControlToChange)
      {
      }

      protected bool fSetInitialAppearance = true;
      /// <summary>
      /// Determines if the opposite settings are applied to the ControlToChange when the
      /// page is first loaded. It defaults to true.
      /// </summary>
      public virtual bool SetInitialAppearance
      {
         get
         {
            return fSetInitialAppearance;
         }
         set
         {
            fSetInitialAppearance = value;
         }
      }

      /// <summary>
      /// Determines if the action runs automatically when the page is loaded.
      /// Returns SetInitialAppearance.
      /// </summary>
      /// <returns></returns>
      public override bool AutoRunAction
      {
         // Ties running when the page loads directly to SetInitialAppearance; there is no separate
         // setting for it.
         get
         {
            return SetInitialAppearance;
         }
      }

      /// <summary>
      /// FSCOnCommandAction always applies the opposite settings, no matter what pSuccess is sent.
      /// </summary>
      /// <param name="pSuccess"></param>
      public override void DoActionBody(bool pSuccess)
      {
         // The outcome is always false, so ConditionFalse, the opposite look, is applied whatever
         // the condition gives. This happens both at load and whenever the action runs.
         base.DoActionBody(false);
      }
   }
   #endregion
}
