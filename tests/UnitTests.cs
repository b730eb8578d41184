/*
 * Checks Unit's conversions to and from feet, and that an unlisted unit leaves values unchanged.
 */
using Autodesk.Revit.DB;
using Xunit;

namespace Revit.SDK.Samples.ImportExport.CS.Tests
{
    public class UnitTests
    {
        [Fact]
        public void Lengths_convert_to_and_from_feet_and_an_unlisted_unit_is_left_as_feet()
        {
            // 2 ft × 304.8 = 609.6 mm.
            Assert.Equal(609.6, Unit.ConvertFromAPI(UnitTypeId.Millimeters, 2), 9);
            Assert.Equal(2, Unit.ConvertToAPI(609.6, UnitTypeId.Millimeters), 9);
            Assert.Equal(2, Unit.ConvertFromAPI(new ForgeTypeId("autodesk.unit.unit:degrees"), 2), 9);
        }
    }
}
