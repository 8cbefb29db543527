using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Prisanor.SQLDatabaseManager
{
	partial class Utilities
	{
		// The SQL Server login the RENNENEX programs sign in with (SQL Server authentication, the
		// database password the connection page shows), and its user in the database.
		private const string RENNENEXLogin = "RENNENEX";
		private const string RENNENEXUser = "MyHomePage";

		// The database script RunRENNENEXDatabaseScript runs, in the Scripts folder beside the program.
		private const string RENNENEXDatabaseScript = "CreateRENNENEXDatabase.sql";

		//------------------------------------------------------------------------------------------
		// Messages
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// The message of the exception followed by those of its inner exceptions, one a line.
		/// </summary>
		public static string ExceptionToString(Exception ex)
		{
			string errmsg = ex.Message;
			if (ex.InnerException != null)
			{
				errmsg += "\r\n" + ExceptionToString(ex.InnerException);
			}
			return errmsg;
		}

		//------------------------------------------------------------------------------------------
		// Settings text: Rijndael in CBC mode, the key derived from the pass phrase and salt
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// Encrypts the text and returns it in Base64. The key is made from the pass phrase and
		/// salt by PasswordDeriveBytes with the hash and iteration count given; the init vector
		/// must be 16 ASCII characters and the key size 128, 192 or 256 bits.
		/// </summary>
		public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			using (RijndaelManaged symmetricKey = new RijndaelManaged())
			{
				symmetricKey.Mode = CipherMode.CBC;
				using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(DeriveKey(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize), Encoding.ASCII.GetBytes(initVector)))
				{
					return Convert.ToBase64String(encryptor.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length));
				}
			}
		}

		/// <summary>
		/// Reverses Encrypt; the arguments must be those the text was encrypted with, or the
		/// padding check throws a CryptographicException.
		/// </summary>
		public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
			using (RijndaelManaged symmetricKey = new RijndaelManaged())
			{
				symmetricKey.Mode = CipherMode.CBC;
				using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(DeriveKey(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize), Encoding.ASCII.GetBytes(initVector)))
				{
					return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherTextBytes, 0, cipherTextBytes.Length));
				}
			}
		}

		private static byte[] DeriveKey(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, int keySize)
		{
			using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue), hashAlgorithm, passwordIterations))
			{
				return password.GetBytes(keySize / 8);
			}
		}

		/// <summary>
		/// Decrypts an activation key: RC2 in CBC mode with PKCS7 padding, a 16-byte key and an
		/// 8-byte init vector, so a 24-byte key gives back at most 23 bytes.
		/// </summary>
		public static byte[] Decrypt(byte[] cipherBytes, byte[] key, byte[] initVector)
		{
			using (RC2CryptoServiceProvider rc2 = new RC2CryptoServiceProvider())
			{
				rc2.Mode = CipherMode.CBC;
				rc2.Padding = PaddingMode.PKCS7;
				using (ICryptoTransform decryptor = rc2.CreateDecryptor(key, initVector))
				{
					return decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
				}
			}
		}

		/// <summary>
		/// The hash a user's pass phrase is kept as in [User].Pwd: SHA-1 of the UTF-8 text, as 40
		/// upper-case hex digits.
		/// </summary>
		public static string ToHashValueString(string value)
		{
			using (SHA1 sha = SHA1.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
				StringBuilder sb = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
					sb.Append(b.ToString("X2"));
				return sb.ToString();
			}
		}

		/// <summary>
		/// ISO 3166 country codes in the order of the "Country1".."CountryN" names of the language
		/// tables; the code is what Account.Country stores.
		/// </summary>
		public static string[] Countries = new string[] {
			"AD", "AE", "AF", "AG", "AI", "AL", "AM", "AO", "AQ", "AR", "AS", "AT", "AU", "AW", "AX", "AZ",
			"BA", "BB", "BD", "BE", "BF", "BG", "BH", "BI", "BJ", "BL", "BM", "BN", "BO", "BQ", "BR", "BS",
			"BT", "BV", "BW", "BY", "BZ", "CA", "CC", "CD", "CF", "CG", "CH", "CI", "CK", "CL", "CM", "CN",
			"CO", "CR", "CU", "CV", "CW", "CX", "CY", "CZ", "DE", "DJ", "DK", "DM", "DO", "DZ", "EC", "EE",
			"EG", "EH", "ER", "ES", "ET", "FI", "FJ", "FK", "FM", "FO", "FR", "GA", "GB", "GD", "GE", "GF",
			"GG", "GH", "GI", "GL", "GM", "GN", "GP", "GQ", "GR", "GS", "GT", "GU", "GW", "GY", "HK", "HM",
			"HN", "HR", "HT", "HU", "ID", "IE", "IL", "IM", "IN", "IO", "IQ", "IR", "IS", "IT", "JE", "JM",
			"JO", "JP", "KE", "KG", "KH", "KI", "KM", "KN", "KP", "KR", "KW", "KY", "KZ", "LA", "LB", "LC",
			"LI", "LK", "LR", "LS", "LT", "LU", "LV", "LY", "MA", "MC", "MD", "ME", "MF", "MG", "MH", "MK",
			"ML", "MM", "MN", "MO", "MP", "MQ", "MR", "MS", "MT", "MU", "MV", "MW", "MX", "MY", "MZ", "NA",
			"NC", "NE", "NF", "NG", "NI", "NL", "NO", "NP", "NR", "NU", "NZ", "OM", "PA", "PE", "PF", "PG",
			"PH", "PK", "PL", "PM", "PN", "PR", "PS", "PT", "PW", "PY", "QA", "RE", "RO", "RS", "RU", "RW",
			"SA", "SB", "SC", "SD", "SE", "SG", "SH", "SI", "SJ", "SK", "SL", "SM", "SN", "SO", "SR", "SS",
			"ST", "SV", "SX", "SY", "SZ", "TC", "TD", "TF", "TG", "TH", "TJ", "TK", "TL", "TM", "TN", "TO",
			"TR", "TT", "TV", "TW", "TZ", "UA", "UG", "UM", "US", "UY", "UZ", "VA", "VC", "VE", "VG", "VI",
			"VN", "VU", "WF", "WS", "YE", "YT", "ZA", "ZM", "ZW" };

		//------------------------------------------------------------------------------------------
		// Database and login helpers (Windows authentication, as the rest of the manager)
		//------------------------------------------------------------------------------------------
		private static SqlConnection OpenConnection(string serverName, string database)
		{
			SqlConnection cn = new SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + database + ";server=" + serverName);
			cn.Open();
			return cn;
		}

		/// <summary>
		/// Runs one batch on the server. Names and passwords go in as parameters; a batch that
		/// needs them in DDL builds the statement with QUOTENAME on the server.
		/// </summary>
		private static object Execute(string serverName, string database, string sql, params object[] nameValuePairs)
		{
			using (SqlConnection cn = OpenConnection(serverName, database))
			using (SqlCommand cmd = new SqlCommand(sql, cn))
			{
				for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
					cmd.Parameters.AddWithValue((string)nameValuePairs[i], nameValuePairs[i + 1]);
				return cmd.ExecuteScalar();
			}
		}

		public static bool DoesRENNENEXLoginExist(string serverName)
		{
			return Execute(serverName, "master", "SELECT 1 FROM sys.server_principals WHERE name = @login", "@login", RENNENEXLogin) != null;
		}

		/// <summary>
		/// Makes the login's default database the given one and maps it to its user there,
		/// creating the user or, after an attach, joining the orphaned user to the login again.
		/// </summary>
		public static void UpdateRENNENEXLogin(string serverName, string databaseName)
		{
			Execute(serverName, "master", "EXEC(N'ALTER LOGIN ' + QUOTENAME(@login) + N' WITH DEFAULT_DATABASE = ' + QUOTENAME(@db))",
				"@login", RENNENEXLogin, "@db", databaseName);
			Execute(serverName, databaseName,
				"IF EXISTS (SELECT 1 FROM sys.database_principals WHERE name = @user) " +
				"EXEC(N'ALTER USER ' + QUOTENAME(@user) + N' WITH LOGIN = ' + QUOTENAME(@login)) " +
				"ELSE EXEC(N'CREATE USER ' + QUOTENAME(@user) + N' FOR LOGIN ' + QUOTENAME(@login)); " +
				"EXEC sp_addrolemember N'db_datareader', @user; EXEC sp_addrolemember N'db_datawriter', @user;",
				"@login", RENNENEXLogin, "@user", RENNENEXUser);
		}

		public static void CreateRENNENEXLogin(string serverName, string databaseName, string password)
		{
			Execute(serverName, "master",
				"EXEC(N'CREATE LOGIN ' + QUOTENAME(@login) + N' WITH PASSWORD = ' + QUOTENAME(@pwd, '''') + N', DEFAULT_DATABASE = ' + QUOTENAME(@db) + N', CHECK_POLICY = OFF')",
				"@login", RENNENEXLogin, "@pwd", password, "@db", databaseName);
			UpdateRENNENEXLogin(serverName, databaseName);
		}

		/// <summary>
		/// Gives the login the new password (creating the login if it is missing).
		/// </summary>
		public static void SaveRENNENEXLogin(string serverName, string databaseName, string password)
		{
			if (!DoesRENNENEXLoginExist(serverName))
			{
				CreateRENNENEXLogin(serverName, databaseName, password);
				return;
			}
			Execute(serverName, "master", "EXEC(N'ALTER LOGIN ' + QUOTENAME(@login) + N' WITH PASSWORD = ' + QUOTENAME(@pwd, '''') + N', CHECK_POLICY = OFF')",
				"@login", RENNENEXLogin, "@pwd", password);
			UpdateRENNENEXLogin(serverName, databaseName);
		}

		public static void SetDatabaseOffline(string serverName, string databaseName)
		{
			Execute(serverName, "master", "EXEC(N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET OFFLINE WITH ROLLBACK IMMEDIATE')", "@db", databaseName);
		}

		public static void SetDatabaseOnline(string serverName, string databaseName)
		{
			Execute(serverName, "master", "EXEC(N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET ONLINE')", "@db", databaseName);
		}

		/// <summary>
		/// Creates the empty database in the server's default data folder and returns it.
		/// </summary>
		public static Database CreateRENNENEXDatabase(string serverName, string databaseName)
		{
			Execute(serverName, "master", "EXEC(N'CREATE DATABASE ' + QUOTENAME(@db))", "@db", databaseName);
			ServerConnection connection = new ServerConnection(serverName);
			connection.LoginSecure = true;
			return new Server(connection).Databases[databaseName];
		}

		public static void DropRENNENEXDatabase(string serverName, string databaseName)
		{
			Execute(serverName, "master",
				"IF DB_ID(@db) IS NOT NULL BEGIN " +
				"EXEC(N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE'); " +
				"EXEC(N'DROP DATABASE ' + QUOTENAME(@db)) END", "@db", databaseName);
		}

		/// <summary>
		/// Runs the database script from the Scripts folder under the given folder on the new
		/// database, batch by batch (batches end at lines holding only GO).
		/// </summary>
		public static bool RunRENNENEXDatabaseScript(string folder, string serverName, string databaseName)
		{
			string script = File.ReadAllText(Path.Combine(Path.Combine(folder, "Scripts"), RENNENEXDatabaseScript));
			using (SqlConnection cn = OpenConnection(serverName, databaseName))
			{
				foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					if (batch.Trim() == "")
						continue;
					using (SqlCommand cmd = new SqlCommand(batch, cn))
					{
						cmd.CommandTimeout = 0;
						cmd.ExecuteNonQuery();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Adds the account and user the RENNENEX services sign in with ("System Account",
		/// "System") when the database has none.
		/// </summary>
		public static bool CreateMBSSystemUser(string serverName, string databaseName)
		{
			Execute(serverName, databaseName,
				"DECLARE @AccountID INT " +
				"SELECT @AccountID = AccountID FROM Account WHERE AccountName = N'System Account' " +
				"IF @AccountID IS NULL BEGIN " +
				"INSERT INTO Account (AccountName, IsActive, WebAccountID) VALUES (N'System Account', 1, 0) " +
				"SET @AccountID = SCOPE_IDENTITY() END " +
				"IF NOT EXISTS (SELECT 1 FROM [User] WHERE AccountID = @AccountID AND UserName = N'System') " +
				"INSERT INTO [User] (AccountID, UserName, Pwd, LanguageID, AccountRoleID, ViewsPrivateStats, IsActive) VALUES (@AccountID, N'System', N'', @LanguageID, 1, 1, 1)",
				"@LanguageID", Program.LanguageID);
			return true;
		}

		//------------------------------------------------------------------------------------------
		// Windows accounts' access to SQL Server
		//------------------------------------------------------------------------------------------
		/// <summary>
		/// -1 when the account has no login, 1 when its login is enabled, 0 when it is disabled.
		/// </summary>
		public static int QueryWindowsUserAccess(string account)
		{
			object disabled = Execute(Program.ServerName, "master", "SELECT is_disabled FROM sys.server_principals WHERE name = @name", "@name", account);
			if (disabled == null)
				return -1;
			return Convert.ToBoolean(disabled) ? 0 : 1;
		}

		public static void GrantAccessToWindowsUser(string account)
		{
			Execute(Program.ServerName, "master",
				"IF NOT EXISTS (SELECT 1 FROM sys.server_principals WHERE name = @name) " +
				"EXEC(N'CREATE LOGIN ' + QUOTENAME(@name) + N' FROM WINDOWS') " +
				"ELSE EXEC(N'ALTER LOGIN ' + QUOTENAME(@name) + N' ENABLE')", "@name", account);
		}

		public static void RemoveAccessToWindowsUser(string account)
		{
			Execute(Program.ServerName, "master", "EXEC(N'ALTER LOGIN ' + QUOTENAME(@name) + N' DISABLE')", "@name", account);
		}
	}
}
