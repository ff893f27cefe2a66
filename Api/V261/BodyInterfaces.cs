namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// An object that the API keeps alive while the application holds it.
    /// </summary>
    public interface IKeepAliveObject
    {
    }

    /// <summary>
    /// An object that belongs to a document.
    /// </summary>
    public interface IHasDocument
    {
        /// <summary>
        /// Gets the document the object belongs to.
        /// </summary>
        Document Document { get; }
    }

    /// <summary>
    /// An object that has mass properties.
    /// </summary>
    public interface IHasMassProperties
    {
        /// <summary>
        /// Gets the mass properties, or <c>null</c> if they cannot be computed.
        /// </summary>
        MassProperties MassProperties { get; }
    }

    /// <summary>
    /// The mass properties of an object.
    /// </summary>
    public class MassProperties
    {
        readonly OblaLio.VolumeOrAreaProperties subject;

        MassProperties(OblaLio.VolumeOrAreaProperties subject)
        {
            this.subject = subject;
        }

        internal static MassProperties Wrap(OblaLio.VolumeOrAreaProperties subject)
        {
            return subject == null ? null : new MassProperties(subject);
        }

        internal OblaLio.VolumeOrAreaProperties Subject
        {
            get { return subject; }
        }
    }

    /// <summary>
    /// The finish of a design body.
    /// </summary>
    public enum BodyFinishStyle
    {
    }

    /// <summary>
    /// How a design body is rendered.
    /// </summary>
    public enum BodyRenderingStyle
    {
    }
}
