/*
 * Checks the database creation script against the data access code by parsing the script with
 * ScriptDom and reading the provider sources as plain text. Parsing yields a map from each
 * procedure name to its declared parameters. Regexes then split each SQLDataProvider file into
 * public methods and compare the SqlParameters each method builds with the procedure its SqlHelper
 * calls name. A second test parses every upgrade statement held in static fields of the database
 * manager's Utilities type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace Prisanor.Tests.DataAccess
{
	//-----------------------------------------------------------------------------------------
	// The MBSData creation script against the stored procedures SQLDataProvider calls
	//-----------------------------------------------------------------------------------------
	public class DatabaseScriptTests
	{
		private static string Root()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs from the base directory to the folder holding the solution file; trimming the
			// trailing separator first makes GetDirectoryName return the parent, not the same
			// folder.
			while (!File.Exists(Path.Combine(dir, "Prisanor.sln")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			return dir;
		}

		[Fact]
		public void ScriptParses_AndDefinesEveryProcedureWithTheParametersTheProviderSends()
		{
			string root = Root();
			IList<ParseError> errors;
			TSqlScript script;
			using (StreamReader reader = new StreamReader(Path.Combine(root, "Prisanor.SQLDatabaseManager", "Scripts", "CreateRENNENEXDatabase.sql")))
				script = (TSqlScript)new TSql110Parser(true).Parse(reader, out errors);
			Assert.Empty(errors.Select(e => e.Line + ": " + e.Message));

			// Keys are bare procedure names, so any schema prefix is ignored; values keep
			// declaration order for the positional comparison, and ToDictionary throws if the
			// script creates one name twice.
			Dictionary<string, List<string>> procedures = script.Batches.SelectMany(b => b.Statements).OfType<CreateProcedureStatement>()
				.ToDictionary(p => p.ProcedureReference.Name.BaseIdentifier.Value, p => p.Parameters.Select(x => x.VariableName.Value).ToList(), StringComparer.OrdinalIgnoreCase);

			// Each provider method: the procedure its SqlHelper calls name and the SqlParameters it makes.
			HashSet<string> called = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (string file in Directory.GetFiles(Path.Combine(root, "Prisanor.RENNENEX.DataAccess", "src"), "SQLDataProvider*.cs"))
			{
				// The lookahead keeps each method name at the start of its chunk, so every
				// SqlHelper call in a chunk is compared with all the SqlParameters built in that
				// chunk.
				foreach (string method in Regex.Split(File.ReadAllText(file), @"^\s*public\s+[\w.]+\s+(?=\w+\s*\()", RegexOptions.Multiline))
				{
					List<string> sent = Regex.Matches(method, @"new\s+(?:System\.Data\.SqlClient\.)?SqlParameter\s*\(\s*""@?(\w+)""")
						.Cast<Match>().Select(m => "@" + m.Groups[1].Value).ToList();
					// The lazy first group makes group 2 the first string literal of the call,
					// taken as the procedure name; a call ends at its first semicolon.
					foreach (Match call in Regex.Matches(method, @"SqlHelper\.\w+\s*\(([^;]*?)""([^""]+)""([^;]*);"))
					{
						if (call.Value.Contains("CommandType.Text")) continue;
						string name = call.Groups[2].Value.Trim();
						Assert.True(procedures.ContainsKey(name), name + " is not in the script");
						// Calls without a CommandType match values to the procedure's parameters by position.
						if (call.Value.Contains("CommandType.StoredProcedure"))
							Assert.True(new HashSet<string>(sent, StringComparer.OrdinalIgnoreCase).SetEquals(procedures[name]), name);
						else
							Assert.Equal(sent, procedures[name], StringComparer.OrdinalIgnoreCase);
						called.Add(name);
					}
				}
			}
			// Distinct procedures called across all provider files, so calling a further procedure
			// changes this count.
			Assert.Equal(321, called.Count);
		}

		// The database manager's upgrade steps run their statements as written, so each must parse.
		[Fact]
		public void UpgradeStatementsParse()
		{
			Type utilities = typeof(Prisanor.SQLDatabaseManager.frmActivationWizard).Assembly.GetType("Prisanor.SQLDatabaseManager.Utilities");
			foreach (FieldInfo field in utilities.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => f.Name.StartsWith("sqlUpgradeDB", StringComparison.OrdinalIgnoreCase)))
			{
				IList<ParseError> errors;
				// string.Format puts 3535 into {0} first, so literal braces or other placeholders
				// in a field throw FormatException before parsing.
				new TSql110Parser(true).Parse(new StringReader(string.Format((string)field.GetValue(null), 3535)), out errors);
				Assert.True(errors.Count == 0, field.Name + ": " + string.Join(" ", errors.Select(e => e.Message)));
			}
		}
	}
}
