namespace OblaLio.Api.V261.Modeler
{
    using System;
    using Numeric;
    using OblaLio.Api.V4;

    /// <summary>
    /// TessellationOptions represents how granular the tessellation should
    /// be (SurfaceDeviation, AngleDeviation) and the restrictions on the
    /// quality of the faceted representation (MaximumAspectRatio, 
    /// MaximumEdgeLength).
    /// </summary>
    [Serializable]
    public class TessellationOptions
    {
        #region public fields
        /// <summary>
        /// Required. The maximum distance our face strays from the true
        /// surface. We can and do make the faces deviate much less
        /// than this despite wanting large triangles to get around
        /// triangle limits.
        /// </summary>
        public double SurfaceDeviation { get; private set; }

        public double CurveDeviation { get; private set; }

        /// <summary>
        /// Required. The angular difference from one edge to another.
        /// </summary>
        public double AngleDeviation { get; private set; }

        /// <summary>
        /// Optional. Values less than 1 or greater than zero are invalid. 
        /// maxAspectRatio must be greater than or equal to 1.  Triangles 
        /// will not be made thinner than this value.  An example of a 
        /// maximum aspect ration of 4 would be a triangle that is 4mm 
        /// tall will always be at least 400mm long.  This will ensure a 
        /// lower number of triangles on completely flat surfaces.  
        /// User should remember to use a low angle deviation to catch
        /// important details and to not let arbitrary widely spaced triangles
        /// bridge voids in the surface.
        /// </summary>
        public double MaximumAspectRatio { get; private set; }

        /// <summary>
        /// Optional. Can be zero to force a maximum edge length.
        /// Edges are broken up so they are no longer than this value.
        /// Specify 0 if a value is not desired.
        /// This is useful when using MaxAspectRatio to ensure a low 
        /// number of triangles but still wanting to capture small details.
        /// </summary>
        public double MaximumEdgeLength { get; private set; }

        /// <summary>
        /// Optional. return only watertight tessellation
        /// </summary>
        public bool Watertight { get; private set; }
        #endregion

