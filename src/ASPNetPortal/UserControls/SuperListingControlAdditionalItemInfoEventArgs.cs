using System.Data;
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
    /// <summary>
    /// The SuperListingControlAdditionalItemInfoEventArgs class represents the arguments of the SuperListingControlAdditionalItemInfo event.
    /// </summary>
    public class SuperListingControlAdditionalItemInfoEventArgs : SuperListingControlItemEventArgs
    {
        /// <summary>
        /// The cell is held by reference, so controls a handler adds to it land in the cell the
        /// raiser passed in.
        /// </summary>
        private readonly TableCell _AdditionalItemInfoTableCell = null;

        /// <summary>
        /// Constructor method
        /// </summary>
        public SuperListingControlAdditionalItemInfoEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem, TableCell additionalItemInfoTableCell) 
            : base(primaryKeyValue, selectedDataRow, dataSourceObjectItem)
        {
            // A null cell is accepted here, and the property would then return null.
            _AdditionalItemInfoTableCell = additionalItemInfoTableCell;
        }

        /// <summary>
        /// The AdditionalItemInfoTableCell gets an additional item info TableCell object.
        /// </summary>
        public TableCell AdditionalItemInfoTableCell
        {
            get { return _AdditionalItemInfoTableCell; }
        }
    }
}
