/*
 * Subclasses turn a document path, given its top-level document's path, into a resolved path;
 * Force is false unless overridden.
 */
namespace OblaLio.Api.V261
{
	public abstract class FileLoadResolver : KeepAliveObject
	{
		public abstract string ResolvePath(string topLevelDocumentPath, string documentPath);

		public virtual bool Force
		{
			get
			{
				return false;
			}
		}
	}
}
