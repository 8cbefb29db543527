/*
 * Holds one organisation post read from a dsEmployee Post row, along with collections for its
 * junior posts and employee history that other code fills. Fill copies a row and maps null columns
 * to 0, false or DateTime.MinValue. Load fetches the row by ID through the data provider and
 * passes it to Fill. The two setters change the field in memory first, then write it through the
 * provider. Each database method first takes the requesting user's provider when the post has
 * none.
 */
using System;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A post (position) in a company's organisation.
	/// </summary>
	public class Post : IDatabaseConsumer
	{
		private long m_postID;
		private string m_title;
		private Company m_parentCompany;
		private long m_seniorPostID;
		private bool m_isActive;
		private string m_products = "";
		private long m_postWebID;
		private bool m_isSynced;
		private DateTime m_lastUpdateDate;
		private Posts m_juniorPosts;
		private PostedEmployees m_postedEmployees;
		private IDataProvider _dataProvider;

		/// <summary>
		/// The title and both collections start empty, so readers never meet null before Fill runs.
		/// </summary>
		public Post()
		{
			m_title = "";
			m_juniorPosts = new Posts();
			m_postedEmployees = new PostedEmployees();
		}

		/// <summary>
		/// XmlIgnore keeps the provider out of XML serialization.
		/// </summary>
		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long PostID { get { return m_postID; } }
		public string Title { get { return m_title; } }
		public Company ParentCompany { get { return m_parentCompany; } }
		public long SeniorPostID { get { return m_seniorPostID; } }
		public bool IsActive { get { return m_isActive; } }
		public string Products { get { return m_products; } }
		public long PostWebID { get { return m_postWebID; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }

		/// <summary>
		/// The posts directly under this one, filled by Posts.GetByHierarchy.
		/// </summary>
		public Posts JuniorPosts { get { return m_juniorPosts; } }

		/// <summary>
		/// The employees the post has held, filled by PostedEmployees.GetByPost.
		/// </summary>
		public PostedEmployees PostedEmployees { get { return m_postedEmployees; } }

		public void Fill(dsEmployee.PostRow row, Company parentCompany)
		{
			m_postID = row.PostID;
			m_title = Account.Text(row, "Title");
			// A null senior ID becomes 0, which Posts.GetByHierarchy treats as a top-level post.
			m_seniorPostID = row.IsSeniorPostIDNull() ? 0 : row.SeniorPostID;
			m_isActive = !row.IsIsActiveNull() && row.IsActive;
			m_products = Account.Text(row, "Products");
			m_postWebID = row.IsPostWebIDNull() ? 0 : row.PostWebID;
			m_isSynced = !row.IsIsSyncedNull() && row.IsSynced;
			// DateTime.MinValue stands for a post with no last update date.
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			m_parentCompany = parentCompany;
		}

		/// <summary>
		/// Loads the post with the given ID; it belongs to parentCompany.
		/// </summary>
		public void Load(User RequestingUser, long PostID, Company parentCompany)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsEmployee ds = myDataProvider.PostGet(RequestingUser.UserID, PostID);
			// When no row comes back, every field keeps its value, so a new Post keeps PostID 0.
			if (ds.Post.Count > 0)
				Fill(ds.Post[0], parentCompany);
		}

		public int SetPostWebID(User RequestingUser, long WebID)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The field is set before the write, so it holds WebID even if the write throws.
			m_postWebID = WebID;
			return myDataProvider.SetPostWebID(RequestingUser.UserID, m_postID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			m_isSynced = issynced;
			myDataProvider.SetPostIsSyncedFlag(RequestingUser.UserID, m_postID, issynced);
		}
	}
}
