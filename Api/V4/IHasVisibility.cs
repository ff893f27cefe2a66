using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Visibility that depends on context; null means not set in that context.
    /// </summary>
    public interface IHasVisibility : IDocObject, IDeletable
    {
        IHasLayer Master { get; }
        bool? IsVisible(IAppearanceContext context);
        void SetVisible(IAppearanceContext context, bool? visible);
    }
}
