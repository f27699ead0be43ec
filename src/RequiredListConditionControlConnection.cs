using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Defines a connection to a control for RequiredListCondition object.
  /// </summary>
  public class RequiredListConditionControlConnection : TypeListControlConnection
  {
    // Even though its not used by RequiredListCondition, needed for the screen that sets 
    // the ControlTypes for this connection.
    protected static TypeCollection fSavedControlTypes;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">The Control that this Connection is added to so that it can register any scripts
    /// and create JSONControlData to pass the Connection's properties to client-side JavaScript</param>
    /// <param name="pAllowNoControl">determines if the AllowNoControl property defaults to true or false.
  /// For validators, this should be false. For conditions where the control value is nullable,
  /// this should be true.</param>
  /// <param name="pPropertyName">the name of the property on the controls class for this connection.
  /// This is used when an exception occurs to identify the appropriate property</param>
    /// <param name="pParentNamingObject">
    /// The Validator or Condition that owns this Connection. Used for generating
    /// an accurate message on errors.
    /// </param>
    public RequiredListConditionControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) :
      base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject )
    {

    }


    /// <summary>
    /// Called when the ControlTypes is first evaluated to get the initial list of control
    /// types it supports.
    /// </summary>
    protected override void InitControlTypes()
    {
      // ListControl covers the web list controls by inheritance; HtmlSelect is the HTML select
      // element, which does not derive from ListControl and so is listed separately.
      fControlTypes.Add(typeof(System.Web.UI.WebControls.ListControl));
      fControlTypes.Add(typeof(System.Web.UI.HtmlControls.HtmlSelect));      
    }

    /// <summary>
    /// Called to get the set of ControlTypes that are to be used for the input controls.
    /// The result is retained and reused on later calls.
    /// </summary>
    /// <returns></returns>
    public override TypeCollection GetInitialControlTypes()
    {
      // The list is held in a static field, so it is built once per type and shared by every
      // instance and every request after the first call. Changes made to the returned collection
      // are seen by all later callers.
      if (fSavedControlTypes == null)
        fSavedControlTypes = base.GetInitialControlTypes();

      return fSavedControlTypes;
    }
  }
}
