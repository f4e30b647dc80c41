using System;
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
    /// <summary>
    /// The SuperListingControlItemsDeleteEventArgs class represents the arguments of the SuperListingControlItemsDelete event.
    /// </summary>
    public class SuperListingControlItemsDeleteEventArgs : EventArgs
    {
        /// <summary>
        /// Both arrays stay null unless the constructor is given them, so handlers should check for
        /// null before reading either one.
        /// </summary>
        private readonly object[] _PrimaryKeyValues = null;
        private readonly object[] _DataSourceObjectItems = null;

        /// <summary>
        /// Constructor method
        /// </summary>
        public SuperListingControlItemsDeleteEventArgs(object[] primaryKeyValues, object[] dataSourceObjectItems)
        {
            // The arrays are stored as given, not copied, so changes the raiser or a handler makes
            // to them show through both properties.
            _PrimaryKeyValues = primaryKeyValues;

            // Nothing enforces that this array lines up index by index with the primary key array
            // or has the same length.
            _DataSourceObjectItems = dataSourceObjectItems;
        }

        /// <summary>
        /// The PrimaryKeyValues property gets the primary key values of the deleted items.
        /// </summary>
        public object[] PrimaryKeyValues
        {
            get { return _PrimaryKeyValues; }
        }

        /// <summary>
        /// The DataSourceObjectItems property gets the deleted data source objects.
        /// </summary>
        public object[] DataSourceObjectItems
        {
            get { return _DataSourceObjectItems; }
        }
    }
}
