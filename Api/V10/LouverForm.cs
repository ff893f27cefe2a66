/*
 * Wraps a modeler sheet-metal form as a louver; SheetMetalForm's creator passes forms of louver
 * type to the nested creator, which builds this wrapper.
 */
namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a louver lanced and raised from the sheet.
    /// </summary>
    public class LouverForm : SheetMetalForm
    {
        internal LouverForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                // The cast throws for a subject that is not a sheet-metal form; SheetMetalForm's
                // creator only passes subjects it has already cast.
                return new LouverForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
}
