/*
 * Records a new customer and opens a business opportunity for it. On the first request the source
 * drop-down is bound to the active business sources. On send, a non-blank firm name creates a firm
 * plus a person whose Id_PrimaryHQ points to it; otherwise a single firm named after the person is
 * created. Each created contact gets a UserField row with a generated code, and the opportunity is
 * always created against the firm. Afterwards the input table is hidden and the thank-you label
 * shown.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;
using NullableDateTime = Ixleria.Torlafen.Contacts.Support.NullableDateTime;
using NullableGuid = Ixleria.Torlafen.Contacts.Support.NullableGuid;

using ASPNetPortal; 

namespace TALTERIA.CRM.Dorledex.DesktopModules.Contacts
{
	/// <summary>
	/// Summary description for NewCustomer.
	/// </summary>
	public class NewCustomer : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBoxNewSource;
		protected System.Web.UI.WebControls.TextBox TextBoxFirm;
		protected System.Web.UI.WebControls.TextBox TextBoxFirstName;
		protected System.Web.UI.WebControls.TextBox TextBoxLastName;
		protected System.Web.UI.WebControls.TextBox TextBoxStreet;
		protected System.Web.UI.WebControls.TextBox TextBoxCity;
		protected System.Web.UI.WebControls.TextBox TextBoxZipCode;
		protected System.Web.UI.WebControls.TextBox TextBoxPhone;
		protected System.Web.UI.WebControls.TextBox TextBoxEmail;
		protected System.Web.UI.WebControls.TextBox TextBoxNote;
		protected System.Web.UI.WebControls.DropDownList DropDownListSource;
		protected System.Web.UI.WebControls.Button ButtonSend;
		protected System.Web.UI.WebControls.Label LabelThanks;
		protected System.Web.UI.HtmlControls.HtmlTable TableContactInfo;
	

		/// <summary>
		/// Read from the Quanonia_BO_IdAnotherSource app setting on every access and compared with
		/// the selected source in CreateBO.
		/// </summary>
		public  int IdAnotherSource
		{
			get
			{
				return Functions.GetIntFromAppSettings( "Quanonia_BO_IdAnotherSource" );
			}
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the posted selection, which rebinding would
			// reset.
			if( !this.Page.IsPostBack)
			{
	
				DropDownListSource.DataSource = BusinessSourceServices.ListAllActiveBusinessSources();
				DropDownListSource.DataBind();
			}
			DropDownListSource.Attributes.Add ("onchange","SourceChange()");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			ButtonSend.Click+=new System.EventHandler(ButtonSend_Click);
		}
		#endregion

		private void ButtonSend_Click(object sender, System.EventArgs e)
		{


			Guid idContact;
			// Built once from zip code, city and street and passed as both address arguments for
			// every contact created below.
			NewAddress address = new NewAddress(TextBoxZipCode.Text,TextBoxCity.Text,string.Empty,NullableGuid.Null,string.Empty,TextBoxStreet.Text);
		
			
			// A firm name of only whitespace counts as empty and falls to the single-firm branch.
			if (TextBoxFirm.Text.Trim().Length>0)
			{

				Ixleria.Torlafen.Contacts.PublicEntities.NewFirm newFirm = new Ixleria.Torlafen.Contacts.PublicEntities.NewFirm();
				newFirm.Name = TextBoxFirm.Text;
				newFirm.BusinessName = TextBoxFirm.Text;

				newFirm.Email = new Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(TextBoxEmail.Text);
				newFirm.Phone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(TextBoxPhone.Text);


				idContact = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(newFirm,address,address,Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Visiting,-1,false);

				this.CreateUserFieldForFirm(idContact);

				NewPerson newPerson = new NewPerson();
				newPerson.FirstName = TextBoxFirstName.Text;
				newPerson.LastName = TextBoxLastName.Text;
				newPerson.HomePhone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(TextBoxPhone.Text);
				newPerson.HomeEmail= new Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(TextBoxEmail.Text);
				// Links the person to the firm just created; the person also gets the same phone,
				// email and address.
				newPerson.Id_PrimaryHQ = new NullableGuid(idContact);

				Guid id = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(newPerson,address,address,Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Visiting,-1,false);

                this.CreateUserFieldForPerson(id);
			}	
			else
			{
        

				Ixleria.Torlafen.Contacts.PublicEntities.NewFirm newFirm = new Ixleria.Torlafen.Contacts.PublicEntities.NewFirm();
				// Last name A and first name B give the firm name "A B".
				newFirm.Name = TextBoxLastName.Text +" "+TextBoxFirstName.Text;
				newFirm.BusinessName = TextBoxLastName.Text +" "+TextBoxFirstName.Text;
				newFirm.Email = new Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(TextBoxEmail.Text);
				newFirm.Phone = new Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(TextBoxPhone.Text);


				idContact = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(newFirm,address,address,Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Visiting,-1,false);

				this.CreateUserFieldForFirm(idContact);
			}
	

			// idContact holds the firm's id in both branches, so the opportunity never points at
			// the person.
			this.CreateBO(idContact);
			TableContactInfo.Visible = false;
			LabelThanks.Visible = true;
		}


		/// <summary>
		/// Every numeric value is parsed from configuration or the drop-down, so a missing or
		/// malformed setting throws here, after the contacts already exist. The contract date is a
		/// month offset from now: a setting of 3 gives three months ahead.
		/// </summary>
		private void CreateBO(Guid idFirm)
		{
      
			int idSource = int.Parse(this.DropDownListSource.SelectedValue);
			// A new source is created only when the 'another source' entry is picked and non-blank
			// text is typed; otherwise the selected id is used as is.
			if( idSource == IdAnotherSource && TextBoxNewSource.Text.Trim() != string.Empty)
			{
				idSource = BusinessSourceServices.CreateSource(TextBoxNewSource.Text.Trim());
				BusinessSources.ReLoad();
			}


			BusinessOpportunity newBo = new BusinessOpportunity
				("Objednávka katalogu","Objednávka katalogu",idFirm,-1,int.Parse(System.Configuration.ConfigurationSettings.AppSettings ["Quanonia_BO_IdPhase"])
				,decimal.Parse(System.Configuration.ConfigurationSettings.AppSettings ["Quanonia_BO_ExpectedReceipts"])
				,decimal.Parse(System.Configuration.ConfigurationSettings.AppSettings ["Quanonia_BO_ExpectedCosts"])
				,DateTime.Now.AddMonths(int.Parse(System.Configuration.ConfigurationSettings.AppSettings ["Quanonia_BO_ExpectedContractDate"])),NullableDateTime.Null,0
				,int.Parse(System.Configuration.ConfigurationSettings.AppSettings ["Quanonia_BO_IdQuality"]),PortalSecurity.UserId,-1,-1,idSource,0);
			newBo.Description = this.TextBoxNote.Text;			
			BusinessOpportunityServices.CreateBusinessOpportunity( newBo );
		}		

        /// <summary>
        /// Inserts a UserField row for the firm whose code is "CRM-", the date as year, month and
        /// day, a dash, and the first seven hex digits of a fresh GUID. Two firms created on the
        /// same day differ only in that suffix.
        /// </summary>
        private void CreateUserFieldForFirm(Guid id)
        {
            // Month and day are zero-padded by hand: month 3 becomes "03", while day 12 stays
            // "12".
            string firmCode = DateTime.Now.Year + ((DateTime.Now.Month.ToString().Length == 1) ? "0" + DateTime.Now.Month.ToString() :  DateTime.Now.Month.ToString()) + ((DateTime.Now.Day.ToString().Length == 1) ? "0" +  DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString());
            string guidNumber = Guid.NewGuid().ToString();
            guidNumber = guidNumber.Trim(new char[] { '{', '}' });
            // Dashes are removed before the seven characters are taken, so "a1b2c3d4-e5f6-..."
            // yields "a1b2c3d".
            guidNumber = String.Join("", guidNumber.Split('-'));
            guidNumber = guidNumber.Substring(0, 7);

            firmCode = "CRM-" + firmCode + "-" + guidNumber;

            string query = "INSERT INTO UserField ( ExternalType, ExternalId, UserField2, UserField3, FirmCategory ) VALUES ( 3, @ExternalId, 'True', @FirmCode, 'I;' )";
            string connectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];

            System.Data.SqlClient.SqlConnection conn =
                 new System.Data.SqlClient.SqlConnection(connectionString);
            System.Data.SqlClient.SqlCommand cmdAp = new System.Data.SqlClient.SqlCommand(query, conn);
            cmdAp.Parameters.AddWithValue("@ExternalId", id.ToString());
            cmdAp.Parameters.AddWithValue("@FirmCode", firmCode);

            // The finally block closes the connection even when Open or the insert throws; the
            // exception still reaches ButtonSend_Click.
            try
            {
                conn.Open();
                cmdAp.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
           
        }

        /// <summary>
        /// Same code scheme as the firm version, but the row uses ExternalType 1 and stores the
        /// code in UserField4 with no other fields set.
        /// </summary>
        private void CreateUserFieldForPerson(Guid id)
        {
            string firmCode = DateTime.Now.Year +  ((DateTime.Now.Month.ToString().Length == 1) ? "0" + DateTime.Now.Month.ToString() :  DateTime.Now.Month.ToString()) + ((DateTime.Now.Day.ToString().Length == 1) ? "0" + DateTime.Now.Day.ToString() :  DateTime.Now.Day.ToString());
            string guidNumber = Guid.NewGuid().ToString();
            guidNumber = guidNumber.Trim(new char[] { '{', '}' });
            guidNumber = String.Join("", guidNumber.Split('-'));
            guidNumber = guidNumber.Substring(0, 7);

            firmCode = "CRM-" + firmCode + "-" + guidNumber;         

            string query = "INSERT INTO UserField ( ExternalType, ExternalId, UserField4 ) VALUES ( 1, @ExternalId, @FirmCode )";            
            string connectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];

            System.Data.SqlClient.SqlConnection conn =
                 new System.Data.SqlClient.SqlConnection(connectionString);
            System.Data.SqlClient.SqlCommand cmdAp = new System.Data.SqlClient.SqlCommand(query, conn);
            cmdAp.Parameters.AddWithValue("@ExternalId", id.ToString());
            cmdAp.Parameters.AddWithValue("@FirmCode", firmCode);

            try
            {
                conn.Open();
                cmdAp.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
	}
}
