/*
 * Builds redirects and URLs to the research doctor edit page, passing the doctor and the research
 * section through query keys. Each Redirect overload hands the page type and its key-value pairs
 * to the calling control's Redirect.
 */
namespace Dorledex.DesktopModules.Pharma.Researches
{
	using System;

	using ASPNetPortal;

	/// <summary>
	///		Page for creating and editing research doctors.
	/// </summary>
	public class ResearchDoctorEdit : Portal
	{
		#region event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Query keys read through the edit page's links; the read-only flag is sent as its key
		/// paired with the value 1.
		/// </summary>
		public static string ResearchDoctorReq="rdcid";
		public static string ResearchDoctorReadOnly="rdonl";
		public static string ResearchDoctorReadOnlyValue="1";
		public static string ResearchSectionReq="rsec";

		public static void Redirect(PortalModuleControl control, int researchDoctorId)
		{
			control.Redirect(
				typeof(ResearchDoctorEdit), 
				ResearchDoctorReq, researchDoctorId.ToString());
		}
	
		public static void Redirect(PortalModuleControl control)
		{
			// Sends the doctor key with an empty value instead of leaving the key out.
			control.Redirect(
				typeof(ResearchDoctorEdit),
				ResearchDoctorReq, string.Empty);
		}

		public static void Redirect(PortalModuleControl control, int researchDoctorId, int researchSectionId)
		{
			// Research.NullInt marks a missing doctor: in that case only the section key is sent,
			// otherwise both the doctor and section keys are sent.
			if (researchDoctorId == global::Pharma.Entities.Research.NullInt)
				control.Redirect(
					typeof(ResearchDoctorEdit), 
					ResearchSectionReq, researchSectionId.ToString());
			else
				control.Redirect(
					typeof(ResearchDoctorEdit), 
					ResearchDoctorReq, researchDoctorId.ToString(),
					ResearchSectionReq, researchSectionId.ToString());
		}

		public static void Redirect(PortalModuleControl control, int researchDoctorId, bool readOnly)
		{
			// Always adds the read-only key with its fixed value next to the doctor id.
			control.Redirect(
				typeof(ResearchDoctorEdit), 
				ResearchDoctorReq, researchDoctorId.ToString(),
				ResearchDoctorReadOnly, ResearchDoctorReadOnlyValue);
		}

		public static new string GetRedirectURL(int id_ResearchDoctor)
		{
			return Portal.GetRedirectURL(
				typeof(ResearchDoctorEdit),
				ResearchDoctorReq, id_ResearchDoctor.ToString());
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
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
