// Stand-in for the printing service's plug-in library, the outside library that the 3D-printing
// add-in (AddIn/) calls through its static class Plugin. It is not the service: the export
// settings it is given are kept and accepted as they are, an upload copies the STL file into a
// local outbox folder, and the account form only says that it is a stand-in.
using System;
using System.IO;

namespace OblaLio.PrintService
{
    /// <summary>
    /// The calls the add-in makes to the printing service's plug-in.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// The environment variable that names the outbox folder; without it the outbox is
        /// OblaLio.PrintService.Outbox in the temp folder.
        /// </summary>
        const string OutboxVariable = "OBLALIO_PRINT_OUTBOX";

        static readonly string[] modeNames = { "upload", "print", "queue" };

        static string fileName;
        static double tolerance;
        static double angle;
        static int exportUnits;

        /// <summary>
        /// The folder uploads are copied into, one subfolder per mode.
        /// </summary>
        static string Outbox
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(OutboxVariable);
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "OblaLio.PrintService.Outbox") : folder;
            }
        }

        /// <summary>
        /// Starts the session: makes the outbox folder.
        /// </summary>
        public static void initSession()
        {
            Directory.CreateDirectory(Outbox);
        }

        /// <summary>
        /// Keeps the export settings (a file name without extension, the surface tolerance in
        /// millimetres, the angle between facets in degrees, and the units: 0 metric, 1 imperial)
        /// and accepts them.
        /// </summary>
        public static bool initOblaLioExportOption(string fileName, double toleranceMm, double angleDeg, int units)
        {
            Plugin.fileName = fileName;
            tolerance = toleranceMm;
            angle = angleDeg;
            exportUnits = units;
            return true;
        }

        /// <summary>
        /// The file name kept by <see cref="initOblaLioExportOption"/>.
        /// </summary>
        public static string getFileName()
        {
            return fileName;
        }

        /// <summary>
        /// The surface tolerance kept by <see cref="initOblaLioExportOption"/>, in millimetres.
        /// </summary>
        public static double getTolerance()
        {
            return tolerance;
        }

        /// <summary>
        /// The angle between facets kept by <see cref="initOblaLioExportOption"/>, in degrees.
        /// </summary>
        public static double getSurfacePlaneAngle()
        {
            return angle;
        }

        /// <summary>
        /// The units kept by <see cref="initOblaLioExportOption"/>: 0 metric, 1 imperial.
        /// </summary>
        public static int getExportUnits()
        {
            return exportUnits;
        }

        /// <summary>
        /// Copies the STL file into the outbox subfolder of the mode (0 upload, 1 print, 2 queue)
        /// and returns once it is there.
        /// </summary>
        public static void uploadForm(string stlPath, string appName, int mode)
        {
            if (mode < 0 || mode >= modeNames.Length)
                throw new ArgumentOutOfRangeException("mode", mode, "The mode is 0 (upload), 1 (print) or 2 (queue).");
            string folder = Path.Combine(Outbox, modeNames[mode]);
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileName(stlPath));
            File.Copy(stlPath, target, true);
            Console.WriteLine("Print service stand-in: {0} from {1} put in the outbox for {2}: {3}", Path.GetFileName(stlPath), appName, modeNames[mode], target);
        }

        /// <summary>
        /// Stands in for the account form, where the user signs in to the printing service: it
        /// only says that no sign-in is available here.
        /// </summary>
        public static void accountForm()
        {
            Console.WriteLine("Print service stand-in: the account form signs in to the printing service, which is not here; nothing was signed in.");
        }
    }
}
