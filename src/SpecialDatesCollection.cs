using System.ComponentModel;
using System.Collections;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// Represents the collection of SpecialDate objects assigned to SpecialDates, which assigns such objects to DESCalendar.
	/// SpecialDates can also access it. SpecialDates creates it and can add and remove SpecialDate objects already in the collection.
	/// </summary>
  [Editor( typeof( SpecialDatesCollectionEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  [TypeConverter(typeof(SpecialDatesCollectionConverter))]
	public class SpecialDatesCollection : ArrayList
	{
		/// <summary>
		/// Construct a SpecialDatesCollection and assigned its owner, the SpecialDates class, to it.
		/// </summary>
    /// <param name="pOwner">The SpecialDates object that that has this collection assigned to its SpecialDatesCollection property.</param>
		public SpecialDatesCollection (SpecialDates pOwner)
		{
			// Every object passed to Add has its Owner set to this value.
			fOwner = pOwner;
		}

    /// <summary>
    /// The SpecialDates object that has this SpecialDatesCollection as its SpecialDatesCollection property.
		/// Changes to SpecialDatesCollection are automatically reflected in SpecialDates.
    /// </summary>
    public SpecialDates fOwner;

    /// <summary>
    /// Lookup index for single dates, keyed by the StartDate DateTime itself. It runs alongside the
    /// list and must be kept in step by Add, Remove and Clear.
    /// </summary>
    protected Hashtable fSpecialSingleDates = new Hashtable();
    /// <summary>
    /// Lookup index for ranges, keyed by the string built in GetDateRangeKey.
    /// </summary>
    protected Hashtable fSpecialDateRange = new Hashtable();

    protected string GetDateRangeKey(DateTime pStart, DateTime pEnd)
    {
      // Only the date parts go into the key, written in the current culture's short date format,
      // so times of day are ignored. Example: 3/1 to 3/5 gives "3/1/2024|3/5/2024" under en-US.
      return pStart.ToShortDateString() + "|" + pEnd.ToShortDateString();
    }

    /// <summary>
    /// Use this method to add an object representing a date on the calendar.
    /// </summary>
    /// <param name="pObject">The object to add to the collection. It must inherit from BaseSpecialDate.</param>
    /// <returns>The index of the object in the collection.</returns>
    public override int Add(Object pObject)
    {
      // Non-BaseSpecialDate objects throw, so the list only ever holds special dates added through
      // this method.
      if (pObject is BaseSpecialDate)
      {
        ((BaseSpecialDate)pObject).Owner = fOwner;
        // Hashtable.Add throws ArgumentException on a duplicate key. The catch swallows it, so the
        // first object keeps the index entry and the duplicate is still appended to the list.
        try
        {
          if (pObject is SpecialSingleDate)
            fSpecialSingleDates.Add ( ( (SpecialSingleDate)pObject).StartDate, pObject);
          if (pObject is SpecialDateRange)
            fSpecialDateRange.Add(GetDateRangeKey(((SpecialDateRange)pObject).StartDate, ((SpecialDateRange)pObject).EndDate), pObject);
        }
        catch (ArgumentException)
        {
          // blank out. This is how to handle the case where the developer accidently adds a duplicate SpecialSingleDate and SpecialDateRange objects.
        }

        // The object is added to the list whether or not it got an index entry.
        return base.Add(pObject);
      }
      else
        throw new ArgumentException("Cannot pass in an object of type " + pObject.GetType().Name);
    }
    /// <summary>
    /// Removes all objects from the collection. This new version clears the specialized Hash tables too.
    /// </summary>
    public override void Clear()
    {
      // The list and both indexes are cleared together so that Find methods never return an object
      // that is no longer in the list.
      base.Clear ();
      fSpecialSingleDates.Clear();
      fSpecialDateRange.Clear();
    }
    /// <summary>
    /// Removes the object from the collection, based on its identity.
    /// </summary>
    /// <param name="pValue">The object to remove</param>
    public override void Remove(Object pValue)
    {
      // The index entries are removed by key, not by identity, so removing a duplicate also drops
      // the entry that pointed to the first object with that key.
      base.Remove (pValue);
      if (pValue is SpecialSingleDate)
        fSpecialSingleDates.Remove(((SpecialSingleDate)pValue).StartDate);
      if (pValue is SpecialDateRange)
        fSpecialDateRange.Remove(GetDateRangeKey(((SpecialDateRange)pValue).StartDate, ((SpecialDateRange)pValue).EndDate));
    }

    /// <summary>
    /// Returns the SpecialSingleDate object focused on the specified date.
    /// </summary>
    /// <param name="pDate">The date to match</param>
    /// <returns>SpecialSingleDate with StartDate matching pDate, null if not found.</returns>
    public virtual SpecialSingleDate FindSpecialSingleDate(DateTime pDate)
    {
      // The lookup uses the date with time removed. It only matches a single date whose StartDate
      // was stored with a midnight time.
      return (SpecialSingleDate)fSpecialSingleDates[pDate.Date];
    }
    /// <summary>
    /// Returns the SpecialDateRange object focused on the specified range of dates.
    /// </summary>
    /// <param name="pStartDate">The StartDate to match</param>
    /// <param name="pEndDate">The EndDate to match</param>
    /// <returns>SpecialDateRange with StartDate and EndDate matching the arguments. null if not found.</returns>
    public virtual SpecialDateRange FindSpecialDateRange(DateTime pStartDate, DateTime pEndDate)
    {
      // Times of day in the arguments do not affect the match because the key holds only the date
      // parts.
      return (SpecialDateRange)fSpecialDateRange[GetDateRangeKey(pStartDate, pEndDate)];
    }

	}
}
