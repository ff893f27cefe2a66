namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a raised countersink pressed into the sheet, as a master or as an occurrence.
    /// </summary>
    public interface IRaisedCountersinkForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<IRaisedCountersinkForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new RaisedCountersinkForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new IRaisedCountersinkForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new IRaisedCountersinkForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new IRaisedCountersinkForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new IRaisedCountersinkForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the height of the countersink.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the diameter of the countersink.
        /// </summary>
        double Diameter { get; }
    }
}
