/*
 * Web service that hands resource and sub-resource lookups from ResourceServices to callers as
 * plain strings. The two list methods turn each DataTable row into a two-element pair of its
 * id_item and value columns. The single lookup returns the first row's id_item as text. Every
 * method catches its own failures and answers with an empty array or empty string instead of a
 * SOAP fault, so callers cannot tell a bad id from an empty result.
 */
namespace ASPNetPortal.WebService.Resource
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.Services;
	using Talteria.CRM.Core.Services;
	using Talteria.CRM.Core.Entities.Resource.ResourcePlanning;
	using Ixleria.Torlafen.Services;

	/// <summary>
	/// Summary description for Resource.
	/// </summary>
	public class Resource : System.Web.Services.WebService
	{
		public Resource()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		[WebMethod]
		public string[][] GetSubResourcesForResourceCRM( string idResource )
		{
            try
            {
                // The id may arrive URL-encoded. After decoding, int.Parse throws on anything
                // non-numeric, and the catch turns that into an empty array.
                idResource = HttpUtility.UrlDecode(idResource);

				DataTable dt = Pharma.Services.ResourceServices.DBGetSubResourcesForResource(int.Parse(idResource));
                // The array is sized from the row count, and index i advances once per row, so
                // every slot gets filled. A table with no rows yields a zero-length array.
                string[][] returnValue = new string[dt.Rows.Count][];

                int i = 0;
                foreach (DataRow item in dt.Rows)
                {
                    returnValue[i] = new string[2] { item["id_item"].ToString(), item["value"].ToString() };
                    i++;
                }

                return returnValue;
            }
            catch { return new string[0][]; }
        }

		[WebMethod]
		public string[][] GetSubResourcesCRM()
		{
            try
            {
				DataTable dt = Pharma.Services.ResourceServices.DBGetSubResources();
                string[][] returnValue = new string[dt.Rows.Count][];

                int i = 0;
                foreach (DataRow item in dt.Rows)
                {
                    returnValue[i] = new string[2] { item["id_item"].ToString(), item["value"].ToString() };
                    i++;
                }

                return returnValue;
            }
            catch { return new string[0][]; }
		}

		[WebMethod]
		public string GetResourceForSubResourceCRM( string idSubResource )
		{
            try
            {
				DataTable dt = Pharma.Services.ResourceServices.DBGetResourceForSubResource(int.Parse(idSubResource));
                // Only the first row is read. With no rows the indexer throws, and the method
                // returns an empty string.
                int id = Convert.ToInt32(dt.Rows[0]["id_item"]);
                return string.Format("{0}", id);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Write(ex.Message);
				return string.Empty;
			}
		}
  }
}
