using System.Collections;
using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// A collection of TimeRow objects.
	/// </summary>
	public class TimeRowCollection : ArrayList
	{
		/// <summary>
		/// Only ever increases, even across Insert, so fAddPosition gives every row a distinct
		/// position in the order the rows were added.
		/// </summary>
		protected int fAddCounter;

		/// <summary>
		/// Adds a TimeRow object to the collection.
		/// </summary>
		/// <param name="pValue">The TimeRow to add.</param>
		/// <returns>The index of the added TimeRow.</returns>
		public override int Add(object pValue)
		{
			if (pValue is TimeRow)
			{
				((TimeRow)pValue).fAddPosition = fAddCounter++;
				return base.Add(pValue);
			}
			else
				if ( pValue == null )
				throw new ArgumentException("Cannot add null.");
			else
				throw new ArgumentException("Must only add GarlaNia.DES.TimeRows objects. You are adding [" + pValue.GetType() + "].");
		}
		/// <summary>
		/// Inserts a TimeRow object to the collection.
		/// </summary>
		/// <param name="pIndex">The position where the TimeRow is inserted.</param>
		/// <param name="pValue">The TimeRow to insert.</param>
		public override void Insert(int pIndex, object pValue)
		{
			if (pValue is TimeRow)
			{
				((TimeRow)pValue).fAddPosition = fAddCounter++;
				base.Insert(pIndex, pValue);
			}
			else
				if(pValue == null)
				throw new ArgumentException("Cannot add null.");
			else
				throw new ArgumentException("Must only add GarlaNia.DES.TimeRows objects. You are adding [" + pValue.GetType() + "].");
		}
		/// <summary>
    /// Locates a TimeRow object based on its Time. The Time uses equality to match.
		/// </summary>
		/// <param name="pTime">TimeSpan value to match.</param>
    /// <param name="pMatchIndex">Parameter to find multiple matches. Use 0 to start.</param>
		/// <returns>The matched TimeRow. Returns null if no match found.</returns>
		public virtual TimeRow FindByTime(TimeSpan pTime, int pMatchIndex)
		{
			if (pMatchIndex < 0)
				throw new ArgumentException("Must be 0 or higher", "pMatchIndex");

      // Counts matches already skipped. pMatchIndex 1 returns the second row whose Time equals
      // pTime, in list order.
      int currMatchIndex = 0;
			foreach ( TimeRow tr in this)
			{
				if ((tr.Time == pTime))
        {
          if (currMatchIndex == pMatchIndex)
            return tr;
          else
            currMatchIndex++;
        }
			}

			return null;
		}

		/// <summary>
		/// Locates a TimeRow object by a custom value held in the Values hashtable.
		/// The Hashtable value uses equality to match. 
		/// </summary>
    /// <param name="pTokenName">The token name to use as the key.</param>
		/// <param name="pValue">The value to locate.</param>
    /// <param name="pMatchIndex">Parameter to find multiple matches. Use 0 to start.</param>
		/// <returns>The matched TimeRow. Returns null if no match found.</returns>
		public virtual TimeRow FindByValue(string pTokenName, Object pValue, int pMatchIndex)
		{
			if (pMatchIndex < 0)
				throw new ArgumentException("Must be 0 or higher", "pMatchIndex");

      int currMatchIndex = 0;
      Object v;
			foreach (TimeRow tr in this)
			{
				// A null token name matches no row. Rows that lack the token are skipped.
				v = (pTokenName != null) ? tr.Values[pTokenName] : null;
				if (v != null)
        {
          // Object.Equals is used, so boxed types must match. An int 5 does not equal a long 5.
          if ( pValue.Equals( v ) )
          {
            if (currMatchIndex == pMatchIndex)
              return tr;
            else
              currMatchIndex++;
          }
        }

			}

			return null;
		}

	}
}
