// Stand-in for the CAD application (host): beams, each keeping its profile aspect - the section face and the frame it lies
// in - and the copy of a body's faces into a new body asked of a solid body's internal side.
using System.Collections.Generic;
using OblaLio.Geometry;
using OblaLio.Modeler;

namespace OblaLio
{
    public class BeamProfileAspect
    {
        readonly IFace sectionFace;
        readonly IFrame sectionFrame;

        public BeamProfileAspect(IFace sectionFace, IFrame sectionFrame)
        {
            this.sectionFace = sectionFace;
            this.sectionFrame = sectionFrame;
        }

        public IFace GetSectionFace(out IFrame frame)
        {
            frame = sectionFrame;
            return sectionFace;
        }
    }

    public class Beam : Evaluation, IBeam
    {
        public Beam(IPart parent, BeamProfileAspect profileAspect)
            : base(parent)
        {
            ProfileAspect = profileAspect;
        }

        public BeamProfileAspect ProfileAspect { get; private set; }

        public static BeamProfileAspect GetBeamProfileAspect(IBeam beam)
        {
            Beam hostBeam = beam as Beam;
            return hostBeam != null ? hostBeam.ProfileAspect : null;
        }
    }
}

namespace OblaLio.Modeler
{
    public static class SolidBodyInternalHelper
    {
        public static ISolidBody CopyFaces(this ISolidBodyInternal body, ICollection<IFace> faces, CopyTracker tracker)
        {
            return ((ISolidBody)body).CopyFaces(faces, tracker);
        }
    }
}
