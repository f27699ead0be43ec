using System;
using System.Web.UI;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// ClickList is an ArrayList that holds ClickItem objects.
	/// </summary>
	[TypeConverter(typeof(ClickListCollectionConverter))]
     [Editor(typeof(ClickListCollectionEditor), typeof(UITypeEditor))]
     public class ClickList : ArrayList
	{
          /// <summary>
          /// Items added through Add receive this owner; items placed by other ArrayList methods,
          /// such as Insert, do not.
          /// </summary>
          protected BaseMenu fOwner;

          public ClickList(BaseMenu pOwner)
          {
               fOwner = pOwner;
          }

          [Browsable(false), 
          EditorBrowsable(EditorBrowsableState.Never),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
          public BaseMenu Owner
          {
               get { return fOwner;}
          }

          /// <summary>
          /// Add a ClickItem to the list and assign this list's Owner to it.
          /// </summary>
          /// <param name="pItem"></param>
          /// <returns></returns>
          public virtual int Add(ClickItem pItem)
          {
               // Overwrites any owner the item already had, so an item moved between lists follows
               // its newest list. A null item throws here.
               pItem.Owner = Owner;
               return base.Add(pItem);
          }

          /// <summary>
          /// Rejects anything that is not a ClickItem. Valid items are routed through the typed
          /// overload so they always receive an owner.
          /// </summary>
          public override int Add(object pItem)
          {
               if (pItem is ClickItem)
                    return this.Add((ClickItem)pItem);
               throw new ArgumentException("Can only add ClickItem objects to ClickList.");
          }

          /// <summary>
          /// Add a ClickItem to the list for the control using the ControlID and MouseButton given.
          /// </summary>
          /// <param name="pControlID"></param>
          /// <param name="pMouseButtonType"></param>
          /// <returns></returns>
          public virtual int Add(string pControlID, MouseButtonType pMouseButtonType)
          {
               // The overloads below all funnel through the typed Add, which keeps the owner
               // assignment in one place.
               return this.Add(new ClickItem(pControlID, pMouseButtonType));
          }
          /// <summary>
          /// Add a ClickItem to the list for the control using the ControlID and MouseButtonType 
          /// given. It will pass Variable1 and Variable2 to the client script, so you can pass
          /// information about the object the user clicked on.
          /// </summary>
          /// <param name="pControlID"></param>
          /// <param name="pMouseButtonType"></param>
          /// <param name="pVariable1InScript"></param>
          /// <param name="pVariable2InScript"></param>
          /// <returns></returns>
          public virtual int Add(string pControlID, MouseButtonType pMouseButtonType, object pVariable1InScript, object pVariable2InScript)
          {
               return this.Add(new ClickItem(pControlID, pMouseButtonType, pVariable1InScript, pVariable2InScript));
          }
          /// <summary>
          /// Add a ClickItem to the list for the control given.
          /// </summary>
          /// <param name="pControl"></param>
          /// <param name="pMouseButtonType"></param>
          /// <returns></returns>
          public virtual int Add(Control pControl, MouseButtonType pMouseButtonType)
          {
               return this.Add(new ClickItem(pControl, pMouseButtonType));
          }
          /// <summary>
          /// Add a ClickItem to the list for the control given. It will pass Variable1 and Variable2 to the 
          /// client script, so you can pass information about the object the user clicked on.
          /// </summary>
          /// <param name="pControl"></param>
          /// <param name="pMouseButtonType"></param>
          /// <param name="pVariable1InScript"></param>
          /// <param name="pVariable2InScript"></param>
          /// <returns></returns>
          public virtual int Add(Control pControl, MouseButtonType pMouseButtonType, object pVariable1InScript, object pVariable2InScript)
          {
               return this.Add(new ClickItem(pControl, pMouseButtonType, pVariable1InScript, pVariable2InScript));
          }

	}
}
