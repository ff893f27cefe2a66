/*
 * Declares curve-only filters on top of the generic ITypedSelection contract, with TItem limited
 * to ICurveItem and TList bound to this interface itself. Every filter returns ICurveSelection
 * rather than TList, so a filtered result leaves the self-typed chain.
 */
namespace OblaLio.Api.V19.Scripting.Selection
{
    public interface ITypedCurveSelection<TItem, TList> : ITypedSelection<TItem, TList> where TItem : ICurveItem where TList : ITypedCurveSelection<TItem, TList>
    {
        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterByLength(double min, double? max);

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterMaxLength();

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterMinLength();

        /// <summary>
        /// Of the nine filters, only this one carries no ScriptIntellisenseCustomUsage attribute.
        /// </summary>
        ICurveSelection FilterByPlane(OblaLio.Api.V4.Geometry.Plane plane);

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterIsCoincident(OblaLio.Api.V4.Geometry.Curve curve);

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterContainsPoint(OblaLio.Api.V4.Geometry.Point point);

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterContainsParam(double param);

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterPeriodic();

        [global::OblaLio.ScriptEditor.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterByEndPointDistance(OblaLio.Api.V4.Geometry.Point point, double distance);
    }
}
