/*
 * Wraps a host sheet metal form as a CutoutForm; the nested Creator, tied by its Extension
 * attribute to the host form interface, makes the wrapper.
 */
namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a form that cuts an opening through the sheet.
    /// </summary>
    public class CutoutForm : SheetMetalForm
    {
        internal CutoutForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                // The cast throws InvalidCastException when the subject is not a host sheet metal
                // form.
                return new CutoutForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
}
