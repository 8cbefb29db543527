using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A business object that reads and writes through an IDataProvider. Collections pass the
	/// provider they are given on to the objects they hold.
	/// </summary>
	public interface IDatabaseConsumer
	{
		IDataProvider myDataProvider { get; set; }
	}
}
