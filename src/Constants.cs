namespace Revit.SDK.Samples.ImportExport.CS
{
    static class Constants
    {
        /// <summary>The document service's address, from the ApiUrl setting.</summary>
        public static string API_URL { get { return Properties.Settings.Default.ApiUrl; } }
    }
}
