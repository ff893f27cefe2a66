using Reflection = System.Reflection;
using Serializable = System.SerializableAttribute;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Provides a generic EventArgs class with one read-only property.
    /// </summary>
    /// <typeparam name="T">The property type.</typeparam>
    [Serializable]
    public class SubjectEventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Readonly and set only in the constructor, so handlers cannot replace the subject.
        /// Because the class is [Serializable], T must also be serializable for the arguments to be
        /// serialized.
        /// </summary>
        private readonly T subject;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="subject">The value of the Subject property.</param>
        public SubjectEventArgs(T subject) { this.subject = subject; }

        /// <summary>
        /// The argument defining this event.
        /// </summary>
        public T Subject { get { return subject; } }
    }
}
