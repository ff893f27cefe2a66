/*
 * Supplies the part-level logic behind the Part wrapper: listing a part's explicit coordinate
 * systems, and reading or changing its sheet metal thickness, inner radius and k factor. Reading
 * hands back through TryGetHelper.Failed when the part has no sheet metal behavior. Changing
 * validates each supplied value, then checks the license and the behavior, and finally issues one
 * ModifySheetMetalPropertiesCommand through the current session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using OblaLio;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Geometry;
using OblaLio.Geometry;
using Path = System.IO.Path;
using Directory = System.IO.Directory;
using OblaLio.Collections;
using System.ComponentModel;
using OblaLio.Commands;
using OblaLio.Commands.SheetMetal;
using OblaLio.UserInterface;

namespace OblaLio.Api.V4
{
    static class PartHelper
    {
        public static ICollection<OblaLio.ICoordinateSystem> GetCoordinateSystems(this OblaLio.IPart subject)
        {
            LazyList<OblaLio.ICoordinateSystem> result = new LazyList<OblaLio.ICoordinateSystem>();
            foreach (OblaLio.ICoordinateSystem system in subject.GetChildren<OblaLio.ICoordinateSystem>())
            {
                // Implicitness is read from the master, so an occurrence in an instanced part
                // follows its master's flag; the occurrence itself, not the master, is what gets
                // added.
                OblaLio.ICoordinateSystem master = Occurrence.GetMaster<OblaLio.ICoordinateSystem>(system);
                if (master.IsImplicit)
                    continue;
                result.Add(system);
            }
            return result.List;
        }

        public static bool TryGetSheetMetalProperties(OblaLio.IPart subject, out double thickness, out double innerRadius, out double kFactor)
        {
            ISheetMetalBehavior behavior = SheetMetalBehavior.GetBehavior(subject);
            // No behavior means the part is not sheet metal, so the outs are filled by
            // TryGetHelper.Failed and false is returned.
            if (behavior == null)
                return TryGetHelper.Failed(out thickness, out innerRadius, out kFactor);
            thickness = behavior.Thickness;
            innerRadius = behavior.InnerRadius;
            kFactor = behavior.KFactor;
            return true;
        }

        /// <summary>
        /// Argument checks run before the license check, so a bad value raises ArgumentException
        /// even without a sheet metal license; the not-sheet-metal error comes only after both.
        /// </summary>
        public static void SetSheetMetalProperties(OblaLio.IPart subject, double? thickness, double? innerRadius, double? kFactor)
        {
            // A null value skips its check and is passed on to the command as null.
            if (thickness.HasValue)
            {
                Argument.LengthIsPositive("thickness", thickness.Value);
            }
            if (innerRadius.HasValue)
            {
                Argument.LengthIsPositive("innerRadius", innerRadius.Value);
            }
            if (kFactor.HasValue)
            {
                // Inclusive range: 0.25 and 0.5 both pass, while 0.2 or 0.6 throws.
                if (!(0.25 <= kFactor.Value && kFactor.Value <= 0.5))
                    throw new ArgumentException("KFactor must be between 0.25 and 0.5.", "kFactor");
            }
            License.CheckLicenseForSheetMetal();
            ISheetMetalBehavior behavior = SheetMetalBehavior.GetBehavior(subject);
            if (behavior == null)
                throw new InvalidOperationException("The part is not a sheet metal part.");
            // Only the inner radius is wrapped in a ValueDefinition; thickness and k factor go to
            // the command as plain nullable doubles.
            ValueDefinition? innerRadiusValue = null;
            if (innerRadius != null)
                innerRadiusValue = new ValueDefinition(innerRadius.Value);
            // The change runs as a command against the active interaction window rather than by
            // setting the behavior's properties directly.
            Session.Current.ExecuteCommand(new ModifySheetMetalPropertiesCommand(InteractionWindow.ActiveWindow, subject, thickness, innerRadiusValue, kFactor, null));
        }
    }
}
