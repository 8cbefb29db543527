/*
 * Drives three Windows Forms classes of the database manager without showing them. Private fields
 * and controls are reached by reflection through Field and SetField. Input is given by setting a
 * control's Text, so the forms' change handlers run as they would for typing. The activation test
 * builds keys by hand, the password test checks when OK is enabled, and the settings test saves
 * from one uninitialized form and loads into another.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Windows.Forms;
using Prisanor.SQLDatabaseManager;
using Xunit;

namespace Prisanor.Tests.Manager
{
	//-----------------------------------------------------------------------------------------
	// The database manager's activation key check, password rating and settings file
	//-----------------------------------------------------------------------------------------
	public class ManagerTests
	{
		/// <summary>
		/// Reads a private instance field by name; a wrong name gives a null FieldInfo, and the
		/// call then throws NullReferenceException.
		/// </summary>
		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void SetField(object o, string name, object value)
		{
			o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
		}

		// Types the key into the wizard's seven boxes, as the user does.
		private static void TypeKey(frmActivationWizard wizard, string key)
		{
			// Six boxes take 5 characters each and the seventh takes 2, for 32 in all. That is the
			// Base64 length of a 24-byte RC2 ciphertext, since 23 plain bytes pad to three 8-byte
			// blocks.
			for (int i = 0; i < 7; i++)
				((Control)Field(wizard, "editBoxCodePart" + (i + 1))).Text = key.Substring(i * 5, i < 6 ? 5 : 2);
		}

		[Fact]
		public void ActivationWizard_RefusesMalformedKeyAndWrongChecksum()
		{
			Program.settings = new Prisanor.SQLDatabaseManager.Properties.Settings();
			using (frmActivationWizard wizard = new frmActivationWizard(true))
			{
				// Not Base64 at all.
				TypeKey(wizard, "ABCDE!GHIJKLMNOPQRSTUVWXYZABCDEF");
				Assert.False((bool)Field(wizard, "mActivationCodeValid"));
				Assert.False(((Control)Field(wizard, "uiNext")).Enabled);

				// Product, edition and marker bytes right, user limit 10, checksum off by one.
				byte[] plain = new byte[23];
				plain[3] = 10; plain[6] = (byte)'S'; plain[13] = (byte)'S'; plain[19] = 66;
				// Byte 22 becomes the XOR of bytes 0 to 21: 10 ^ 83 ^ 83 ^ 66 = 72. Flipping its
				// low bit on the next line makes it 73, so the checksum is one off.
				for (int i = 0; i < 22; i++) plain[22] ^= plain[i];
				plain[22] ^= 1;
				byte[] cipher;
				using (RC2CryptoServiceProvider rc2 = new RC2CryptoServiceProvider())
					cipher = rc2.CreateEncryptor(new byte[16], new byte[8]).TransformFinalBlock(plain, 0, plain.Length);
				TypeKey(wizard, Convert.ToBase64String(cipher));

				// The user limit is taken from the decrypted bytes even though the key is then
				// refused, which leaves ActivationKey empty and Next disabled.
				Assert.Equal(10, wizard.UserLimit);
				Assert.False((bool)Field(wizard, "mActivationCodeValid"));
				Assert.Equal("", wizard.ActivationKey);
				Assert.False(((Control)Field(wizard, "uiNext")).Enabled);
			}
		}

		[Fact]
		public void ResetUserPassword_EnablesOkOnlyForStrongMatchingPassword()
		{
			using (frmResetUserPassword dialog = new frmResetUserPassword(1, "Admin"))
			{
				Control newPassword = (Control)Field(dialog, "editNewPassword");
				Control reenter = (Control)Field(dialog, "editReenterPassword");
				Control ok = (Control)Field(dialog, "uiOk");
				newPassword.Text = "abcdefgh1";
				reenter.Text = "abcdefgh1";
				// Both boxes match, but OK stays disabled because this password is not rated
				// strong enough.
				Assert.False(ok.Enabled);
				newPassword.Text = "Tr0ub4dor&3x";
				// A strong password does not enable OK until the second box matches it.
				Assert.False(ok.Enabled);
				reenter.Text = "Tr0ub4dor&3x";
				Assert.True(ok.Enabled);
			}
		}

		[Fact]
		public void SettingsFile_WrittenAndReadBack()
		{
			// The form's own fields, without building its window.
			frmSQLManager writer = (frmSQLManager)FormatterServices.GetUninitializedObject(typeof(frmSQLManager));
			frmSQLManager reader = (frmSQLManager)FormatterServices.GetUninitializedObject(typeof(frmSQLManager));
			// The uninitialized forms never ran a constructor, so their finalizers are suppressed.
			GC.SuppressFinalize(writer);
			GC.SuppressFinalize(reader);
			SetField(writer, "settingsAcivationCode", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123-45");
			SetField(writer, "settingsLastSQLServer", @"HOST\MBSEXPRESS2012");
			SetField(writer, "settingsISOLanguageCode", "fr");
			SetField(writer, "settingsLanguageID", 3L);
			// The password is stored encrypted by Utilities.Encrypt, and after loading the reader
			// holds it decrypted in mDBPassword.
			SetField(writer, "settingsSQLPassword", Utilities.Encrypt("s3cret", "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER16", 128));
			SetField(writer, "settingsDBVersion", 3535);
			try
			{
				writer.SaveSettingsFile();
				Assert.True(reader.LoadSettingsFile());
			}
			finally
			{
				// The settings file is written beside the application, so the finally block
				// removes it even when saving or loading throws.
				File.Delete(Application.StartupPath + @"\DBSettings.txt");
			}
			Assert.Equal("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123-45", Field(reader, "settingsAcivationCode"));
			Assert.Equal(@"HOST\MBSEXPRESS2012", Field(reader, "settingsLastSQLServer"));
			Assert.Equal("fr", Field(reader, "settingsISOLanguageCode"));
			Assert.Equal(3L, Field(reader, "settingsLanguageID"));
			Assert.Equal("s3cret", Field(reader, "mDBPassword"));
			Assert.Equal(3535, Field(reader, "settingsDBVersion"));
		}
	}
}
