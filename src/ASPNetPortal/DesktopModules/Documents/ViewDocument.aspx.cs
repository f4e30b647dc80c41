namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.IO;

	/// <summary>
	/// Sends the file of a document (DocumentID) to the browser, or the browser to the address of
	/// a shortcut; a file that can't be read gives a ViewDocumentException.
	/// </summary>
	public class ViewDocument : ASPNetPortal.Portal
	{
		private void Page_Load(object sender, EventArgs e)
		{
			DataRow document = new DocumentDB().GetSingleDocument(Convert.ToInt32(Request["DocumentID"]));
			if (document == null || !FolderDB.CanReadFolder(document.IsNull("FolderID") ? -1 : Convert.ToInt32(document["FolderID"])))
				throw new System.Web.HttpException(404, "No document " + Request["DocumentID"]);
			string url = "" + document["FileNameUrl"];
			if (Convert.ToBoolean(document["IsShortcut"]))
				Response.Redirect(url);
			string path = Server.MapPath(url);
			try
			{
				Response.Clear();
				Response.ContentType = document.IsNull("ContentType") || ("" + document["ContentType"]).Length == 0 ? "application/octet-stream" : "" + document["ContentType"];
				Response.AddHeader("Content-Disposition", "inline; filename=" + Path.GetFileName(path));
				Response.WriteFile(path);
			}
			catch (Exception ex)
			{
				throw new ViewDocumentException(path, ex);
			}
			Response.End();
		}

		protected override void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			base.OnInit(e);
		}
	}
}
