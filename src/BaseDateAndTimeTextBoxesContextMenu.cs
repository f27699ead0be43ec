using System.ComponentModel;


namespace GarlaNia.DES
{
  /// <summary>
  /// BaseDateAndTimeTextBoxesContextMenu is the base class for other classes that 
  /// specify the text box context menu used by DateTextBox, TimeTextBox, and ExtTextBox.
  /// 
  /// FOR INTERNAL USE
  /// </summary>
  /// 
  [EditorBrowsable(EditorBrowsableState.Never)]
   public class  BaseDateAndTimeTextBoxesContextMenu : NestedPredefinedContextMenu
  {
    /// <summary>
    /// If the parent is a DateTextBox, then it appends the SpecialDates control 
    /// to its name so the author can see it.
    /// </summary>
    /// <returns></returns>
    protected internal override string GetSharedOwnerName()
    {
      // Appending the SpecialDatesControlID gives DateTextBoxes that use different SpecialDates
      // controls different shared owner names, so they do not share one menu.
      string lString = base.GetSharedOwnerName();
      if (this.Parent is DateTextBox)
        lString += ((DateTextBox)this.Parent).SpecialDatesControlID;
      return lString;
    }

    /// <summary>
    /// Checks the license and raises an error if not valid.
    /// </summary>
    protected internal override void CheckModuleLicense()
    {
      // Any use of this menu requires the date and time controls license on the page.
      fDESPage.RequiresDateAndTimeControls();
    }
  } // end class

} // end namespace
