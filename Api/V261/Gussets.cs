/*
 * Declares two serializable gusset types that add no members of their own and pass width and depth
 * unchanged to the RegularGusset constructor.
 */
using System;

#region Algorithm Contracts

namespace OblaLio.Api.V261 {

    #region Algorithm Contract Definitions

    [Serializable]
    public class FlatGusset : RegularGusset {

        /// <summary>
        /// The two subclasses differ only in their type, not in their data or behaviour.
        /// </summary>
        public FlatGusset(double width, double depth) : base(width, depth) {
        }
    }

    [Serializable]
    public class RoundGusset : RegularGusset {

        public RoundGusset(double width, double depth) : base(width, depth) {
        }
    }

    #endregion Algorithm Contract Definitions
}
#endregion Algorithm Contracts
