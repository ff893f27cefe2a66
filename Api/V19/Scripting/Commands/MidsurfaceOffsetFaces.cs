/*
 * Holds two design faces and a pair type for a midsurface offset, built only through the static
 * Create factories, either from two given faces or from a selection. The selection path keeps a
 * pair only when the selection evaluates to exactly two nominal faces; otherwise both faces stay
 * null. Flip swaps the faces in place, and equality and hashing look only at the two faces, never
 * at the pair type.
 */
using System.Linq;
using OblaLio.Api.V19.Scripting.Selection;
using OblaLio.Commands;
using OblaLio.Collections;

namespace OblaLio.Api.V19.Scripting.Commands
{
    using OblaLio.Api.V4;

    public class MidsurfaceOffsetFaces
    {

        public IDesignFace Face1
        {
            get; private set;
        }

        public IDesignFace Face2
        {
            get; private set;
        }
        public MidsurfaceFaceItem.PairType PairType
        {
            get;
            private set;
        }

        private MidsurfaceOffsetFaces(IDesignFace desFace1, IDesignFace desFace2)
        {
            Face1 = desFace1;
            Face2 = desFace2;
            // With no pair type given, the pair defaults to FaceLoop.
            PairType = MidsurfaceFaceItem.PairType.FaceLoop;
        }

        private MidsurfaceOffsetFaces(IDesignFace desFace1, IDesignFace desFace2, MidsurfaceFaceItem.PairType midPairType)
        {
            Face1 = desFace1;
            Face2 = desFace2;
            PairType = midPairType;
        }

        /// <summary>
        /// PairType is not assigned here, so a selection-built pair keeps the enum's default value.
        /// </summary>
        private MidsurfaceOffsetFaces(ISelection selection)
        {
            var faces = selection.GetEvaluations().Filter<OblaLio.INominalFace>().ToList();
            Face1 = null;
            Face2 = null;

            // With one face or three faces, both faces stay null; callers must check for null
            // before using them.
            if (faces.Count != 2)
                return;

            Face1 = DesignFaceGeneral.Wrap(faces.GetFirstMember());
            Face2 = DesignFaceGeneral.Wrap(faces.GetLastMember());
        }

        public static MidsurfaceOffsetFaces Create(ISelection selection)
        {
            return new MidsurfaceOffsetFaces(selection);
        }

        public static MidsurfaceOffsetFaces Create(IDesignFace desFace1, IDesignFace desFace2)
        {
            return new MidsurfaceOffsetFaces(desFace1, desFace2);
        }

        public static MidsurfaceOffsetFaces Create(IDesignFace desFace1, IDesignFace desFace2, MidsurfaceFaceItem.PairType pairType)
        {
            return new MidsurfaceOffsetFaces(desFace1, desFace2, pairType);
        }

        public void Flip()
        {
            var oldFace1 = Face1;
            Face1 = Face2;
            Face2 = oldFace1;
        }

        protected bool Equals(MidsurfaceOffsetFaces other)
        {
            // Order matters and PairType is ignored: (A, B) never equals (B, A), but pairs
            // differing only in type are equal.
            return Equals(Face1, other.Face1) && Equals(Face2, other.Face2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type must match, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((MidsurfaceOffsetFaces)obj);
        }

        public override int GetHashCode()
        {
            // XOR makes (A, B) and (B, A) hash alike, which is allowed because equal pairs still
            // get equal hashes; when both faces hash to the same value, the result is 0.
            return (Face1 != null ? Face1.GetHashCode() : 0) ^ (Face2 != null ? Face2.GetHashCode() : 0);
        }
    }
}
