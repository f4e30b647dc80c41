using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Talteria.CRM.Registers.Interfaces;
using Talteria.CRM.Registers.Lookup;
using Talteria.SubjectsRegisterClient;
using Xunit;

namespace Tests
{
	// Business registers: the company register client against the register stand-in
	// (stubs/CompanyRegister, started by scripts/services.sh), and the register plugin stored in the database.
	public class RegistersTests
	{
		[Fact]
		public void TheCompanyRegisterGivesACompanysDataByItsRegistrationNumber()
		{
			RegisterClientResult result = RegisterClientManager.Instance.GetCompanyInfo("11223344");
			Assert.Equal(RegisterClientResult.Status.AllInfosReceived, result.InfoStatus);
			Assert.Equal("Pekárna Novák s.r.o.", result.CompanyInfo.Header.Name);
			Assert.Equal(NullableTypes.NullableDateTime.ParseExact("2003-06-12", "yyyy-MM-dd", null), result.CompanyInfo.Header.DateOfEstabilishment);
			Assert.Equal("CZ11223344", result.CompanyInfo.Header.TaxNumber);
			Assert.Equal("Václavské náměstí 12", result.CompanyInfo.Address.Street);
			Assert.Equal("Praha", result.CompanyInfo.Address.City);
			Assert.Equal("Nové Město", result.CompanyInfo.Address.District);
			Assert.Equal("11000", result.CompanyInfo.Address.PostNumber);
			// A subject without a founding date (an empty D:DV) is still read, the date left empty.
			result = RegisterClientManager.Instance.GetCompanyInfo("55667788");
			Assert.Equal(RegisterClientResult.Status.AllInfosReceived, result.InfoStatus);
			Assert.Equal("Pila Horák s.r.o.", result.CompanyInfo.Header.Name);
			Assert.True(result.CompanyInfo.Header.DateOfEstabilishment.IsNull);

			string log = Path.GetFullPath("MfcrResClient.log");
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;
			result = RegisterClientManager.Instance.GetCompanyInfo("00000019");
			Assert.Equal(RegisterClientResult.Status.NoInfosReceived, result.InfoStatus);
			Assert.Null(result.CompanyInfo.Header.Name);
			Assert.Contains("RegistrationNumber = '00000019'", File.ReadAllText(log).Substring((int)before));
		}

		[Fact]
		public void ANewRegisterPluginVersionStoredDropsTheLoadedOneAndTheNextLookupLoadsIt()
		{
			byte[] dll = (byte[])CustomizationTests.Sql("SELECT Content FROM REG_Assembly WHERE AssemblyId = 'Registers.dll'");
			byte[] pdb = (byte[])CustomizationTests.Sql("SELECT Content FROM REG_Assembly WHERE AssemblyId = 'Registers.pdb'");
			Service loaded = Service.Instance;
			Assert.NotNull(((MapRegisterCollection)loaded[RegisterType.Map]).GetRegisterInfo("Registers.MapRegister", 1));

			// version 2 of the stand-in plugin, built from its source
			string source = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Registers/MapRegister.cs")).Replace("[Version(1,", "[Version(2,");
			string dir = Path.Combine(Path.GetTempPath(), "registers-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			CompilerParameters options = new CompilerParameters(new string[] { "System.dll", "System.Web.dll", "System.Configuration.dll", typeof(IMapRegister).Assembly.Location });
			options.OutputAssembly = Path.Combine(dir, "Registers.dll");
			options.IncludeDebugInformation = true;
			CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
			Assert.False(built.Errors.HasErrors);
			string symbols = Path.Combine(dir, File.Exists(Path.Combine(dir, "Registers.pdb")) ? "Registers.pdb" : "Registers.dll.mdb");

			try
			{
				Assert.Null(Service.Update(File.ReadAllBytes(options.OutputAssembly), File.ReadAllBytes(symbols)));
				Service reloaded = Service.Instance;
				Assert.NotSame(loaded, reloaded);
				MapRegisterCollection maps = (MapRegisterCollection)reloaded[RegisterType.Map];
				Assert.Null(maps.GetRegisterInfo("Registers.MapRegister", 1));
				Assert.Equal(2, maps["CZE"].Version);
				Assert.Same(reloaded, Service.Instance);
			}
			finally
			{
				Service.Update(dll, pdb);
				Directory.Delete(dir, true);
			}
		}
	}
}
