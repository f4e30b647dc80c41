/*
 * Builds an HTML data-connection (.odc) page that points at a SQL Server view and publishes it
 * under the site's uploads folder. CreateODCFromSQL turns caller-supplied SQL into a per-user
 * view, replacing any earlier view of the same name, then hands off to SaveODCFile. SaveODCFile
 * renders the page with ODCFileForView, writes it into a new GUID-named folder with a copy of
 * dataconn.htc, and returns that GUID. Callers pass the GUID and file name to ComposeVirtualPath
 * or ComposeFullPath to build links to the file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using ASPNetPortal.Components.Campaigns.DataLayer;
using MSIEControls;

namespace ASPNetPortal.Components.Campaigns
	{
	public class ODCSupport
		{
		private static Random rnd = null;

        static ODCSupport()
        {
            // Seeds from the millisecond part of the time of day, so the seed is always between 0
            // and 999.
            rnd = new Random(DateTime.Now.TimeOfDay.Milliseconds);

        }
		/// <summary>
		/// For directory "abc" and file "Sales" this gives "~/uploads/abc/Sales.odc", the same
		/// layout SaveODCFile writes when the GUID it returns is passed as the directory.
		/// </summary>
		public static string ComposeVirtualPath(string secretDirName, string FileName)
			{
			string path = "~/uploads/" + secretDirName + "/";
			return path + FileName + ".odc";
			}
		public static string ComposeFullPath(string secretDirName, string FileName)
			{
			string path = Functions.GetCurrentFullURL + "/uploads/" + secretDirName + "/";
			return path + FileName + ".odc";
			}

		public static string CreateODCFromSQL(ref string Name, string SQL)
			{
			return CreateODCFromSQL(ref Name, SQL, Connections.Portal.ConnectionString);
			}

		/// <summary>
		/// Name is passed by ref so the caller gets back the cleaned name, which is also the .odc
		/// file name.
		/// </summary>
		public static string CreateODCFromSQL(ref string Name, string SQL, string connectionString)
			{
			//first clean up the Name of the view
			Name = Functions.RemoveInvalidFileNameChars(Name);

			//ok, for this progam, all reports will be reportName_userId
			string ViewName, ViewSQL, CreateSQL;
			
			// A cleaned name of "Sales" for user 7 gives "USR_Sales_7", so each user has one view
			// per report name and a rerun replaces it.
			ViewName = "USR_" + Name + "_" + PortalSecurity.UserId;

			// DROP VIEW cannot take a parameter, so the name goes through QUOTENAME into dynamic
			// SQL; the existence check matches sysobjects by name only.
			ViewSQL = @"
          IF Exists( SELECT * FROM sysobjects WHERE [Name] = @ViewName )
            BEGIN
              DECLARE @DropSQL nvarchar(max)
              SET @DropSQL = N'DROP VIEW dbo.' + QUOTENAME(@ViewName)
              EXEC( @DropSQL )
            END
         ";

			CreateSQL = @"
          CREATE VIEW dbo.{0} AS {1}
         ";

			// The caller's SQL becomes the view body unchanged.
			CreateSQL = String.Format(CreateSQL, ImportedDataListDataServices.PatchSQLObjectIdentifier(ViewName), SQL);

			SqlConnection cnn = new SqlConnection(connectionString);
			SqlCommand cmd = new SqlCommand(ViewSQL, cnn);
			cmd.Parameters.AddWithValue("@ViewName", ViewName);
			cmd.Connection.Open();
			// The drop runs as its own batch because SQL Server requires CREATE VIEW to be the
			// only statement in its batch.
			cmd.ExecuteNonQuery();
			// The CREATE batch has no parameters, so the @ViewName value must not be carried into
			// it.
			cmd.Parameters.Clear();
			cmd.CommandText = CreateSQL;
			cmd.ExecuteNonQuery();
			cmd.Connection.Close();

			// The schema prefix is added only after the SQL runs, because the returned name is for
			// the ODC Table and CommandText entries.
			ViewName = "dbo." + ViewName;

			// The connection is already closed here; ODCFileForView reads only Database and
			// DataSource, which come from the connection string.
			return SaveODCFile(Name, ViewName, cnn);
			}

		public static string SaveODCFile(string FileName, string ViewName)
			{
			return SaveODCFile(FileName, ViewName, Connections.Portal.ConnectionString);
			}

		public static string SaveODCFile(string FileName, string ViewName, string connectionString)
			{
			// The connection is never opened, because only its Database and DataSource properties
			// are read.
			SqlConnection cnn = new SqlConnection(connectionString);
			return SaveODCFile(FileName, ViewName, cnn);
			}

		public static string SaveODCFile(string FileName, string ViewName, SqlConnection connection)
			{
			string odcFile;
			HttpContext ctx = HttpContext.Current;
			string HandleGuid;
			string dir, url, odcFilepath, odcFileUrl;

			//get the odc file
			odcFile = ODCFileForView(ViewName, connection);

			HandleGuid = Guid.NewGuid().ToString();

			dir = Path.Combine(Path.Combine(Functions.GetCurrentLocalPath, "uploads"), HandleGuid);
			url = Functions.GetCurrentFullURL + "/uploads/" + HandleGuid + "/";

			//Create the dir if it doesn't exist
			System.IO.Directory.CreateDirectory(dir);

			odcFilepath = Path.Combine(dir, FileName + ".odc");
			odcFileUrl = url + FileName + ".odc";

			//Save the odc file
			StreamWriter sw = File.CreateText(odcFilepath);
			sw.WriteLine(odcFile);
			sw.Flush();
			sw.Close();

			//now create the dataconn.htc file
			if (HttpContext.Current != null && HttpContext.Current.Server != null)
				{
                // The page's stylesheet loads url(dataconn.htc) relative to itself, so the
                // behaviour file must sit in the same folder as the .odc.
                String odcWebCtrlClientFilepath = Path.Combine(Path.Combine(Path.Combine(Functions.GetCurrentLocalPath, "webctrl_client"), "1_0"), "dataconn.htc");

				// File.Copy without overwrite throws if the target exists, so any existing copy is
				// removed first.
				if (File.Exists(Path.Combine(dir, "dataconn.htc")))
					File.Delete(Path.Combine(dir, "dataconn.htc"));

				File.Copy(odcWebCtrlClientFilepath, Path.Combine(dir, "dataconn.htc"));
				}

			return (HandleGuid);
			}

		/// <summary>
		/// The template's {0}, {1} and {2} receive the database, view name and server. Literal
		/// braces in the CSS and script are doubled for String.Format. The embedded connection uses
		/// integrated security, so whoever opens the file connects with their own Windows login.
		/// </summary>
		public static string ODCFileForView(string ViewName, SqlConnection cnn)
			{
			string Format;

			Format = @"
			<html>

			<head>
			<meta http-equiv=Content-Type content=""text/x-ms-odc; charset=utf-8"">
			<meta name=ProgId content=ODC.Table>
			<meta name=SourceType content=OLEDB>
			<meta name=Catalog content={0}>
			<meta name=Schema content=dbo>
			<meta name=Table content=""{1}"">
			<xml id=""docprops""></xml><xml id=msodc><odc:OfficeDataConnection
				xmlns:odc=""urn:schemas-microsoft-com:office:odc""
				xmlns=""http://www.w3.org/TR/REC-html40"">
				<odc:Connection odc:Type=""OLEDB"">
				<odc:ConnectionString>Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=True;Data Source={2};Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Use Encryption for Data=False;Tag with column collation when possible=False;Initial Catalog={0};Workstation ID=ws01.example</odc:ConnectionString>
				<odc:CommandType>Table</odc:CommandType>
				<odc:CommandText>&quot;{0}&quot;.{1}</odc:CommandText>
				</odc:Connection>
			</odc:OfficeDataConnection>
			</xml>
			<style>
			<!--
					.ODCDataSource
				  {{
						 behavior: url(dataconn.htc); 
					}}
			-->
			</style>
			 
			</head>

			<body onload='init()' scroll=no leftmargin=0 topmargin=0 rightmargin=0 style='border: 0px'>
			<table style='border: solid 1px threedface; height: 100%; width: 100%' cellpadding=0 cellspacing=0 width='100%'> 
				<tr> 
					<td id=tdName style='font-family:arial; font-size:medium; padding: 3px; background-color: threedface'> 
						&nbsp; 
					</td> 
					<td id=tdTableDropdown style='padding: 3px; background-color: threedface; vertical-align: top; padding-bottom: 3px'>

						&nbsp; 
					</td> 
				</tr> 
				<tr> 
					<td id=tdDesc colspan='2' style='border-bottom: 1px threedshadow solid; font-family: Arial; font-size: 1pt; padding: 2px; background-color: threedface'>

						&nbsp; 
					</td> 
				</tr> 
				<tr> 
					<td colspan='2' style='height: 100%; padding-bottom: 4px; border-top: 1px threedhighlight solid;'> 
						<div id='pt' style='height: 100%' class='ODCDataSource'></div> 
					</td> 
				</tr> 
			</table> 

			  
			<script language='javascript'> 

			function init() {{
				var sName, sDescription; 
				var i, j; 
			  
				sName = unescape(location.href) 

				i = sName.lastIndexOf(""."") 
				if (i>=0) {{ sName = sName.substring(1, i); }} 
			
				i = sName.lastIndexOf(""/"") 
				if (i>=0) {{ sName = sName.substring(i+1, sName.length); }}

				document.title = sName; 
				document.getElementById(""tdName"").innerText = sName; 

				sDescription = document.getElementById(""docprops"").innerHTML; 
			
				i = sDescription.indexOf(""escription>"") 
				if (i>=0) {{ j = sDescription.indexOf(""escription>"", i + 11); }}

				if (i>=0 && j >= 0) {{
					j = sDescription.lastIndexOf(""</"", j); 

					if (j>=0) {{ 
							sDescription = sDescription.substring(i+11, j); 
							if (sDescription != """") {{ 
									document.getElementById(""tdDesc"").style.fontSize=""x-small""; 
								document.getElementById(""tdDesc"").innerHTML = sDescription; 
							}} 
					}} 
				}} 
			}} 
			</script> 

			</body> 
			 
			</html>
			";
			return (String.Format(Format, cnn.Database, ViewName, cnn.DataSource, Functions.GetCurrentFullURL));
			}
		}
	}
