using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   #region MultiFSCOnCommandAction
   /// <summary>
   /// Performs all the work for MultiFSCOnCommand to modify the appearance of the ControlToChange.
   /// </summary>
   public class MultiFSCOnCommandAction : MultiFieldStateAction
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public MultiFSCOnCommandAction() : base()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      public MultiFSCOnCommandAction(Control pOwner) : base(pOwner)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pCondition"></param>
      public MultiFSCOnCommandAction(BaseCondition pCondition) : base(pCondition)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      /// <param name="pCondition"></param>
      public MultiFSCOnCommandAction(Control pOwner, BaseCondition pCondition) : base(pOwner, pCondition)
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
         // Running at page load follows SetInitialAppearance, which the controller sets when it
         // creates this action.
         get
         {
            return SetInitialAppearance;
         }
      }

      /// <summary>
      /// MultiFSCOnCommandAction always applies the opposite settings, no matter what pSuccess is sent.
      /// </summary>
      /// <param name="pSuccess"></param>
      public override void DoActionBody(bool pSuccess)
      {
         // Always passes false, so the opposite settings are applied no matter the result.
         base.DoActionBody(false);
      }
   }
   #endregion
}
