using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A list of posts: either a flat list or, after GetByHierarchy, the top posts with their
	/// juniors under them.
	/// </summary>
	public class Posts : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Posts() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public void Add(Post post)
		{
			this.InnerList.Add(post);
		}

		/// <summary>
		/// Replaces the list with the post rows given; they belong to parentCompany.
		/// </summary>
		public void Load(dsEmployee ds, Company parentCompany)
		{
			this.Clear();
			foreach (dsEmployee.PostRow row in ds.Post)
			{
				Post post = new Post();
				post.myDataProvider = this.myDataProvider;
				post.Fill(row, parentCompany);
				this.Add(post);
			}
		}

		/// <summary>
		/// Loads the company's posts that the filter lets through as a tree: this list holds the
		/// posts whose senior post is not among them, and each post's JuniorPosts the posts under it.
		/// </summary>
		public void GetByHierarchy(User RequestingUser, Company parentCompany, ProjectConstants.ShowFilterType ShowFilter)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Posts all = new Posts();
			all.myDataProvider = this.myDataProvider;
			all.Load(myDataProvider.PostGetListByCompanyID(RequestingUser.UserID, parentCompany.CompanyID, ShowFilter), parentCompany);
			this.Clear();
			foreach (Post post in all)
			{
				Post senior = post.SeniorPostID > 0 ? all.Find(post.SeniorPostID) : null;
				if (senior == null)
					this.Add(post);
				else
					senior.JuniorPosts.Add(post);
			}
		}

		/// <summary>
		/// The post with the given ID, or null.
		/// </summary>
		public Post Find(long PostID)
		{
			foreach (Post curr in this.InnerList)
			{
				if (curr.PostID == PostID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The post with the given web ID, or null.
		/// </summary>
		public Post FindByWebID(long PostWebID)
		{
			foreach (Post curr in this.InnerList)
			{
				if (curr.PostWebID == PostWebID)
					return curr;
			}
			return null;
		}
	}
}
