using OblaLio.Api.V261;
using Units = OblaLio.Numeric.Units;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// The units systems of a document: its metric units, its imperial units, and which of the
    /// two it works in.
    /// </summary>
    public class DocumentUnitSettings : RemoteObject
    {
        readonly IDocument doc;

        /// <summary>
        /// Holds the document, not a snapshot, so every call acts on its current units.
        /// </summary>
        internal DocumentUnitSettings(IDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Gets or sets the units the document uses while it works in metric units.
        /// </summary>
        public MetricUnits MetricUnits
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(Access.Read, UseThread.Any, delegate
                {
                    Units units = GetUnits(docCapture, true);
                    return new MetricUnits(units.LengthProperties.Type, units.MassType.Value, units.AngularUnits.Value);
                });
            }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                IDocument docCapture = this.doc;
                Execute(Access.Write, UseThread.Main, delegate
                {
                    SetUnits(docCapture, Units.Create(value.LengthType, value.MassType, value.AngularUnits));
                });
            }
        }

        /// <summary>
        /// Gets or sets the units the document uses while it works in imperial units.
        /// </summary>
        public ImperialUnits ImperialUnits
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(Access.Read, UseThread.Any, delegate
                {
                    Units units = GetUnits(docCapture, false);
                    return new ImperialUnits(units.LengthProperties.Type, units.MassType.Value, units.AngularUnits.Value);
                });
            }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                IDocument docCapture = this.doc;
                Execute(Access.Write, UseThread.Main, delegate
                {
                    SetUnits(docCapture, Units.Create(value.LengthType, value.MassType, value.AngularUnits));
                });
            }
        }

        /// <summary>
        /// Gets or sets the units system the document works in.
        /// </summary>
        public UnitsSystemType ActiveUnitsSystem
        {
            get { return InnerDocument.Wrap(this.doc).UnitsSystem == UnitsSystem.Metric ? UnitsSystemType.Metric : UnitsSystemType.Imperial; }
            set { InnerDocument.Wrap(this.doc).UnitsSystem = value == UnitsSystemType.Metric ? UnitsSystem.Metric : UnitsSystem.Imperial; }
        }

        /// <summary>
        /// The document's set of units of the given system, whether in use or the alternate.
        /// </summary>
        static Units GetUnits(IDocument doc, bool metric)
        {
            IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(DocManager.Instance.GetContext(doc));
            return documentUnits.Units.IsMetric == metric ? documentUnits.Units : documentUnits.AlternateUnits;
        }

        /// <summary>
        /// The document holds a metric and an imperial set of units, one in use and the other as
        /// the alternate; the set of the same system as the given units is replaced.
        /// </summary>
        static void SetUnits(IDocument doc, Units units)
        {
            IEvalContext context = DocManager.Instance.GetContext(doc);
            IDocumentUnits documentUnits = DocumentUnitHelper.GetDocumentUnits(context);
            Units primary = documentUnits.Units.CreateLocalCopy();
            Units alternate = documentUnits.AlternateUnits.CreateLocalCopy();
            if (primary.IsMetric == units.IsMetric)
                primary = units;
            else
                alternate = units;
            OblaLio.Commands.UserSetUnitsCommand.Execute(Design.GetDesign(context).RootPart, primary, alternate, false, true);
        }
    }
}
