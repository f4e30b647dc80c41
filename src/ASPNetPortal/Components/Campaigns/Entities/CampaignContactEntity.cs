#region

using System;
using System.Data.SqlClient;
using Array = System.Array;

using Campaigns.Entities;

#endregion

namespace ASPNetPortal.Components.Campaigns.Entities {
	/// <summary>
	/// Vyplývá nám z databáze Talteria.
	/// Je to ENUM.
	/// </summary>
	public enum CampaignContactStates : int {
		/// <summary>
		/// Všechny uzavřené stavy /ClosedStates = -2/
		/// </summary>
		ClosedStates = -2 ,
		/// <summary>
		/// Všechny otevřené stavy /OpenStates = -1/
		/// </summary>
		OpenStates = -1 ,
		/// <summary>
		/// Všechny stavy /AllStates = 0/
		/// </summary>
		AllStates = 0 ,
		/// <summary>
		/// Neosloveno /Neosloveno = 1 - v seznamu volání pro uzavírání - default/ 
		/// </summary>
		Neosloveno = 1 ,
		/// <summary>
		/// Kontaktovat později /KontaktovatPozdeji = 2 - v seznamu volání pro uzavírání/
		/// </summary>
		KontaktovatPozdeji = 2 ,
		/// <summary>
		/// Již nekontaktovat /JizNekontaktovat = 3 - v seznamu volání pro uzavírání/
		/// </summary>
		JizNekontaktovat = 3 ,
		/// <summary>
		/// Zpracováno /Zpracovano = 4/
		/// </summary>
		Zpracovano = 4
	} // CampaignContactStates
	//****************************************************
	/// <summary>
	/// Drží přípustné maximální délky textů v CampaignContactEntity a jeho potomcích.
	/// Je to ENUM.
	/// </summary>
	public enum CampaignContactStringsMaximumLengths : int  {

		/// <summary>
		/// Maximální délka názvu.
		/// </summary>
		Name = 100,


		/// <summary>
		/// Maximální délka názvu ulice.
		/// </summary>
		Street = 50 ,

		/// <summary>
		/// Maximální délka názvu místa.
		/// </summary>
		City = 50 ,
		/// <summary>
		/// Maximální délka názvu země.
		/// </summary>
		Country = 200 ,
		/// <summary>
		/// Maximální délka IČ.
		/// </summary>
		ICO = 20 ,
		/// <summary>
		/// Maximální délka DIČ.
		/// </summary>
		DIC = 20 ,

		/// <summary>
		/// Maximální délka PSČ.
		/// </summary>
		ZIPCode = 20 ,
		/// <summary>
		/// Maximální délka titulů před jménem.
		/// </summary>
		TitleBefore = 50 ,
		/// <summary>
		/// Maximální délka titulů za jménem.
		/// </summary>
		TitleAfter = 50 ,
		/// <summary>
		/// Maximální délka jména.
		/// </summary>
		FirstName = 50 ,
		/// <summary>
		/// Maximální délka příjmení.
		/// </summary>
		LastName = 50 ,
		/// <summary>
		/// Maximální délka slova pohlaví.
		/// </summary>
		Sex = 20 ,
		/// <summary>
		/// Maximální délka telefonního čísla.
		/// </summary>
		Phone = 50 ,
		/// <summary>
		/// Maximální délka mobilního telefonního čísla.
		/// </summary>
		MobilePhone = 50 ,
		/// <summary>
		/// Maximální délka faxu.
		/// </summary>
		Fax = 50 ,
		/// <summary>
		/// Maximální délka emailu.
		/// </summary>
		Email = 50 ,
		/// <summary>
		/// Maximální délka zdroje kontaktu.
		/// </summary>
		Source = 200 
	} // CampaignContactStringsMaximumLengths
 //********************************************************************* 
	/// <summary>
	/// Drží přípustné maximální délky textů v CampaignEntities a jeho potomcích.
	/// Je to ENUM.
	/// </summary>
	public enum CampaignStringsMaximumLengths : int  {

		/// <summary>
		/// Maximální délka názvu kampaně.
		/// </summary>
		Name = 100
		,

		/// <summary>
		/// Maximální délka jména jehož přes který byla kampaň vytvořena.
		/// </summary>
		CreatedBy = 100 
	} // CampaignStringsMaximumLengths
 //*********************************************************************
	/// <summary>
	/// Druhy položek v seznamu reportů.
	/// </summary>
	public enum ReportTypes : int {
		/// <summary>
		/// Report.
		/// </summary>
		Report = 1,
		/// <summary>
		/// Uložený report.
		/// </summary>
		StoredReport = 2,
		/// <summary>
		/// Seznam importovaných dat.
		/// </summary>
		ImportedDataList = 3,
		/// <summary>
		/// Závislosti.
		/// </summary>
		Dependencies = 4
	} // ReportTypes
}

namespace Campaigns.Entities {
	/// <summary>
	/// Typy reportů
	/// </summary>
	public enum ETypeOfReport : int {
		/// <summary>
		/// Vlastní report.
		/// </summary>
		CustomReport = 1,
		/// <summary>
		/// VMLReport.
		/// </summary>
		VMLReport = 2,
		/// <summary>
		/// Statický report.
		/// </summary>
		StaticReport = 3,
		/// <summary>
		/// Report z importovaných dat.
		/// </summary>
		ImportedReport = 4,
		/// <summary>
		/// Mapový report.
		/// </summary>
		MapReport = 5,
		/// <summary>
		/// Plný report.
		/// </summary>
		FullReport = 6
	} // ETypeOfReport
}




namespace Talteria.CRM.Campaigns.Entities {
	/// <summary>
	/// Interface, který umožňuje získat informace o SQL skriptu.
	/// </summary>
	public interface IReportQuery {

		/// <summary>
		/// Vrací připravený SQL skript.
		/// </summary>
		/// <param name="connection"></param>
		System.Data.SqlClient.SqlCommand GetPrepareQuery(System.Data.SqlClient.SqlConnection connection);

		/// <summary>
		/// Vrací připravený SQL skript.
		/// </summary>
		/// <param name="connection"></param>
		System.Data.SqlClient.SqlCommand GetExecutionQuery(System.Data.SqlClient.SqlConnection connection);


		/// <summary>
		/// Pro nastavení vnějšího SQL příkazu.
		/// </summary>
		/// <param name="outterQuery"></param>
		void SetOutterQuery(string outterQuery);

		/// <summary>
		/// Vrací SQL skript.
		/// </summary>
		string Query { get; }
	} // IReportQuery
}
