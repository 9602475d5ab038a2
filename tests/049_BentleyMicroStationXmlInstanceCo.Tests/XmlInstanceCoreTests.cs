using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.XmlInstanceCore;
using Xunit;

namespace XmlInstanceCore.Tests
{
    public class XmlInstanceCoreTests
    {
        // An id whose element the design doesn't have ("99:1") is a missing instance: nothing deleted or updated.
        [Fact]
        public void AnIdOfAMissingElementIsAMissingInstance ()
        {
            ModelReference.Active = new ModelReference ("Test");
            ECSchema schema = new ECSchema ("Plant", 1, 0, "p");
            ECClass pipe = new ECClass ("Pipe") { Schema = schema };
            schema.AddClass (pipe);
            Element line = new Element (ModelReference.Active, Element.ElementType.LINE);
            XmlInstanceCreate.CreateInstance (line.ElemRef, IntPtr.Zero, pipe.CreateInstance ());
            IECInstance missing = pipe.CreateInstance ();
            missing.InstanceId = "99:1";
            Assert.Equal (0, XmlInstanceDelete.DeleteInstance ("99:1", IntPtr.Zero));
            Assert.False (XmlInstanceUpdate.UpdateInstance (missing, IntPtr.Zero, false));
            Assert.Single (line.XAttributes);
        }
    }
}
