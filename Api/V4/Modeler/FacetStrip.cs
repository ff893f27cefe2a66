namespace OblaLio.Api.V4.Modeler
{
    using System;
    using System.Collections.Generic;
    using Linq = System.Linq;
    using ModelerApi = OblaLio.Modeler;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Geometry;
    using OblaLio.Geometry;
    using OblaLio.Collections;
    
    /// <summary>A tessellated fragment of a face.</summary>
    [Serializable()]
    public class FacetStrip
    {
        private readonly Facet[] facets;
        
        /// <summary>
        /// The facet sense picks the strip type handed to GetFacets, which sets the vertex order of
        /// every facet in this strip.
        /// </summary>
        internal FacetStrip(ModelerApi.IFacetStrip facetStrip, FacetSense facetSense)
        {
            ModelerApi.FacetStripType facetStripType = GetFacetStripType(facetSense);
            this.facets = CollectionHelper.ToArray<ModelerApi.Facet, Facet>(facetStrip.GetFacets(facetStripType), delegate(ModelerApi.Facet facet)
            {
                return new Facet(facet);
            });
        }
        
        /// <summary>
        /// Any facet sense other than LeftHanded or RightHanded maps to right-handed.
        /// </summary>
        private static ModelerApi.FacetStripType GetFacetStripType(FacetSense facetSense)
        {
            switch (facetSense)
            {
                case FacetSense.LeftHanded:
                {
                    return ModelerApi.FacetStripType.LeftHanded;
                }
                case FacetSense.RightHanded:
                {
                    return ModelerApi.FacetStripType.RightHanded;
                }
                default:
                {
                    return ModelerApi.FacetStripType.RightHanded;
                }
            }
        }
        
        /// <summary>Gets the facets of the facet strip.</summary>
        public ICollection<Facet> Facets
        {
            // The facets are copied at construction and exposed read-only, so the strip does not
            // follow later model changes.
            get { return Array.AsReadOnly(this.facets); }
        }
    }
}
