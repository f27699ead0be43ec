namespace GarlaNia.DES {
  ///<summary>
  /// For internal use.
  ///</summary>
  public class OneConditionPropertyGridForm : ChangeTypePropertyGridForm {
    public OneConditionPropertyGridForm( BaseCondition pInstance, string pPropertyName ) : base( pInstance, pPropertyName ) {
    }

    ///<summary>
    /// The condition instance being modified
    ///</summary>
    public BaseCondition Condition {
      get { return ( BaseCondition )this.Instance; }
      set { this.Instance = value; }
    }

    protected override PickPropertyTypeForm GetPropertyTypeForm() {
      return new PickConditionForm( Condition, PropertyName );
    }
  }
}
