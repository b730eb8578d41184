using Autodesk.Revit.UI;

namespace Revit.SDK.Samples.ImportExport.CS
{
    /// <summary>
    /// Holds the data that Revit hands to the command.
    /// </summary>
    public class MainData
    {
        public MainData(ExternalCommandData commandData)
        {
            CommandData = commandData;
        }

        public ExternalCommandData CommandData { get; }
    }
}
