using System.Reflection;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Base of the handlers that pass the application's tool events on to an add-in's tool.
    /// </summary>
    internal abstract class ToolSupport
    {
        readonly Tool tool;
        readonly InnerTool innerTool;

        protected ToolSupport(Tool tool, InnerTool innerTool)
        {
            this.tool = tool;
            this.innerTool = innerTool;
        }

        protected Tool Tool
        {
            get { return tool; }
        }

        protected InnerTool InnerTool
        {
            get { return innerTool; }
        }

        /// <summary>
        /// Whether the tool's class overrides the named method of <see cref="V261.Tool"/>.
        /// </summary>
        protected bool MethodIsOverridden(string name)
        {
            MethodInfo method = tool.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            return method != null && method.DeclaringType != typeof(Tool);
        }

        /// <summary>
        /// Brings a ray from the window's scene into the coordinates of the window's subject.
        /// </summary>
        protected OblaLio.Geometry.ILine ToContext(OblaLio.Geometry.ILine ray)
        {
            OblaLio.IEvaluation subject = Window.Unwrap("window", innerTool.Window).Object;
            return ray.CreateTransformedCopy(OblaLio.TransformOcc.GetTransformFromMaster(subject).Inverse);
        }
    }
}
