using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// DataFieldWithToken stores a pair: The name for a datafield in the datasource and the token name
	/// to use for it. This is part of the LoadConfiguration feature to be used with the SpecialDates control.
	/// </summary>
	public class DataFieldWithToken : System.Object
	{
		protected string fDataField = "";
		protected string fTokenName = "";

		/// <summary>
    /// Empty Constructor
    /// </summary>
		public DataFieldWithToken()
    {
    }
		/// <summary>
    /// Constructor that sets DataField
    /// </summary>
		public DataFieldWithToken (string pDataField)
		{
      // Null leaves the field empty and anything else is trimmed, so fDataField is never null.
      if (pDataField != null)
        fDataField = pDataField.Trim();
		}

		/// <summary>
    /// Constructor that sets the DataField and TokenName
    /// </summary>
		public DataFieldWithToken (string pDataField, string pTokenName)
    {
      if (pDataField != null)
        fDataField = pDataField.Trim();
      if (pTokenName != null)
        fTokenName = pTokenName.Trim();
    }

		/// <summary>
		/// Field Name in the DataSource that supplies the field
		/// </summary>
		[Category("Data"),
    System.ComponentModel.Description("The name of the column in the DataSource that supplies the field.")]
    public string DataField
		{
			get { return fDataField; }
			// Unlike the constructors, this setter throws on null because Trim is called directly.
			set { fDataField = value.Trim(); }
		}

    #region obsolete properties
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Browsable(false),
    DefaultValue(""),
    Obsolete("New property name: DataField. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xDataField
    {
      get{ return ""; }
      set { DataField = value; }
    }
    #endregion obsolete properties

		/// <summary>
		/// The name of the token used for this field.
		/// </summary>
		[Category("Data"),
    DefaultValue(""),
    EditorAttribute(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    System.ComponentModel.Description("The name of the token that you will use for this field. If blank, it will use the DataField as the token name. Do not enclose it in { } characters here. You will add them when using the token elsewhere.")]
		public string TokenName
    {
      get { return fTokenName; }
      set
      {
        // A blank TokenName means the DataField is used as the token name, as the Name display
        // shows.
        if (! SpecialDates.fValidTokenName.IsMatch(value) )
          throw new ArgumentException ("A token name must contain only letters, digits, and underscores. You passed in: " + value + ".");

        // standardize
        fTokenName = value.Trim();
      }
    }

    #region obsolete properties
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Browsable(false),
    DefaultValue(""),
    Obsolete("New property name: TokenName. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xTokenName
    {
      get{ return ""; }
      set { TokenName = value; }
    }
    #endregion obsolete properties


		/// <summary>
		/// Describes the data field and token name for display.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get
			{
				string lName = "";
				if (fDataField.Length > 0)
					lName = fDataField;
				else
					lName = "[unassigned]";
				lName = lName + "; ";
				if (fTokenName.Length > 0)
					lName = lName + "Token:'" + fTokenName + "'";
				else
					lName = lName + "Token:[same as DataField]";
				return lName;
			}
		}

	}
}
