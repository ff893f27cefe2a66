namespace OblaLio.Api.V261
{
    using System;

    /// <summary>Simple struct representing start and end.</summary>
    [Serializable]
    public struct Bounds<T>
    {
        /// <summary>Initializes a new instance of the <see cref="OblaLio.Api.V261.Bounds{T}"/> struct.</summary>
        public Bounds(T start, T end) : this()
        {
            Start = start;
            End = end;
        }

        /// <summary>Start property.</summary>
        public T Start { get; set; }

        /// <summary>End property.</summary>
        public T End { get; set; }
    }
}
