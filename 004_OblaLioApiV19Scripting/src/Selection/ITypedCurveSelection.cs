namespace OblaLio.Api.V19.Scripting.Selection
{
    public interface ITypedCurveSelection<TItem, TList> : ITypedSelection<TItem, TList> where TItem : ICurveItem where TList : ITypedCurveSelection<TItem, TList>
    {
        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterByLength(double min, double? max);

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterMaxLength();

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterMinLength();

        ICurveSelection FilterByPlane(OblaLio.Api.V19.Geometry.Plane plane);

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterIsCoincident(OblaLio.Api.V19.Geometry.Curve curve);

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterContainsPoint(OblaLio.Api.V19.Geometry.Point point);

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterContainsParam(double param);

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterPeriodic();

        [global::ScriptFoundation.Source.ScriptIntellisenseCustomUsage("Filter")]
        ICurveSelection FilterByEndPointDistance(OblaLio.Api.V19.Geometry.Point point, double distance);
    }
}
