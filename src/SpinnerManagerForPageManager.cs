using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
   /// <summary>
  /// Designers use this one instead of SpinnerManager
  /// Inherits from SpinnerGlobals so that defaults are coming from one place, but is not a SpinnerManager
  /// and used for designer use only. It is converted into a SpinnerManager before used in Page Manager.
  /// 
  /// It only contains the basic properties. No Events.
  /// </summary>
  [CategoryOrder("Spinners")]
  [TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class SpinnerManagerForPageManager : SpinnerGlobals
  {
    #region Initialization Code
    /// <summary>
    /// Designer-only settings holder. Blank strings and zeros mean "not set", so the page keeps its
    /// own defaults.
    /// </summary>
    public SpinnerManagerForPageManager()
    {
      // ensure we can distinguish between values set by the developer and these defaults
      fIncrementButtonURL = "";
      fDecrementButtonURL = "";
      fAutoRepeatSpeed1 = 0;
      fAutoRepeatSpeed2 = 0;
    } // end of Constructor

    #endregion
    #region Properties
    //**********************

    /// <summary>
    /// A Url to an image for the Increment button.
    /// </summary>
    [DefaultValue("")]
    [Description("A Url to an image for the Increment button." +
                 "\nWhen blank, the page uses this global setting: \"{0}\"."
      )]
    public override string IncrementButtonURL
    { // override
      get
      {
        return base.IncrementButtonURL;
      }
      set
      {
        base.IncrementButtonURL = value;
      }
    } // IncrementButtonURL

    /// <summary>
    /// A Url to an image for the Decrement button.
    /// </summary>
    [DefaultValue("")]
    [Description("A Url to an image for the Decrement button." +
                 "\nWhen blank, the page uses this global setting: \"{0}\"."
      )]
    public override string DecrementButtonURL
    { // override
      get
      {
        return base.DecrementButtonURL;
      }
      set
      {
        base.DecrementButtonURL = value;
      }
    } // DecrementButtonURL

    /// <summary>
    /// The number of milliseconds between changes while the mouse is down, for the first 5 increments. When 0, the global setting is used.
    /// </summary>
    [DefaultValue(0)]
    [Description("The number of milliseconds between each change in the field tracking a mouse down. This applies to the first 5 increments. Then it switches to AutoRepeatSpeed2." +
                 "\nWhen 0, the page uses this global setting: {0}."
    )]
    public override int AutoRepeatSpeed1
    { // override
      get
      {
        return base.AutoRepeatSpeed1;
      }
      set
      {
        // Zero is allowed here, unlike the base class, because 0 means "use the global setting".
        // The setter writes the field directly so the base check that would reject 0 is never
        // reached.
        if (value >= 0)
          fAutoRepeatSpeed1 = value;
        else
          throw new System.ArgumentException("AutoRepeatSpeed1 must be greater than or equal to 0.");
      }
    } // AutoRepeatSpeed1

    /// <summary>
    /// The number of milliseconds between changes while the mouse is down, after the first 5 increments. When 0, the global setting is used.
    /// </summary>
    [DefaultValue(0)]
    [Description("The number of milliseconds between each change in the field when tracking a mouse down. This applies after the first 5 increments which were handled by AutoRepeatSpeed1." +
                 "\nWhen 0, the page uses this global setting: {0}."
      )]
    public override int AutoRepeatSpeed2
    { // override
      get
      {
        return base.AutoRepeatSpeed2;
      }
      set
      {
        if (value >= 0)
          fAutoRepeatSpeed2 = value;
        else
          throw new System.ArgumentException("AutoRepeatSpeed2 must be greater than or equal to 0.");
      }
    } // AutoRepeatSpeed2
    #endregion
    #region Methods

    /// <summary>
    /// Copies only the values the developer set: a non-empty URL or a speed above 0. Anything left
    /// blank or 0 keeps the SpinnerManager's default, for example 500 and 250.
    /// </summary>
    public virtual void TransferPropertiesToRealSpinnerManager(DESPage pDESPage)
    {
      SpinnerGlobals lManager = pDESPage.SpinnerManager;
      // Get the global settings, which were defined as defaults, and move them to the
      // real managers when there is no setting from the developer.
      if (this.IncrementButtonURL.Length > 0)
        lManager.IncrementButtonURL = this.IncrementButtonURL;
      if (this.DecrementButtonURL.Length > 0)
        lManager.DecrementButtonURL = this.DecrementButtonURL;
      if (this.AutoRepeatSpeed1 > 0)
        lManager.AutoRepeatSpeed1 = this.AutoRepeatSpeed1;
      if (this.AutoRepeatSpeed2 > 0)
        lManager.AutoRepeatSpeed2 = this.AutoRepeatSpeed2;


    } // end of TransferPropertiesToRealSpinnerManager

    #endregion

  } // end of definition
}
