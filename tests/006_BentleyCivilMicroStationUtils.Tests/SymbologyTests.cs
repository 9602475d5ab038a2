using Bentley.Civil.MicroStation.Utils;
using Bentley.Civil.Objects;
using Xunit;

namespace Civil.MicroStation.Utils.Tests
{
    public class SymbologyTests
    {
        [Fact]
        public void FactoryCreatesANewElementSymbologyEachTime ()
        {
            SymbologyProxyFactory factory = new ElementSymbologyFactory ();
            SymbologyProxy first = factory.Create ();
            Assert.IsType<ElementSymbology> (first);
            Assert.NotSame (first, factory.Create ());
        }

        [Fact]
        public void CutGraphicsSymbologyStartsAtItsPresets ()
        {
            CutGraphicsSymbology symbology = new CutGraphicsSymbology ();
            Assert.Equal (0xFFFFFFFEu, symbology.Color);
            Assert.Equal (0xFFFFFFFEu, symbology.Weight);
            Assert.Equal (0x7FFFFFFE, symbology.Style);
            Assert.Null (symbology.PointDefinition);
        }

        [Fact]
        public void ProcessingAffectedDependentsReturnsTheHostStatus ()
        {
            Assert.Equal (0, MdlFunc.mdlDependency_processAffected ());
        }
    }
}
