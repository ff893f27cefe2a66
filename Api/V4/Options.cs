using System;
using OblaLio.Api.V261.Modeler;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// The user's options, as a value: <see cref="Application.UserOptions"/> gives a copy, which
    /// is changed and then assigned back.
    /// </summary>
    [Serializable]
    public class Options
    {
        internal Options(TessellationOptions stlTessellation)
        {
            Export = new ExportOptions(stlTessellation);
        }

        /// <summary>
        /// Gets the options for exported files.
        /// </summary>
        public ExportOptions Export { get; private set; }

        /// <summary>
        /// Options for exported files.
        /// </summary>
        [Serializable]
        public class ExportOptions
        {
            internal ExportOptions(TessellationOptions stlTessellation)
            {
                Stl = new StlOptions(stlTessellation);
            }

            /// <summary>
            /// Gets the options for STL files.
            /// </summary>
            public StlOptions Stl { get; private set; }
        }

        /// <summary>
        /// Options for exported STL files.
        /// </summary>
        [Serializable]
        public class StlOptions
        {
            private TessellationOptions tessellation;

            internal StlOptions(TessellationOptions tessellation)
            {
                this.tessellation = tessellation;
            }

            /// <summary>
            /// Gets or sets how finely bodies are faceted.
            /// </summary>
            public TessellationOptions Tessellation
            {
                get { return tessellation; }
                set
                {
                    Argument.ObjectIsNotNull("value", value);
                    tessellation = value;
                }
            }
        }
    }
}
