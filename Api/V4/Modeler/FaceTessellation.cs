namespace OblaLio.Api.V4.Modeler
{
    using System;
    using System.Collections.Generic;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Collections;
    
    /// <summary>Contains tessellation information for a <see cref="T:OblaLio.Api.V4.Modeler.Face" />.</summary>
    [Serializable()]
    public class FaceTessellation
    {
        /// <summary>
        /// All values are copied once in the constructor, so the tessellation keeps its state if
        /// the model changes and can be serialized.
        /// </summary>
        private readonly int facetCount;
        
        private readonly FacetVertex[] vertices;
        
        readonly FacetStrip[] facetStrips;
        
        internal FaceTessellation(ModelerApi.IFaceRendering faceRendering)
            : this(faceRendering, FacetSense.RightHanded)
        {
        }

        internal FaceTessellation(ModelerApi.IFaceRendering faceRendering, FacetSense facetSense)
        {
            // FacetCount is copied as given and is not recomputed from the strips.
            this.facetCount = faceRendering.FacetCount;
            // Vertex order is preserved, because the indices held by each Facet point into this
            // array.
            this.vertices = CollectionHelper.ToArray<ModelerApi.FacetVertex, FacetVertex>(faceRendering.Vertices, delegate(ModelerApi.FacetVertex facetVertex)
            {
                return new FacetVertex(Point.Wrap(facetVertex.Position), Direction.Wrap(facetVertex.Normal));
            });
            // The same facet sense is given to every strip, so all facets share one winding order.
            this.facetStrips = CollectionHelper.ToArray<ModelerApi.IFacetStrip, FacetStrip>(faceRendering.FacetStrips, delegate(ModelerApi.IFacetStrip facetStrip)
            {
                return new FacetStrip(facetStrip, facetSense);
            });
        }
        
        /// <summary>Gets the number of facets.</summary>
        public int FacetCount
        {
            get { return this.facetCount; }
        }
        
        /// <summary>Gets a list of <see cref="T:OblaLio.Api.V4.Modeler.FacetVertex" /> objects, which contain the position and normal for each facet vertex.</summary>
        public IList<FacetVertex> Vertices
        {
            // A read-only view is returned so callers cannot replace entries in the stored array.
            get { return Array.AsReadOnly(this.vertices); }
        }
        
        /// <summary>Gets a list of <see cref="T:OblaLio.Api.V4.Modeler.FacetStrip" /> objects.</summary>
        public ICollection<FacetStrip> FacetStrips
        {
            get { return Array.AsReadOnly(this.facetStrips); }
        }
    }
}
