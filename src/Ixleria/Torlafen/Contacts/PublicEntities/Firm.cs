/*
 * A firm built either empty, with three blank BasicFirm placeholders, or from a contact DataSet
 * whose subordinate-headquarters table supplies its firms. HQs merges the centers and the firms
 * into one array.
 */
using System.Collections;
using System.Data;
using Ixleria.Core;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary> 
	/// Serves as direct representation of the corresponding Database table.
    /// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class Firm : Center, IFirm, IKeyEntity
	{
		protected IBasicFirm[] firms;


		#region Constructors

		protected internal Firm():base()
		{
			firms = new IBasicFirm[3];
			
			IBasicFirm firm = new BasicFirm();
			firms[0] = firm;

			firm = new BasicFirm();
			firms[1] = firm;

			firm = new BasicFirm();
			firms[2] = firm;
		}

		/// <summary>
		/// The base constructor runs first on the same DataSet. The subordinate table is then
		/// looked up by SubOrdinatedHQsToHQDataTableName and converted by Contact.GetFirms.
		/// </summary>
		protected internal Firm(DataSet contactDataSet):base(contactDataSet)
		{
			DataTable subOrdinatedFirmsToHQs = contactDataSet.Tables[SubOrdinatedHQsToHQDataTableName];
			
			firms = Contact.GetFirms(subOrdinatedFirmsToHQs);
		}
		#endregion

        #region Public Properties

        /// <summary>
        /// For a firm, the category is simply its name.
        /// </summary>
        override public string Category
        {
            get
            {
                return this.Name;
            }
        }

        public IBasicFirm[] Firms
        {
            get
            {
                return firms;
            }
        }

        /// <summary>
        /// Centers come first, followed by firms. AddRange throws ArgumentNullException if either
        /// list is null, and ToArray throws InvalidCastException if an element is not an
        /// IBasicHeadQuarters.
        /// </summary>
        override public IBasicHeadQuarters[] HQs
        {
            get
            {
                ArrayList all = new ArrayList();

                all.AddRange(this.Centers);
                all.AddRange(this.Firms);

                return (IBasicHeadQuarters[])all.ToArray(typeof(IBasicHeadQuarters));
            }
        }
        
        #endregion
    }
}
