using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Talteria.CRM.Core.Localization;
using Xunit;

namespace Tests
{
	// Translations: Translator reads the Languages files of the web folder (App.config WebFolder=".").
	public class TranslatorTests
	{
		[Fact]
		public void GivesTheTextOfAKeyOrTheKeyItself()
		{
			Directory.CreateDirectory("Languages");
			// The file is written in windows-1250. A value keeps everything after the first '=',
			// so "a=b" survives.
			File.WriteAllText(Path.Combine("Languages", "tests.cs-CZ.ini"),
				"TESTS_Greeting=Dobrý den, žluťoučký kůň\r\nTESTS_Formula=a=b\r\n", Encoding.GetEncoding(1250));
			// Reload after writing so the new file's keys are picked up.
			languageSupport.Translate.Reload();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			try
			{
				Assert.Equal("Dobrý den, žluťoučký kůň", Translator.ReturnLocString("TESTS_Greeting"));
				// The key is looked up regardless of case.
				Assert.Equal("a=b", Translator.GetTranslation("tests_formula"));
				Assert.Equal("TESTS_Absent", Translator.ReturnLocString("TESTS_Absent"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
