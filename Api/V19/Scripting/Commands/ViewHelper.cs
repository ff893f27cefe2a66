using System;
using OblaLio.Api.V19.Scripting.Helpers;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Commands;
using OblaLio.UserInterface;
using CommandResult = OblaLio.Api.V19.Scripting.Commands.CommandResults.CommandResult;

namespace OblaLio.Api.V19.Scripting.Commands
{
    /// <summary>
    /// Sets how the active window shows its design.
    /// </summary>
    public class ViewHelper
    {
        private ViewHelper()
        {
        }

        /// <summary>
        /// Sets the view mode of the active window and the sketch plane it shows.
        /// </summary>
        /// <param name="mode">The view mode.</param>
        /// <param name="sketchPlane">The sketch plane to show.</param>
        /// <returns>Whether the view mode was set; false if there is no active window.</returns>
        public static CommandResult SetViewMode(InteractionMode mode, Plane sketchPlane)
        {
            Argument.ObjectIsNotNull("sketchPlane", sketchPlane);
            if (InteractionWindow.ActiveWindow == null)
                return new CommandResult(false);
            return new CommandResult(new SetInteractionModeCommandInitializer(InteractionWindow.ActiveWindow, GetSectionMode(mode), WrapperHelper.RemoveWrapper(sketchPlane)).Execute());
        }

        private static SectionMode GetSectionMode(InteractionMode mode)
        {
            switch (mode)
            {
                case InteractionMode.Solid: return SectionMode.Site;
                case InteractionMode.Sketch: return SectionMode.Section;
                default:                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
    }
}
