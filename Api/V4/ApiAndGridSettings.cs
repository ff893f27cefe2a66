/*
 * Gathers API-level support pieces: a helper that turns an evaluation's definition into identifier
 * text, an immutable grid-spacing value, a static entry point that readies the API once per
 * application domain and can keep remote objects alive, and an attribute that tags wrapper creator
 * classes with the raw type they handle. Initialize must run before remote use from a non-main
 * domain, because only there does it set up the remoting client.
 */
global using System.Runtime.CompilerServices;
using System;
using System.Diagnostics;

namespace OblaLio.Api.V4
{
    internal static class ExportIdentifierHelper
    {
        /// <summary>
        /// Returns the definition's Id as text, or an empty string when the subject has no
        /// definition, so callers never receive null.
        /// </summary>
        public static string GetIdentifier(IEvaluation subject)
        {
            IDefinition definition = subject.Definition;
            if (definition == null)
            {
                return string.Empty;
            }

            return definition.Id.ToString();
        }
    }

    /// <summary>
    /// Stores only the minor size and the count, and always derives the major size, so both factory
    /// paths end in the same two fields.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("MajorGridSize = {MajorGridSize}, MinorsPerMajor = {MinorsPerMajor}")]
    public struct GridSettings : IEquatable<GridSettings>
    {
        private readonly double minorGridSize;
        private readonly int minorsPerMajor;

        public static GridSettings CreateFromMajorSize(double majorGridSize, int minorsPerMajor)
        {
            Argument.LengthIsPositive("majorGridSize", majorGridSize);
            Argument.CountIsPositive("minorsPerMajor", minorsPerMajor);
            // Example: a major size of 0.01 with 4 minors stores 0.0025 as the minor size, and
            // MajorGridSize multiplies it back to 0.01, up to floating-point rounding.
            return new GridSettings(majorGridSize / minorsPerMajor, minorsPerMajor);
        }

        public static GridSettings CreateFromMinorSize(double minorGridSize, int minorsPerMajor)
        {
            Argument.LengthIsPositive("minorGridSize", minorGridSize);
            Argument.CountIsPositive("minorsPerMajor", minorsPerMajor);
            return new GridSettings(minorGridSize, minorsPerMajor);
        }

        /// <summary>
        /// Private, so values come only from the two factories, which run the argument checks
        /// first.
        /// </summary>
        private GridSettings(double minorGridSize, int minorsPerMajor)
        {
            this.minorGridSize = minorGridSize;
            this.minorsPerMajor = minorsPerMajor;
        }

        public double MajorGridSize
        {
            get { return minorGridSize * minorsPerMajor; }
        }

        public double MinorGridSize
        {
            get { return minorGridSize; }
        }

        public int MinorsPerMajor
        {
            get { return minorsPerMajor; }
        }

        public static bool operator ==(GridSettings first, GridSettings second)
        {
            // The counts must match exactly, while the minor sizes are compared with
            // Accuracy.EqualLengths rather than with ==.
            return first.minorsPerMajor == second.minorsPerMajor && OblaLio.Geometry.Accuracy.EqualLengths(first.minorGridSize, second.minorGridSize);
        }

        public static bool operator !=(GridSettings first, GridSettings second)
        {
            return !(first == second);
        }

        public bool Equals(GridSettings other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            // A boxed value of any other type, or null, gives false.
            return obj is GridSettings && this == (GridSettings)obj;
        }

        public override int GetHashCode()
        {
            // Throws on every call, so a GridSettings cannot serve as a key in a hashed
            // collection.
            throw new InvalidOperationException();
        }
    }

    public static class Api
    {
        /// <summary>
        /// Shared by all callers in this application domain and set only at the end of Initialize.
        /// </summary>
        private static bool initialized;

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        public static void Initialize()
        {
            // Repeat calls return at once, so the client setup runs at most once after a success.
            if (initialized)
            {
                return;
            }

            // Main-domain code needs no remoting client, so only other domains call
            // InitializeClient.
            if (!IsMainDomain)
            {
                // A failed client setup throws and leaves initialized false, so a later call tries again.
                OblaLio.Api.V4.Internal.Remoting.InitializeClient();
            }

            initialized = true;
        }

        internal static bool IsMainDomain
        {
            get { return AppDomainHelper.IsMainDomain(AppDomain.CurrentDomain); }
        }

        /// <summary>
        /// Keeps a remote object alive while the application holds it, or lets it go again.
        /// </summary>
        /// <param name="obj">The object; one that is not remote needs nothing and is left as it is.</param>
        /// <param name="keepAlive">Whether to keep the object alive.</param>
        internal static void KeepAlive(object obj, bool keepAlive)
        {
            // Anything not derived from MarshalByRefObject, including null, returns without
            // effect.
            var remote = obj as MarshalByRefObject;
            if (remote == null)
                return;
            // A remote object whose lifetime service is not an ILease is left alone.
            var lease = System.Runtime.Remoting.RemotingServices.GetLifetimeService(remote) as System.Runtime.Remoting.Lifetime.ILease;
            if (lease == null)
                return;
            // A registered sponsor is asked to renew the lease when it runs out, and unregistering
            // lets the lease expire normally.
            if (keepAlive)
                lease.Register(Sponsor.Instance);
            else
                lease.Unregister(Sponsor.Instance);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute()
        {
        }

        /// <summary>
        /// Names the raw type that a Creator class wraps.
        /// </summary>
        public ExtensionAttribute(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Set only by the constructor that takes a type, and stays null with the parameterless
        /// one.
        /// </summary>
        public Type Type { get; private set; }
    }
}
