using System;

namespace GarlaNia.DES
{
	/// <summary>
  /// ReviewSpecialDatesEventArgs is THE EventArgs class hold info sent to the
  /// SpecialDatesEvents.ReviewSpecialDates event.
	/// </summary>
	public class ReviewSpecialDatesEventArgs : System.EventArgs
	{
    /// <summary>
    /// This is exposed read-only through xItem and set only by the constructor.
    /// </summary>
    internal protected BaseSpecialDate fItem;

    /// <summary>
    /// Simple constructor
    /// </summary>
    public ReviewSpecialDatesEventArgs()
    {
    }

    /// <summary>
    /// Constructor used by the DES implementation of SpecialDates EventArgs classes
    /// </summary>
    public ReviewSpecialDatesEventArgs(BaseSpecialDate pBSD)
    {
      fItem = pBSD;
    }

    /// <summary>
    /// Holds a reference to the Special Date that is reviewing.
    /// </summary>
		public BaseSpecialDate xItem
		{
			get { return this.fItem; }
		}
	}
}
