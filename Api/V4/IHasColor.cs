using OblaLio.Api.V4.Geometry;
using System.Drawing;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Color with a nullable value: null means no color is set in that context.
    /// </summary>
    public interface IHasColor : IDocObject, IDeletable
    {
        IHasLayer Master { get; }
        Color? GetColor(IAppearanceContext context);
        void SetColor(IAppearanceContext context, Color? color);
    }
}
