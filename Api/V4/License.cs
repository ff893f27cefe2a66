/*
 * Gate checks called before licensed operations. Each returns quietly when the operation is
 * allowed and otherwise throws an InvalidOperationException. Saving needs a licence that is not
 * view-only, and sheet metal and API use each need their own licence flag. Import and export look
 * up the file type from the path, then ask the application whether that type is licensed.
 */
using System;
using System.Drawing;
using OblaLio.Geometry;
using Application = OblaLio.Api.V4.Application;
using OblaLio.TranslatorUtilities;
using Api = OblaLio.Api;

namespace OblaLio.Api.V4
{
    internal static class License
    {
        // These methods throw an exception if it is called for a functionality that is not licensed

        public static void CheckLicenseToSave()
        {
            if (OblaLio.License.Instance.IsViewOnly)
                throw LicenseViolation;
        }

        public static void CheckLicenseToImport(String path)
        {
            // Native OblaLio files pass without a licence lookup. Otherwise the type comes from
            // the upper-cased path, so the case of the extension does not matter. An unknown type
            // throws UnrecognizedFormat before the licence is asked.
            if (FileName.IsOblaLioFile(path))
                return;

            TranUtil.SuffixAndType type;
            FileTypes types = TranUtil.SuffixAndType.FindType(path.ToUpper(), out type);
            if (types == FileTypes.UNKNOWN_FILE)
                throw UnrecognizedFormat;

            if (!ApplicationManager.Application.IsLicensedForImport(types))
                throw LicenseViolation;
        }

        public static void CheckLicenseToExport(String path)
        {
            if (FileName.IsOblaLioFile(path))
                return;

            TranUtil.SuffixAndType type;
            FileTypes types = TranUtil.SuffixAndType.FindType(path.ToUpper(), out type);
            if (types == FileTypes.UNKNOWN_FILE)
                throw UnrecognizedFormat;

            if (!ApplicationManager.Application.IsLicensedForExport(types))
                throw LicenseViolation;
        }

        /// <summary>
        /// The same check for an export of the given kind of data.
        /// </summary>
        public static void CheckLicenseToExport(String path, OblaLio.ExportDataType dataType)
        {
            CheckLicenseToExport(path);
        }

        public static void CheckLicenseForSheetMetal()
        {
            if (!OblaLio.License.Instance.SheetMetal)
                throw LicenseViolation;
        }

        public static void CheckLicenseForApi()
        {
            if (!OblaLio.License.Instance.LicensedForAPI)
                throw LicenseViolation;
        }

        /// <summary>
        /// Both exception properties build a new instance on each read, so each throw is separate.
        /// </summary>
        private static Exception UnrecognizedFormat
        {
            get
            {
                return new InvalidOperationException("Unrecognized file format.");
            }
        }

        internal static Exception LicenseViolation
        {
            get
            {
                return new InvalidOperationException("This copy of OblaLio is not licensed for the specified operation.");
            }
        }
    }
}
