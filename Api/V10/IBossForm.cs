namespace OblaLio.Api.V10
{
    using System.Collections.Generic;
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a boss: a raised ring pressed into the sheet, as a master or as an occurrence.
    /// </summary>
    public interface IBossForm : ISheetMetalForm
    {
        /// <summary>
        /// Gets the moniker that identifies this form.
        /// </summary>
        new Moniker<IBossForm> Moniker { get; }

        /// <summary>
        /// Gets the master of this form.
        /// </summary>
        new BossForm Master { get; }

        /// <summary>
        /// Gets the form this occurrence was copied from, or <c>null</c> for a master.
        /// </summary>
        new IBossForm Original { get; }

        /// <summary>
        /// Gets the occurrence of this form found by following the instance path.
        /// </summary>
        new IBossForm GetOccurrence(IList<Instance> instancePath);

        /// <summary>
        /// Gets the occurrence of this form through an instance.
        /// </summary>
        new IBossForm GetOccurrence(Instance instance);

        /// <summary>
        /// Gets the occurrence of this form in the context of a companion occurrence.
        /// </summary>
        new IBossForm GetOccurrence(IDocObject companionOcc);

        /// <summary>
        /// Gets the height of the boss.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the inner diameter of the boss.
        /// </summary>
        double InnerDiameter { get; }

        /// <summary>
        /// Gets the outer diameter of the boss.
        /// </summary>
        double OuterDiameter { get; }
    }
}
