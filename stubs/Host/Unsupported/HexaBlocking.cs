// Stand-in for the CAD application (host): the hexa blocking of a blocking, which gathers its pre-mesh information when asked
// and hands out the gateway object of the outside meshing library; and a stand-in for that outside gateway, which keeps the
// hexa blocking it was made for.
namespace OblaLio.BlockModeler
{
    public interface IHexaBlocking
    {
        void GetPreMeshInfo();
        OblaLio.Interop.Gateway.IIcemHexaBlocking GetIcemHexaBlocking();
    }

    public class HexaBlocking : IHexaBlocking
    {
        public HexaBlocking(IBlocking blocking)
        {
            Blocking = blocking;
        }

        public IBlocking Blocking { get; private set; }

        public bool HasPreMeshInfo { get; private set; }

        public void GetPreMeshInfo()
        {
            HasPreMeshInfo = true;
        }

        public OblaLio.Interop.Gateway.IIcemHexaBlocking GetIcemHexaBlocking()
        {
            return new OblaLio.Interop.Gateway.HexaBlockingGateway(this);
        }
    }
}

namespace OblaLio.Interop.Gateway
{
    public interface IIcemHexaBlocking
    {
    }

    public class HexaBlockingGateway : IIcemHexaBlocking
    {
        public HexaBlockingGateway(OblaLio.BlockModeler.IHexaBlocking hexaBlocking)
        {
            HexaBlocking = hexaBlocking;
        }

        public OblaLio.BlockModeler.IHexaBlocking HexaBlocking { get; private set; }
    }
}
