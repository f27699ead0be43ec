using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// RequiredSelectionControlConnection is an instance of a TypeListControlConnection
  /// that is designed to look for a Control object using the defined 
  /// RequiredSelectionControl objects in DESConfiguration.
	/// </summary>
	public class RequiredSelectionControlConnection : TypeListControlConnection
	{

    /// <summary>
    /// Caches the TypeCollection returned by GetInitialControlTypes.
    /// </summary>
    protected static TypeCollection fSavedControlTypes;

    /// <summary>
    /// We want to use these values
    /// </summary>
    /// <param name="pOwner">The parent control that creates and uses this class.</param>
    /// <param name="pAllowNoControl"></param>
    /// <param name="pPropertyName">the name of the property this instance manages</param>
    /// <param name="pParentNamingObject"></param>
    public RequiredSelectionControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) : base (pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    {
    }



		/// <summary>
    /// Adds the control types of the RequiredSelectionControls in DESConfiguration
    /// to this instance.
		/// </summary>
		protected override void InitControlTypes()
    {
      // Every configured entry adds its ControlType, so a null ControlType in the configuration
      // would add null.
      foreach (BaseRequiredSelectionControl lReq in Globals.Config.RequiredSelectionControls)
        fControlTypes.Add (lReq.ControlType);
    }

    /// <summary>
    /// GetInitialControlTypes caches the result of the base method
    /// for design-time support.
    /// </summary>
    /// <returns></returns>
    public override TypeCollection  GetInitialControlTypes()
    {
      // Only build the list once.
      if (fSavedControlTypes == null)
        fSavedControlTypes = base.GetInitialControlTypes();

      // The cache is static, so it is shared by all instances. It is built once from the
      // configuration; entries added to Globals.Config later do not appear here.
      return fSavedControlTypes;
    }

	}
}