        /// <summary>
        /// General settings for tessellation quality; reasonable degree of tessellation.
        /// </summary>
        public TessellationOptions()
        {
            this.SurfaceDeviation = 0.00075;
            this.CurveDeviation = 0.00075;
            this.AngleDeviation = 0.3490658503988659;
            this.MaximumEdgeLength = 0.0;
            this.MaximumAspectRatio = 0.0;
            this.Watertight = true;
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="rhs">the original TessellationOptions.</param>
        public TessellationOptions(TessellationOptions rhs)
        {
            this.SurfaceDeviation = rhs.SurfaceDeviation;
            this.CurveDeviation = rhs.CurveDeviation;
            this.AngleDeviation = rhs.AngleDeviation;
            this.MaximumEdgeLength = rhs.MaximumEdgeLength;
            this.MaximumAspectRatio = rhs.MaximumAspectRatio;
            this.Watertight = rhs.Watertight;
        }

        /// <summary>
        /// General settings for tessellation quality.
        /// </summary>
        /// <param name="surfaceDeviation">Required.</param>
        /// <param name="angleDeviation">Required.</param>
        public TessellationOptions( double surfaceDeviation, double angleDeviation )
        {
            if ( surfaceDeviation != 0.0 )
                Argument.LengthIsPositive( "surfaceDeviation", surfaceDeviation );
            if ( angleDeviation != 0.0 )
                Argument.AngleIsPositive( "angleDeviation", angleDeviation );

            this.SurfaceDeviation = surfaceDeviation;
            this.CurveDeviation = surfaceDeviation;
            this.AngleDeviation = angleDeviation;
            this.MaximumEdgeLength = 0.0;
            this.MaximumAspectRatio = 0.0;
            this.Watertight = true;
        }

        /// <summary>
        /// Settings for creating a mesh that has a max ratio of long to skinny triangles.
        /// This can help speed up display times on flat surfaces for example.
        /// </summary>
        /// <param name="surfaceDeviation">Required. User should remember to use a low angle deviation to catch
        /// important details and to not let arbitrary widely spaced triangles
        /// bridge voids in the surface.</param>
        /// <param name="angleDeviation">Required.</param>
        /// <param name="maxAspectRatio">Optional. Values less than 1 or greater than zero are invalid. 
        /// maxAspectRatio must be greater than or equal to 1.  Triangles 
        /// will not be made thinner than this value.  An example of a 
        /// maximum aspect ration of 4 would be a triangle that is 4mm 
        /// tall will always be at least 400mm long.  This will ensure a 
        /// lower number of triangles on completely flat surfaces.</param>
        /// <param name="maxEdgeLength">Optional.  Can be zero to force a maximum edge length.
        /// Edges are broken up so they are no longer than this value.
        /// Specify 0 if a value is not desired.
        /// This is useful when using MaxAspectRatio to ensure a low 
        /// number of triangles but still wanting to capture small details.</param>
        public TessellationOptions( double surfaceDeviation, double angleDeviation, double maxAspectRatio, double maxEdgeLength )
          : this( surfaceDeviation, angleDeviation )
        {
            if ( maxAspectRatio != 0.0 && maxAspectRatio < 1.0 )
                throw new ArgumentOutOfRangeException( "maxAspectRatio", "Maximum aspect ratio must be at least 1." );
            if ( maxEdgeLength != 0.0 )
                Argument.LengthIsPositive( "maxEdgeLength", maxEdgeLength );
            this.MaximumAspectRatio = maxAspectRatio;
            this.MaximumEdgeLength = maxEdgeLength;
        }

        /// <summary>
        /// Complete specification of tessellation options.
        /// </summary>
        /// <param name="surfaceDeviation">Required.</param>
        /// <param name="angleDeviation">Required.</param>
        /// <param name="curveDeviation">Required.</param>
        /// <param name="maxAspectRatio">Optional. Values less than 1 or greater than zero are invalid. 
        /// maxAspectRatio must be greater than or equal to 1.  Triangles 
        /// will not be made thinner than this value.  An example of a 
        /// maximum aspect ration of 4 would be a triangle that is 4mm 
        /// tall will always be at least 400mm long.  This will ensure a 
        /// lower number of triangles on completely flat surfaces.</param>
        /// <param name="maxEdgeLength">Optional.  Can be zero to force a maximum edge length.
        /// Edges are broken up so they are no longer than this value.
        /// Specify 0 if a value is not desired.
        /// This is useful when using MaxAspectRatio to ensure a low 
        /// number of triangles but still wanting to capture small details.</param>
        public TessellationOptions( double surfaceDeviation, double angleDeviation,
          double curveDeviation, double maxAspectRatio, double maxEdgeLength, bool watertight )
          : this( surfaceDeviation, angleDeviation )
        {
            if ( maxAspectRatio != 0.0 && maxAspectRatio < 1.0 )
                throw new ArgumentOutOfRangeException( "maxAspectRatio", "Maximum aspect ratio must be at least 1." );
            if ( maxEdgeLength != 0.0 )
                Argument.LengthIsPositive( "maxEdgeLength", maxEdgeLength );
            this.CurveDeviation = curveDeviation;
            this.MaximumAspectRatio = maxAspectRatio;
            this.MaximumEdgeLength = maxEdgeLength;
            this.Watertight = watertight;
        }

        /// <summary>
        /// Default options specify a level of abstraction appropriate to display.
        /// </summary>
        public static readonly TessellationOptions Default = new TessellationOptions();
    }

    internal static class TessellationOptionsHelper
    {
        public static OblaLio.Geometry.TessellationInfo ToInternal(
            this TessellationOptions options )
        {
            return new OblaLio.Geometry.TessellationInfo( options.SurfaceDeviation,
                OblaLio.Numeric.Angle.ToDegrees( options.AngleDeviation ),
                options.MaximumAspectRatio, options.MaximumEdgeLength, false )
                { CurveDeviation = options.CurveDeviation, Watertight = options.Watertight, ReturnEmptyErrorFaces = true };
        }
    }
}
