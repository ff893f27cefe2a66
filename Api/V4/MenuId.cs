using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Menus that add-ins can extend.
    /// </summary>
    public enum MenuId
    {
        GraphicsWindow,
        Redline,
        Layer,
        Selection,
        StructureTree,
        Groups,
        Document
    }
}
