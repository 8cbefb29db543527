/*
 * Adds a language with one module to the static LocalizationFunctions.AvailableLanguages list,
 * then checks how GetLocalizedText looks up a string by language ID, module name and key.
 */
using Prisanor.RENNENEX.Localization;
using Xunit;

namespace Prisanor.Tests.Localization
{
	//-----------------------------------------------------------------------------------------
	// GetLocalizedText over languages, modules and strings held in memory
	//-----------------------------------------------------------------------------------------
	public class LocalizationFunctionsTests
	{
		[Fact]
		public void GetLocalizedText_FindsStringAndFallsBackToKey()
		{
			// AvailableLanguages is static, so the language added here stays in the list after
			// this test ends.
			Language english = LocalizationFunctions.AvailableLanguages.AddNew();
			english.LanguageID = 9001;
			Module module = new Module(english.Modules, "frmSQLManager");
			english.Modules.Add(module);
			module.AddNewString("btnOK", "OK");
			module.AddNewString("lblEmpty", "");

			Assert.Equal("OK", LocalizationFunctions.GetLocalizedText(9001, "frmSQLManager", "btnOK"));
			// A successful lookup also sets ReadFromMBS on the string it found.
			Assert.True(module.MyStrings["btnOK"].ReadFromMBS);
			// An empty stored string comes back empty and is not replaced by the key.
			Assert.Equal("", LocalizationFunctions.GetLocalizedText(9001, "frmSQLManager", "lblEmpty"));
			// Nothing matches: the key itself comes back.
			Assert.Equal("btnCancel", LocalizationFunctions.GetLocalizedText(9001, "frmSQLManager", "btnCancel"));
			// A known key falls back to the key under an unknown module here, and under an unknown
			// language ID on the next line.
			Assert.Equal("btnOK", LocalizationFunctions.GetLocalizedText(9001, "frmOther", "btnOK"));
			Assert.Equal("btnOK", LocalizationFunctions.GetLocalizedText(9002, "frmSQLManager", "btnOK"));
		}
	}
}
