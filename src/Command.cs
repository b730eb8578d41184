using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Revit.SDK.Samples.ImportExport.CS
{
    /// <summary>
    /// The external command that Revit runs: shows the add-in's main window.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (MainForm mainForm = new MainForm(new MainData(commandData)))
            {
                mainForm.ShowDialog();
            }
            return Result.Succeeded;
        }
    }
}
