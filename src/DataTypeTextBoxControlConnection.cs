namespace GarlaNia.DES
{
  /// <summary>
  /// Flexible the handles any kind of DataTypeTextBoxControl, such as CurrencyTextBox, NumberTextBox,
  /// DateAndTimeTextBoxes. Automatically bites onto its type in the Property Builder.
  /// </summary>
  public class DataTypeTextBoxControlConnection : TypeListControlConnection
  {
    /// <summary>
    /// Connects to controls in a page
    /// </summary>
    /// <param name="pOwner">the DESWebControl or Conditionals that it is located in. Typically it is this</param>
    /// <param name="pAllowNoControl">Is a Control ID required or not</param>
    /// <param name="pPropertyName">the property name that this is connected to. Used for debugging</param>
    /// <param name="pParentNamingObject">the parent naming object, used when pOwner is null</param>
    public DataTypeTextBoxControlConnection(System.Web.UI.Control pOwner, bool pAllowNoControl, string pPropertyName,
       INamingObject pParentNamingObject)
        : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    { }

    /// <summary>
    /// Initializes the list in FControlTypes. These are the accepted control types
    /// that match the control property.
    /// </summary>
    override protected void InitControlTypes()
    {
      // The two base types admit every subclass, such as the currency, number and date and time
      // text boxes.
      fControlTypes.Add(typeof(BaseDataTypeTextBox));
      fControlTypes.Add(typeof(BaseDateAndTimeTextBoxes));
    }
    /// <summary>
    /// Static, so one computed list is shared by every instance and every page in the process.
    /// </summary>
    protected static TypeCollection fSavedControlTypes = null;
    public override TypeCollection GetInitialControlTypes()
    {
      // Computed once on first use and reused after; concurrent first calls may each compute it,
      // and the last one stored wins.
      if (fSavedControlTypes == null) fSavedControlTypes = base.GetInitialControlTypes();
      return fSavedControlTypes;
    }
  }
}
