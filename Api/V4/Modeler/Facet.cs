namespace OblaLio.Api.V4.Modeler
{
    using System;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Geometry;
    using OblaLio.Collections;
    
    /// <summary>A facet is a triangle within a face rendering.</summary>
    [Serializable()]
    public struct Facet
    {
        /// <summary>
        /// The three values are indices into FaceTessellation.Vertices, not positions; facet (0, 2,
        /// 3) uses the first, third and fourth vertex.
        /// </summary>
        private readonly int v0;
        
        private readonly int v1;
        
        private readonly int v2;
        
        /// <summary>
        /// Vertex order is kept as the strip supplied it, since swapping two indices would reverse
        /// the facet's winding.
        /// </summary>
        internal Facet(ModelerApi.Facet facet)
        {
            this.v0 = facet.Vertex0;
            this.v1 = facet.Vertex1;
            this.v2 = facet.Vertex2;
        }
        
        /// <summary>Gets the index of the first vertex in the list of face rendering vertices.</summary>
        public int Vertex0
        {
            get { return this.v0; }
        }
        
        /// <summary>Gets the index of the second vertex in the list of face rendering vertices.</summary>
        public int Vertex1
        {
            get { return this.v1; }
        }
        
        /// <summary>Gets the index of the third vertex in the list of face rendering vertices.</summary>
        public int Vertex2
        {
            get { return this.v2; }
        }
    }
}
