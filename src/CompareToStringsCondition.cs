/*
 * Checks whether the text of the evaluated control matches any string in a list, by turning that
 * list into a regular expression stored in the inherited Expression property. The strings come
 * from Items, from a DataSource, or from both. OnPrepareProperties first appends the data source
 * entries to Items and then rebuilds Expression as an alternation of escaped strings, each
 * anchored according to MatchTextRule. PrepareBody forces Multiline off, and both Expression and
 * Multiline are hidden from designers and serialization because they are generated rather than
 * typed in. CopyFrom clones the item list so that copies do not share it with the source.
 */
namespace GarlaNia.DES
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using System.ComponentModel;
   using System.Drawing.Design;
   using System.ComponentModel.Design.Serialization;
   using System.Collections;
   using System.Text.RegularExpressions;

   /// <summary>
   /// Determines that the PrimaryCondition evaluates as True, if it finds a match to any of the
   /// choices in the list.
   /// <br />
   /// </summary>
   [Description("Determines that at least one string defined in the Items property matches the value of a TextBox.")]
   public class CompareToStringsCondition : RegexCondition
   {

         // this version does not have TargetControlDataProperty or ListItemPreField. These are for special cases not needed
         // for Javascript.

      #region Properties

      #region MatchTextRule
      protected MatchTextRule fMatchTextRule;
      /// <summary>
      /// Determines how the text in the TextBox is compared to items in the list of strings.
      /// </summary>
      [Description("Determines how the text in the TextBox is compared to items in the list of strings.")]
      [Category("Condition")]
      [DefaultValue(MatchTextRule.Exact)]
      virtual public MatchTextRule MatchTextRule
      {
         get { return fMatchTextRule; }
         set { fMatchTextRule = value;}
      }
      #endregion
      #region Expression
      /// <summary>
      /// [Not used] The regular expression to use against the value of the TextBox.
      /// </summary>
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override string Expression
      {
         // Passes straight through to the base, but any value set here is overwritten by the
         // pattern that OnPrepareProperties builds from Items.
         get { return base.Expression;}
         set { base.Expression = value;}
      }
      #endregion
      #region Multiline
      /// <summary>
      /// [Not used] Determines if the regular expression will evaluate text in a multiline textbox.
      /// </summary>
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override bool Multiline
      {
         // Passes through to the base; PrepareBody resets it to false regardless of what is
         // assigned here.
         get { return base.Multiline; }
         set { base.Multiline = value; }
      }
      #endregion
      #region Items
      /// <summary>
      /// Starts as an empty collection. The constructors that take pItems replace it only with a
      /// non-null collection, and CopyFrom replaces it with a clone.
      /// </summary>
      protected CompareToStringsCollection fItems = new CompareToStringsCollection();

      /// <summary>
      /// The collection of strings that will be compared against the contents of the textbox.
      /// </summary>
      [Category("Condition"),
       PersistenceMode(PersistenceMode.InnerProperty),
       Editor(typeof(CompareToStringsCollectionEditor), typeof(UITypeEditor)),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
       Description("The collection of strings that will be compared against the contents of the textbox.")]
      virtual public CompareToStringsCollection Items
      {
         // There is no setter, so callers fill this collection in place; its Add accepts either
         // strings or CompareToStringsItem objects.
         get { return fItems; }
      }
      #endregion

      #region DataSource
      /// <summary>
      /// Stored as given; nothing is read from it until AppendDataSourceToItems resolves it
      /// together with DataMember.
      /// </summary>
      protected object fDataSource = null;
      /// <summary>
      /// Gets or sets the data source that populates the drop-down list.
      /// </summary>
      [Category("Data")]
      [DefaultValue(null)]
      [Bindable(true)]
      [Description("Gets or sets the data source that populates the Items property on DataBind.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      virtual public object DataSource
      {
         get
         {
            return this.fDataSource;
         }
         set
         {
            // Null clears the source. A DataTable qualifies through IListSource, and arrays or
            // lists qualify through IEnumerable; any other object throws ArgumentException,
            // including when it is passed through a constructor.
            if(value == null || value is IListSource || value is IEnumerable)
               this.fDataSource = value;
            else
               throw new System.ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
         }
      }
      #endregion
      #region DataMember
      /// <summary>
      /// Passed with DataSource to Globals.GetResolvedDataSource to choose which list inside the
      /// source is enumerated.
      /// </summary>
      protected string fDataMember = "";
      /// <summary>
      /// Gets or sets the specific table in the DataSource to bind to the control.
      /// </summary>
      [Description("Gets or sets the specific table in the DataSource to bind to the control.")]
      [DefaultValue("")]
      [Category("Data")]
      virtual public string DataMember
      {
         get
         {
            return fDataMember;
         }
         set
         {
            fDataMember = value;
         }
      }
      #endregion
      #region DataTextField
      /// <summary>
      /// Names the property read from each non-string data item. When it is empty, every data item
      /// must be a string, or AppendDataSourceToItems throws.
      /// </summary>
      protected string fDataTextField = "";
      /// <summary>
      /// Gets or sets the field of the data source that provides the text for the Items collection.
      /// </summary>
      [Description("Gets or sets the field of the data source that provides the strings for the Items collection")]
      [Category("Data")]
      [DefaultValue("")]
      virtual public string DataTextField
      {
         get
         {
            return fDataTextField;
         }
         set
         {
            fDataTextField = value;
         }
      }
      #endregion

      protected override bool CanEvaluateNeedsExpressionAssigned { get { return false;} }  // applies only in server side

      protected internal override int ProductLicense { get { return 2; } }

      #endregion

      #region Methods

      // Constructors

      public CompareToStringsCondition() : base()
      {
      }
      
      public CompareToStringsCondition(Control pOwner) : base(pOwner)
      {
      }

      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate)
      {
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate) : base(pOwner, pControlToEvaluate)
      {
      }

      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, MatchTextRule pMatchTextRule) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, MatchTextRule pMatchTextRule) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
      }

      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
      }

      /// <summary>
      /// A null pItems keeps the empty collection from the field initializer. A non-null collection
      /// is stored by reference, not copied, so later changes made by the caller show up in this
      /// condition.
      /// </summary>
      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, CompareToStringsCollection pItems, MatchTextRule pMatchTextRule) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         if (pItems != null)
            fItems = pItems;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, CompareToStringsCollection pItems, MatchTextRule pMatchTextRule) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         if (pItems != null)
            fItems = pItems;
      }

      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, CompareToStringsCollection pItems, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
         if (pItems != null)
            fItems = pItems;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, CompareToStringsCollection pItems, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
         if (pItems != null)
            fItems = pItems;
      }

      /// <summary>
      /// Only the binding settings are stored here; Items is not filled until OnPrepareProperties
      /// calls AppendDataSourceToItems.
      /// </summary>
      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, object pDataSource, string pDataMember, string pDataTextField, MatchTextRule pMatchTextRule) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         DataSource = pDataSource;
         DataMember = pDataMember;
         DataTextField = pDataTextField;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, object pDataSource, string pDataMember, string pDataTextField, MatchTextRule pMatchTextRule) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         DataSource = pDataSource;
         DataMember = pDataMember;
         DataTextField = pDataTextField;
      }

      public CompareToStringsCondition(Control pOwner, string pControlIDToEvaluate, object pDataSource, string pDataMember, string pDataTextField, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlIDToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
         DataSource = pDataSource;
         DataMember = pDataMember;
         DataTextField = pDataTextField;
      }

      public CompareToStringsCondition(Control pOwner, Control pControlToEvaluate, object pDataSource, string pDataMember, string pDataTextField, MatchTextRule pMatchTextRule, bool pCaseInsensitive) : base(pOwner, pControlToEvaluate)
      {
         MatchTextRule = pMatchTextRule;
         CaseInsensitive = pCaseInsensitive;
         DataSource = pDataSource;
         DataMember = pDataMember;
         DataTextField = pDataTextField;
      }


      /// <summary>
      /// Massages the JavaScript properties, and checks for errors.
      /// </summary>
      protected override void PrepareBody()
      {
         base.PrepareBody();
         // This runs after base.PrepareBody, so it overrides any Multiline value set by the base
         // or by the user.
         Multiline = false; // don't allow matching of a return.

      }

      /// <summary>
      /// Prepares the JavaScript properties.
      /// </summary>
      public override void OnPrepareProperties()
      {
         base.OnPrepareProperties();
         // This runs on every call and does not clear Items first, so repeated calls add the data
         // source entries again; a duplicate only repeats an alternative in the pattern.
         AppendDataSourceToItems();
         // Tracks whether a "|" separator is needed before the next group.
         bool bFirst = true;
         StringBuilder sb = new StringBuilder(2000);
         foreach (CompareToStringsItem Item in Items)
         {
            // Empty values are skipped; otherwise they would add an empty group that matches any
            // text, or "(^$)" under Exact.
            if (Item.Value.Length > 0)
            {
               if (bFirst == false)
                  sb.Append ("|");
              sb.Append("(");
              // Example: items "a.b" and "c" give "(^a\.b$)|(^c$)" under Exact, "(^a\.b)|(^c)"
              // under StartsWith, and "(a\.b$)|(c$)" under EndsWith. Any other rule leaves the
              // groups unanchored, as in "(a\.b)|(c)", which matches anywhere in the text.
              if (fMatchTextRule == MatchTextRule.Exact || fMatchTextRule == MatchTextRule.StartsWith)
                sb.Append("^");
              // Escaping makes characters such as ".", "*" and "(" in an item match literally
              // instead of acting as regex syntax.
              sb.Append(Regex.Escape(Item.Value));
              if (fMatchTextRule == MatchTextRule.Exact || fMatchTextRule == MatchTextRule.EndsWith)
                sb.Append("$");
              sb.Append(")");
              bFirst = false;
            }
         }
         // With no items, or only empty ones, Expression becomes an empty string.
         Expression = sb.ToString();
      }

      /// <summary>
      /// Is used to evaluate this validator on the server.
      /// </summary>
      /// <returns></returns>
      override public bool CanEvaluate()
      {
         // Server evaluation needs the base check plus either at least one item or an already
         // built Expression. That Expression covers the case where only a DataSource was set and
         // OnPrepareProperties has already filled the pattern.
         return (fItems.Count > 0 || Expression.Length > 0) && base.CanEvaluate();
      }

      /// <summary>
      /// Places items from the datasource into the Items collection.
      /// This adds to the items, it does not clear it first.
      /// </summary>
      virtual public void AppendDataSourceToItems() 
      {
         // A null result, such as when no DataSource is set, adds nothing.
         System.Collections.IEnumerable list = Globals.GetResolvedDataSource(DataSource, DataMember);
         if (list != null)
         {
            foreach (Object o in list)
            {
               // String items are added as they are, and DataTextField is ignored for them.
               if (o is string)
                  Items.Add(new CompareToStringsItem((string)o));
               else if(DataTextField.Length > 0) 
               {
                  // Reads the named property of the data item. Null and DBNull values are skipped,
                  // and any other value is added through ToString.
                  Object oValue = DataBinder.GetPropertyValue(o, DataTextField);
                  if(oValue != null && oValue != DBNull.Value)
                     Items.Add(new CompareToStringsItem(oValue.ToString()));
               }
               else
                  throw new DESException(this.GetName() + "DataTextField must be assigned unless the DataSource only contains strings.");
            }
         }
      }

      /// <summary>
      /// Describe the condition.
      /// </summary>
      /// <returns> </returns>
      protected override string DescribeBody()
      {
         // The checks go from most to least specific: populated Items first, then any data binding
         // setting, and finally a hint that neither has been set up.
         if (fItems.Count > 0)
            return DescribeControlToEvaluate() + " matches one string from Items. (Items.Count= " + fItems.Count + ")";
         if (fDataSource != null || fDataMember.Length > 0 || fDataTextField.Length > 0)
            return DescribeControlToEvaluate() + " matches one string from the DataSource.";
         return DescribeControlToEvaluate() + " matches to a string. The Items or DataSource properties must be setup.";
      }

      /// <summary>
      /// Copy the contents of a BaseCondition into this instance.
      /// </summary>
      /// <param name="pSource">BaseCondition</param>
      public override void CopyFrom(BaseCondition pSource)
      {
         // pSource is cast to CompareToStringsCondition, so passing another condition type throws
         // InvalidCastException after the base has already copied its part.
         base.CopyFrom(pSource);
         DataMember = ((CompareToStringsCondition)pSource).DataMember;
         // The data source object is shared with the source condition, while Items below is
         // copied.
         DataSource = ((CompareToStringsCondition)pSource).DataSource;
         DataTextField = ((CompareToStringsCondition)pSource).DataTextField;
         MatchTextRule = ((CompareToStringsCondition)pSource).MatchTextRule;
         // Clone builds a new collection of new CompareToStringsItem objects, so editing the
         // copy's strings leaves the source untouched.
         fItems = (CompareToStringsCollection)((CompareToStringsCondition)pSource).Items.Clone();
      }

      #endregion
   }
}
