namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a form drawn by the user, as a master or as an occurrence.
    /// </summary>
    public interface ICustomForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<ICustomForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new CustomForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ICustomForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new ICustomForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new ICustomForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new ICustomForm GetOccurrence(IDocObject companionOcc);
    }
}
