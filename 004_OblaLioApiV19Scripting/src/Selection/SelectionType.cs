using OblaLio.Api.V19;
using OblaLio.Api.V19.Diagnostics;
using OblaLio.Api.V19.Geometry;
using OblaLio.Api.V19.Models;
using OblaLio.Api.V19.Scripting.Selection;
using OblaLio.Api.V19.Unsupported;

namespace OblaLio.Api.V19.Scripting.Selection
{
    public enum SelectionType
    {
        Primary, 
        Secondary        
    }
}
