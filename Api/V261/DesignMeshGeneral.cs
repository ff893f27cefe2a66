namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// General wrapper of a design mesh, master or occurrence.
    /// </summary>
    internal class DesignMeshGeneral : DocObjectGeneral, IDesignMesh
    {
        internal DesignMeshGeneral(OblaLio.IMesh subject)
            : base(subject)
        {
        }

        internal static OblaLio.IMesh Unwrap(string argName, IDesignMesh wrapper)
        {
            return (OblaLio.IMesh)DocObjectGeneral.Unwrap(argName, (IDocObject)wrapper);
        }
    }
}
