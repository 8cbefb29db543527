/*
 * Builds delimited command strings describing the local account, its companies, employees and
 * posts, sends each through WebService.SubmitCommand, and reads the reply by its "ERROR:" or
 * "SUCCESS:" prefix. Each command starts with a header of command name, the upload password as
 * base64 of its UTF-16 bytes, and the web account id; after "©©" come record fields as key‡‡value
 * pairs joined by "§§", and child records such as calendars or posted employees are appended as
 * groups that start with "®®". A numeric id after "SUCCESS:" is parsed and, in most methods,
 * written back to the local record with RequestingUser together with sync or web-access flags. The
 * account methods all read the shared localaccount field, and several paths add to the shared
 * totalErrorCount. UpdatePostsRecursive drives UpdatePost over a post tree and turns per-post
 * failures into ReportError calls instead of exceptions.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.WebConnect.PrisanorAppsServer;

namespace Prisanor.RENNENEX.WebConnect
{
	public partial class WebConnect : IDisposable
	{
		/// <summary>
		/// Registers the local account on the web server, but only when WebAccountID is 0;
		/// otherwise nothing is sent and -1 is returned. The result is the new web id, -100 for an
		/// "ERROR:-100" reply, or -1 for a reply with neither prefix.
		/// </summary>
		public long AddAccount()
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				if (localaccount.WebAccountID == 0)
				{
					command = "CreateAccount";

					// Values are joined with their default string form, so booleans go out as True
					// or False and a null text field adds nothing, while a null WebUploadPassword
					// makes GetBytes throw before anything is sent. The password appears twice,
					// under AU in the header and WPSWD in the body.
					cmd = "ACT‡‡SUB§§CMD‡‡"
					+ command + "§§AU‡‡"
					+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
					+ "§§AWID‡‡" + localaccount.WebAccountID + "©©ACID‡‡" + localaccount.AccountID
					+ "§§AWID‡‡" + localaccount.WebAccountID + "§§AN‡‡" + localaccount.BusinessName
						+ "§§FN‡‡" + localaccount.ContactFirstName
						+ "§§MN‡‡" + localaccount.ContactMiddleName
						+ "§§LN‡‡" + localaccount.ContactLastName
						+ "§§ADDR1‡‡" + localaccount.Address1
						+ "§§ADDR2‡‡" + localaccount.Address2
						+ "§§ADDR3‡‡" + localaccount.Address3
						+ "§§CITY‡‡" + localaccount.City
						+ "§§ST‡‡" + localaccount.State
						+ "§§ZIP‡‡" + localaccount.PostalCode
						+ "§§CTRY‡‡" + localaccount.Country
						+ "§§PH1‡‡" + localaccount.Phone
						+ "§§EMAIL‡‡" + localaccount.Email
						+ "§§BTYPE‡‡" + localaccount.TypeOfBusiness
						+ "§§PFROM‡‡" + localaccount.PurchasedFrom
						+ "§§NEMPS‡‡" + localaccount.NumEmployees
						+ "§§ACODE‡‡" + localaccount.ActivationCode
						+ "§§ULMT‡‡" + localaccount.UserLimit
						+ "§§ISACT‡‡" + localaccount.IsActive
						+ "§§EW‡‡" + true
						+ "§§WPSWD‡‡"
						+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None);

					msg = WebService.SubmitCommand(cmd);

					// Only the exact text "ERROR:-100" is turned into a return value; any other
					// error reply becomes the message of a thrown exception.
					if (msg.StartsWith("ERROR:"))
					{
						if (msg == "ERROR:-100")
						{
							returnValue = -100;
						}
						else
							throw new Exception(msg);
					}

					// TryParse sets returnValue to 0 when the text after the prefix is not a
					// number, so the account is updated only for a positive id. Example:
					// "SUCCESS:512" stores 512 as WebAccountID, enables web access, saves the
					// account and returns 512.
					if (msg.StartsWith("SUCCESS:"))
					{
						string strVal = msg.Substring("SUCCESS:".Length);
						Int64.TryParse(strVal, out returnValue);

						if (returnValue > 0)
						{
							localaccount.WebAccountID = returnValue;
							localaccount.EnableWebAccess = true;
							localaccount.Save(this.RequestingUser);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}
		/// <summary>
		/// Resends the same field set under UpdateAccount for an account that already has a
		/// positive web id. If web access is switched off locally it calls DisableAccount instead,
		/// whose result is discarded, so this method then returns -1.
		/// </summary>
		public long UpdateAccount()
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				if (localaccount.WebAccountID > 0)
				{
					if (localaccount.EnableWebAccess)
					{
						command = "UpdateAccount";

						cmd = "ACT‡‡SUB§§CMD‡‡"
						+ command + "§§AU‡‡"
						+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
						+ "§§AWID‡‡" + localaccount.WebAccountID + "©©ACID‡‡" + localaccount.AccountID
						+ "§§AWID‡‡" + localaccount.WebAccountID + "§§AN‡‡" + localaccount.BusinessName
						+ "§§FN‡‡" + localaccount.ContactFirstName
						+ "§§MN‡‡" + localaccount.ContactMiddleName
						+ "§§LN‡‡" + localaccount.ContactLastName
						+ "§§ADDR1‡‡" + localaccount.Address1
						+ "§§ADDR2‡‡" + localaccount.Address2
						+ "§§ADDR3‡‡" + localaccount.Address3
						+ "§§CITY‡‡" + localaccount.City
						+ "§§ST‡‡" + localaccount.State
						+ "§§ZIP‡‡" + localaccount.PostalCode
						+ "§§CTRY‡‡" + localaccount.Country
						+ "§§PH1‡‡" + localaccount.Phone
						+ "§§EMAIL‡‡" + localaccount.Email
						+ "§§BTYPE‡‡" + localaccount.TypeOfBusiness
						+ "§§PFROM‡‡" + localaccount.PurchasedFrom
						+ "§§NEMPS‡‡" + localaccount.NumEmployees
						+ "§§ACODE‡‡" + localaccount.ActivationCode
						+ "§§ULMT‡‡" + localaccount.UserLimit
						+ "§§ISACT‡‡" + localaccount.IsActive
						+ "§§EW‡‡" + true
						+ "§§WPSWD‡‡"
						+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
						;

						msg = WebService.SubmitCommand(cmd);

						if (msg.StartsWith("ERROR:"))
						{
							if (msg == "ERROR:-100")
							{
								returnValue = -100;
							}
							else
							{
								// Unlike AddAccount and CheckAccount, a non -100 error here is
								// counted in totalErrorCount before it is thrown.
								totalErrorCount++;
								throw new Exception(msg);
							}
						}

						if (msg.StartsWith("SUCCESS:"))
						{
							string strVal = msg.Substring("SUCCESS:".Length);
							// Success changes no local state; the parsed number is only returned.
							Int64.TryParse(strVal, out returnValue);
						}
					}
					else
					{
						DisableAccount();
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}
		public long CheckAccount()
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			// An account without a web id gets -100 straight away, the same value an "ERROR:-100"
			// reply produces below, and no request is made.
			if (localaccount.WebAccountID <= 0) { return -100; }

			try
			{
				string command = "CheckAccount";

				// Only the header is sent, ending with the ©© marker and no record fields.
				cmd = "ACT‡‡SUB§§CMD‡‡" + command
				+ "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©";

				msg = WebService.SubmitCommand(cmd);

				if (msg.StartsWith("ERROR:"))
				{
					if (msg == "ERROR:-100")
					{
						returnValue = -100;
					}
					else
						throw new Exception(msg);
				}

				if (msg.StartsWith("SUCCESS:"))
				{
					string strVal = msg.Substring("SUCCESS:".Length);
					Int64.TryParse(strVal, out returnValue);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}
		/// <summary>
		/// Sends a reduced field set with EW set to False and has no check on WebAccountID, so it
		/// also runs for an account the server has never assigned an id.
		/// </summary>
		public long DisableAccount()
		{
		  long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				command = "DisableAccount";

				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
				+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©ACID‡‡" + localaccount.AccountID
				+ "§§AWID‡‡" + localaccount.WebAccountID + "§§AN‡‡" + localaccount.BusinessName
					+ "§§ACODE‡‡" + localaccount.ActivationCode
					+ "§§ULMT‡‡" + localaccount.UserLimit
					+ "§§ISACT‡‡" + localaccount.IsActive
					+ "§§EW‡‡" + false
					+ "§§WPSWD‡‡"
					+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
					;

				msg = WebService.SubmitCommand(cmd);

				  if (msg.StartsWith("ERROR:"))
				  {
					  if (msg == "ERROR:-100")
					  {
						  returnValue = -100;
					  }
					  else
						  throw new Exception(msg);
				  }

				  if (msg.StartsWith("SUCCESS:"))
				  {
					  string strVal = msg.Substring("SUCCESS:".Length);
					  Int64.TryParse(strVal, out returnValue);

					  // Web access is cleared and saved on any SUCCESS reply, even when the number
					  // fails to parse and returnValue is 0.
					  localaccount.EnableWebAccess = false;
					  localaccount.Save(this.RequestingUser);
				  }
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}
		/// <summary>
		/// Pushes one company and every calendar in its Calendars collection, returning the company
		/// web id from the reply. Any error reply, including "ERROR:-100", is counted and thrown.
		/// </summary>
		public long UpdateCompany(Company company)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				// A LastUpdateDate later than the current UTC time makes the company save before
				// its fields are read into the command.
				if (company.LastUpdateDate > DateTime.UtcNow)
				{
					company.Save(this.RequestingUser);
				}

				string command = "";

				command = "UpdateCompany";

				// Dates are written with the "yyyy-MM-dd HH:mm:ss.fff" pattern through
				// serverProvider, giving a 24-hour clock and millisecond precision.
				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
					+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
						+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + company.CompanyWebID + "§§CCID‡‡" + company.CompanyID
					+ "§§CN‡‡" + company.Name
						+ "§§CONT‡‡" + company.Contact
						+ "§§ADDR1‡‡" + company.Address1
						+ "§§ADDR2‡‡" + company.Address2
						+ "§§ADDR3‡‡" + company.Address3
						+ "§§CITY‡‡" + company.City
						+ "§§ST‡‡" + company.StateProvince
						+ "§§ZIP‡‡" + company.PostalCode
						+ "§§CTRY‡‡" + company.Country
						+ "§§PH1‡‡" + company.Phone
						+ "§§PH2‡‡" + company.Phone2
						+ "§§FX‡‡" + company.Fax
						+ "§§EMAIL‡‡" + company.Email
						+ "§§ISACT‡‡" + company.IsActive
						+ "§§EW‡‡" + company.EnableWebAccess
					+ "§§UD‡‡" + company.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
					;

				// A company with no calendars sends only its own fields; each calendar adds one ®®
				// group, with WeekEndingDay and YearEndingMonth sent as their integer values.
				foreach (Calendar cal in company.Calendars)
				{
					cmd += "®®CALSTART‡‡" + cal.CalendarStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§CALEND‡‡" + cal.CalendarEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§DOPEN‡‡" + cal.DaysOpen
						+ "§§WEDAY‡‡" + (int)cal.WeekEndingDay
						+ "§§BIWKDATE‡‡" + cal.BiWeeklyFirstEndingDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§SMON1‡‡" + cal.SemiMonthlyDay1
						+ "§§SMON2‡‡" + cal.SemiMonthlyDay2
						+ "§§MEDAY‡‡" + cal.MonthEndingDay
						+ "§§YRENDMON‡‡" + (int)cal.YearEndingMonth
						+ "§§YRENDDAY‡‡" + cal.YearEndingDay
						+ "§§FSTWKST‡‡" + cal.FirstWeekStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTWKEND‡‡" + cal.FirstWeekEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTWKEND‡‡" + cal.LastWeekEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTBIWKST‡‡" + cal.FirstBiWeekStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTBIWKEND‡‡" + cal.FirstBiWeekEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTBIWKEND‡‡" + cal.LastBiWeekEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTSMONST‡‡" + cal.FirstSemiMonthStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTSMONEND‡‡" + cal.FirstSemiMonthEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTSMONEND‡‡" + cal.LastSemiMonthEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTMONST‡‡" + cal.FirstMonthStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTMONEND‡‡" + cal.FirstMonthEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTMONEND‡‡" + cal.LastMonthEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTQST‡‡" + cal.FirstQuarterStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTQEND‡‡" + cal.FirstQuarterEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTQEND‡‡" + cal.LastQuarterEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTYRST‡‡" + cal.FirstYearStart.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§FSTYREND‡‡" + cal.FirstYearEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§LSTYREND‡‡" + cal.LastYearEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						+ "§§CALUD‡‡" + cal.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
						;
				}

				msg = WebService.SubmitCommand(cmd);

				if (msg.StartsWith("ERROR:"))
				{
					totalErrorCount++;
					throw new Exception(msg);
				}

				if (msg.StartsWith("SUCCESS:"))
				{
					string strVal = msg.Substring("SUCCESS:".Length);
					Int64.TryParse(strVal, out returnValue);

					// A returned id that differs from the stored one turns web access on and
					// stores the new id. If the id is stored as 0 and the reply text fails to
					// parse, both values are 0, so nothing is written here.
					if (company.CompanyWebID != returnValue)
					{
						company.SetCompanyEnableWebAccess(this.RequestingUser, true);
						company.SetCompanyWebID(this.RequestingUser, returnValue);
					}

					// The synced flag is set on every SUCCESS reply, whether or not the id
					// changed.
					company.SetIsSyncedFlag(this.RequestingUser, true);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}

		/// <summary>
		/// Asks the server to drop the company by its web id. On success the local record loses web
		/// access, its web id is reset to 0 and it is marked not synced, so a later UpdateCompany
		/// sends it as a company with no web id.
		/// </summary>
		public long RemoveCompany(Company company)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				command = "RemoveCompany";

				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
				+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + company.CompanyWebID
					;

				msg = WebService.SubmitCommand(cmd);

				if (msg.StartsWith("ERROR:"))
					throw new Exception(msg);

				if (msg.StartsWith("SUCCESS:"))
				{
					company.SetCompanyEnableWebAccess(this.RequestingUser, false);
					company.SetCompanyWebID(this.RequestingUser, 0);
					company.SetIsSyncedFlag(this.RequestingUser, false);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}

		/// <summary>
		/// Removes by web id alone and updates no local record; returns 0 on SUCCESS and -1 for a
		/// reply with neither prefix.
		/// </summary>
		public long RemoveCompany(long CompanyWebID)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				command = "RemoveCompany";

				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
				+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + CompanyWebID
					;

				msg = WebService.SubmitCommand(cmd);

				if (msg.StartsWith("ERROR:"))
					throw new Exception(msg);

				if (msg.StartsWith("SUCCESS:"))
				{
					returnValue = 0;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}
		/// <summary>
		/// Sends one employee under its parent company's web id, so ParentCompany must be set
		/// before the call. The returned employee web id is stored and the record marked synced.
		/// </summary>
		public long UpdateEmployee(Employee employee)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				// Same ordering as in UpdateCompany: a future-dated record is saved before its
				// fields are read.
				if (employee.LastUpdateDate > DateTime.UtcNow)
				{
					employee.Save(this.RequestingUser);
				}

				string command = "";

				command = "UpdateEmployee";

				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
				+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + employee.ParentCompany.CompanyWebID + "§§EWID‡‡" + employee.EmployeeWebID + "§§ECID‡‡" + employee.EmployeeID
					+ "§§ENAME‡‡" + employee.EmployeeName
					+ "§§HIRE‡‡" + employee.HireDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
					+ "§§TERM‡‡" + employee.TerminationDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
					+ "§§ISACT‡‡" + employee.IsActive
					+ "§§UD‡‡" + employee.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
					;

				msg = WebService.SubmitCommand(cmd);

					if (msg.StartsWith("ERROR:"))
					throw new Exception(msg);

					if (msg.StartsWith("SUCCESS:"))
					{
					string strVal = msg.Substring("SUCCESS:".Length);
					Int64.TryParse(strVal, out returnValue);

					// The web id is rewritten only when the server returns a different value; the
					// synced flag is set regardless.
					if (employee.EmployeeWebID != returnValue)
					  employee.SetEmployeeWebID(this.RequestingUser, returnValue);

					employee.SetIsSyncedFlag(this.RequestingUser, true);
					}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}

		/// <summary>
		/// Both web ids come from the caller and no local record is touched; returns 0 on SUCCESS.
		/// </summary>
		public long RemoveEmployee(long CompanyWebID, long EmployeeWebID)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			try
			{
				string command = "";

				command = "RemoveEmployee";

				cmd = "ACT‡‡SUB§§CMD‡‡"
				+ command + "§§AU‡‡"
				+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
				+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + CompanyWebID + "§§EWID‡‡" + EmployeeWebID
					;

				msg = WebService.SubmitCommand(cmd);

				if (msg.StartsWith("ERROR:"))
					throw new Exception(msg);

				if (msg.StartsWith("SUCCESS:"))
				{
					returnValue = 0;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return returnValue;
		}

		/// <summary>
		/// Walks the post tree depth-first, matching each post against the server's list by PostID,
		/// and returns true if any post at this level or below was sent without error. Failures are
		/// reported and counted rather than thrown, so one bad post does not stop the walk.
		/// </summary>
		private bool UpdatePostsRecursive(Company localcomp, Posts posts, SyncPosts serversideposts)
		{
			bool returnBool = false;

			foreach (Post post in posts)
			{
				// Posted employees are loaded first because UpdatePost appends them to the command
				// it sends.
				post.PostedEmployees.GetByPost(this.RequestingUser, localcomp, post);

				SyncPost sp = serversideposts.Find(post.PostID);

				// A post the server list does not know is sent; on success it is added to
				// serversideposts with its PostWebID read after UpdatePost has run.
				if (sp == null)
				{
					try
					{
						UpdatePost(post);
						returnBool = true;

						serversideposts.Add(new SyncPost(post.PostID, post.PostWebID, post.LastUpdateDate));
					}
					catch (Exception ex)
					{
						// A failed post is still flagged synced, so in a later walk the !IsSynced
						// test below does not choose it again unless its LastUpdateDate is newer
						// than the server's.
						post.SetIsSyncedFlag(this.RequestingUser, true);

						// totalErrorCount++ passes the value from before the increment: with a
						// count of 3 the message shows 3 and the field becomes 4.
						ReportError(new Exception(string.Format("Post '{0}' did not synchronize properly and was not added to web server. TotalSyncErrorCount={1}", post.Title, totalErrorCount++), ex), "UpdatePostsRecursive(company, posts, serversideposts)");
					}
				}
				else
				{
					// A match needs both the local id and the web id to agree; the post is then
					// resent only if it changed after the server's copy or is not flagged synced.
					if (post.PostID == sp.PostID && post.PostWebID == sp.PostWebID)
					{
						if (post.LastUpdateDate > sp.LastUpdateDate || !post.IsSynced)
						{
							try
							{
								UpdatePost(post);
								returnBool = true;
							}
							catch (Exception ex)
							{
								post.SetIsSyncedFlag(this.RequestingUser, true);

								ReportError(new Exception(string.Format("Post '{0}' (id={1}) did not synchronize properly and was not added to web server. TotalSyncErrorCount={2}", post.Title, post.PostID, totalErrorCount++), ex), "UpdatePostsRecursive(company, posts, serversideposts)");
							}
						}
						// either post already sync'd, or we tried to sync it and failed, so skip it.
					}
					else
					{
						// When the web ids disagree, the post takes the server's web id and is
						// flagged synced without any command being sent, and the mismatch is
						// reported and counted.
						post.SetPostWebID(this.RequestingUser, sp.PostWebID);
						post.SetIsSyncedFlag(this.RequestingUser, true);

						ReportError(new Exception(string.Format("Post '{0}' has an incorrect PostWebID {1}. Post was not synchronized. TotalSyncErrorCount={2}", post.Title, post.PostWebID, totalErrorCount++)), "UpdatePostsRecursive(company, posts, serversideposts)");
					}
				}

				// Junior posts are handled after their senior post and share the same
				// serversideposts list, so posts added at one level are seen by the levels below.
				if (post.JuniorPosts.Count > 0)
				{
					bool recursiveBool = UpdatePostsRecursive(localcomp, post.JuniorPosts, serversideposts);

					if(recursiveBool)
						returnBool = true;
				}
			}
			return returnBool;
		}

		/// <summary>
		/// Sends one post with its loaded posted employees only when the parent company has a
		/// positive web id; otherwise nothing is sent and the post's current web id is returned.
		/// Errors are thrown, which is what lets UpdatePostsRecursive catch and report them.
		/// </summary>
		public long UpdatePost(Post post)
		{
			long returnValue = -1;

			string msg = "";
			string cmd = "";

			if (post.ParentCompany != null && post.ParentCompany.CompanyWebID > 0)
			{
				try
				{
					string command = "";

					command = "UpdatePost";

					string SeniorWebID = "";

					// The senior post's local PostID, not its web id, is sent under SNRPCID, and
					// any value of zero or below becomes "0".
					if (post.SeniorPostID > 0)
						SeniorWebID = post.SeniorPostID.ToString();
					else
						SeniorWebID = "0";

					cmd = "ACT‡‡SUB§§CMD‡‡"
					+ command + "§§AU‡‡"
					+ Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None)
					+ "§§AWID‡‡" + localaccount.WebAccountID + "©©CWID‡‡" + post.ParentCompany.CompanyWebID + "§§PWID‡‡" + post.PostWebID + "§§PCID‡‡" + post.PostID
						+ "§§TTL‡‡" + post.Title
						+ "§§VFP‡‡" + post.Products
						+ "§§SNRPCID‡‡" + SeniorWebID
						+ "§§ISACT‡‡" + post.IsActive
						+ "§§NR‡‡"
					+ "§§UD‡‡" + post.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
					;

					// loop through each loaded employee
					foreach (PostedEmployee pe in post.PostedEmployees)
					{
						// Entries that are null, lack an employee or whose employee has no
						// positive local id are left out; each remaining one adds a ®® group.
						if (pe != null && pe.Employee != null && pe.Employee.EmployeeID > 0)
						{
							cmd += "®®ECID‡‡" + pe.Employee.EmployeeID
								+ "§§EWID‡‡" + pe.Employee.EmployeeWebID
								+ "§§ASSIGN‡‡" + pe.DateAssigned.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
								+ "§§REMOVE‡‡" + pe.DateRemoved.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
							+ "§§UD‡‡" + pe.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
								;
						}
					}

					msg = WebService.SubmitCommand(cmd);

					if (msg.StartsWith("ERROR:"))
						throw new Exception(msg);

					if (msg.StartsWith("SUCCESS:"))
					{
						string strVal = msg.Substring("SUCCESS:".Length);
						Int64.TryParse(strVal, out returnValue);

						// As with employees, the web id is rewritten only when it differs, and the
						// post is then marked synced.
						if (post.PostWebID != returnValue)
							post.SetPostWebID(this.RequestingUser, returnValue);

						post.SetIsSyncedFlag(this.RequestingUser, true);
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			else
			{
				returnValue = post.PostWebID;
			}

			return returnValue;
		}
	}
}
