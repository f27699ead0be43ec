/*
 * Groups time rows by calendar date and keeps the rows for each date in token-sorted lists.
 * FinalizedTimeRowsByDate holds one date and files each BaseSpecialDate's rows into a selectable
 * or an unselectable SortedTimeRowCollection. FinalizedTimeRowsCollection holds these per-date
 * groups in an AutoSortArrayList, and FindByDate looks a group up by date alone.
 * SortedTimeRowCollection sorts by a primary and a secondary token, or leaves the rows unsorted
 * when the primary token is empty.
 */
using System.Collections;
using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// Provides a single object that will compare itself for sorting using the DateTime object fDate.
	/// </summary>
	internal class FinalizedTimeRowsByDate : IComparable
	{
		public DateTime fDate;
		/// <summary>
		/// Both lists stay null until AddTimeRows first needs them, so readers must check for null.
		/// </summary>
		public SortedTimeRowCollection fSelectableTimeRows;
		public SortedTimeRowCollection fUnselectableTimeRows;
		public string fPrimarySortToken = "";
		public string fSecondarySortToken = "";
		
		public FinalizedTimeRowsByDate (DateTime pDate)
		{
			fDate = pDate;
		}
		public FinalizedTimeRowsByDate (DateTime pDate, string pPrimarySortToken, string pSecondarySortToken)
		{
			fDate = pDate;
			fPrimarySortToken = pPrimarySortToken;
			fSecondarySortToken = pSecondarySortToken;
		}

		public void AddTimeRows (BaseSpecialDate pBSD)
		{
			SortedTimeRowCollection stc = null;
			// Selectable and Suggested rows share the selectable list, and every other state goes
			// to the unselectable list.
			if ( pBSD.Selectable == SelectableState.Selectable || pBSD.Selectable == SelectableState.Suggested)
			{
				
				if (fSelectableTimeRows == null)
        {
          fSelectableTimeRows = new SortedTimeRowCollection(fPrimarySortToken,fSecondarySortToken);
          // Duplicates are allowed so that rows with equal sort values are all kept and none is
          // dropped.
          fSelectableTimeRows.DuplicatesMode = AutoSortDuplicatesMode.Allow;
        }
        stc = fSelectableTimeRows;
			}
			else
			{
				if (fUnselectableTimeRows == null)
        {
					fUnselectableTimeRows = new SortedTimeRowCollection(fPrimarySortToken, fSecondarySortToken);
          fUnselectableTimeRows.DuplicatesMode = AutoSortDuplicatesMode.Allow;
        }
        stc = fUnselectableTimeRows;
			}
			foreach(TimeRow tr in pBSD.Rows)
				stc.Add(tr);
		}

		#region IComparable Members

		/// <summary>
		/// Only fDate is compared, so two groups for the same date compare as equal (0) whatever
		/// their rows or tokens.
		/// </summary>
		int IComparable.CompareTo(object pOther)
		{
			if (this.fDate < ((FinalizedTimeRowsByDate)pOther).fDate)
				return -1;
			else
				if (this.fDate > ((FinalizedTimeRowsByDate)pOther).fDate)
				return 1;
			else
				return 0;
		}


		#endregion
	}

	/// <summary>
	/// A collection of FinalizedTimeRowsByDate objects.
	/// </summary>
	internal class FinalizedTimeRowsCollection : AutoSortArrayList
	{
		public override int Add(Object pObj)
		{
			if (pObj is FinalizedTimeRowsByDate)
				return base.Add(pObj);

			throw new ArgumentException("Add only FinalizedTimeRowsByDate.");
		}
		/// <summary>
		/// A single probe object is reused for every lookup, and each call overwrites its fDate
		/// before IndexOf.
		/// </summary>
		private FinalizedTimeRowsByDate fFTR;
		public FinalizedTimeRowsByDate FindByDate(DateTime pDate)
		{
			if (fFTR == null)
				fFTR = new FinalizedTimeRowsByDate(pDate);
			else
				fFTR.fDate = pDate;

			int i = IndexOf(fFTR);
			// IndexOf gives -1 when no group matches, so the method returns null.
			if (i > -1)
				return (FinalizedTimeRowsByDate)this[i];
			return null;
		}
	}
	internal class SortedTimeRowCollection : AutoSortArrayList
	{
		private string fPrimarySortToken = "";
    /// <summary>
    /// The name of the token to sort by first. If this is string.Empty, this class will not sort.
    /// </summary>
    public string PrimarySortToken
    {
      get { return fPrimarySortToken; }
      set { fPrimarySortToken = value; }
    }
    [Obsolete ("New property name: PrimarySortToken. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public string xPrimarySortToken
    {
      get { return PrimarySortToken; }
      set { PrimarySortToken = value; }
    }

		private string fSecondarySortToken = "";
    /// <summary>
    /// The name of the token to sort by second if there is a tie in the Primary sort. This is ignored if string.Empty.
    /// </summary>
    public string SecondarySortToken
    {
      get { return fSecondarySortToken; }
      set { fSecondarySortToken = value; }
    }
    [Obsolete ("New property name: SecondarySortToken. This name still works.")]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public string xSecondarySortToken
    {
      get { return SecondarySortToken; }
      set { SecondarySortToken = value; }
    }


		public SortedTimeRowCollection(string pPrimarySortToken, string pSecondarySortToken)
		{
			PrimarySortToken = pPrimarySortToken;
			SecondarySortToken = pSecondarySortToken;
			// When the primary token is empty, no comparer is set and AutoSort is turned off, so
			// the secondary token is stored but not used for sorting.
			if (pPrimarySortToken.Length > 0)
				IComparer = new SortedTimeRowValueComparer(pPrimarySortToken, pSecondarySortToken);
			else
				AutoSort = false;
		}

		public void AddRows(TimeRowCollection pRows)
		{
			// Each row goes through Add, so it is placed according to the collection's sort
			// settings.
			foreach (TimeRow tr in pRows)
				this.Add(tr);
		}
	}
}
