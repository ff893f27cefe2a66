namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// An object whose visibility can be set in an appearance context. Unlike V4's
    /// <see cref="OblaLio.Api.V4.IHasVisibility"/>, it reads its own setting and its resulting visibility apart.
    /// </summary>
    public interface IHasVisibility : IDocObject
    {
        /// <summary>
        /// Gets the master, which carries the layer.
        /// </summary>
        new IHasLayer Master { get; }

        /// <summary>
        /// Gets the object's own visibility in the context: <c>null</c> when it follows its layer.
        /// </summary>
        bool? GetVisibility(IAppearanceContext context);

        /// <summary>
        /// Sets the object's own visibility in the context; <c>null</c> makes it follow its layer.
        /// </summary>
        void SetVisibility(IAppearanceContext context, bool? visible);

        /// <summary>
        /// Gets whether the object shows in the context.
        /// </summary>
        bool IsVisible(IAppearanceContext context);
    }
}
