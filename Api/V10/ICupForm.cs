namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a cup pressed into the sheet, as a master or as an occurrence.
    /// </summary>
    public interface ICupForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<ICupForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new CupForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ICupForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new ICupForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new ICupForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new ICupForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the depth of the cup.
        /// </summary>
        double Depth { get; }

        /// <summary>
        /// Gets the taper angle of the cup.
        /// </summary>
        double TaperAngle { get; }

        /// <summary>
        /// Gets the radius at the top of the cup.
        /// </summary>
        double TopRadius { get; }

        /// <summary>
        /// Gets the radius at the bottom of the cup.
        /// </summary>
        double BottomRadius { get; }
    }
}
