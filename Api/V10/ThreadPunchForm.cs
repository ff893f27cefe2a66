namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents a form punched into the sheet to take a thread.
    /// </summary>
    public class ThreadPunchForm : SheetMetalForm
    {
        internal ThreadPunchForm(OblaLio.SheetMetal.ISheetMetalForm subject) : base(subject)
        {
        }

        [Extension(typeof(OblaLio.SheetMetal.ISheetMetalForm))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new ThreadPunchForm((OblaLio.SheetMetal.ISheetMetalForm)subject);
            }
        }
    }
}
