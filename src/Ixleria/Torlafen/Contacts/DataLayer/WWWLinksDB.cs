/*
 * Wraps stored procedures for web links and their roles. Each method packs its arguments into an
 * object array in the procedure's parameter order and passes it to FastSQL.LaunchProcedure. Create
 * and the read methods return the resulting DataTable. A link's roles are cleared as a whole and
 * added one at a time.
 */
namespace Ixleria.Torlafen.Contacts.DataLayer
{
   using Talteria.CRM.Core.DataLayer;
   using System;
   using System.Data;
   using System.Data.SqlClient;
   
   // Used for accessing the WWWlinks
   public class WWWLinksDB
   {
      /// <summary>
      /// Removes every role row attached to the link in one procedure call.
      /// </summary>
      public static void DeleteAllLinkRoles (int idLink)
      {	
         object[] AParams = {idLink};
           FastSQL.LaunchProcedure("proc_CON_DeleteAllLinkRoles", AParams);
      }
      public static void AddLinkRole (int idLink, int idRole)
      {	
         object[] AParams = {idLink, idRole};
           FastSQL.LaunchProcedure("proc_CON_AddLinkRole", AParams);
      }

      public static DataTable CreateWWWLink(string Label, string URL, string IconPath, int SectionID, bool Comprehensive)
      {
         object[] AParams = {Label, URL, IconPath, SectionID, Comprehensive};
           return(FastSQL.LaunchProcedure("proc_CON_CreateWWWLink", AParams));
      }
      
      /// <summary>
      /// Resolves the icon value before sending it: with HasIcon true, an empty IconPath becomes
      /// database null and any other path passes through; with HasIcon false, an empty string is
      /// sent whatever IconPath holds, so HasIcon=false with "a.gif" sends "".
      /// </summary>
      public static void UpdateWWWLink(int idLink, string Label, string URL, string IconPath, bool HasIcon, int SectionID, bool Comprehensive)
      {
		object AIconPath = IconPath;
		if (HasIcon)
		{
		   if (IconPath == "")
			   AIconPath = DBNull.Value;
		}
		else
		  AIconPath = "";
		
		// The array order must match the procedure's parameter order.
		object[] AParams = {idLink, Label, URL, AIconPath, HasIcon, SectionID, Comprehensive};
		    FastSQL.LaunchProcedure("proc_CON_UpDateWWWLink", AParams);

      }
      
      
      public static void DeleteWWWLink (int idLink)
      {	
           object[] AParams = {idLink};
          FastSQL.LaunchProcedure("proc_CON_DeleteWWWLink", AParams);
      }
      
      
      
      public static DataTable GetWWWLinkByID(int idLink)
      {
         object[] AParams = {idLink};
           return(FastSQL.LaunchProcedure("proc_CON_GetWWWLinkByID", AParams));
      }
      

      
      public static DataTable GetWWWLinksBySectionID(int SectionID)
      {
           object[] AParams = {SectionID};
             return(FastSQL.LaunchProcedure("proc_CON_GetWWWLinksBySectionID", AParams));
      }
      


		
		
      /// <summary>
      /// Admins, and any caller with ForAuthorizedOnly false, get the unfiltered section list.
      /// Everyone else gets the list filtered by the current portal user's id.
      /// </summary>
      public static DataTable GetWWWLinksBySectionID(int SectionID, bool ForAuthorizedOnly)
      {
		DataTable AllLinks = GetWWWLinksBySectionID(SectionID);
		if (!ForAuthorizedOnly || ASPNetPortal.PortalSecurity.IsInRole("Admins"))
		{
			return  GetWWWLinksBySectionID(SectionID);
		}
		else
		{
			object[] AParams = {SectionID, ASPNetPortal.PortalSecurity.UserId};
			return(FastSQL.LaunchProcedure("proc_CON_GetWWWLinksBySectionIDUserID", AParams));
		}
      }
      
      public static DataTable GetWWWLinkRolesByLinkID(int LinkID)
      {
         object[] AParams = {LinkID};
           return(FastSQL.LaunchProcedure("proc_CON_GetWWWLinkRolesByLinkID", AParams));
      }
   }
}
