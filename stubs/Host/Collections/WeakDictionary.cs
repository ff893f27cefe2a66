// Stand-in for the CAD application (host): a dictionary that holds its values weakly.
using System;
using System.Collections.Generic;

namespace OblaLio.Collections
{
    /// <summary>
    /// Keys map to WeakReference wrappers, so a lookup finds null once the value is collected, and
    /// DemandValue then builds and stores a fresh one; under Gentle, every compactionInterval-th
    /// store first drops entries whose target is dead. Keys must not be null.
    /// </summary>
    public enum CompactionPolicy
    {
        Gentle
    }

    public class WeakDictionary<TKey, TValue>
        where TValue : class
    {
        private readonly Dictionary<TKey, WeakReference> entries = new Dictionary<TKey, WeakReference>();
        private readonly CompactionPolicy policy;
        private readonly int compactionInterval;
        private int additionsSinceCompaction;

        public WeakDictionary(CompactionPolicy policy, int compactionInterval)
        {
            if (compactionInterval < 1) throw new ArgumentOutOfRangeException("compactionInterval");
            this.policy = policy;
            this.compactionInterval = compactionInterval;
        }

        public void Add(TKey key, TValue value)
        {
            if (key == null) throw new ArgumentNullException("key");
            // A later wrapper for the same key takes the place of the earlier one.
            Store(key, value);
        }

        public TValue DemandValue(TKey key, Func<TValue> createValue)
        {
            if (key == null) throw new ArgumentNullException("key");
            if (createValue == null) throw new ArgumentNullException("createValue");
            TValue value;
            if (TryGetValue(key, out value)) return value;
            value = createValue();
            Store(key, value);
            return value;
        }

        private bool TryGetValue(TKey key, out TValue value)
        {
            WeakReference reference;
            value = this.entries.TryGetValue(key, out reference) ? (TValue)reference.Target : null;
            return value != null;
        }

        private void Store(TKey key, TValue value)
        {
            // Gentle compaction: every compactionInterval additions, entries whose value has been
            // collected are dropped; live entries are never touched.
            if (this.policy == CompactionPolicy.Gentle && ++this.additionsSinceCompaction >= this.compactionInterval)
            {
                this.additionsSinceCompaction = 0;
                var dead = new List<TKey>();
                foreach (KeyValuePair<TKey, WeakReference> entry in this.entries)
                {
                    if (!entry.Value.IsAlive) dead.Add(entry.Key);
                }
                foreach (TKey deadKey in dead) this.entries.Remove(deadKey);
            }
            this.entries[key] = new WeakReference(value);
        }
    }
}
