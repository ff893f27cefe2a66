namespace OblaLio.Api.V4.Modeler
{
    using System;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Collections;
    
    /// <summary>A vertex in a face facet.</summary>
    [Serializable()]
    public struct FacetVertex
    {
        /// <summary>
        /// Value type with readonly fields, so a FacetVertex cannot be changed after construction.
        /// </summary>
        private readonly Point position;
        
        private readonly Direction normal;
        
        /// <summary>Constructs a new facet vertex.</summary>
        /// <param name="position">The position.</param>
        /// <param name="normal">The normal.</param>
        public FacetVertex(Point position, Direction normal)
        {
            this.position = position;
            this.normal = normal;
        }
        
        /// <summary>Gets the position of the vertex.</summary>
        public Point Position
        {
            get { return this.position; }
        }
        
        /// <summary>Gets the normal of the vertex.</summary>
        public Direction Normal
        {
            get { return this.normal; }
        }
    }
}
