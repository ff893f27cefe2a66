namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a form in a sheet-metal part, as a master or as an occurrence.
    /// </summary>
    public interface ISheetMetalForm : IDocObject
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<ISheetMetalForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new SheetMetalForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ISheetMetalForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new ISheetMetalForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new ISheetMetalForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new ISheetMetalForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the face in the part that this form is in.
        /// </summary>
        IDesignFace Substrate { get; }
    }
}
