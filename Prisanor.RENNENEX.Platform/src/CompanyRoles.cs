using System.Collections;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The role a user has in one company.
	/// </summary>
	public class CompanyRole
	{
		private long m_userID;
		private long m_companyID;
		private ProjectConstants.Roles m_roleID;
		private bool m_viewsPrivateStats;

		public CompanyRole() {}

		public long UserID { get { return m_userID; } set { m_userID = value; } }
		public long CompanyID { get { return m_companyID; } set { m_companyID = value; } }
		public ProjectConstants.Roles RoleID { get { return m_roleID; } set { m_roleID = value; } }
		public bool ViewsPrivateStats { get { return m_viewsPrivateStats; } set { m_viewsPrivateStats = value; } }
	}

	public class CompanyRoles : CollectionBase
	{
		public CompanyRoles() {}

		public void Add(CompanyRole role)
		{
			this.InnerList.Add(role);
		}

		/// <summary>
		/// Loads TargetUser's roles in the companies given; roles in other companies are left out.
		/// </summary>
		public void GetAllRoles(User RequestingUser, User TargetUser, Companies companies)
		{
			this.Clear();
			dsUser ds = RequestingUser.myDataProvider.CompanyUserRoleGetListByUserID(TargetUser.UserID);
			foreach (dsUser.CompanyUserRoleRow row in ds.CompanyUserRole)
			{
				if (row.IsCompanyIDNull() || companies.Find(row.CompanyID) == null)
					continue;
				CompanyRole role = new CompanyRole();
				role.UserID = TargetUser.UserID;
				role.CompanyID = row.CompanyID;
				role.RoleID = row.IsRoleIDNull() ? ProjectConstants.Roles.No_Role : (ProjectConstants.Roles)row.RoleID;
				role.ViewsPrivateStats = !row.IsViewsPrivateStatsNull() && row.ViewsPrivateStats;
				this.Add(role);
			}
		}

		/// <summary>
		/// The role of the user in the company, or null when the user has none there.
		/// </summary>
		public CompanyRole Find(long UserID, long CompanyID)
		{
			foreach (CompanyRole curr in this.InnerList)
			{
				if (curr.UserID == UserID && curr.CompanyID == CompanyID)
					return curr;
			}
			return null;
		}
	}
}
