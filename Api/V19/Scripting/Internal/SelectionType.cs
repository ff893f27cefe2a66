namespace OblaLio.Api.V19.Scripting.Internal
{
    /// <summary>
    /// The kind of object a script command's selection holds.
    /// </summary>
    internal enum SelectionType
    {
        Datums,
        Sketch
    }
}
