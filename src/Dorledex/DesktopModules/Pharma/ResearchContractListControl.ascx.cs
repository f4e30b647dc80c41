/*
 * Lists the research contracts that are not deleted in a new-version super listing control and
 * offers new, edit and delete actions, each of which ends in a redirect. The listing pulls its
 * rows through the RebindSLC handler, which reads the cached DataSource property. It also asks the
 * property-not-found handler for each contract's edit link, while OnInit wires all handlers before
 * the page loads.
 */
namespace Dorledex.DesktopModules.Pharma
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using ASPNetPortal;
	using Dorledex.Components;
	using Dorledex.Components.UserControls;
	using Dorledex.Components.UserControls.SLC;
	using Dorledex.DesktopModules.Pharma.Researches;
	using Functions = Dorledex.Components.Functions;

	using global::Pharma.Services;
	using global::Pharma.Entities;

	/// <summary>
	///	Control for managing Research contracts.
	/// </summary>
	public class ResearchContractListControl : PortalModuleControl
	{
		protected SLCNewVersion ListContractsSLC;
		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ButtonNewContract;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ButtonEditContract;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ButtonDeleteContract;


		ResearchContract[] _DataSource = null;
		private ResearchContract[] DataSource
		{
			get
			{
				// While the control is hidden, an empty array is returned and nothing is cached,
				// so the service is queried only for a visible control and at most once per
				// instance.
				if(Visible)
				{
				if(_DataSource != null)
					return _DataSource;

					_DataSource = ResearchServices.GetNonDeletedContracts(false);

					return _DataSource;
				}
					return new ResearchContract[0];

			}
		}

		#region event handlers
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		private object ListContractsSLC_RebindSLC(object sender, EventArgs e)
		{
			return DataSource; 

		}

		private object ListContractsSLC_PropertyNotFound(object sender, SuperListingControlPropertyNotFoundEventArgs e)
		{
			// Property names are matched case-insensitively; only urltocontract is handled, and it
			// yields the edit page URL for the row's primary key.
			if(e.PropertyName.ToLower() == "urltocontract")
			{
				ResearchContract researchContract = (ResearchContract)e.DataSourceObjectItem;
				return ResearchesContractEdit.GetRedirectURL(researchContract.PrimaryKey);
			}
			else
				return null;
		}

		private void DeleteContract_Click(object sender, DataGridCommandEventArgs e)
		{
			bool result = false;
			// The row's primary key is read from a label named pk in the grid item; int.Parse
			// throws if that text is not a whole number.
			Label researchContractPK = (Label)e.Item.FindControl("pk");
			int researchContractID = int.Parse(researchContractPK.Text);

			result = ResearchServices.DeleteContract(researchContractID);
			// A failed delete registers a browser alert and stays on the page; a successful one
			// reloads the list page, and the true argument ends the current response.
			if (!result)
				this.Page.RegisterStartupScript("saveErr", "<script>alert('Smlouvu nelze smazat.')</script>");			
			else
			{
				_DataSource = null; //force reload data
				Response.Redirect(ResearchContractList.GetRedirectURL(), true);
			}
		}

		private void ButtonNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect(ResearchesContractEdit.GetRedirectURL(), true);
		}

		private void ButtonEditContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only the first selected item is used; with nothing selected, the click does nothing.
			if(ListContractsSLC.SelectedDataSourceObjectItems.Length>0)
			{
				ResearchContract researchContract = (ResearchContract)ListContractsSLC.SelectedDataSourceObjectItems[0];

				if(researchContract!=null)
				{
					Response.Redirect(ResearchesContractEdit.GetRedirectURL(researchContract.PrimaryKey), true);			
				}
			}
		}

		private void ButtonDeleteContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ListContractsSLC.SelectedDataSourceObjectItems.Length>0)
			{
				ResearchContract researchContract = (ResearchContract)ListContractsSLC.SelectedDataSourceObjectItems[0];

				if(researchContract!=null)
				{
					int id_ResearchContract = researchContract.PrimaryKey;
					ResearchServices.DeleteContract(id_ResearchContract);
					_DataSource = null; //force reload data
					Response.Redirect(ResearchContractList.GetRedirectURL(), true);			
				}
			}		
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// Moves the function panel's buttons into the listing's other-functions area so that
			// they render as part of the listing.
			Functions.AddControlsToChildControlsCollection(this.ListContractsSLC.OtherFunctions, this.FunctionPanel);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.ListContractsSLC.RebindSLC += new SLCNewVersion.BindSLCEventHandler(this.ListContractsSLC_RebindSLC);
			this.ListContractsSLC.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(ListContractsSLC_PropertyNotFound);
			this.ListContractsSLC.InnerDataGridForSuperListing.DeleteCommand += new DataGridCommandEventHandler(DeleteContract_Click);
			ButtonNewContract.Click +=new System.Web.UI.ImageClickEventHandler(ButtonNewContract_Click);
			ButtonEditContract.Click +=new System.Web.UI.ImageClickEventHandler(ButtonEditContract_Click);
			ButtonDeleteContract.Click +=new System.Web.UI.ImageClickEventHandler(ButtonDeleteContract_Click);
			ButtonDeleteContract.Attributes.Add("onclick", @"ConfirmDeletion()");
		}
		#endregion

	}
}
