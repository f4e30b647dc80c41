/*
 * Lets the user pick a document type: a list control for editing, and a label that shows the
 * chosen type's name when editing is off. Enabled decides which of the two is visible, and
 * SelectedId marks the matching item and copies its text into the label.
 */
namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;

	public abstract class DocTypes : System.Web.UI.UserControl
	{
		public System.Web.UI.WebControls.ListControl DropDownList1;
		public System.Web.UI.WebControls.Label TypeName;

		public bool Enabled
		{
			get { return DropDownList1.Enabled; }
			set 
				{ 
					// With false, the list is hidden and the label shows the name last set through
					// SelectedId.
					DropDownList1.Visible = value;
					DropDownList1.Enabled = value; 
					TypeName.Visible = !value;
				}
		}

		public string SelectedId
		{
			get { return DropDownList1.SelectedItem.Value; }
			set {
					// If no item has the given value, every item is deselected and the label keeps
					// its previous text.
					foreach (ListItem item in DropDownList1.Items)
						if (item.Value == value)
						{
							item.Selected = true;
							TypeName.Text = item.Text;
						}
						else	item.Selected = false;
				}
		}

		public bool AutoPostBack
		{
			get { return DropDownList1.AutoPostBack; }
			set { DropDownList1.AutoPostBack = value; }
		}

		public object DataSource
		{
			get { return DropDownList1.DataSource; }
			set { DropDownList1.DataSource = value; }
		}

		public short TabIndex
		{
			set 
				{
					// The value goes to whichever control Enabled leaves visible, so set Enabled
					// before TabIndex.
					if (Enabled)
						DropDownList1.TabIndex = value;
					else
						TypeName.TabIndex = value;
				}
		}

		public override void DataBind ()
		{
			DropDownList1.DataBind();
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// This runs at PreRender, after data binding, so the placeholder with value -1 sits at
			// index 0 ahead of the bound items; it is added only on the first request.
			if (!IsPostBack)
				DropDownList1.Items.Insert(0, new ListItem("<< vyberte >>", "-1"));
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
			Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
