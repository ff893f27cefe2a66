using System;
using OblaLio.Api.V4;
using OblaLio.Numeric;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// The kind of quantity a <see cref="MeasurementUnit"/> measures.
    /// </summary>
    public enum UnitType
    {
        /// <summary>System units: numbers shown as they are.</summary>
        System,
        /// <summary>Lengths.</summary>
        Length,
        /// <summary>Areas: lengths squared.</summary>
        Area,
        /// <summary>Volumes: lengths cubed.</summary>
        Volume,
        /// <summary>Angles.</summary>
        Angle,
        /// <summary>Masses.</summary>
        Mass
    }

    /// <summary>
    /// The units in which values are shown.
    /// </summary>
    public class Units : RemoteObject
    {
        readonly IUnits subject;

        internal Units(IUnits subject)
        {
            this.subject = subject;
        }

        internal static IUnits Unwrap(string argName, Units wrapper)
        {
            return wrapper == null ? null : wrapper.subject;
        }

        /// <summary>
        /// Gets the unit of lengths.
        /// </summary>
        public MeasurementUnit Length
        {
            get { return new MeasurementUnit(subject, UnitType.Length); }
        }

        /// <summary>
        /// Gets the unit of angles.
        /// </summary>
        public MeasurementUnit Angle
        {
            get { return new MeasurementUnit(subject, UnitType.Angle); }
        }
    }

    internal class UnitsStatic : RemoteStatic
    {
        static UnitsStatic instance;

        public static UnitsStatic Instance
        {
            get { return instance ?? (instance = SingleCall.Create<UnitsStatic>()); }
        }

        public MeasurementUnit CreateSystemUnit()
        {
            return new MeasurementUnit();
        }
    }
}
