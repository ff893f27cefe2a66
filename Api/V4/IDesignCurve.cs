using OblaLio.Api.V4.Geometry;
using Curve = OblaLio.Api.V4.Geometry.Curve;
using Line = OblaLio.Api.V4.Geometry.Line;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A curve owned by a design curve site, such as a part or a drawing sheet.
    /// </summary>
    public interface IDesignCurve : IDocObject, ITransformable, IHasTrimmedCurve, IBounded
    {
        Moniker<IDesignCurve> Moniker { get; }
        DesignCurve Master { get; }
        IDesignCurve Original { get; }
        IDesignCurve GetOccurrence(IList<Instance> pathToMaster);
        IDesignCurve GetOccurrence(Instance instance);
        IDesignCurve GetOccurrence(IDocObject companionOcc);
        IDesignCurveSite Parent { get; }
        /// <summary>
        /// Unlike IHasTrimmedCurve, this Shape has a setter, so the curve's geometry can be
        /// replaced here.
        /// </summary>
        ITrimmedCurve Shape { get; set; }
    }

    /// <summary>
    /// Anything that holds design curves: the master and each occurrence give their own collection.
    /// </summary>
    public interface IDesignCurveSite : IDocObject
    {
        IDesignCurveSiteMaster Master { get; }
        ICollection<IDesignCurve> DesignCurves { get; }
    }

    public interface IDesignCurveSiteMaster : IDesignCurveSite
    {
        /// <summary>
        /// Hides the inherited member with the master-typed DesignCurve collection.
        /// </summary>
        ICollection<DesignCurve> DesignCurves { get; }
    }
}
