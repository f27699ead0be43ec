/*
 * Builds the design-time smart-tag panels for a set of validator controls. Each designer overrides
 * CreateDesignerActionList to return its own nested action list, and that list overrides base
 * hooks (AddConditionProperties, AddConditionCommands or AddPropertyItems) to fill the
 * DesignerActionItemCollection. A property item names, by string, a public property on the same
 * list. That property's getter casts the shared fValidator field to the concrete validator type,
 * and its setter passes the value by name to SetPropertyValue. A command item names a public
 * method on the list that opens an editor through RunUITypeEditor.EditValue. Some lists read the
 * validator's current settings while building items, so the items offered depend on choices
 * already made.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Windows.Forms.Design;
using System.Xml.Schema;

namespace GarlaNia.DES
{
	#region Validator Shadow Designers

	#region CheckStateValidatorDesigner

	/// <summary>
	/// Helper class for the CheckStateValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CheckStateValidatorDesigner : BaseValidatorDesigner
	{
		/// <summary>
		/// Overriding this factory is how the designer swaps in its nested action list; the
		/// designer argument is passed unchanged to that list's constructor.
		/// </summary>
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new CheckStateValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the CheckStateValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class CheckStateValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public CheckStateValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Adds one Condition-category item. Its first argument must equal the Checked property
			/// declared below, because DesignerActionPropertyItem binds by member name to a
			/// property of this list; a mismatch leaves the item without a backing property.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Checked", "Checked", "Condition",
					"The state of a CheckBox or RadioButton's Checked property desired for a true resulting condition." ) );
			}


			public bool Checked
			{
				get
				{
					// The getter casts the base field to CheckStateValidator. If this list were
					// attached to some other validator type, the cast would throw
					// InvalidCastException.
					return ( (CheckStateValidator)fValidator ).Checked;
				}
				set
				{
					// The setter does not assign directly: it hands the property name as a string
					// to SetPropertyValue. If the validator's Checked property is renamed, this
					// string must change with it.
					SetPropertyValue( fValidator, "Checked", value );
				}
			}
		} 
	}

	#endregion

	#region SelectedIndexValidatorDesigner

	/// <summary>
	/// Helper class for the SelectedIndexValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SelectedIndexValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new SelectedIndexValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the SelectedIndexValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class SelectedIndexValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public SelectedIndexValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Items keep the order they are added in, so Index is listed above Selected within the
			/// Condition group.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Index", "Index", "Condition",
					"The position within the list to have its state evaluated. Starts at 0." ) );
				pItems.Add( new DesignerActionPropertyItem( "Selected", "Selected", "Condition",
					"Determines the state of the list's selection at the position in Index." ) );
			}


			public int Index
			{
				get
				{
					// Index is zero-based, as the item description says. No range check is made
					// here, so a value past the end of the list reaches the validator unchanged.
					return ( (SelectedIndexValidator)fValidator ).Index;
				}
				set
				{
					SetPropertyValue( fValidator, "Index", value );
				}
			}
			public bool Selected
			{
				get
				{
					return ( (SelectedIndexValidator)fValidator ).Selected;
				}
				set
				{
					// Selected is read together with Index: the pair means "the item at position
					// Index is (or is not) selected".
					SetPropertyValue( fValidator, "Selected", value );
				}
			}
		} 
	}

	#endregion

	#region EmailAddressValidatorDesigner

	/// <summary>
	/// Helper class for the EmailAddressValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class EmailAddressValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new EmailAddressValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the EmailAddressValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class EmailAddressValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public EmailAddressValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Builds the Condition items from the validator's current state. The delimiter items
			/// are only needed when more than one address may be typed.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "MultipleAddressesAllowed", "Multiple addresses allowed", "Condition",
					"Determines if the user can enter multiple email addresses, separated by the delimiter character and optionally followed by a space." ) );
				// The delimiter items are added only while MultipleAddressesAllowed is true. For
				// example, with it false the panel shows a single item, and with it true it shows
				// three. The DelimiterCharacter and DelimiterAllowsSpaces properties still exist
				// on the list either way.
				if ( ( (EmailAddressValidator)fValidator ).MultipleAddressesAllowed )
				{
					pItems.Add( new DesignerActionPropertyItem( "DelimiterCharacter",
						"Delimiter character", "Condition",
						"The delimiter between the addresses. It allows a single character, including a space. Suggested delimiters: semicolon, comma, space." ) );
					pItems.Add( new DesignerActionPropertyItem( "DelimiterAllowsSpaces", "Delimiter allows spaces",
						"Condition",
						"If the user can type one or more spaces after the delimiter, set this to true." ) );
				}
			}


			public bool MultipleAddressesAllowed
			{
				get
				{
					return ( (EmailAddressValidator)fValidator ).MultipleAddressesAllowed;
				}
				set
				{
					SetPropertyValue( fValidator, "MultipleAddressesAllowed", value );
				}
			}
			/// <summary>
			/// The description promises a single character, but this property is a string. Its
			/// value is forwarded as is, with no length check at this level.
			/// </summary>
			public string DelimiterCharacter
			{
				get
				{
					return ( (EmailAddressValidator)fValidator ).DelimiterCharacter;
				}
				set
				{
					SetPropertyValue( fValidator, "DelimiterCharacter", value );
				}
			}
			public bool DelimiterAllowsSpaces
			{
				get
				{
					return ( (EmailAddressValidator)fValidator ).DelimiterAllowsSpaces;
				}
				set
				{
					// Only meaningful together with a delimiter; the value is stored whether or
					// not multiple addresses are currently allowed.
					SetPropertyValue( fValidator, "DelimiterAllowsSpaces", value );
				}
			}
		} 
	}
	#endregion

	#region MultiConditionValidatorDesigner

	/// <summary>
	/// Helper class for the MultiConditionValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class MultiConditionValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new MultiConditionValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the MultiConditionValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class MultiConditionValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public MultiConditionValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Adds the operator that joins the conditions. The conditions themselves are edited
			/// through the command that AddConditionCommands adds.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Operator", "Operator", "Condition",
					"Determines if the Boolean Expression applies an AND or OR operator to the Conditions." ) );
			}
			protected override void AddConditionCommands( DesignerActionItemCollection pItems )
			{
				// The trailing true is includeAsDesignerVerb, so the same "Define the Conditions"
				// command is also offered as a designer verb, not only inside the panel.
				pItems.Add( new DesignerActionMethodItem( this,
					"EditConditions", "Define the Conditions", "Condition",
					"Define the Conditions to evaluate. They become either true or false in the Boolean Expression.", true ) );
			}


			/// <summary>
			/// The property is typed as the AND_OROperator enum, so the panel offers that enum's
			/// values to choose from.
			/// </summary>
			public AND_OROperator Operator
			{
				get
				{
					return ( (MultiConditionValidator)fValidator ).Operator;
				}
				set
				{
					SetPropertyValue( fValidator, "Operator", value );
				}
			}

			public void EditConditions()
			{
				// Opens the editor for the validator's Conditions property, named by string.
				// Unlike EditRanges and EditControlsToMatch, this call is not wrapped in
				// BeforePropertyChange and AfterPropertyChange.
				RunUITypeEditor.EditValue( fDesigner, fValidator, "Conditions" );
			}
		} 
	}
	#endregion

	#region IgnoreConditionValidatorDesigner

	/// <summary>
	/// Helper class for the IgnoreConditionValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class IgnoreConditionValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new IgnoreConditionValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the IgnoreConditionValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class IgnoreConditionValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public IgnoreConditionValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}
			/// <summary>
			/// Overrides AddPropertyItems rather than AddConditionProperties. The base items are
			/// added first, so these two follow them, and both go in the Appearance category rather
			/// than Condition.
			/// </summary>
			protected override void AddPropertyItems( DesignerActionItemCollection pItems )
			{
				base.AddPropertyItems( pItems );
				// The display name "Client Side Interface" differs from the property name, so the
				// description repeats the real name OverrideClientSideEvaluation in parentheses
				// for users who look it up.
				pItems.Add( new DesignerActionPropertyItem( "OverrideClientSideEvaluation", "Client Side Interface", "Appearance",
					"(Propertyname: OverrideClientSideEvaluation) Determines if the client side hides the error message." ) );
				pItems.Add( new DesignerActionPropertyItem( "RelatedControlID", "Related ControlID", "Appearance",
					"The ID to another control that this validator is evaluating. It is optional." ) );
			}


			/// <summary>
			/// ControlConnectionTypeEditor is attached as the UITypeEditor for this property, so
			/// the panel edits the ID through that editor rather than as plain text.
			/// </summary>
			[Editor( typeof( ControlConnectionTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
			public string RelatedControlID
			{
				get
				{
					return ( (IgnoreConditionValidator)fValidator ).RelatedControlID;
				}
				set
				{
					SetPropertyValue( fValidator, "RelatedControlID", value );
				}
			}
			/// <summary>
			/// Enum-typed, so the panel presents the OverrideClientSideEvaluationType values
			/// directly.
			/// </summary>
			public OverrideClientSideEvaluationType OverrideClientSideEvaluation
			{
				get
				{
					return ( (IgnoreConditionValidator)fValidator ).OverrideClientSideEvaluation;
				}
				set
				{
					SetPropertyValue( fValidator, "OverrideClientSideEvaluation", value );
				}
			}
		} 
	}


	#endregion

	#region BaseDifferenceValidatorDesigner

	/// <summary>
	/// Helper class for the BaseDifferenceValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BaseDifferenceValidatorDesigner : BaseCompareTwoFieldsValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new BaseDifferenceValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the DifferenceValue
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class BaseDifferenceValidatorDesignerActionList : BaseCompareTwoFieldsValidatorDesignerActionList
		{
			public BaseDifferenceValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Adds DifferenceValue after the items of the two-field comparison base list. Its
			/// label is extended with the units reported by the validator's type converter.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				// Runs first so the inherited two-field comparison items come before
				// DifferenceValue in the Condition group.
				base.AddConditionProperties( pItems );
				// Starts empty, so the label falls back to just "DifferenceValue" whenever no
				// units can be determined.
				string sFormatLabel = "";
				try
				{
					// Any failure here, whether DESTypeConverter is null, GetDifferenceUnitsLabel
					// throws, or it returns null so that .Length throws, is swallowed by the empty
					// catch. In each case the label stays empty and the item is still added.
					string sDifferenceUnitsFormat = fValidator.DESTypeConverter.GetDifferenceUnitsLabel();
					// The suffix is added only for a non-empty label. For example, if the
					// converter reports "X", the display name becomes "DifferenceValue  (1.0 = 1
					// X)", telling the user what a difference of 1.0 means.
					if ( sDifferenceUnitsFormat.Length > 0 )
						sFormatLabel = "  (1.0 = 1 " + sDifferenceUnitsFormat + ")";
				}
				catch(Exception)
				{
				}
				pItems.Add( new DesignerActionPropertyItem( "DifferenceValue", "DifferenceValue" + sFormatLabel, "Condition",
					"The value to be compared to the difference between the two values. It is a decimal number." ) );
			}


			/// <summary>
			/// Exposed as a double here; the item description calls it a decimal number, meaning a
			/// fractional value such as 1.5 is accepted.
			/// </summary>
			public double DifferenceValue
			{
				get
				{
					return ( (BaseDifferenceValidator)fValidator ).DifferenceValue;
				}
				set
				{
					SetPropertyValue( fValidator, "DifferenceValue", value );
				}
			}
		} 
	}
	#endregion

	#region CharacterValidatorDesigner

	/// <summary>
	/// Helper class for the CharacterValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CharacterValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new CharacterValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the CharacterValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class CharacterValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public CharacterValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Eight Condition items are added in a fixed order: the character classes first, then
			/// OtherCharacters, then Exclude last, since Exclude applies to everything chosen above
			/// it.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "LettersUppercase", "Uppercase Letters", "Condition",
					"Determines if uppercase letters are allowed." ) );
				pItems.Add( new DesignerActionPropertyItem( "LettersLowercase", "Lowercase Letters", "Condition",
					"Determines if lowercase letters are allowed." ) );
				pItems.Add( new DesignerActionPropertyItem( "Digits", "Digits", "Condition",
					"Determines if digits are allowed." ) );
				pItems.Add( new DesignerActionPropertyItem( "Space", "Space", "Condition",
					"Determines if the space character is allowed." ) );
				pItems.Add( new DesignerActionPropertyItem( "Punctuation", "Punctuation", "Condition",
					"Determines if certain punctuation characters are allowed." ) );
				pItems.Add( new DesignerActionPropertyItem( "Enter", "Enter", "Condition",
					"Determines if the Enter character is allowed." ) );
				// OtherCharacters is free text listing extra allowed characters, and it is
				// combined with the class flags above.
				pItems.Add( new DesignerActionPropertyItem( "OtherCharacters", "Other characters", "Condition",
					"Enter any characters that are allowed." ) );
				// Exclude reverses the meaning of the whole selection: with it true, the chosen
				// characters become the disallowed ones.
				pItems.Add( new DesignerActionPropertyItem( "Exclude", "Exclude the above characters", "Condition",
					"Determines if the characters determined above are excluded." ) );
			}


			public bool LettersUppercase
			{
				get
				{
					return ( (CharacterValidator)fValidator ).LettersUppercase;
				}
				set
				{
					SetPropertyValue( fValidator, "LettersUppercase", value );
				}
			}
			public bool LettersLowercase
			{
				get
				{
					return ( (CharacterValidator)fValidator ).LettersLowercase;
				}
				set
				{
					SetPropertyValue( fValidator, "LettersLowercase", value );
				}
			}
			public bool Digits
			{
				get
				{
					return ( (CharacterValidator)fValidator ).Digits;
				}
				set
				{
					SetPropertyValue( fValidator, "Digits", value );
				}
			}
			public bool Space
			{
				get
				{
					return ( (CharacterValidator)fValidator ).Space;
				}
				set
				{
					SetPropertyValue( fValidator, "Space", value );
				}
			}
			public bool Punctuation
			{
				get
				{
					return ( (CharacterValidator)fValidator ).Punctuation;
				}
				set
				{
					SetPropertyValue( fValidator, "Punctuation", value );
				}
			}
			public bool Enter
			{
				get
				{
					return ( (CharacterValidator)fValidator ).Enter;
				}
				set
				{
					SetPropertyValue( fValidator, "Enter", value );
				}
			}
			public string OtherCharacters
			{
				get
				{
					return ( (CharacterValidator)fValidator ).OtherCharacters;
				}
				set
				{
					// The string is forwarded unchanged. Duplicate or empty content is not
					// normalised here.
					SetPropertyValue( fValidator, "OtherCharacters", value );
				}
			}
			public bool Exclude
			{
				get
				{
					return ( (CharacterValidator)fValidator ).Exclude;
				}
				set
				{
					SetPropertyValue( fValidator, "Exclude", value );
				}
			}
		} 
	}
	#endregion

	#region CountSelectionsValidatorDesigner

	/// <summary>
	/// Helper class for the CountSelectionsValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CountSelectionsValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new CountSelectionsValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the CountSelectionsValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class CountSelectionsValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public CountSelectionsValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// The descriptions tell the user that 0 and 9999 mean "no limit". This list only
			/// passes the numbers through; it neither enforces those values nor checks that Minimum
			/// is no greater than Maximum.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Minimum", "Minimum", "Condition",
					"The minimum of the range. If 0, no minimum is used." ) );
				pItems.Add( new DesignerActionPropertyItem( "Maximum", "Maximum", "Condition",
					"The maximum of the range. If 9999, no maximum is used." ) );
			}


			public int Minimum
			{
				get
				{
					return ( (CountSelectionsValidator)fValidator ).Minimum;
				}
				set
				{
					SetPropertyValue( fValidator, "Minimum", value );
				}
			}
			public int Maximum
			{
				get
				{
					return ( (CountSelectionsValidator)fValidator ).Maximum;
				}
				set
				{
					SetPropertyValue( fValidator, "Maximum", value );
				}
			}
		} 
	}

	#endregion

	#region CountTrueConditionsValidatorDesigner

	/// <summary>
	/// Helper class for the CountTrueConditionsValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CountTrueConditionsValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new CountTrueConditionsValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the CountTrueConditionsValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class CountTrueConditionsValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public CountTrueConditionsValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Uses the same 0 and 9999 no-limit wording as CountSelectionsValidator. Here the
			/// range applies to how many conditions evaluate to true.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Minimum", "Minimum", "Condition",
					"The minimum of the range. If 0, no minimum is used." ) );
				pItems.Add( new DesignerActionPropertyItem( "Maximum", "Maximum", "Condition",
					"The maximum of the range. If 9999, no maximum is used." ) );
			}
			protected override void AddConditionCommands( DesignerActionItemCollection pItems )
			{
				// Like the MultiConditionValidator command, this is also a designer verb
				// (includeAsDesignerVerb is true). Only the description differs, stating that true
				// conditions are counted.
				pItems.Add( new DesignerActionMethodItem( this,
					"EditConditions", "Define the Conditions", "Condition",
					"Define the Conditions to evaluate. True conditions are counted.", true ) );
			}


			public int Minimum
			{
				get
				{
					return ( (CountTrueConditionsValidator)fValidator ).Minimum;
				}
				set
				{
					SetPropertyValue( fValidator, "Minimum", value );
				}
			}
			public int Maximum
			{
				get
				{
					return ( (CountTrueConditionsValidator)fValidator ).Maximum;
				}
				set
				{
					SetPropertyValue( fValidator, "Maximum", value );
				}
			}

			/// <summary>
			/// Same editor call as MultiConditionValidator's EditConditions, on this validator's
			/// Conditions property, with no BeforePropertyChange or AfterPropertyChange bracket.
			/// </summary>
			public void EditConditions()
			{
				RunUITypeEditor.EditValue( fDesigner, fValidator, "Conditions" );
			}
		} 
	}
	#endregion

	#region SelectedIndexRangesValidatorDesigner

	/// <summary>
	/// Helper class for the SelectedIndexRangesValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SelectedIndexRangesValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new SelectedIndexRangesValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the SelectedIndexRangesValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class SelectedIndexRangesValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public SelectedIndexRangesValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// The ranges command is added from AddConditionProperties rather than
			/// AddConditionCommands, so it sits among the Condition property items. It is also
			/// registered as a designer verb.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionMethodItem( this,
					"EditRanges", "Define the index ranges", "Condition",
					"A list of ranges.", true ) );
			}

			public void EditRanges()
			{
				// The editor runs only if BeforePropertyChange returns true. On false, nothing is
				// opened and AfterPropertyChange is not called, so the two hooks are always
				// paired.
				if ( BeforePropertyChange( fValidator ) )
				{
					RunUITypeEditor.EditValue( fDesigner, fValidator, "Ranges" );
					// Called only after the editor returns, so any work AfterPropertyChange does
					// covers the full edit of Ranges.
					AfterPropertyChange( fValidator );
				}
			}
		} 
	}
	#endregion

	#region DuplicateEntryValidatorDesigner

	/// <summary>
	/// Helper class for the DuplicateEntryValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class DuplicateEntryValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new DuplicateEntryValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the DuplicateEntryValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class DuplicateEntryValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public DuplicateEntryValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Lists the command for choosing the controls first, then the matching rule and the
			/// unassigned-control option, in that order.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				// Registered as a designer verb (final true), so the control list can also be
				// opened from outside the panel.
				pItems.Add( new DesignerActionMethodItem( this,
					"EditControlsToMatch", "Define the controls", "Condition",
					"Define a list of TextBoxes to from which to find duplicates.", true ) );
				pItems.Add( new DesignerActionPropertyItem( "MatchMode", "Rule to match values", "Condition",
					"(Propertyname: MatchMode) Rules to match two values." ) );
				pItems.Add( new DesignerActionPropertyItem( "IgnoreUnassigned", "Ignore unassigned",
					"Condition",
					"Determines if unassigned textboxes or lists are evaluated." ) );
			}


			/// <summary>
			/// Enum-typed, so the panel offers the DuplicateMatchMode values that decide when two
			/// entries count as equal.
			/// </summary>
			public DuplicateMatchMode MatchMode
			{
				get
				{
					return ( (DuplicateEntryValidator)fValidator ).MatchMode;
				}
				set
				{
					SetPropertyValue( fValidator, "MatchMode", value );
				}
			}
			/// <summary>
			/// The description says that when this is true, controls left unassigned are evaluated
			/// differently from filled ones; the flag is simply forwarded to the validator.
			/// </summary>
			public bool IgnoreUnassigned
			{
				get
				{
					return ( (DuplicateEntryValidator)fValidator ).IgnoreUnassigned;
				}
				set
				{
					SetPropertyValue( fValidator, "IgnoreUnassigned", value );
				}
			}

			public void EditControlsToMatch()
			{
				// The same guarded pattern as EditRanges: the ControlsToMatch editor opens only
				// when BeforePropertyChange returns true, and AfterPropertyChange follows it only
				// in that case.
				if ( BeforePropertyChange( fValidator ) )
				{
					RunUITypeEditor.EditValue( fDesigner, fValidator, "ControlsToMatch" );
					AfterPropertyChange( fValidator );
				}
			}
		} 
	}
	#endregion

	#region CreditCardNumberValidatorDesigner

	/// <summary>
	/// Helper class for the CreditCardNumberValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CreditCardNumberValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new CreditCardNumberValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the CreditCardNumberValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class CreditCardNumberValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public CreditCardNumberValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Only two Condition items. The brand lists that CheckByBrand refers to are not edited
			/// from this panel.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "CheckByBrand", "Check by brand", "Condition",
					"Determines if the lists of credit cards brands are used." ) );
				// IgnoreBlankText decides whether a blank textbox is reported as an error or
				// passed over.
				pItems.Add( new DesignerActionPropertyItem( "IgnoreBlankText", "Ignore blank text",
					"Condition",
					"Determines if an error is reported when the textbox is blank." ) );
			}


			public bool CheckByBrand
			{
				get
				{
					return ( (CreditCardNumberValidator)fValidator ).CheckByBrand;
				}
				set
				{
					SetPropertyValue( fValidator, "CheckByBrand", value );
				}
			}
			public bool IgnoreBlankText
			{
				get
				{
					return ( (CreditCardNumberValidator)fValidator ).IgnoreBlankText;
				}
				set
				{
					SetPropertyValue( fValidator, "IgnoreBlankText", value );
				}
			}

		} 
	}
	#endregion

	#region ListSizeValidatorDesigner

	/// <summary>
	/// Helper class for the ListSizeValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ListSizeValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new ListSizeValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the ListSizeValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class ListSizeValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public ListSizeValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			/// <summary>
			/// Minimum 1 requires at least one item and 0 allows an empty list. For Maximum, 0
			/// means unused, as the display label says, unlike the 9999 convention of the counting
			/// validators.
			/// </summary>
			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				pItems.Add( new DesignerActionPropertyItem( "Minimum", "Minimum", "Condition",
					"The minimum of the range. Use 1 if you require a list one item in the list. If 0, the list can be empty." ) );
				pItems.Add( new DesignerActionPropertyItem( "Maximum", "Maximum (0 if not used)",
					"Condition",
					"The maximum of the range." ) );
			}


			public int Minimum
			{
				get
				{
					return ( (ListSizeValidator)fValidator ).Minimum;
				}
				set
				{
					SetPropertyValue( fValidator, "Minimum", value );
				}
			}
			public int Maximum
			{
				get
				{
					return ( (ListSizeValidator)fValidator ).Maximum;
				}
				set
				{
					SetPropertyValue( fValidator, "Maximum", value );
				}
			}
		} 
	}

	#endregion

	#region MultipleRequiredControlsValidatorDesigner

	/// <summary>
	/// Helper class for the MultipleRequiredControlsValidator.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class MultipleRequiredControlsValidatorDesigner : BaseValidatorDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList( BaseDESDesigner pDesigner )
		{
			return new MultipleRequiredControlsValidatorDesignerActionList( pDesigner );
		}
		/// <summary>
		/// Adds properties specific to configuring the MultipleRequiredControlsValidator
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public class MultipleRequiredControlsValidatorDesignerActionList : BaseValidatorDesignerActionList
		{
			public MultipleRequiredControlsValidatorDesignerActionList( BaseDESDesigner pDesigner )
				: base( pDesigner )
			{
			}

			protected override void AddConditionProperties( DesignerActionItemCollection pItems )
			{
				// The final false keeps this command out of the designer verbs, unlike the other
				// edit commands in these lists. It is listed first in the Condition group.
				pItems.Add( new DesignerActionMethodItem( this,
					"EditControlsToEvaluate", "Add more data entry controls to evaluate", "Condition",
					"Supports textual and list-type controls.", false ) );

				pItems.Add( new DesignerActionPropertyItem( "Mode", "Mode", "Condition",
					"Determines how many of the data entry controls must have data to avoid an error." ) );
				// Minimum and Maximum are offered only when Mode is
				// MultipleRequiredControlsMode.Range. For any other mode the panel shows just the
				// command and Mode, while the two properties remain on the list.
				if ( ( (MultipleRequiredControlsValidator)fValidator ).Mode
					== MultipleRequiredControlsMode.Range )
				{
					pItems.Add( new DesignerActionPropertyItem( "Minimum", "Minimum", "Condition",
						"The minimum of the range." ) );
					pItems.Add( new DesignerActionPropertyItem( "Maximum", "Maximum", "Condition",
						"The maximum of the range." ) );
				}
			}


			/// <summary>
			/// Changing Mode changes which items the next call to AddConditionProperties adds,
			/// because that method checks Mode when building the items.
			/// </summary>
			public MultipleRequiredControlsMode Mode
			{
				get
				{
					return ( (MultipleRequiredControlsValidator)fValidator ).Mode;
				}
				set
				{
					SetPropertyValue( fValidator, "Mode", value );
				}
			}
			public int Minimum
			{
				get
				{
					return ( (MultipleRequiredControlsValidator)fValidator ).Minimum;
				}
				set
				{
					SetPropertyValue( fValidator, "Minimum", value );
				}
			}
			public int Maximum
			{
				get
				{
					return ( (MultipleRequiredControlsValidator)fValidator ).Maximum;
				}
				set
				{
					SetPropertyValue( fValidator, "Maximum", value );
				}
			}

			public void EditControlsToEvaluate()
			{
				// Unlike the other guarded edits, this one passes fControl, not fValidator, to
				// BeforePropertyChange, to EditValue for ControlsToEvaluate, and to
				// AfterPropertyChange. The editor runs only when the before-hook returns true.
				if ( BeforePropertyChange( fControl ) )
				{
					RunUITypeEditor.EditValue( fDesigner, fControl, "ControlsToEvaluate" );
					AfterPropertyChange( fControl );
				}
			}
		} 
	}
	#endregion

	#endregion
}
