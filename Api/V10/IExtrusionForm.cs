namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents an extrusion of the sheet along an outline, as a master or as an occurrence.
    /// </summary>
    public interface IExtrusionForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<IExtrusionForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new ExtrusionForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new IExtrusionForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new IExtrusionForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new IExtrusionForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new IExtrusionForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the uniform height of the extrusion.
        /// </summary>
        double Height { get; }
    }
}
