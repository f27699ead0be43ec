#region Using directives

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.ComponentModel;

#endregion

namespace GarlaNia.DES
{
    /// <summary>
    /// Provides a custom Designer class for the control.
    /// </summary>
    public class MultiSegmentDataEntryDesigner : GarlaNia.DES.DESBaseDesigner
    {
        /// <summary>
        /// Returns a reference to the control that is to be designed.
        /// </summary>
        private MultiSegmentDataEntry GetControl()
        {
           return (MultiSegmentDataEntry)this.Component;
        }

        public override string GetDesignTimeHtml()
        {
            return base.GetDesignTimeHtml();
        }

        /// <summary>
        /// Returns the HTML that can be used to represent the control at design time.
        /// </summary>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // The global design-mode flag is set before anything is rendered, so that shared code
            // acts in its design-time way.
            GlobalsCore.InDesignMode = true;
            MultiSegmentDataEntry c = this.GetControl();

            // Without any segments, a placeholder prompt is shown instead of rendering an empty
            // control.
            if (c.Segments.Count == 0)
            {
                return CreatePlaceHolderDesignTimeHtml("<img src=\"" + AppRelativeVirtualPath + "Images/RequestDesignerAction.bmp\" border='0' align='middle'/>Please open the Segments property of the control and add segments to it.");
            }
            else
            {
                c.RenderAtDesignTime();
            }
            return this.getDesignTimeHtml( regions );
        }
        public override void Initialize(IComponent component)
        {
            // Tells the Designer what control to work with
            base.Initialize(component);

            // SET REGIONS
            this.SetViewFlags(ViewFlags.TemplateEditing, true);
        }
    }
}
