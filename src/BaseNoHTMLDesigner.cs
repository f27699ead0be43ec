using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing;
using System.ComponentModel;

namespace GarlaNia.DES
{
  /// <summary>
  /// Class: BaseNoHTMLDesigner
  /// Purpose: A designer for inherited classes that do not have any HTML
  /// </summary>
  public abstract class BaseNoHTMLDesigner : BaseDESDesigner
  {
      /// <summary>
      /// Returns the embedded bitmap resource name relative to the designer's type; an empty name
      /// means no icon is drawn.
      /// </summary>
      protected abstract string GetResourceName();


    public override int GetProductLicenseID(Control pControl)
    {
      return 4;
    }
    /// <summary>
    /// CustomPaint is needed for OnPaint to be called so the icon can be drawn over the
    /// placeholder.
    /// </summary>
    public override void Initialize(IComponent pComponent)
    {
      base.Initialize(pComponent);
      SetViewFlags(ViewFlags.CustomPaint, true);
    }

    /// <summary>
    /// An empty result means no style sheet markup is added to the placeholder.
    /// </summary>
    protected override String ApplyStyleSheetHTML()
    {
      return "";
    }

    /// <summary>
    /// Loads the bitmap on each paint. The point (2,3) sits inside the 16px left padding that
    /// GetControlHtml reserves when there is an icon.
    /// </summary>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        if (GetResourceName().Length > 0)
        {
            Bitmap m_bitmap = new Bitmap(GetType(), GetResourceName());
            e.Graphics.DrawImage(m_bitmap, new Point(2, 3));
        }

      // now call the base class so it can draw it's content
      base.OnPaint(e);
    }

    protected override string GetControlHtml(Control pControl)
    {
      // Uses the designer's own component, not pControl. A null ID would throw on Length; only an
      // empty ID gets the "[ID unknown]" text.
      string sID = ((Control)Component).ID;
      if (sID.Length == 0)
         sID = "[ID unknown]";

      string sHtml;

      // With an icon, the left padding leaves space for the painted bitmap; without one, a
      // trailing &nbsp; balances the leading space instead.
      if (GetResourceName().Length > 0)
        sHtml = "<span style='background-color: " +
                Globals.GetWebColor(GetBackgroundColor()) +
                ";font-size:14pt;font-family:arial;padding-left:16px;padding-right:3px;'>&nbsp;<span style='font-size:8pt;vertical-align:middle;'>" +
                sID + AdditionalText() + "</span></span>";
      else
        sHtml = "<span style='background-color: " +
                Globals.GetWebColor(GetBackgroundColor()) +
                ";font-size:14pt;font-family:arial;'>&nbsp;<span style='font-size:8pt;vertical-align:middle;'>" +
                sID + AdditionalText() + "</span>&nbsp;</span>";

      return sHtml;
    }

    protected virtual Color GetBackgroundColor()
    {
      return Color.LightBlue;
    }

    protected virtual string GetImageURL()
    {
        return "";
    }
    protected virtual string AdditionalText()
    {
      return "";
    }


  }
}
