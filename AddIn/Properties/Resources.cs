/*
 * Supplies the add-in's fixed data: the manifest XML that Connect records with the journal, the
 * ribbon XML that GetCustomUI returns, and the label, hint and image of each of the four ribbon
 * buttons. The capsules read those button values while they are being constructed. Each getter
 * builds its value anew on every call.
 */
using System.Drawing;

namespace OblaLio.Api.V15._3DPrinterOS.Properties
{
    /// <summary>
    /// The add-in's resources: its manifest, its ribbon, the texts and hints of its four buttons,
    /// and their images (blank placeholders).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The manifest the application loads the add-in by.
        /// </summary>
        internal static string AddInManifestInfo
        {
            get
            {
                // The typename attribute spells out the full name of the add-in class, so renaming
                // that class or its namespace needs the same change here.
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                       "<AddIns>\n" +
                       "  <AddIn name=\"3D printing\" description=\"Uploads the active part as STL to a printing service.\"\n" +
                       "         assembly=\"OblaLio.AddIn.dll\" typename=\"OblaLio.Api.V15._3DPrinterOS._3DPrinterOSAddIn\" />\n" +
                       "</AddIns>\n";
            }
        }

        /// <summary>
        /// The ribbon: a tab holding one group with the four buttons, each named by its command.
        /// </summary>
        internal static string Ribbon
        {
            get
            {
                // Each command attribute equals the command name of one entry in the add-in's
                // capsule array. For example, the Upload button's equals
                // UploadCapsule.CommandName, and the tab and group use the names of the two plain
                // capsules.
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                       "<customUI>\n" +
                       "  <ribbon>\n" +
                       "    <tabs>\n" +
                       "      <tab id=\"PrintingTab\" command=\"_3DPrinterOSAddIn.C#.V15.RibbonTab\">\n" +
                       "        <group id=\"PartGroup\" command=\"_3DPrinterOSAddIn.C#.V15.PartGroup\">\n" +
                       "          <button id=\"Upload\" size=\"large\" command=\"_3DPrinterOSAddIn.C#.V15.UploadSTL\" />\n" +
                       "          <button id=\"Print\" size=\"large\" command=\"_3DPrinterOSAddIn.C#.V15.PrintCapsule\" />\n" +
                       "          <button id=\"Queue\" size=\"large\" command=\"_3DPrinterOSAddIn.C#.V15.QueueCapsule\" />\n" +
                       "          <button id=\"Account\" size=\"large\" command=\"_3DPrinterOSAddIn.C#.V15.AccountCapsule\" />\n" +
                       "        </group>\n" +
                       "      </tab>\n" +
                       "    </tabs>\n" +
                       "  </ribbon>\n" +
                       "</customUI>\n";
            }
        }

        /// <summary>
        /// Each capsule hands these getters to BaseCommandCapsule as delegates, and its constructor
        /// calls them once to get the button's label and hint.
        /// </summary>
        internal static string Upload { get { return "Upload"; } }

        internal static string UploadHint { get { return "Upload the active part to the printing service."; } }

        internal static string Print { get { return "Print"; } }

        internal static string PrintHint { get { return "Send the active part to the printing service to be printed."; } }

        internal static string Queue { get { return "Queue"; } }

        internal static string QueueHint { get { return "Add the active part to the printing service's queue."; } }

        internal static string Account { get { return "Account"; } }

        internal static string AccountHint { get { return "Sign in to the printing service."; } }

        /// <summary>
        /// Each image getter calls Blank, so every read yields a separate bitmap rather than a
        /// shared one.
        /// </summary>
        internal static Image UploadImg { get { return Blank(); } }

        internal static Image PrintImg { get { return Blank(); } }

        internal static Image QueueImg { get { return Blank(); } }

        internal static Image AccountImg { get { return Blank(); } }

        /// <summary>
        /// A blank 32 by 32 image, a placeholder for a button image.
        /// </summary>
        static Image Blank()
        {
            // Bitmap(int, int) uses 32-bit ARGB with all pixels zero, so the image is fully
            // transparent; the caller owns the returned bitmap.
            return new Bitmap(32, 32);
        }
    }
}
