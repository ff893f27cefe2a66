using System;
using OblaLio.Api.V4;
using OblaLio.Api.V4.Extensibility;
using OblaLio.Api.V261;
using OblaLio.Api.V261.Modeler;
using OblaLio.Api.V15._3DPrinterOS.Properties;
using System.IO;
using System.Windows.Forms;
using OblaLio.Api.V15.Unsupported;
using OblaLio.PrintService;
using AddIn = OblaLio.Api.V4.Extensibility.AddInBase;
using Application = OblaLio.Api.V4.Application;

namespace OblaLio.Api.V15._3DPrinterOS
{
    public partial class _3DPrinterOSAddIn : AddIn, IExtensibility, ICommandExtensibility, IRibbonExtensibility
    {


        public bool Connect()
        {
            JournalMethods.RecordAutoLoadAddIn("_3DPrinterOSAddIn.C#.V15.RibbonTab", Resources.AddInManifestInfo);

            Plugin.initSession();

            return (true);
        }

        public void Disconnect()
        {

        }

        public void Initialize()
        {
            foreach (var capsule in capsules)
            {
                capsule.Initialize();
            }
        }

       
        #region IRibbonExtensibility Members
        public string GetCustomUI()
        {
            return Resources.Ribbon;
        }
        #endregion

        /// <summary>
        /// Exports the active part to a temporary binary STL and hands it to the upload form;
        /// sendToPrint is 0 from Upload, 1 from Print and 2 from Queue.
        /// </summary>
        public static void upload(int sendToPrint)
        {
            string fileName = Path.GetFileNameWithoutExtension(Window.ActiveWindow.Document.Path);

            // A document that has never been saved has no path, so the part name is used as the
            // default file name instead.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Window.ActiveWindow.Document.MainPart.Name;
            }

            if (Window.ActiveWindow.Document.MainPart.IsEmpty)
            {
                MessageBox.Show("Error. Empty CAD");
                return;
            }

            var savedMetricUnits = Window.ActiveWindow.Document.Units.MetricUnits;
            var savedImperialUnits = Window.ActiveWindow.Document.Units.ImperialUnits;
            var savedUnitsSystem = Window.ActiveWindow.Document.Units.ActiveUnitsSystem;

            //Sets the units to Meters. The STL file needs to be exported in meters. 
            Window.ActiveWindow.Document.Units.MetricUnits = new MetricUnits(MetricLengthUnit.Meters, MetricMassUnit.Kilograms, AngleUnit.Degrees);
            // The imperial system is also reset, so whichever system is active, the export runs in
            // a fixed length unit.
            Window.ActiveWindow.Document.Units.ImperialUnits = new ImperialUnits(ImperialLengthUnit.Inches, ImperialMassUnit.Pounds, AngleUnit.Degrees);

            // The stored tessellation angle is in radians and the surface deviation in metres;
            // they are shown in degrees and millimetres, e.g. 0.5 rad gives 28.64788976 and 0.0001
            // m gives 0.1.
            double angle = Math.Round(Application.UserOptions.Export.Stl.Tessellation.AngleDeviation * 180 / Math.PI, 8);
            double tolerance = Application.UserOptions.Export.Stl.Tessellation.SurfaceDeviation * 1000;
            int pUnits = Window.ActiveWindow.Document.Units.ActiveUnitsSystem == UnitsSystemType.Metric ? 0 : 1;

            // A false result ends the export with nothing written, and the unit settings changed
            // above are restored.
            if (!Plugin.initOblaLioExportOption(fileName, tolerance, angle, pUnits))
            {
                Window.ActiveWindow.Document.Units.MetricUnits = savedMetricUnits;
                Window.ActiveWindow.Document.Units.ImperialUnits = savedImperialUnits;
                Window.ActiveWindow.Document.Units.ActiveUnitsSystem = savedUnitsSystem;
                return;
            }

            var fullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Plugin.getFileName());

            fileName = Path.ChangeExtension(fullPath, ".stl");

            // Reverses the conversion above, turning millimetres back into metres and degrees back
            // into radians.
            tolerance = Plugin.getTolerance() / 1000.0;
            angle = Math.Round(Plugin.getSurfacePlaneAngle() * Math.PI / 180.0, 8);

            TessellationOptions options = new TessellationOptions(tolerance, angle);

            // The options are copied, edited and assigned back so that the new tessellation is
            // stored in the application.
            Options o = Application.UserOptions;
            o.Export.Stl.Tessellation = options;
            Application.UserOptions = o;

            Window.ActiveWindow.Document.Units.ActiveUnitsSystem = Plugin.getExportUnits() == 0 ? UnitsSystemType.Metric : UnitsSystemType.Imperial;

            Window.ActiveWindow.ExportPart(PartWindowExportFormat.StlBinary, fileName);

            Window.ActiveWindow.Document.Units.MetricUnits = savedMetricUnits;
            Window.ActiveWindow.Document.Units.ImperialUnits = savedImperialUnits;
            Window.ActiveWindow.Document.Units.ActiveUnitsSystem = savedUnitsSystem;

            // The temporary file is deleted only after this call returns.
            Plugin.uploadForm(fileName, "OblaLio R19.0", sendToPrint);

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
    }
}
