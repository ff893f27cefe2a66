/*
 * Wraps a host sheet metal form as a BridgeForm, built by the nested Creator that the Extension
 * attribute ties to the host form interface.
 */
namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a bridge lanced and raised from the sheet.
    /// </summary>
    public class BridgeForm : SheetMetalForm
    {
        internal BridgeForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                // A subject of another type throws InvalidCastException.
                return new BridgeForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
}
