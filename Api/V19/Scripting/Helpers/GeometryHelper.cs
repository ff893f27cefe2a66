/*
 * Reads the one point that script selections hold: it collects the evaluations of every non-null
 * selection, keeps only the edge points and wraps the single location found as an API point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.Api.V19.Scripting.Selection;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V19.Scripting.Helpers
{
    /// <summary>
    /// Reads geometry from script selections.
    /// </summary>
    internal static class GeometryHelper
    {
        /// <summary>
        /// The location of the one point that the selections hold.
        /// </summary>
        public static Point GetPointFromSelection(ICollection<ISelection> selections)
        {
            Argument.ObjectIsNotNull("selections", selections);
            List<OblaLio.Geometry.Point3D> points = selections
                .Where(selection => selection != null)
                .SelectMany(selection => selection.GetEvaluations())
                .OfType<IEdgePoint>()
                .Select(point => point.Point)
                .ToList();
            // Finding no edge point, or two or more, throws; other kinds of selected object are
            // dropped rather than counted.
            if (points.Count != 1)
                throw new ArgumentException("The selection must hold exactly one point.", "selections");
            return Point.Wrap(points[0]);
        }
    }
}
