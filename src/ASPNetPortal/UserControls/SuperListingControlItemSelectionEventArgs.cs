using System.Data;
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
    /// <summary>
    /// The SuperListingControlItemSelectionEventArgs class represents the arguments of the SuperListingControlItemSelection event.
    /// </summary>
    public class SuperListingControlItemSelectionEventArgs : SuperListingControlItemEventArgs
    {
        /// <summary>
        /// A false value covers both a fresh selection and the default when nothing sets it.
        /// </summary>
        private readonly bool _IsItemDeselected = false;

        /// <summary>
        /// Constructor method
        /// </summary>
        public SuperListingControlItemSelectionEventArgs(object primaryKeyValue, DataRow selectedDataRow, object dataSourceObjectItem, bool isItemDeselected) 
            : base(primaryKeyValue, selectedDataRow, dataSourceObjectItem)
        {
            // One event type reports both directions, and this flag is the only thing that tells
            // selection from deselection.
            _IsItemDeselected = isItemDeselected;
        }

        /// <summary>
        /// Gets whether the selected item is deselected.
        /// </summary>
        public bool IsItemDeselected
        {
            get { return _IsItemDeselected; }
        }
    }
}
