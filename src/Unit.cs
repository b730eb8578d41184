using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace Revit.SDK.Samples.ImportExport.CS
{
    /// <summary>
    /// The class is a helper class for unit conversion.
    /// </summary>
    static class Unit
    {
        /// <summary>
        /// Convert input value from internal unit to specific unit.
        /// </summary>
        /// <param name="value">The value which need to be converted </param>
        /// <param name="to">The specific unit</param>
        public static double ConvertFromAPI(ForgeTypeId to, double value)
        {
            // The ratio is display units per foot, so multiplying converts feet to that unit; for
            // example, 2 ft in millimeters gives 2 * 304.8 = 609.6.
            return value * ImperialDutRatio(to);
        }

        /// <summary>
        /// Convert input value from specific unit to internal unit
        /// </summary>
        /// <param name="value">The value which need to be converted</param>
        /// <param name="from">The specific unit</param>
        public static double ConvertToAPI(double value, ForgeTypeId from)
        {
            // Dividing by the same ratio reverses the conversion, so 609.6 mm gives back 2 ft.
            return value / ImperialDutRatio(from);
        }

        /// <summary>
        /// Get the working units for imperial length/area/volume units ratio.
        /// </summary>
        private static double ImperialDutRatio(ForgeTypeId dut)
        {
            if (dut == UnitTypeId.Feet)
            {
                return 1.0;
            }

            // Fractional and compound formats use the ratio of their leading unit, because only
            // the scale matters here.
            if (dut == UnitTypeId.FeetFractionalInches)
            {
                return 1.0;
            }

            if (dut == UnitTypeId.Inches)
            {
                return 12.0;
            }

            if (dut == UnitTypeId.FractionalInches)
            {
                return 12.0;
            }

            if (dut == UnitTypeId.Meters)
            {
                return 0.3048;
            }

            if (dut == UnitTypeId.Centimeters)
            {
                return 30.48;
            }

            if (dut == UnitTypeId.Millimeters)
            {
                return 304.8;
            }

            if (dut == UnitTypeId.MetersCentimeters)
            {
                return 0.3048;
            }

            // Any unit not listed here gets 1.0, which leaves the value unchanged, as if it were
            // feet.
            return 1.0;
        }
    }
}
