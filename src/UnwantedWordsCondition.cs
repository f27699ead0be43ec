/*
 * Checks a text control's value for unwanted words by building a regular expression from a word
 * list and letting the RegexCondition base run it. OnPrepareProperties first appends words from
 * DataSource, DataMember and DataTextField to Items, then escapes each word, optionally lets
 * non-letters appear between its characters (BrokenWords), and optionally adds word boundaries
 * (WholeWord). The result is stored in Expression. EvaluateCondition returns 1 when no word is
 * found and 0 when one is, and keeps the matched text in MatchTextValue for the {UNWANTED} message
 * token. CopyFrom copies the settings and items from another instance.
 */
namespace GarlaNia.DES {
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using System.Drawing.Design;
	using System.Text.RegularExpressions;

	[Description("Looks for words within a textbox that are unwanted. Supply a list of words in the Items property.")]
		public class UnwantedWordsCondition : RegexCondition {


#region constructors


		public UnwantedWordsCondition() : base() {}

		public UnwantedWordsCondition(Control pOwner)
			: base (pOwner) {}

		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate)
			: base(pOwner, pControlIDToEvaluate) {}

		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate)
			: base(pOwner, pControlToEvaluate) {}

		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlIDToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
			}
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlToEvaluate){
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
			  }

		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			: base(pOwner, pControlIDToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
			  }
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			: base(pOwner, pControlToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
			 }

		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, UnwantedWordsCollection pItems, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlIDToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 // A null pItems keeps the empty collection created by the field initializer;
				 // otherwise the given collection itself becomes Items.
				 if (pItems != null) fItems = pItems;
			  }
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, UnwantedWordsCollection pItems, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 if (pItems != null) fItems = pItems;
			 }


		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, UnwantedWordsCollection pItems, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			:base(pOwner, pControlIDToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
				 if (pItems != null) fItems = pItems;
			  }
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, UnwantedWordsCollection pItems, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			: base(pOwner, pControlToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
				 if (pItems != null) fItems = pItems;
			  }

		/// <summary>
		/// These overloads only store the data settings; the words are read from DataSource when
		/// AppendDataSourceToItems runs from OnPrepareProperties.
		/// </summary>
		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, object pDataSource, string pDataMember,
			string pDataTextField, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlIDToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 DataSource = pDataSource;
				 DataMember = pDataMember;
				 DataTextField = pDataTextField;
			  }
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, object pDataSource, string pDataMember,
			string pDataTextField, bool pWholeWord, bool pBrokenWords)
			: base(pOwner, pControlToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 DataSource = pDataSource;
				 DataMember = pDataMember;
				 DataTextField = pDataTextField;
			 }


		public UnwantedWordsCondition(Control pOwner, string pControlIDToEvaluate, object pDataSource, string pDataMember,
			string pDataTextField, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			:base(pOwner, pControlIDToEvaluate)
			  {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
				 DataSource = pDataSource;
				 DataMember = pDataMember;
				 DataTextField = pDataTextField;
			  }
		public UnwantedWordsCondition(Control pOwner, Control pControlToEvaluate, object pDataSource, string pDataMember,
			string pDataTextField, bool pWholeWord, bool pBrokenWords, bool pCaseInsensitive)
			: base(pOwner, pControlToEvaluate) {
				 WholeWord = pWholeWord;
				 BrokenWords = pBrokenWords;
				 CaseInsensitive = pCaseInsensitive;
				 DataSource = pDataSource;
				 DataMember = pDataMember;
				 DataTextField = pDataTextField;
			 }

#endregion
		protected bool fWholeWord;
		protected bool fBrokenWords;


 		 [ DefaultValue(false),
			 Description("When true, all items in UnwantedWords must be whole words. When false, the text may be embedded in a larger word."),
			 Category("Condition")
		  ] public virtual bool WholeWord {
			  get { return fWholeWord; }
			  set { fWholeWord = value; }
		  }

		 [ DefaultValue(false),
			 Description("When true, look for a word whose characters are broken up by non-letter characters. For example, \'crap\' can be written \'c*r*a*p\'."),
			 Category("Condition")
		  ] public virtual bool BrokenWords {
			  get { return fBrokenWords; }
			  set { fBrokenWords = value; }
		  }

		 [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		  Browsable(false)]
		public override string Expression {
		  get{return base.Expression;}
		  set{base.Expression =value;}
		}
		 [ Browsable(false),
			  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Multiline {
		  get{return base.Multiline;}
		  set{base.Multiline =value;}
		}


		protected UnwantedWordsCollection fItems = new UnwantedWordsCollection();
		[
		Category("Condition"),
		Description("The collection of strings that will be compared against the contents of the textbox.")
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty),
		Editor(typeof(UnwantedWordsCollectionEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(UnwantedWordsCollectionTypeConverter)) ]
			public virtual UnwantedWordsCollection Items {
			get{return fItems;}
		}

		protected object fDataSource;

		[
		Category("Data"),
		Bindable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Gets or sets the data source that populates the Items property on DataBind."),
		DefaultValue((string) null)
		]
			public virtual object DataSource{
			get{return fDataSource;}
			set{
				// Null, IListSource and IEnumerable are accepted; any other object throws
				// ArgumentException and leaves the previous DataSource in place.
				if (value == null ||
					value is IListSource ||
					value is IEnumerable
					  ) {
						fDataSource = value;
				} else {
				  throw new ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
				}
			}
		}

		protected string fDataMember = "";
		[
		Description("Gets or sets the specific table in the DataSource to bind to the control."),
		DefaultValue(""),
		Category("Data")
		]
		public virtual string DataMember{
			get{return fDataMember;}
			set{fDataMember = value;}
		}


		protected string fDataTextField = "";
		[
		DefaultValue(""),
		Description("Gets or sets the field of the data source that provides the strings for the Items collection"),
		Category("Data")
		]
			public virtual string DataTextField{
			get{return fDataTextField;}
			set{fDataTextField = value;}
		}

		/// <summary>
		/// Expression is hidden from the designer and rebuilt from Items in OnPrepareProperties,
		/// and this reports false to the base.
		/// </summary>
		protected override bool CanEvaluateNeedsExpressionAssigned {
			get{
				return false;
			}
		}

		 /// <summary>
		 /// Reset to "" at the start of each EvaluateCondition and filled only when a word is
		 /// found, so a pass or a blank entry leaves it empty.
		 /// </summary>
		 protected string fMatchTextValue = "";
			[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			protected internal string MatchTextValue {
				get { return fMatchTextValue; }
			}

		protected override string EvalFunctionName {
			get { return "DES_EvalBadWordsCond"; }
		}
		protected internal override int ProductLicense {
			get {
				return 2;
			}
		}

		protected override void PrepareBody() {
			base.PrepareBody();
			// Never supports multiline, so ALWAYS default it to false.
			Multiline = false;
		}

		public override void OnPrepareProperties() {
			base.OnPrepareProperties();
			AppendDataSourceToItems();

			// With no items, even after the data source is appended, Expression is set to ""
			// below.
			if (fItems.Count > 0) {
				bool lFirst = true;
				System.Text.StringBuilder lExp = new System.Text.StringBuilder(2000); // a very high arbitrary value.
				// Example: Items "bad" and "a.b" with WholeWord true and BrokenWords false give
				// (?:^|\W)(bad|a\.b)(?:$|\W). "so bad!" then matches " bad!", and group 1 holds
				// "bad".
				if (WholeWord) lExp.Append(@"(?:^|\W)"); // not capturing it with () so it doesn't become [1] in MatchTextValue
				lExp.Append("(");
				string lItem;
				bool lFirstChar;
				foreach (UnwantedWordsItem lItemOuter in Items) {
					// Empty items are skipped and don't clear lFirst, so Items "" and "bad" give
					// "(bad)" rather than "(|bad)".
					if (lItemOuter.Value.Length > 0) {
						if (! lFirst) lExp.Append("|"); // imitate a string .Join
						lItem = Regex.Escape(lItemOuter.Value);
						if (BrokenWords) {
							lFirstChar = false;
							foreach (char lChar in lItemOuter.Value) {
								// A gap of any non-letter characters goes before every character
								// except the first, so "bad" becomes b[^A-Za-z]*a[^A-Za-z]*d and
								// matches "b*a*d" or "b a d". Each character is escaped on its
								// own.
								if (lFirstChar) lExp.Append(@"[^A-Za-z]*");
								lExp.Append(Regex.Escape(lChar.ToString()));
								lFirstChar = true;
							}
						} else lExp.Append(lItem);
						lFirst = false;
					}
				}
				lExp.Append(")");
				if (WholeWord) lExp.Append(@"(?:$|\W)"); // not capturing it with () so it doesn't become [1] in MatchTextValue
				Expression = lExp.ToString();
			} else {
				// Clearing Expression means CanEvaluate fails for an empty list.
				Expression = "";
			}
		}
		public override bool CanEvaluate() {
			// Either a non-empty Items or an already built Expression is enough; the base's own
			// checks must also pass.
			return ((fItems.Count > 0 || Expression.Length > 0) && base.CanEvaluate());
		}

		public override int EvaluateCondition() {
			fMatchTextValue = "";
			string lEntered = GetControlTextValue();

			// Blank text never counts as containing a word: it returns -1 when IgnoreBlankText is
			// true and 0 otherwise.
			if (lEntered == "") {
				if (IgnoreBlankText) {
					return -1;
				} else {
					return 0;
				}
			}

			// Evaluate the pattern and see if it finds any matches.
			Regex lRegex = GetRegex(false);
			Match lMatch = lRegex.Match(lEntered);
			if (lMatch.Success) {
				// Group 1 exists because the item alternation is the first capturing group built
				// in OnPrepareProperties; the boundary groups are non-capturing.
				if (WholeWord) {
					// have to be smarter here. In WholeWord mode, the pattern includes any whitespace characters before and
					// after the item. We need to trim it off. We use a pattern with a capturing () around the item.
					fMatchTextValue =  lMatch.Groups[1].Value;
				}
				else {
					// Without WholeWord, the whole match is the word as entered, including any
					// gaps matched in BrokenWords mode, such as "b*a*d".
					fMatchTextValue =  lMatch.Value;
				}
				return 0; // failure
			}
			return 1; // success
		}

		public override void DefineJavaScript(DESPage pPage) {
			base.DefineJavaScript(pPage);
			pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
		}

		public virtual void AppendDataSourceToItems() {
			// Items gains the data source's words each time this runs, and earlier copies are not
			// removed; duplicates in the alternation don't change the match result.
			System.Collections.IEnumerable lDS = Globals.GetResolvedDataSource(DataSource, DataMember) ;
			if (lDS != null) {
				object lValue;
			  foreach (object lItem in lDS) {
				  // String rows are taken as words directly. Any other row needs DataTextField,
				  // and the first such row without it throws DESException after any earlier
				  // strings have been added.
				  if (lItem is string) {
				    Items.Add(new UnwantedWordsItem((string) lItem));
				  } else {
					  if (DataTextField.Length > 0) {
						lValue = DataBinder.GetPropertyValue(lItem, DataTextField);
						// Null and DBNull values are skipped; any other value is added through
						// ToString.
						if (lValue != null && lValue != DBNull.Value)
						  Items.Add(new UnwantedWordsItem(lValue.ToString()));
					  } else throw new DESException(GetName() + "DataTextField must be assigned unless the DataSource only contains strings.");
				  }
			  }
			 }
		}

		protected override string DescribeBody() {
			// The description picks the first case that applies: items already present, then any
			// data setting, and otherwise a note that neither has been set up.
			if (fItems.Count > 0) {
				return DescribeControlToEvaluate() + " matches one string from Items. (Items.Count= " + fItems.Count + ")";
			} else if (fDataSource != null || fDataMember.Length > 0 || fDataTextField.Length > 0) {
				return DescribeControlToEvaluate() + " matches one string from the DataSource.";
			} else return DescribeControlToEvaluate() + " matches to a string. The Items or DataSource properties must be setup.";
		}

		public override  void CopyFrom(BaseCondition pSource)
		{
			base.CopyFrom(pSource);
			// Each cast throws InvalidCastException if pSource is not an UnwantedWordsCondition,
			// after base.CopyFrom has already run.
			WholeWord = ((UnwantedWordsCondition) pSource).WholeWord;
			BrokenWords = ((UnwantedWordsCondition) pSource).BrokenWords;
			DataMember = ((UnwantedWordsCondition) pSource).DataMember;
			DataSource = ((UnwantedWordsCondition) pSource).DataSource;
			DataTextField = ((UnwantedWordsCondition) pSource).DataTextField;
			// Clearing first makes the item list equal to pSource's rather than appending to what
			// this condition already had.
			Items.Clear();
			foreach(UnwantedWordsItem lItem in ((UnwantedWordsCondition) pSource).Items)
				 Items.Add(lItem);
		}

				}
}
