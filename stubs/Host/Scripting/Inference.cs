// Stand-in for the CAD application (host): recorded power-selection searches - their seeds, sizes and search settings as given.
using System.Collections.Generic;

namespace OblaLio.Inference
{
    public enum SizeComparison
    {
        Equal,
        Smaller,
        Larger
    }

    // Where a search looks: in all bodies, or in the seeds' bodies and the others named.
    public class SearchInfo
    {
        public SearchInfo(bool searchAllBodiesScripting, ICollection<INominalBody> otherBodiesScripting)
        {
            SearchAllBodiesScripting = searchAllBodiesScripting;
            OtherBodiesScripting = otherBodiesScripting;
        }

        public bool SearchAllBodiesScripting { get; private set; }

        public ICollection<INominalBody> OtherBodiesScripting { get; private set; }
    }

    public class BodyInferredRelation
    {
        public enum RelationType
        {
            SolidBody,
            SurfaceBody,
            Color,
            BodyType,
            MeshControl,
            IsMidsurface,
            IsThinSolid,
            MinThickness,
            MaxThickness
        }
    }

    // A search from seed objects, or for a size when not from the seeds.
    public abstract class RelationScripter
    {
        public ICollection<IEvaluation> SeedItems { get; set; }
        public bool FromSeed { get; set; }
        public SizeComparison Comparison { get; set; }
        public SearchInfo SearchInfo { get; set; }
    }

    public class BodyRelationScripter : RelationScripter
    {
        public BodyInferredRelation.RelationType RelationType { get; set; }
    }

    public class BodyVolumeRelationScripter : RelationScripter
    {
        public double Volume { get; set; }
    }

    public class SurfaceAreaRelationScripter : RelationScripter
    {
        public double SurfaceArea { get; set; }
    }

    public class MidsurfaceBodyThicknessRelationScripter : RelationScripter
    {
        public double Thickness { get; set; }
    }

    public class MeshEdgeControlElementSizeScripter : RelationScripter
    {
        public double Radius { get; set; }
    }

    // Edges of the same length as the seeds, on one face.
    public class SameFaceEdgeRelationScripter : RelationScripter
    {
        public INominalFace Face { get; set; }
    }
}
