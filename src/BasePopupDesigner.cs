using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  ///  <summary>The root designer for all controls that extend BasePopupToggle, which 
  ///  includes the Month/Year picker controls (MonthYearPicker and PopupPickMonthYear) 
  ///  and TimeSelector.
  ///  It manages the design time experience regarding the panel, adding the feature to hide
  ///  the panel in design mode through the smart tags without needing to delete this control
  ///   or, worse yet, all controls within the panel and recreating them when you delete
  ///   the panel. This makes it easy to create the panel in the designer, lay out
  ///   the controls within the panel and render them all at design time.
  ///  </summary>
  public class BasePopupDesigner : BaseDESDesigner
  {

    /// <summary>
    /// Determines if the DESIGN TIME views supply the popup panel.
    /// </summary>
    public virtual bool ShowPanelInDesignMode 
    {
      // The setting is kept per control type, not per instance, in a static table, so every
      // control of the same type on any page shares it. It defaults to false when unset.
      get {
        String lFullTypeName = this.Component.GetType().FullName;
        if (fShowPanelInDesignModeByControl[lFullTypeName]==null)
          return false;
        else
          return (bool) fShowPanelInDesignModeByControl[lFullTypeName];
      }

      set {
        String lFullTypeName = this.Component.GetType().FullName;
        fShowPanelInDesignModeByControl[lFullTypeName] = value;
      }
    }

    /// <summary>
    /// Clears panel child controls before rendering so dynamically added controls do not pile up
    /// over repeated design-time renders.
    /// </summary>
    protected override void PreRender(Control pControl) {
      if (pControl is BasePopupToggle)
      {
        if (pControl is IRenderAtDesignTime)
        {
          // clear all dynamically added controls
          if (((BasePopupToggle)pControl).PopupPanel != null)
            ((BasePopupPanel)((BasePopupToggle)pControl).PopupPanel).Controls.Clear();

          ((BasePopupToggle)pControl).fDesignModeHidesPopupsB = ! ShowPanelInDesignMode;
          // The hide flag is set to true again afterwards, even if rendering throws, so the panel
          // stays hidden outside this render.
          try
          {
              ((IRenderAtDesignTime)pControl).RenderAtDesignTime();
          }
          finally
          {
              ((BasePopupToggle)pControl).fDesignModeHidesPopupsB = true;
          }


        }
      }
      else
        base.PreRender (pControl);
    }

    private static Hashtable fShowPanelInDesignModeByControl = new Hashtable();

    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      base.DesignTimePropertiesToHide(pProperties);

      if (! ProductLicensing.InteractivePagesFound)
      {
        pProperties.Add ("ToolTipUsesPopupViewName");
      }

    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new BasePopupDesignerActionList (pDesigner);
    }


    public class BasePopupDesignerActionList : DESDesignerActionList  {
      public BasePopupDesignerActionList(BaseDESDesigner pParent) : base (pParent) {
      }

      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
        base.AddPropertyItems(pItems);

        // This contains all properties that are common to all controls supporting popup panels.
        // A bit unusual, but a neater design

        if (fControl is BasePopupToggle)
        {
          BasePopupToggle lControl = (BasePopupToggle)fControl;
          BasePopupPanel lPanel = (BasePopupPanel)lControl.PopupPanel;
          // The toggle is offered only when the popup panel can render at design time.
          if (lPanel is IRenderAtDesignTime )
          {
            String lFn = GetFriendlyControlName();
            pItems.Add(new DesignerActionPropertyItem ("ShowPanelInDesignMode", "Display the "+lFn+" control in Design View", "", "Display the "+lFn+" control in Design View to assist with editing."));
          }
        }


      }

      protected virtual string GetFriendlyControlName() {
        BasePopupToggle lControl = (BasePopupToggle)fControl;
        return lControl.PopupPanel.GetType().Name;
      }

      public bool ShowPanelInDesignMode {
        get {return ((BasePopupDesigner)fDesigner).ShowPanelInDesignMode;}
        set {
          // Passes null because the setting is stored in the designer's static table, not on the
          // control.
          if (BeforePropertyChange (null))
          {
            ((BasePopupDesigner)fDesigner).ShowPanelInDesignMode = value;
            AfterPropertyChange(null);
          }
        }
      }



    }

  }
}
