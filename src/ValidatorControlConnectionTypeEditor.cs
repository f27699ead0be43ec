using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// Lets the user choose a validator through a ValidatorControlConnection.
	/// </summary>
	public class ValidatorControlConnectionTypeEditor : BaseControlConnectionTypeEditor
	{
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // Lists only controls that ValidatorControlConnection allows.
      return new ValidatorControlConnection(null, true, "", null);
    }
	}
}
