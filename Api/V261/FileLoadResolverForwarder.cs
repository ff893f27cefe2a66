/*
 * Adapts a FileLoadResolver to IFileLoadResolver, passing KeepAlive the resolver first, then
 * forwarding Force and ResolvePath unchanged to it.
 */
namespace OblaLio.Api.V261
{
	internal class FileLoadResolverForwarder : IFileLoadResolver
	{
		private readonly FileLoadResolver resolver;

		public bool Force
		{
			get
			{
				return this.resolver.Force;
			}
		}
		public FileLoadResolverForwarder(FileLoadResolver resolver)
		{
			OblaLio.Api.V4.Api.KeepAlive(resolver, true);
			this.resolver = resolver;
		}
		public string ResolvePath(string rootDocumentPath, string path)
		{
			return this.resolver.ResolvePath(rootDocumentPath, path);
		}
	}
}
