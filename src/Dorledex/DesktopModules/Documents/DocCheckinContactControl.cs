namespace Dorledex.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.IO;
	using System.Web;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.Support;
	using ASPNetPortal;
	using ASPNetPortal.DesktopModules.Documents;
	using TALTERIA.CRM.Documents.Services;

	/// <summary>
	/// The form of the document pages: a new document with its uploaded file, a document's header
	/// and file (a new version on the check-in pages), its header only (EditDocHeader), its
	/// properties (DocDetail, read only) or a new document from a template (DocumentFromTemplate).
	/// The folder, project, type, activity, business opportunity and contact (ContactId) come in
	/// the query; the subclass says where to go after the document is saved.
	/// </summary>
	public class DocCheckinContactControl : ASPNetPortal.PortalModuleControl
	{
		public NullableGuid contactId = NullableGuid.Null;
		protected TextBox FileFriendlyName;
		protected TextBox Description;
		protected DocTypes DocumentType;
		protected ASPNetPortal.UserControls.UploadButton DocumentFile;
		protected DropDownList Template;
		protected HyperLink FileLink;
		protected Label Info;
		protected Button SaveButton;

		/// <summary>
		/// Back to the page that opened the form (GoBackUrl or the referrer).
		/// </summary>
		public virtual void AfterUpdate(NullableGuid contactId)
		{
			((ASPNetPortal.Portal)Page).GoBack();
		}

		private int Query(string key)
		{
			return Dorledex.Functions.IsConvertibleToInt32(Request[key]) ? Convert.ToInt32(Request[key]) : -1;
		}

		/// <summary>
		/// The document of the page (ItemID); none for a new document.
		/// </summary>
		protected int ItemId
		{
			get { return Query(EditDocs.ItemIdReq); }
		}

		private void Page_Load(object sender, EventArgs e)
		{
			bool readOnly = Page is DocDetail;
			bool fromTemplate = Page is DocumentFromTemplate;
			int folderId = Query(EditDocs.folderIdReq);
			DataRow document = ItemId > 0 ? new DocumentDB().GetSingleDocument(ItemId) : null;
			if (document != null)
				folderId = document.IsNull("FolderID") ? -1 : Convert.ToInt32(document["FolderID"]);
			if (!IsPostBack)
			{
				SaveButton.DataBind();
				DocumentType.DataSource = new DocumentDB().GetDocumentTypes();
				DocumentType.DataBind();
				DocumentType.SelectedId = "" + Query(EditDocs.documentTypeIdReq);
				if (fromTemplate)
				{
					Template.DataSource = TemplateServices.GetAllTemplates(TemplateServices.ETypeOfTemplate.Document);
					Template.DataBind();
				}
				if (document != null)
				{
					FileFriendlyName.Text = "" + document["FileFriendlyName"];
					Description.Text = "" + document["Description"];
					DocumentType.SelectedId = "" + document["DocumentTypeID"];
					FileLink.Text = Path.GetFileName("" + document["FileNameUrl"]);
					FileLink.NavigateUrl = "~/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + ItemId;
					Info.Text = string.Format("{0} B, {1} {2:g}, {3} {4:g}", document["ContentSize"], document["CreatedByUser"], document["CreatedDate"],
						document["ModifiedByUser"], document["ModifiedDate"]);
				}
			}
			FileFriendlyName.Enabled = Description.Enabled = !readOnly;
			DocumentType.Enabled = !readOnly;
			DocumentFile.Visible = !readOnly && !fromTemplate && !(Page is EditDocHeader);
			DocumentFile.FileRequired = DocumentFile.Visible && (document == null || Page is DocCheckin || this is DocCheckinFirmControl || this is DocCheckinPersonControl);
			Template.Visible = fromTemplate;
			SaveButton.Visible = !readOnly;
			SaveButton.Enabled = FolderDB.CanWriteToFolder(folderId);
		}

		/// <summary>
		/// A place for a new file under the site's upload folder: ~/uploads/year/month/guid/name.
		/// </summary>
		private string NewFileUrl(string fileName)
		{
			string url = string.Format("~/uploads/{0:yyyy}/{0:MM}/{1}/{2}", DateTime.Now, Guid.NewGuid(), fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(Server.MapPath(url)));
			return url;
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid || !SaveButton.Enabled)
				return;
			string url = "";
			string contentType = "";
			byte[] data = null;
			if (Template.Visible)
			{
				TALTERIA.CRM.Documents.Entities.Template template = TemplateServices.GetTemplateById(Convert.ToInt32(Template.SelectedValue));
				url = NewFileUrl(Path.GetFileName(template.Path));
				File.Copy(Server.MapPath(template.Path), Server.MapPath(url));
				data = File.ReadAllBytes(Server.MapPath(url));
			}
			else if (DocumentFile.Visible && DocumentFile.PostedFile != null && DocumentFile.PostedFile.ContentLength > 0)
			{
				HttpPostedFile file = DocumentFile.PostedFile;
				url = NewFileUrl(Path.GetFileName(file.FileName));
				file.SaveAs(Server.MapPath(url));
				data = File.ReadAllBytes(Server.MapPath(url));
				contentType = file.ContentType;
			}
			string title = FileFriendlyName.Text.Trim();
			if (title.Length == 0)
				title = Path.GetFileNameWithoutExtension(url);
			int moduleId = Query(DocumentFromTemplate.moduleIdReq);
			new DocumentDB().SaveDocument(Math.Max(ItemId, 0), moduleId > 0 ? moduleId : Query("mid"), Query(EditDocs.folderIdReq), title, Description.Text,
				url, data, data == null ? 0 : data.Length, contentType, Convert.ToInt32(DocumentType.SelectedId), Query(EditDocs.projectIdReq),
				contactId, Query(EditDocs.ActivityIdReq), Query(EditDocs.BOIdReq));
			AfterUpdate(contactId);
		}

		protected override void OnInit(EventArgs e)
		{
			string id = Request["ContactId"];
			if (id != null && id.Length > 0)
				contactId = new NullableGuid(new Guid(id));
			else if (ItemId > 0)
			{
				// A new version of a document stays with the document's contact.
				DataRow document = new DocumentDB().GetSingleDocument(ItemId);
				if (document != null && !document.IsNull("ContactID"))
					contactId = new NullableGuid((Guid)document["ContactID"]);
			}
			this.Load += new EventHandler(this.Page_Load);
			SaveButton.Click += new EventHandler(this.SaveButton_Click);
			base.OnInit(e);
		}
	}
}
