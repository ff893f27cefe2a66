namespace OblaLio.Api.V4
{
    using System;

    /// <summary>
    /// A shared bool that can be set for the span of a scope (see <see cref="SetFlag"/>).
    /// </summary>
    internal class Flag
    {
        private bool value;

        private Flag(bool value)
        {
            this.value = value;
        }

        public static implicit operator Flag(bool value)
        {
            return new Flag(value);
        }

        public static explicit operator bool(Flag flag)
        {
            return flag.value;
        }

        internal bool Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }

    /// <summary>
    /// Sets a flag on construction and restores its previous value on Dispose.
    /// </summary>
    internal sealed class SetFlag : IDisposable
    {
        private readonly Flag flag;
        private readonly bool previous;

        public SetFlag(Flag flag, bool value)
        {
            this.flag = flag;
            previous = flag.Value;
            flag.Value = value;
        }

        public void Dispose()
        {
            flag.Value = previous;
        }
    }
}
