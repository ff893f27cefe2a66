namespace OblaLio.Api.V261.Unsupported
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using OblaLio.Api.V4;
    using OblaLio.Api.V4.Modeler;
    using OblaLio.Api.V261.Modeler;

    /// <summary>
    /// Provides tessellation options for a Body.
    /// </summary>
    /// <remarks>TessellationOptions has 4 properties which control tessellation: SurfaceDeviation, AngleDeviation, MaximumAspectRatio and MaximumEdgeLength.
    /// SurfaceDeviation and AngleDeviation are the most widely used.
    /// <para>
    /// Surface deviation controls the accuracy of mesh size.Generally, smaller values produce more accurate models but visualization will become
    /// slow down if model becomes too large. The angular deviation tweaks how sensitive the mesh is to curvature.The smaller the angular deviation, the
    /// better the facetting will approach curved features.If efficiency is important, experiment with these settings.Lower the angular
    /// deviation to get an increased accuracy or vice versa.One may experiment with larger values for larger accuracy but faster mesh computation timings.
    /// </para>
    /// <para>
    /// MaximumAspectRatio constraints the triangle to a bounding box. The default aspect ratio is 0 (no maximum value); any other value must not be less than 1.
    /// MaximumEdgeLength is a maximum length for any edge wich will form a mesh. The default maximum edge length is 0 (no maximum value) and can be set to any positive value. These are less generally used.
    /// </para></remarks>
    public class TessellationOptions2
    {
        /// <summary>
        /// Gets the target body to which the tessellation options will be applied.
        /// </summary>
        public Body TargetBody
        {
            get { return _targetBody; }
        }

        /// <summary>
        /// Creates tessellation options for the body from the current deviation, aspect ratio and edge length values.
        /// </summary>
        /// <returns>A new TessellationOptions object.</returns>
        public TessellationOptions BodyOptions()
        {
            return new TessellationOptions(SurfaceDeviation, AngleDeviation, MaximumAspectRatio, MaximumEdgeLength);
        }

        ///<summary>
        /// Gets the tessellation options for each face of the target body.
        ///</summary>
        ///<remarks>If the body contains multiple faces, one option can be specified for each of them.
        ///</remarks>
        public IDictionary<Face,TessellationOptions> FaceOptions
        {
            get
            {
                return _detailedOptions;
            }
        }

        /// <summary>
        /// Gets the applicable surface deviation for this TessellationOptions.
        /// </summary>
        public double SurfaceDeviation { get; private set; } 
        /// <summary>
        /// Gets the applicable angle deviation for this TessellationOptions.
        /// </summary>
        public double AngleDeviation { get; private set; }
        /// <summary>
        /// Gets the applicable aspect ratio for this TessellationOptions.
        /// </summary>
        public double MaximumAspectRatio { get; private set; }
        /// <summary>
        /// Gets the applicable edge length for this TessellationOptions. A value of 0 indicates that no maximum edge length applies.
        /// </summary>
        public double MaximumEdgeLength { get; private set; }
        /// <summary>
        /// Gets whether tessellation should use a watertight algorithm.
        /// </summary>
        public bool Watertight
        {
            get { return _watertight; }
        }
        /// <summary>
        /// Sets whether tessellation should use a watertight algorithm.
        /// </summary>
        /// <param name="value">Whether tessellation should use a watertight algorithm.</param>
        public void SetWatertight(bool value)
        {
            _watertight = value;
        }
        private IDictionary<Face, TessellationOptions> _detailedOptions = new Dictionary<Face, TessellationOptions>();
        private Body _targetBody;
        private bool _watertight = true;

        /// <summary>
        /// Creates a new TessellationOptions object with default values.
        /// </summary>
        /// <param name="targetBody">Body on which the option will apply.</param>
        public TessellationOptions2(Body targetBody)
        {
            _targetBody = targetBody;
            SurfaceDeviation = 0.00075;
            AngleDeviation = 0.3490658503988659;
            MaximumEdgeLength = 0.0;
            MaximumAspectRatio = 0.0;
            _watertight = true;
        }

        /// <summary>
        /// Creates a new TessellationOptions object with default aspect ratio and edge length.
        /// </summary>
        /// <param name="targetBody">Body on which the option will apply.</param>
        /// <param name="surfaceDeviation">Surface deviation. Must be positive - See <see cref="Argument.LengthIsPositive(string, double)"/> for details.</param>
        /// <param name="angleDeviation">Angle deviation. Must be positive - See <see cref="Argument.AngleIsPositive(string, double)"/> for details.</param>
        public TessellationOptions2(Body targetBody, double surfaceDeviation, double angleDeviation)
        {
            _targetBody = targetBody;
            Argument.LengthIsPositive("surfaceDeviation", surfaceDeviation);
            Argument.AngleIsPositive("angleDeviation", angleDeviation);

            SurfaceDeviation = surfaceDeviation;
            AngleDeviation = angleDeviation;
            MaximumEdgeLength = 0.0;
            MaximumAspectRatio = 0.0;
            _watertight = true;
        }

        /// <summary>
        /// Creates a new TessellationOptions object.
        /// </summary>
        /// <param name="targetBody">Body on which the option will be applied.</param>
        /// <param name="surfaceDeviation">Surface deviation.</param>
        /// <param name="angleDeviation">Angle deviation.</param>
        /// <param name="maxAspectRatio">Maximum aspect ratio. If set to <c>0.0</c> value is ignored, otherwise must not be less than 1.0</param>
        /// <param name="maxEdgeLength">Maximum edge length. If set to <c>0.0</c> value is ignored, otherwise must be greater than zero.
        /// </param>
        public TessellationOptions2(Body targetBody, double surfaceDeviation, double angleDeviation, double maxAspectRatio, double maxEdgeLength)
        {
            SurfaceDeviation = surfaceDeviation;
            AngleDeviation = angleDeviation;

            if (maxAspectRatio != 0.0 && maxAspectRatio < 1.0)
                throw new System.ArgumentOutOfRangeException("maxAspectRatio", "Maximum aspect ratio must be at least 1.");

            if (maxEdgeLength != 0.0)
                Argument.LengthIsPositive("maxEdgeLength", maxEdgeLength);

            MaximumAspectRatio = maxAspectRatio;
            MaximumEdgeLength = maxEdgeLength;
            _watertight = true;
            _targetBody = targetBody;
        }

        /// <summary>
        /// Stores a copy of the tessellation options for a face.
        /// If no target body is set yet, the body of the face becomes the target body.
        /// </summary>
        /// <param name="f">Face to which the options apply.</param>
        /// <param name="opts">Tessellation options for the face.</param>
        public void AddFaceOption(Face f, TessellationOptions opts)
        {
            _detailedOptions[f] = new TessellationOptions(opts);
            if (_targetBody == null)
                _targetBody = f.Body;
        }

        /// <summary>
        /// When true, the body will not be tessellated when required
        /// </summary>
        public bool IgnoreBody { get
            {
                return _ignorebody;
            } }

        private bool _ignorebody = false;

        /// <summary>
        /// Set the ignore body property
        /// Should not be used by customer code.
        /// </summary>
        /// <param name="ignorebody">Whether the body should be ignored.</param>
        public void SetIgnoreBody(bool ignorebody)
        {
            _ignorebody = ignorebody;
        }
    }
}
