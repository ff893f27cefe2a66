namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a countersink punched into the sheet, as a master or as an occurrence.
    /// </summary>
    public interface ICountersinkForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<ICountersinkForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new CountersinkForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ICountersinkForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new ICountersinkForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new ICountersinkForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new ICountersinkForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the inner diameter of the countersink.
        /// </summary>
        double InnerDiameter { get; }

        /// <summary>
        /// Gets the outer diameter of the countersink.
        /// </summary>
        double OuterDiameter { get; }
    }
}
