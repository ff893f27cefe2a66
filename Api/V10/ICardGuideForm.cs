namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a card guide: two raised ribs side by side, as a master or as an occurrence.
    /// </summary>
    public interface ICardGuideForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<ICardGuideForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new CardGuideForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new ICardGuideForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new ICardGuideForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new ICardGuideForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new ICardGuideForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the height of the ribs.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the length of each rib.
        /// </summary>
        double Length { get; }

        /// <summary>
        /// Gets the width of each rib.
        /// </summary>
        double Width { get; }

        /// <summary>
        /// Gets the spacing between the ribs.
        /// </summary>
        double Spacing { get; }

        /// <summary>
        /// Gets the radius at the top of the ribs.
        /// </summary>
        double TopRadius { get; }

        /// <summary>
        /// Gets the radius at the bottom of the ribs.
        /// </summary>
        double BottomRadius { get; }
    }
}
