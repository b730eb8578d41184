using System.IO;
using Autodesk.Revit.DB;

namespace Revit.SDK.Samples.ImportExport.CS.Export
{
    /// <summary>
    /// Exports a Revit document to IFC.
    /// </summary>
    public static class IfcExport
    {
        /// <summary>
        /// Writes the document as "Title.ifc" into the folder and returns that file's path.
        /// </summary>
        public static string Export(Document document, string folder)
        {
            string fileName = document.Title + ".ifc";
            Directory.CreateDirectory(folder);
            // Revit exports IFC only inside an open transaction.
            using (Transaction transaction = new Transaction(document, "Export IFC"))
            {
                transaction.Start();
                document.Export(folder, fileName, new IFCExportOptions());
                transaction.Commit();
            }
            return Path.Combine(folder, fileName);
        }
    }
}
