using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// A CollectionEditor for working with the calculation item types.
	/// </summary>
	public class CalcListCollectionEditor : BaseMultiTypesCollectionEditor
	{
    /// <summary>
    /// Constructor.
    /// </summary>
    public CalcListCollectionEditor (Type pType) : base (pType) {}
    protected override void FillInTypes ()
    {
      fTypes  = new Type[7];
      // The array length must equal the number of entries; the first entry is the default type.
      fTypes[0] = typeof(NumericTextBoxCalcItem);
      fTypes[1] = typeof(ConstantCalcItem);
      fTypes[2] = typeof(ListConstantsCalcItem);
      fTypes[3] = typeof(ParenthesisCalcItem);
      fTypes[4] = typeof(ConditionCalcItem);
      fTypes[5] = typeof(CalcControllerCalcItem);
      fTypes[6] = typeof(CheckStateCalcItem);
    }
	}
}
