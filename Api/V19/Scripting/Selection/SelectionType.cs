/*
 * Names the two selection kinds that SelectionValidationAttribute2 records as its Type.
 */
using OblaLio.Api.V19;
using OblaLio.Api.V19.Geometry;
using OblaLio.Api.V19.Scripting.Selection;

namespace OblaLio.Api.V19.Scripting.Selection
{
    public enum SelectionType
    {
        Primary, 
        Secondary        
    }
}
