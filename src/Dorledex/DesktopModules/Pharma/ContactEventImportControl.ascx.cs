namespace Dorledex.DesktopModules.Pharma
{
	using System;
	using System.IO;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	using ASPNetPortal;

	using global::Pharma.Services;

	/// <summary>
	/// Module of the info-line / web requests import: an Excel sheet of requests is uploaded; when
	/// none of its requests is recorded yet, its firms and persons are found or created and its
	/// events added (ContactEventServices).
	/// </summary>
	public class ContactEventImportControl : PortalModuleControl
	{
		protected HtmlInputFile FileImport;
		protected Button ButtonImport;
		protected Label LabelMessage;

		private void ButtonImport_Click(object sender, EventArgs e)
		{
			if (FileImport.PostedFile == null || FileImport.PostedFile.ContentLength == 0)
				return;
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + Path.GetExtension(FileImport.PostedFile.FileName));
			FileImport.PostedFile.SaveAs(fileName);
			try
			{
				string message;
				if (!ContactEventServices.TestForExistingEvents(fileName, out message))
				{
					LabelMessage.Text = ASPNetPortal._.__["PHARMA_ContactEventImport_Exists"] + " " + message;
					return;
				}
				ContactEventServices.ImportEventsFromExcel(fileName);
				LabelMessage.Text = ASPNetPortal._.__["PHARMA_ContactEventImport_Done"];
			}
			catch (Exception ex)
			{
				LabelMessage.Text = ex.Message;
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonImport.Text = ASPNetPortal._.__["PHARMA_ContactEventImport_Import"];
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonImport.Click += new EventHandler(ButtonImport_Click);
			base.OnInit(e);
		}
	}
}
