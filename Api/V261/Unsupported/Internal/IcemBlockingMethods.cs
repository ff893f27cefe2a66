/*
 * Fetches the hexa blocking of a document object's first blocking child. The public class forwards
 * to a lazily created static instance, which runs the lookup with read access on any thread.
 */
using System.Linq;
using OblaLio.Interop.Gateway;
using OblaLio.BlockModeler;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;
    using IBlocking = OblaLio.IBlocking;

    /// <summary>
    /// Contains methods related to the Melmedex Icem Blocking  API
    /// </summary>
    public class IcemBlockingMethods
    {
        #region Member Variables

        private static IcemBlockingMethodsStatic factory;

        static IcemBlockingMethodsStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<IcemBlockingMethodsStatic>()); }
        }
        #endregion

        public static IIcemHexaBlocking GetIcemHexaBlocking(IDocObject obj)
        {
            return Static.GetIcemHexaBlocking(obj);
        }
    }
    class IcemBlockingMethodsStatic : RemoteStatic
    {
        public IIcemHexaBlocking GetIcemHexaBlocking(IDocObject obj)
        {
            return Result(Access.Read, UseThread.Any, () =>
            {
                IBlocking root = DocObjectGeneral.Unwrap("obj", obj).GetChildren<IBlocking>().FirstOrDefault();
                // An object with no blocking children gives null rather than an error.
                if (root == null)
                    return null;

                IHexaBlocking block = root.GetHexaBlocking();

                // GetPreMeshInfo is called before the result is read, and its return value is
                // discarded.
                block.GetPreMeshInfo();
                return block.GetIcemHexaBlocking();
            });
        }
    }
}
