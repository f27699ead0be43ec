namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Stores the rule configuration per SQLDetectionLevel.
	/// This is stored inside a builtin Hashtable, to map a SQLDetectionLevel
	/// to its rule.
	/// </summary>
	public class DetectionLevelRules
	{
		/// <summary>
		/// This rule applies to this SQLDetectionLevel
		/// </summary>
		protected SQLDetectionLevel fSQLDetectionLevel;
		/// <summary>
		/// If the weight of the error is equal or greater to this
		/// value, the attack is verified.
		/// </summary>
		protected int fTotalWeightTolerance;
		/// <summary>
		/// The SQL Injection has to have found TotalWeightThreshold
		/// values. The combined total of their weights has to be
		/// less than this value for it to be an attack.
		/// </summary>
		protected int fCombinedWeightTolerance;
		/// <summary>
		/// If a core keyword is seen within CombinedWeightTolerance of a database keyword 
		/// (like -- or ;), then its an attack.
		/// This is the weight of that database keyword.
		/// </summary>
		protected int fDatabaseElementWeight;
		/// <summary>
		/// The attack has to have at least one Database Element (--, ', *, /* or ;).
		/// These are counted and the count is compared to this minimum.
		/// </summary>
		protected int fMinDatabaseElements;
		/// <summary>
		/// If a core keyword is seen within CombinedWeightTolerance of the specified
		/// SQL function (like char()),
		/// then this is the weight of that SQL function.
		/// </summary>
		protected int fSQLFunctionWeight;
		/// <summary>
		/// How many elements need to be found to have an attack
		/// if neither the TotalWeightTolerance or the CombinedWeightTolerance rules have been met.
		/// </summary>
		protected int fMinElementsFound;
		/// <summary>
		/// How far from the beginning of the checked field to look for matches to the
		/// custom expressions.
		/// </summary>
		protected int fLimitSearchLength;
		/// <summary>
		/// RegExp: when true, the attack must begin with a lead quote that is the first character
		/// of the field.
		/// </summary>
		protected bool fRequireLeadQuote;
		/// <summary>
		/// RegExp: When true, -- and /* must abut a word character or another comment.
		/// </summary>
		protected bool fAllowSQLComment;

		/// <summary>
		/// Constructor. Since its a secured defense, all fields are required.
		/// </summary>
		public DetectionLevelRules(SQLDetectionLevel pSQLDetectionLevel, int pTotalWeightTolerance, int pCombinedWeightTolerance, int pDatabaseElementWeight, int pMinDatabaseElements, int pSQLFunctionWeight, int pMinElementsFound, int pLimitSearchLength, bool pRequireLeadQuote, bool pAllowSQLComment)
		{
			// No range checks are made here; every value is stored as given, so a negative
			// tolerance or length is accepted.
			this.SQLDetectionLevel = pSQLDetectionLevel;
			TotalWeightTolerance = pTotalWeightTolerance;
			CombinedWeightTolerance = pCombinedWeightTolerance;
			DatabaseElementWeight = pDatabaseElementWeight;
			MinDatabaseElements = pMinDatabaseElements;
			SQLFunctionWeight = pSQLFunctionWeight;
			MinElementsFound = pMinElementsFound;
			LimitSearchLength = pLimitSearchLength;
			RequireLeadQuote = pRequireLeadQuote;
			AllowSQLComment = pAllowSQLComment;
		}

		#region properties
		public SQLDetectionLevel SQLDetectionLevel
		{
			get { return this.fSQLDetectionLevel; }
			set { this.fSQLDetectionLevel = value; }
		}

		public int TotalWeightTolerance
		{
			get { return this.fTotalWeightTolerance; }
			set { this.fTotalWeightTolerance = value; }
		}

		public int CombinedWeightTolerance
		{
			get { return this.fCombinedWeightTolerance; }
			set { this.fCombinedWeightTolerance = value; }
		}

		public int DatabaseElementWeight
		{
			get { return this.fDatabaseElementWeight; }
			set { this.fDatabaseElementWeight = value; }
		}

		public int MinDatabaseElements
		{
			get { return this.fMinDatabaseElements; }
			set { this.fMinDatabaseElements = value; }
		}

		public int SQLFunctionWeight
		{
			get { return this.fSQLFunctionWeight; }
			set { this.fSQLFunctionWeight = value; }
		}

		public int MinElementsFound
		{
			get { return this.fMinElementsFound; }
			set { this.fMinElementsFound = value; }
		}

		public int LimitSearchLength
		{
			get { return this.fLimitSearchLength; }
			set { this.fLimitSearchLength = value; }
		}

		public bool RequireLeadQuote
		{
			get { return this.fRequireLeadQuote; }
			set { this.fRequireLeadQuote = value; }
		}
		public bool AllowSQLComment
		{
			get { return this.fAllowSQLComment; }
			set { this.fAllowSQLComment = value; }
		}
				
		#endregion
	}
}
