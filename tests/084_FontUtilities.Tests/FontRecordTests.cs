using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using InteropTextHandling;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace FontUtilities.Tests
{
    /// <summary>The font records of a .rsc library made by RscFileLib.CreateNew, as the font utilities view edits them.</summary>
    public class FontRecordTests : IDisposable
    {
        /// <summary>Resource types of a font's header ('ftHD') and glyphs ('ftGL').</summary>
        private const uint FontHeader = 0x66744844, FontGlyphs = 0x6674474C;

        private readonly string m_path = Path.Combine (Path.GetTempPath (), "fontutil" + Guid.NewGuid ().ToString ("N") + ".rsc");
        private readonly List<RscFileLib> m_libraries = new List<RscFileLib> ();

        /// <summary>
        /// A new library holding fonts Alpha (number 1, glyphs A B) and Beta (number 2, glyph C), then
        /// opened again the way the view opens a file. Alpha's header counts glyphCount glyphs.
        /// </summary>
        private RscFileLib Library (ushort alphaGlyphCount = 2)
        {
            using (RscFileLib created = RscFileLib.CreateNew (m_path))
            {
                Assert.NotNull (created);
                Assert.Empty (created.Fonts);
                AddFont (created.FileHandle, 10, "Alpha", 1, "First font", alphaGlyphCount, 'A', 'B');
                AddFont (created.FileHandle, 11, "Beta", 2, "Second font", 1, 'C');
            }
            return Open ();
        }

        private RscFileLib Open ()
        {
            RscFileLib library = RscFileLib.Create (m_path);
            m_libraries.Add (library);
            return library;
        }

        /// <summary>Writes a font's header and one-pixel glyphs in the resource layout the library reads.</summary>
        private static unsafe void AddFont (uint hdl, uint id, string name, int number, string description, ushort glyphCount, params char[] glyphs)
        {
            byte[] nameBytes = Encoding.ASCII.GetBytes (name + "\0");
            byte[] header = new byte[sizeof (RscFontheader)].Concat (nameBytes).Concat (Encoding.ASCII.GetBytes (description + "\0")).ToArray ();
            fixed (byte* p = header)
            {
                ((RscFontheader*) p)->fontNumber = number;
                ((RscFontheader*) p)->Fd_GlyphCount = glyphCount;
                ((RscFontheader*) p)->Fd_OffsetToDesc = (ushort) nameBytes.Length;
                Assert.Equal (0, ReferenceList.mdlResource_add (hdl, FontHeader, id, p, (uint) header.Length));
            }
            byte[] glyphData = BitConverter.GetBytes ((ushort) glyphs.Length)
                .Concat (glyphs.SelectMany (c => new byte[] { (byte) c, 0, 1, 1, 0x80 })).ToArray ();
            fixed (byte* p = glyphData)
                Assert.Equal (0, ReferenceList.mdlResource_add (hdl, FontGlyphs, id, p, (uint) glyphData.Length));
        }

        public void Dispose ()
        {
            foreach (RscFileLib library in m_libraries)
                library.Dispose ();
            File.Delete (m_path);
        }

        [Fact]
        public void EditedFontShowsItsErrorsAndRevertsToTheFile ()
        {
            RscFontM beta = Library ().GetByName ("beta");
            Assert.False (beta.HasChanges);
            Assert.Equal ("", beta["Name"] + beta["Number"]);

            beta.Number = 1;
            beta.Description = "Changed";
            Assert.True (beta.HasChanges);
            Assert.Equal ("FontNumberExistsError", beta["Number"]);
            beta.Name = "Alpha";
            Assert.Equal ("FontExistsError", beta["Name"]);
            Assert.False (beta.CanBeSaved);

            beta.RevertChanges ();
            Assert.False (beta.HasChanges);
            Assert.Equal (new object[] { "Beta", 2u, "Second font" }, new object[] { beta.Name, beta.Number, beta.Description });
            Assert.Equal ("", beta["Name"] + beta["Number"]);
        }

        [Fact]
        public void NameRules ()
        {
            RscFontM alpha = Library ().GetByName ("Alpha");
            alpha.Name = "  ";
            Assert.Equal ("EmptyNameError", alpha["Name"]);
            alpha.Name = "ALPHA";
            Assert.Equal ("", alpha["Name"]);
            Assert.False (alpha.HasChanges);
            alpha.Name = "Gamma";
            Assert.Equal ("", alpha["Name"]);
            Assert.True (alpha.CanBeSaved);
        }

        [Fact]
        public void NumberRules ()
        {
            RscFontM alpha = Library ().GetByNumber (1);
            alpha.Number = 256;
            Assert.Equal ("InvalidFontNumberError", alpha["Number"]);
            Assert.False (alpha.CanBeSaved);
            alpha.Number = 255;
            Assert.Equal ("", alpha["Number"]);
            Assert.True (alpha.CanBeSaved);
        }

        [Fact]
        public void GlyphCountDifferingFromTheHeaderIsAnUnrevertableChange ()
        {
            RscFontM alpha = Library (alphaGlyphCount: 3).GetByName ("Alpha");
            Assert.Equal (2u, alpha.GlyphCount);
            Assert.True (alpha.HasBadData);
            Assert.Equal ("GlyphCountMismatchError", alpha["GlyphCount"]);
            alpha.RevertChanges ();
            Assert.True (alpha.HasChanges);
            Assert.False (Library ().GetByName ("Beta").HasBadData);
        }

        [Fact]
        public void SaveWritesOnlyValidChangesAndRemoveDeletesTheFont ()
        {
            RscFileLib library = Library (alphaGlyphCount: 3);
            RscFontM alpha = library.GetByName ("Alpha");
            RscFontM beta = library.GetByName ("Beta");
            alpha.Name = "Gamma";
            alpha.Number = 7;
            beta.Number = 7;
            library.Save ();
            Assert.False (alpha.HasChanges);
            Assert.True (beta.HasChanges);

            library.Fonts.Remove (beta);
            RscFileLib reopened = Open ();
            Assert.Equal (new[] { "Gamma" }, reopened.Fonts.Select (f => f.Name));
            RscFontM gamma = reopened.GetByName ("gamma");
            Assert.Equal (7u, gamma.Number);
            Assert.Equal ("First font", gamma.Description);
            Assert.False (gamma.HasBadData);
        }
    }
}
