namespace OblaLio.Api.V261
{
    static class CoordinateSystemHelper
    {
        public static CoordinateType ToExternal(this OblaLio.CoordinateType type)
        {
            switch (type)
            {
                case OblaLio.CoordinateType.Cartesian:
                    return CoordinateType.Cartesian;
                case OblaLio.CoordinateType.Cylindrical:
                    return CoordinateType.Cylindrical;
                default:
                    return CoordinateType.Cartesian;
            }
        }

        public static OblaLio.CoordinateType ToInternal(this CoordinateType type)
        {
            switch (type)
            {
                case CoordinateType.Cartesian:
                    return OblaLio.CoordinateType.Cartesian;
                case CoordinateType.Cylindrical:
                    return OblaLio.CoordinateType.Cylindrical;
                default:
                    return OblaLio.CoordinateType.Cartesian;
            }
        }
    }
}
