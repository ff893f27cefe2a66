using System.Collections.Generic;
using OblaLio.Api.V4.Modeler;
using SM = OblaLio.Modeler;
using OblaLio.Collections;


namespace OblaLio.Api.V261.Unsupported.Internal
{
    /// <summary>
    /// Conversion of heavy weight to/from light weight modeler ids, kept in dictionaries.
    ///     The same id can mean an edge or a face - use the key to be sure
    /// </summary>
    public class HeavyWeightConvertMap
    {
        readonly Dictionary<int, int> _lightToHeavyWeightModelerIds;
        readonly Dictionary<int, int> _heavyToLightWeightModelerIds;

        internal HeavyWeightConvertMap(Body body)
        {
            var size = body.Faces.Count + body.Edges.Count + 1;

            _lightToHeavyWeightModelerIds = new Dictionary<int, int>(size);
            _heavyToLightWeightModelerIds = new Dictionary<int, int>(size);
        }

        internal void Add(int light, int heavy)
        {
            _lightToHeavyWeightModelerIds[light] = heavy;
            _heavyToLightWeightModelerIds[heavy] = light;
        }

        /// <summary>
        /// Get LightWeight Vertex ID for the HeavyWeight face
        /// </summary>
        /// <param name="face">HeavyWeight Vertex Face</param>
        /// <param name="id">LightWeight Vertex ID</param>
        /// <returns>TRUE if the LW vertex id exists</returns>
        public bool TryGetLightWeightId(Face face, out int id)
        {
            var heavyWeightFace = Face.Unwrap("face", face);

            id = -1;
            int key = heavyWeightFace.Key.Value;

            if (_heavyToLightWeightModelerIds.ContainsKey(key))
            {
                id = _heavyToLightWeightModelerIds[key];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get LightWeight Vertex ID for the HeavyWeight edge
        /// </summary>
        /// <param name="edge">HeavyWeight Vertex Edge</param>
        /// <param name="id">LightWeight Vertex ID</param>
        /// <returns>TRUE if the LW vertex id exists</returns>
        public bool TryGetLightWeightId(Edge edge, out int id)
        {
            var heavyWeightEdge = Edge.Unwrap("edge", edge);

            id = -1;
            int key = heavyWeightEdge.Key.Value;

            if (_heavyToLightWeightModelerIds.ContainsKey(key))
            {
                id = _heavyToLightWeightModelerIds[key];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get LightWeight Vertex ID for the HeavyWeight body
        /// </summary>
        /// <param name="body">HeavyWeight Vertex Body</param>
        /// <param name="id">LightWeight Vertex ID</param>
        /// <returns>TRUE if the LW vertex id exists</returns>
        public bool TryGetLightWeightId(Body body, out int id)
        {
            var heavyWeightBody = Body.Unwrap("body", body);

            id = -1;
            int key = heavyWeightBody.Key.Value;

            if (_heavyToLightWeightModelerIds.ContainsKey(key))
            {
                id = _heavyToLightWeightModelerIds[key];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get HeavyWeight Vertex ID for the LightWeight vertex
        /// </summary>
        /// <param name="oldid"> HeavyWeight </param>
        /// <param name="id">LightWeight Vertex ID</param>
        /// <returns>TRUE if the HW vertex id exists</returns>
        public bool TryGetHeavyWeightId(int oldid, out int id)
        {
            id = -1;

            if (_lightToHeavyWeightModelerIds.ContainsKey(oldid))
            {
                id = _lightToHeavyWeightModelerIds[oldid];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get LightWeight Vertex ID for the HeavyWeight vertex
        /// </summary>
        /// <param name="newid"> HeavyWeight </param>
        /// <param name="id">LightWeight Vertex ID</param>
        /// <returns>TRUE if the LW vertex id exists</returns>
        public bool TryGetLightWeightId(int newid, out int id)
        {
            id = -1;

            if (_heavyToLightWeightModelerIds.ContainsKey(newid))
            {
                id = _heavyToLightWeightModelerIds[newid];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the copy of the LightToHeavyWeightModelerIds map
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> LightToHeavyWeightModelerIds
        {
            get { return CollectionHelper.Copy(_lightToHeavyWeightModelerIds); }
        }

        /// <summary>
        /// Gets the copy of HeavyToLightWeightModelerIds map
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> HeavyToLightWeightModelerIds
        {
            get { return CollectionHelper.Copy(_heavyToLightWeightModelerIds); }
        }
    }
}
