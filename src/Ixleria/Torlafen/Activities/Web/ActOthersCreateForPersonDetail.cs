/*
 * Handles the contact person detail page's buttons for creating a new event or task for that
 * person. The person's id is kept in ViewState through IdContactPerson. Each button handler sends
 * the user to the event or task editor with three things: the type chosen in the matching list
 * box, the person id, and a GoBackUrl. GetGoBackParams and CreateGoBackUri build that GoBackUrl
 * from the current request URL plus the person bookmark and contact id, so the editor can return
 * to this person's page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Coral.Components;

namespace Ixleria.Torlafen.Activities.Web
{
	/// <summary>
	///		Summary description for ActOthersCreateForPersonDetail.
	/// </summary>
	public abstract class ActOthersCreateForPersonDetail : ActOthersCreate
	{
    // Property for storing the id of the contact person
    public string IdContactPerson
    {
      get
      {
        // When the id was never set, an empty string is stored and returned, so callers never get
        // null and the value persists across postbacks.
        if(ViewState["IdContactPerson"] == null) 
          ViewState["IdContactPerson"] = String.Empty; 
        return ((String) ViewState["IdContactPerson"]); 
      }
      set{        ViewState["IdContactPerson"] = value;      }
    }    

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
    protected override void btnGoEvent_Click(object sender, System.EventArgs e)
		{
			string sTypeSelected = lbEventType.SelectedItem.Value;
      // The Hashtable already holds GoBackUrl, and Add throws on a duplicate key, so each key
      // added here must differ from it.
      Hashtable htUri = this.CreateGoBackUri();
			htUri.Add("type", sTypeSelected);
      htUri.Add("idContactPerson", IdContactPerson);
			EditEvent.Redirect(this, htUri);
		}

		protected override void btnGoTask_Click(object sender, System.EventArgs e)
		{
			string sTypeSelected = lbTaskType.SelectedItem.Value;
      Hashtable htUri = this.CreateGoBackUri();
			htUri.Add("IdTaskType", sTypeSelected);
      htUri.Add("idContactPerson", IdContactPerson);
			EditTaskControl.Redirect(this, htUri);
		}
		
		private string GetGoBackParams()
    {
      string sReferrer = "";
      // The People bookmark enum value is written as its integer, so for contact id X the result
      // reads "PersonBookmarkID=<index>&Id_Contact=X" with both values URL-encoded.
      string sBookmarkIndex = ((int) ContactDetailsPage.BookmarkIndex.People).ToString();
      sReferrer += "PersonBookmarkID=" + Server.UrlEncode(sBookmarkIndex) + "&";
      sReferrer += "Id_Contact=" + Server.UrlEncode(IdContactPerson);
      return(sReferrer);
    }

    private Hashtable CreateGoBackUri()
    {
      Hashtable htUri = new Hashtable();
      // The current URL and the go-back parameters are combined by
      // StringFunctions.CheckAndRebuildUri. The result is URL-encoded once more so the whole
      // address travels as a single query value.
      string sUri = StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());  
			sUri = Server.UrlEncode(sUri);
      htUri.Add("GoBackUrl", sUri);
      return(htUri);
    }

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and button Click handlers
		/// are attached in time.
		/// </summary>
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
      this.btnGoEvent.Click += new System.EventHandler(this.btnGoEvent_Click);
			this.btnGoTask.Click += new System.EventHandler(this.btnGoTask_Click);

    }
		#endregion
	}
}
