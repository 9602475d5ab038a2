using System.Globalization;
using System.Threading;
using SysaNix;
using Xunit;

namespace SysaNix.Tests
{
    public class SysaNixTests
    {
        private class Named : CPNameable
        {
            public Named () : base (ObjectType.Undefined, "P1", "first point") { }
        }

        [Fact]
        public void MathRoundsSolvesMeasuresAndProjects ()
        {
            Assert.Equal (1.24, CPMath.Fix (1.235, 2));
            Assert.Equal (-1.24, CPMath.Fix (-1.235, 2));
            Assert.Equal (0.0, CPMath.Fix (0.004, 2));

            double x1 = 0, x2 = 0;
            Assert.Equal (2, CPMath.Baschara (1, -3, 2, ref x1, ref x2));
            Assert.Equal (2.0, x1);
            Assert.Equal (1.0, x2);
            Assert.Equal (0, CPMath.Baschara (1, 0, 1, ref x1, ref x2));

            Assert.Equal (5.0, CPMath.Hypot (3, 4));
            Assert.Equal (PointPosition.Left, CPMath.Side (0, 0, 1, 0, 0, 1));
            Assert.Equal (PointPosition.Right, CPMath.Side (0, 0, 1, 0, 0, -1));
            Assert.Equal (PointPosition.Aligned, CPMath.Side (0, 0, 1, 0, 2, 0));

            double xp, yp;
            CPMath.ProjectPointOnTheLine (0, 0, 2, 2, 2, 0, out xp, out yp);
            Assert.Equal (1.0, xp, 9);
            Assert.Equal (1.0, yp, 9);
            CPMath.ProjectPointOnTheLine (1, 0, 1, 5, 3, 2, out xp, out yp);
            Assert.Equal (1.0, xp);
            Assert.Equal (2.0, yp);
        }

        [Fact]
        public void UtilsTestNumbersShortenPathsAndDropAccents ()
        {
            Assert.True (CPUtils.IsNumeric ("-12.5"));
            Assert.False (CPUtils.IsNumeric ("1.2.3"));
            Assert.True (CPUtils.IsNumeric ("12,5", ","));

            string path = @"C:\projects\survey\roads\2026\north\section-a\final.dgn";
            string shortened = CPUtils.ShortenPath (path, 40);
            Assert.True (shortened.Length <= 40);
            Assert.EndsWith (@"...\final.dgn", shortened);
            Assert.Equal ("abcdefg...", CPUtils.ShortenPath ("abcdefghijklmnop", 10));

            string text = "Ação São.Paulo";
            CPUtils.RemoveDiacritical (ref text, true);
            Assert.Equal ("Acao Sao.Paulo", text);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal ("1,234.57", CPFormatter.FormatValue (1234.567, 2));
                Assert.Equal ("", CPFormatter.FormatValue (double.PositiveInfinity, 2));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SavedObjectReadsBackEveryField ()
        {
            Named parent = new Named ();
            Named saved = new Named { Parent = parent };
            Named read = new Named ();
            read.ReadFromMemory (saved.SaveToMemory ());
            Assert.Equal (saved.Guid, read.Guid);
            Assert.Equal (parent.Guid, read.ParentGuid);
            Assert.Equal ("P1", read.Name);
            Assert.Equal ("first point", read.Description);
            Assert.Equal (saved.Version, read.Version);
        }

        [Fact]
        public void NameAndDescriptionSetToNullKeepTheirTextAndStillSave ()
        {
            Named saved = new Named { Name = null, Description = null };
            Named read = new Named ();
            read.ReadFromMemory (saved.SaveToMemory ());
            Assert.Equal ("P1", read.Name);
            Assert.Equal ("first point", read.Description);
        }
    }
}
