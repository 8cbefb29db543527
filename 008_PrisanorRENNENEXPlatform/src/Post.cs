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
		private IDataProvider _dataProvider;

		public Post()
		{
			m_title = "";
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long PostID { get { return m_postID; } }
		public string Title { get { return m_title; } }
		public Company ParentCompany { get { return m_parentCompany; } }

		/// <summary>
		/// Loads the post with the given ID; it belongs to parentCompany.
		/// </summary>
		public void Load(User RequestingUser, long PostID, Company parentCompany)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsEmployee ds = myDataProvider.PostGet(RequestingUser.UserID, PostID);
			if (ds.Post.Count > 0)
			{
				m_postID = ds.Post[0].PostID;
				m_title = ds.Post[0].Title;
				m_parentCompany = parentCompany;
			}
		}
	}
}
