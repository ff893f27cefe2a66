namespace OblaLio.Api.V261.Unsupported.Internal
{
    /// <summary>
    /// Custom types having fields marked with <see cref="StrideFaceSelectionAttribute"/> will use
    /// Face Selection. When set, this attribute is case while finding REF objects in the
    /// command definition parameters.
    /// </summary>
    public class StrideFaceSelectionAttribute : System.Attribute { }
}
