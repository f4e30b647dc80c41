namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The settings of a document folder (FolderID), opened from the folder-tree browser: its name
	/// and its HTML description (shown instead of the folder's list), and a new folder under it.
	/// </summary>
	public class FolderChooser : ASPNetPortal.Portal
	{
		protected TextBox FolderName;
		protected TextBox FolderDescription;
		protected TextBox NewFolderName;
		protected Button SaveButton;
		protected Button CreateButton;
		protected Label Message;

		private int FolderId
		{
			// A missing FolderID gives 0, because Convert.ToInt32 of a null string is 0. A
			// non-numeric value throws FormatException.
			get { return Convert.ToInt32(Request["FolderID"]); }
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// Page_Load runs before the click handlers, so a refused user reaches neither save nor
			// create.
			if (!FolderDB.CanWriteToFolder(FolderId))
				throw new System.Web.HttpException(403, "No rights to the folder " + FolderId);
			if (!IsPostBack)
			{
				DataRow folder = new FolderDB().GetFolderById(FolderId);
				// Concatenating with "" turns DBNull into an empty string.
				FolderName.Text = "" + folder["FolderName"];
				FolderDescription.Text = "" + folder["Description"];
			}
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			FolderDB folders = new FolderDB();
			DataRow folder = folders.GetFolderById(FolderId);
			// The name is trimmed, but the description is kept as typed.
			folder["FolderName"] = FolderName.Text.Trim();
			folder["Description"] = FolderDescription.Text;
			folders.UpDateFolder(folder);
			Message.Text = _["DOCUMENTS_FolderChooser_Saved"];
		}

		private void CreateButton_Click(object sender, EventArgs e)
		{
			FolderDB folders = new FolderDB();
			string name = NewFolderName.Text.Trim();
			// An empty name and a name that already exists under this folder get the same message.
			if (name.Length == 0 || folders.IsFolderExisting(name, FolderId))
			{
				Message.Text = _["DOCUMENTS_FolderChooser_Exists"];
				return;
			}
			folders.CreateFolder(name, true, null, null, null, FolderId, "");
			// The box is cleared only on success, so a refused name stays there to be corrected.
			NewFolderName.Text = "";
			Message.Text = _["DOCUMENTS_FolderChooser_Saved"];
		}

		protected override void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			SaveButton.Click += new EventHandler(this.SaveButton_Click);
			CreateButton.Click += new EventHandler(this.CreateButton_Click);
			base.OnInit(e);
		}
	}
}
