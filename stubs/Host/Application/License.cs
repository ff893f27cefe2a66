// Stand-in for the CAD application (host): the licence, which answers unlicensed to everything.
namespace OblaLio
{
    public sealed class License
    {
        static readonly License instance = new License();

        License()
        {
        }

        public static License Instance
        {
            get { return instance; }
        }

        public bool LicensedForAPI
        {
            get { return false; }
        }

        public bool SheetMetal
        {
            get { return false; }
        }

        public bool IsViewOnly
        {
            get { return true; }
        }

        public bool AllowWarpAPI()
        {
            return false;
        }
    }
}
