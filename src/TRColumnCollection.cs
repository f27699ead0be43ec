/*
 * Stores the columns of a formatter as an ArrayList whose Add accepts only BaseTRColumn instances.
 * The collection keeps the formatter given to its constructor and hands it to each column that Add
 * stores. Any other object passed to Add is refused with an ArgumentException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
    /// <summary>
    /// This class holds a collection of TRColumn subclasses.
    /// </summary>
    [TypeConverter(typeof(TRColumnCollectionConverter)),
    Editor(typeof(TRColumnCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public class TRColumnCollection : ArrayList
    {
        #region Properties
        /// <summary>
        /// Set only in the constructor and read-only through Owner, so every column added through
        /// Add gets this same formatter.
        /// </summary>
        protected BaseSpecialDatesFormatter fOwner;
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public BaseSpecialDatesFormatter Owner
        {
            get
            {
                return fOwner;
            }
        }
        #endregion
        #region Constructors And Destructors
        public TRColumnCollection(BaseSpecialDatesFormatter pOwner) : base()
        {
            fOwner = pOwner;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Allow only TRColumn class instances in this collection
        /// </summary>
        /// <param name="pObject"></param>
        /// <returns></returns>

        public override int Add(object pObject)
        {
            // The owner is assigned before base.Add stores the column, so a column is never in the
            // list without its formatter. Other types are refused, and the exception message names
            // the rejected type.
            if (pObject is BaseTRColumn)
            {
                ((BaseTRColumn)pObject).SetOwner(this.fOwner);
                return base.Add(pObject);
            }
            else
                throw new ArgumentException("Cannot pass in an object of type " + pObject.GetType().Name);
        }

        #endregion
    }
}
