// Stand-in for the CAD application: the key that names a piece of topology within a session.
using System.Threading;

namespace OblaLio.Modeler
{
    public struct TopologyKey
    {
        static int last;

        public TopologyKey(int value)
        {
            Value = value;
        }

        public int Value { get; }

        // A new key, one past the last one given out.
        public static TopologyKey Next()
        {
            return new TopologyKey(Interlocked.Increment(ref last));
        }
    }
}
