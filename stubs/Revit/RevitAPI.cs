// Stand-in for the parts of the Revit API that the add-in calls; Revit itself is not rebuilt (see README).
using System;
using System.IO;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public override bool Equals(object obj) { return obj is ForgeTypeId other && other.TypeId == TypeId; }
        public override int GetHashCode() { return TypeId.GetHashCode(); }
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) { return Equals(a, b); }
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) { return !Equals(a, b); }
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Feet { get; } = new ForgeTypeId("autodesk.unit.unit:feet");
        public static ForgeTypeId FeetFractionalInches { get; } = new ForgeTypeId("autodesk.unit.unit:feetFractionalInches");
        public static ForgeTypeId Inches { get; } = new ForgeTypeId("autodesk.unit.unit:inches");
        public static ForgeTypeId FractionalInches { get; } = new ForgeTypeId("autodesk.unit.unit:fractionalInches");
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters");
        public static ForgeTypeId Centimeters { get; } = new ForgeTypeId("autodesk.unit.unit:centimeters");
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("autodesk.unit.unit:millimeters");
        public static ForgeTypeId MetersCentimeters { get; } = new ForgeTypeId("autodesk.unit.unit:metersCentimeters");
    }

    /// <summary>A model file opened by the host.</summary>
    public class Document
    {
        public Document(string pathName) { PathName = pathName; }
        public string PathName { get; }
        public string Title { get { return Path.GetFileNameWithoutExtension(PathName); } }

        /// <summary>Writes a small IFC file of that name into the folder.</summary>
        public bool Export(string folder, string name, IFCExportOptions options)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), "ISO-10303-21;\n/* IFC export of " + Title + " */\nEND-ISO-10303-21;\n");
            return true;
        }
    }

    public class IFCExportOptions { }

    public class ElementSet { }

    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name) { }
        /// <summary>
        /// In Revit, Start and Commit return a TransactionStatus and change the document; here they
        /// return nothing and do nothing.
        /// </summary>
        public void Start() { }
        public void Commit() { }
        public void Dispose() { }
    }
}

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// Revit's Result also has Cancelled, which this stub lacks.
    /// </summary>
    public enum Result { Succeeded, Failed }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument) { ActiveUIDocument = activeUIDocument; }
        public UIDocument ActiveUIDocument { get; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }
}

namespace Autodesk.Revit.Attributes
{
    using System;

    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }
}
