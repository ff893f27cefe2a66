namespace OblaLio.Api.V261.Analysis
{
    /// <summary>
    /// Information about a region of an analysis mesh, with values read as objects.
    /// </summary>
    public interface IRegionMeshInfo
    {
        /// <summary>Gets the id of the region.</summary>
        object Id { get; }

        /// <summary>Gets the number of nodes of the region.</summary>
        object NodeCount { get; }

        /// <summary>Gets the number of nodes of the region.</summary>
        object NumNodes();
    }

    /// <summary>
    /// Information about a region of an analysis mesh, with values of type <typeparamref name="T"/>.
    /// </summary>
    public interface IRegionMeshInfo<T>
    {
        /// <summary>Gets the id of the region.</summary>
        T Id { get; }

        /// <summary>Gets the number of nodes of the region.</summary>
        T NodeCount { get; }

        /// <summary>Gets the number of nodes of the region.</summary>
        T NumNodes();
    }
}
