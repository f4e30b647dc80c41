using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using log4net;
using Ixleria.Torlafen.Dal.ObjectRelationalMapping;
using Ixleria.Torlafen.Dal.ObjectRelationalMapping.Mapping;
using Ixleria.Torlafen.Dal.ObjectRelationalMapping.Query;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Talteria.CRM.Invoicing.Entities;

namespace Talteria.CRM.Invoicing.Services
{
	public class InvoicingServices
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Funkcia overi existenciu parametra UFRelatedField v aplikacnom konfiguracnom subore.
		/// Ak neexistuje, generuje vynimku typu Exception
		/// </summary>
		/// <returns>Vrati hodnotu UFRELATEDFIELD</returns>
		public static string UFRelatedField
		{
			get
			{
			
				// Get returns null only when the key is absent. A key that is present but blank
				// passes this check and yields a blank string.
				if (ConfigurationSettings.AppSettings.Get("UFRelatedField") != null)
					return ConfigurationSettings.AppSettings["UFRelatedField"].Trim();
				else
					throw new Exception("Import cannot be done. No key field for data transfer specified in application configuration file.");
			}
		}

		/// <summary>
		/// Funkcia overi existenciu parametra UFRelatedFieldPerson v aplikacnom konfiguracnom subore.
		/// Ak neexistuje, generuje vynimku typu Exception
		/// </summary>
		/// <returns>Vrati hodnotu UFRELATEDFIELDPERSON</returns>
		public static string UFRelatedFieldPerson
		{
			get
			{
			
				if (ConfigurationSettings.AppSettings.Get("UFRelatedFieldPerson") != null)
					return ConfigurationSettings.AppSettings["UFRelatedFieldPerson"].Trim();
				else
					throw new Exception("Import cannot be done. No key field for persons specified in application configuration file.");
			}
		}


		/// <summary>
		/// Funkcia overi existenciu parametra ShowWithDPH v aplikacnom konfiguracnom subore.
		/// Ak neexistuje, nastavi ho na hodnotu true
		/// </summary>
		/// <returns>Vrati hodnotu ShowWithDPH</returns>
		public static bool ShowWithDPH
		{
			get
			{
				bool ShowWithDPH = true;

				// A missing key makes bool.Parse fail on null, and text such as "yes" fails too.
				// Both fall back to true. Only "true" or "false", in any letter case, are read.
				try
				{
					ShowWithDPH = bool.Parse(ConfigurationSettings.AppSettings["ShowWithDPH"]);
				}
				catch
				{
					ShowWithDPH = true;
				}

				return ShowWithDPH;

			}
		}

		/// <summary>
		/// Konvertuje CRM pohlavie do Moneys3 RS
		/// </summary>
		/// <param name="CRMSex">Pohlavie v CRM formate</param>
		/// <param name="ot">Osoba v Moneys3 RS formate, do ktorej sa pohlavie zapise</param>
		public static void ConvertCRMSexToMoneyS3Sex(BasicPerson.SexTypes CRMSex, ref osobaType ot)
		{
			// Case 1 becomes 0 and case 2 becomes 1, the reverse of ConvertMoneyS3SexToCRMSex. Any
			// other enum value leaves Pohlavi at 0 but marks it as not specified.
			switch(Convert.ToInt32(CRMSex))
			{

				case 1:
					ot.Pohlavi = 0;
					ot.PohlaviSpecified = true;
					break;

				case 2: 
					ot.Pohlavi = 1;
					ot.PohlaviSpecified = true;
					break;

				default:
					ot.Pohlavi = 0;
					ot.PohlaviSpecified = false;
					break;

			}
		}


		/// <summary>
		/// Konvertuje Moneys3 RS pohlavie do CRM formatu
		/// </summary>
		/// <param name="moneySex">Pohlavie v Moneys3 RS nizsej verzie ako 5.0 formate</param>
		/// <returns>Pohlavie v CRM formate</returns>
		public static BasicPerson.SexTypes ConvertMoneyS3SexToCRMSex(int moneySex)
		{
			BasicPerson.SexTypes CRMSex = 0;
			// Only 0 and 1 are known codes. Every other value becomes Unspecified.
			switch(moneySex)
			{

				case 0:
					CRMSex = BasicPerson.SexTypes.Man;
					break;

				case 1: 
					CRMSex = BasicPerson.SexTypes.Woman;
					break;

				default:
					CRMSex = BasicPerson.SexTypes.Unknown;
					break;
			}
			return CRMSex;
		}


		/// <summary>
		/// Returns empty DataTable which corresponds to the database table INV_Invoicing
		/// </summary>
		/// <returns>Empty DataTable</returns>
		public static DataTable GetEmptyInvoicing()
		{
			SqlDataAdapter da = new SqlDataAdapter ("proc_INV_GetEmptyInvoicing", ASPNetPortal.Connections.Portal);
			// The procedure is run for its result schema. The returned table carries the columns
			// it yields.
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataTable dtobject = new DataTable ();
			da.Fill (dtobject);

			return (dtobject);
		}
	}
}
