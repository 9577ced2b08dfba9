/*
 * Calls MaterialDatabase directly, with no window: printer-name matching, the font and point-size
 * combos it fills, input checks on material ID and thickness, and the splitting of print-test text
 * ahead of a print job. A rejected input comes back as 0 or false and shows an error dialog, which
 * MessageBoxes answers and records.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorreMex.Tests
{
    public class MaterialDatabaseTests
    {
        readonly MaterialDatabase md = new MaterialDatabase();

        [Fact]
        public void WindowListsEngraversFontsAndSizes()
        {
            // Matching is case-sensitive and needs more than the family prefix: VLS is refused
            // while VLS3.60 passes.
            Assert.True(md.isPELVEBEXPrinter("VLS3.60"));
            Assert.True(md.isPELVEBEXPrinter("PLS6MW"));
            Assert.True(md.isPELVEBEXPrinter("ILS12"));
            Assert.False(md.isPELVEBEXPrinter("VLS"));
            Assert.False(md.isPELVEBEXPrinter("vls3.60"));
            Assert.False(md.isPELVEBEXPrinter("Office"));

            ComboBox font = new ComboBox(), size = new ComboBox();
            md.InitCBFont(font);
            md.InitCBPoint(size);
            // Ten fonts with Arial selected; 25 sizes with 6 selected and 96 last.
            Assert.Equal(10, font.Items.Count);
            Assert.Equal("Arial", font.SelectedItem);
            Assert.Equal(25, size.Items.Count);
            Assert.Equal("6", size.SelectedItem);
            Assert.Equal("96", size.Items[24]);
        }

        [Fact]
        public void EngraverSetupAcceptsOnlyIDsAndThicknessesInRange()
        {
            using (var boxes = new MessageBoxes(DialogResult.OK))
            {
                // Bounds are inclusive: IDs from 1000 to 999999 and thicknesses from 1 to 12000
                // come back unchanged, with no dialog.
                Assert.Equal(1000, md.GetMaterialID("1000"));
                Assert.Equal(999999, md.GetMaterialID("999999"));
                Assert.Equal(1, md.GetThickness("1"));
                Assert.Equal(12000, md.GetThickness("12000"));
                Assert.Empty(boxes.Seen);

                // 0 means rejected. One dialog per failure, so the five bad IDs and six bad
                // thicknesses give that many messages in that order; signs, spaces, letters and a
                // value too large for int are all refused.
                Assert.Equal(0, md.GetMaterialID(""));
                Assert.Equal(0, md.GetMaterialID("999"));
                Assert.Equal(0, md.GetMaterialID("1000000"));
                Assert.Equal(0, md.GetMaterialID("-1001"));
                Assert.Equal(0, md.GetMaterialID("1002x"));
                Assert.Equal(0, md.GetThickness(""));
                Assert.Equal(0, md.GetThickness("0"));
                Assert.Equal(0, md.GetThickness("12001"));
                Assert.Equal(0, md.GetThickness(" 12"));
                Assert.Equal(0, md.GetThickness("12a"));
                Assert.Equal(0, md.GetThickness("99999999999"));
                Assert.Equal(Enumerable.Repeat("Error: Invalid material ID value", 5)
                    .Concat(Enumerable.Repeat("Error: Invalid material thickness", 6)), boxes.Seen);
            }
        }

        [Fact]
        public void TestPrintSplitsTheTextAndGetsTheMaterialSettings()
        {
            // Lines split on '\n' alone, so a '\r' stays on its line, an empty middle line is kept
            // and the trailing newline adds none.
            Assert.True(md.ParseTestText("one\r\ntwo\n\nfour\n"));
            Assert.Equal(new[] { "one\r", "two", "", "four" }, Support.Field<string[]>(md, "strTestText"));

            md.InitCBFont(new ComboBox());
            md.InitCBPoint(new ComboBox());
            PrintDialog dialog = new PrintDialog();
            dialog.PrinterSettings.PrinterName = "VLS3.60";
            using (var boxes = new MessageBoxes(DialogResult.OK))
            {
                // Empty text fails before any material lookup, unknown material 4242 fails at the
                // lookup; each returns false with its own dialog.
                Assert.False(md.PrintJob("", "1001", "125", 0, dialog));
                Assert.False(md.PrintJob("text", "4242", "125", 0, dialog));
                Assert.Equal(new[] { "Error: No text for print test", "Error: Failed to get settings for material 4242" }, boxes.Seen);
            }
            // Known material: the settings come back, and Mono then lacks GetHdevmode.
            Assert.Throws<NotImplementedException>(() => md.PrintJob("text", "1001", "125", 2, dialog));
        }
    }
}
