/*
 * Thin wrappers that create, update, delete and list link sections by passing value arrays to
 * FastSQL with proc_CON_* procedure names. WWWTab values are turned into their integer form before
 * they are sent. GetSectionsByIdTabForUser builds on GetSectionsByIdTab and uses WWWLinksDB to
 * drop every section that has no links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Contacts.PublicEntities ; 

namespace Ixleria.Torlafen.Contacts.DataLayer
{	
	public class SectionDB
	{
		/// <summary>
		/// DataLayer for Creating a Section for WWWLinks
		/// </summary>
		/// <param name="Label"></param>
		public static void CreateSection(string Label)
		{
			// With no tab given, the section is created under WWWTab.Unspecified, sent as its
			// integer value in text form.
			int idFirmTab = Convert.ToInt32(  Ixleria.Torlafen.Contacts.PublicEntities.WWWTab.Unspecified ) ; 
			// The values are given by position only, with no parameter names, so their order here
			// is what pairs them with the procedure's parameters.
			string[] sParams = { Label, idFirmTab.ToString() };
			FastSQL.LaunchProcedure("proc_CON_CreateWWWSection", sParams);
		}

		public static void CreateSection(string Label, WWWTab FirmTab)
		{
			int idFirmTab = Convert.ToInt32(  FirmTab) ; 
			string[] sParams = { Label, idFirmTab.ToString() };
			FastSQL.LaunchProcedure("proc_CON_CreateWWWSection", sParams);
		}

		/// <summary>
		/// DataLayer for Updating a Section for WWWLinks
		/// </summary>
		/// <param name="Label"></param>
		public static void UpdateSection(string Label, Int32 idSection)
		{
			// This overload sends only the label and the section id; no tab value goes to the
			// procedure.
			string[] sParams = { Label, idSection.ToString() };
			FastSQL.LaunchProcedure("proc_CON_UpDateWWWSection", sParams);
		}

		/// <summary>
		/// DataLayer for Updating a Section for WWWLinks
		/// </summary>
		/// <param name="Label"></param>
		public static void UpdateSection(string Label, Int32 idSection, WWWTab FirmTab)
		{
			int idFirmTab = Convert.ToInt32(  FirmTab) ; 
			string[] sParams = { Label, idSection.ToString(), idFirmTab.ToString() };
			FastSQL.LaunchProcedure("proc_CON_UpDateWWWSection", sParams);
		}
       

		/// <summary>
        /// DataLayer for Deleting a WWWLinks Section
        /// </summary>
        /// <param name="idSection"></param>
		public static void DeleteSection(Int32 idSection)
		{
			string[] sParams = { idSection.ToString() };
			FastSQL.LaunchProcedure("proc_CON_DeleteWWWSection", sParams);
		}

		public static DataTable GetSections()
		{
			return FastSQL.GetData("proc_CON_GetWWWSections");
		}

		public static DataTable GetSectionByID(Int32 idSection )
		{
			string[] sParams = { idSection.ToString() };
			return FastSQL.LaunchProcedure("proc_CON_GetSectionByID", sParams);
		}

		public static DataTable GetSectionsByIdTab(WWWTab idTab )
		{
			// Unlike the other methods, this one passes the tab as a boxed int in an object array
			// rather than as a string.
			object[] sParams = new Object[1];
			sParams[0] = (int ) idTab ; 
			return FastSQL.LaunchProcedure("proc_CON_GetSectionsByIDTab", sParams);
		}

		public static DataTable GetSectionsByIdTabForUser(WWWTab idTab )
		{
			//RemoveSectionWithoutLinks
			DataTable dt = GetSectionsByIdTab(idTab); 
			// The loop runs backwards so that RemoveAt never shifts a row that has not been
			// visited yet; with rows 0, 1 and 2, removing row 2 leaves rows 0 and 1 where they
			// were.
			for(int i= dt.Rows.Count-1 ; i >= 0 ;  i-- )
			{
				// The cast requires id_Section to hold an int; a DBNull value would throw.
				int idsection =(int) dt.Rows[i]["id_Section"] ;
				// One links query runs for each section, so a tab with ten sections makes ten
				// extra database calls.
				DataTable dtLinks =  WWWLinksDB.GetWWWLinksBySectionID(idsection , true ); 
				if (dtLinks.Rows.Count  == 0 )
					dt.Rows.RemoveAt(i) ; 
			}
			return dt ; 
		}
    }
}
