using System;
using System.Xml.Serialization;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// The current state of the update log for a <see cref="Document"/>.
    /// </summary>
    /// <remarks>The <see cref="UpdateState"/> struct has value semantics: two 
    /// instances represent the same states if their object and property values are the same. Because the 
    /// value is different for every update a <see cref="Document"/> experiences, it can be used to determine
    /// the exact state of a given <see cref="Document"/> at any given moment.</remarks>
    [Serializable]
    public struct UpdateState : IEquatable<UpdateState>
    {
        private readonly int versionIndex;
        private readonly int id;

        internal UpdateState(int versionIndex, int id)
        {
            this.versionIndex = versionIndex;
            this.id = id;
        }

        public override string ToString()
        {
            // Writes versionIndex and id as "versionIndex:id", for example 3:17, which FromString
            // reads back.
            return string.Format("{0}:{1}", this.versionIndex, this.id);
        }

        public static UpdateState FromString(string updateStateString)
        {
            const string argName = "updateStateString";
            Argument.ObjectIsNotNull(argName, updateStateString);

            // Exactly one colon is required. For example, "3:17" parses, while "3:17:1" and "317"
            // throw.
            string[] parts = updateStateString.Split(':');
            if (parts.Length != 2) throw InvalidUpdateStateString(argName);

            int versionIndex;
            // Both parts must parse as non-negative ints. For example, "-1:5" and "3:x" both
            // throw.
            if (!int.TryParse(parts[0], out versionIndex) || versionIndex < 0) throw InvalidUpdateStateString(argName);

            int id;
            if (!int.TryParse(parts[1], out id) || id < 0) throw InvalidUpdateStateString(argName);

            return new UpdateState(versionIndex, id);
        }

        private static Exception InvalidUpdateStateString(string argName)
        {
            return new ArgumentException("Invalid update state string.", argName);
        }

        public static bool operator ==(UpdateState a, UpdateState b)
        {
            return
                a.versionIndex == b.versionIndex &&
                a.id == b.id;
        }

        public static bool operator !=(UpdateState a, UpdateState b)
        {
            return !(a == b);
        }

        public bool Equals(UpdateState other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is UpdateState && this == (UpdateState)obj;
        }

        public override int GetHashCode()
        {
            // XOR combines both fields. For example, 3:17 and 17:3 share a hash code but still
            // compare unequal.
            return this.versionIndex.GetHashCode() ^ this.id.GetHashCode();
        }

        /// <summary>
        /// Returns an 'empty' update state; that is, a state that never occurs in the update state log.
        /// </summary>
        /// <remarks>
        /// An 'empty' update state does not correspond to any state the system can be in, and can therefore be
        /// used as a default, null, or invalid marker.
        /// </remarks>
        public static readonly UpdateState Empty = new UpdateState();
    }
}
