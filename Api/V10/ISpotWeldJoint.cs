using System.Collections.Generic;

namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a spot-weld joint between sheet-metal faces, as a master or as an occurrence.
    /// </summary>
    public interface ISpotWeldJoint : IHasVisibility
    {
        /// <summary>
        /// Gets the moniker that identifies this joint.
        /// </summary>
        new Moniker<ISpotWeldJoint> Moniker { get; }

        /// <summary>
        /// Gets the master of this joint.
        /// </summary>
        new SpotWeldJoint Master { get; }

        /// <summary>
        /// Gets the joint this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ISpotWeldJoint Original { get; }

        /// <summary>
        /// Gets the occurrence of this joint found by following the instance path.
        /// </summary>
        new ISpotWeldJoint GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this joint through an instance.
        /// </summary>
        new ISpotWeldJoint GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this joint in the context of a companion occurrence.
        /// </summary>
        new ISpotWeldJoint GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the part within which this joint lies.
        /// </summary>
        new IPart Parent { get; }

        /// <summary>
        /// Gets the design faces with spot welds on them.
        /// </summary>
        ICollection<IDesignFace> DesignFaces { get; }

        /// <summary>
        /// Gets the spot welds of the joint.
        /// </summary>
        ICollection<SpotWeld> SpotWelds { get; }
    }
}
