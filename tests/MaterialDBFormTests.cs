/*
 * Checks the Material Database window's engraver and laser choices and the messages from its
 * test-engraver button. The form is created by the field initialiser and shown in the constructor;
 * controls are reached by private field name through Support.Field, and MessageBoxes answers each
 * dialog with OK while recording its caption and text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorreMex.Tests
{
    /// <summary>The Material Database window, shown on the test's thread with the CUPS queues.</summary>
    public class MaterialDBFormTests : IDisposable
    {
        readonly MaterialDBForm form = new MaterialDBForm();

        public MaterialDBFormTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        T Get<T>(string name)
        {
            return Support.Field<T>(form, name);
        }

        /// <summary>
        /// Returns the laser items in order, so callers compare the exact list.
        /// </summary>
        string[] Lasers()
        {
            return Get<ComboBox>("LaserCombo").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void EngraversComeFirstAndOnlyMWOffersFiber()
        {
            ComboBox engravers = Get<ComboBox>("EngraverCombo");
            // The two named engravers come first; other queues, such as Office, follow them.
            Assert.Equal(new[] { "PLS6MW", "VLS3.60" }, engravers.Items.Cast<string>().Take(2));
            Assert.Contains("Office", engravers.Items.Cast<string>().Skip(2));
            Assert.Equal(new[] { "CO2 10.6 um", "Fiber 1.06 um", "CO2 9.3 um" }, Lasers());

            // CO2 9.3 um is still offered after the switch, yet the selection is expected to fall
            // back to index 0.
            Get<ComboBox>("LaserCombo").SelectedIndex = 2;
            engravers.SelectedItem = "VLS3.60";
            Assert.Equal(new[] { "CO2 10.6 um", "CO2 9.3 um" }, Lasers());
            Assert.Equal(0, Get<ComboBox>("LaserCombo").SelectedIndex);
        }

        [Fact]
        public void TestEngraverSetupReportsEachOutcome()
        {
            // Thickness 125 stays set for all three IDs: 1002 succeeds, 1103 is reported as
            // changed to 1003, and 4242 fails.
            Get<TextBox>("MaterialThicknessTextBox").Text = "125";
            using (var boxes = new MessageBoxes(DialogResult.OK))
            {
                foreach (string id in new[] { "1002", "1103", "4242" })
                {
                    Get<TextBox>("MaterialTextBox").Text = id;
                    Get<Button>("TestEngraverButton").PerformClick();
                }
                Assert.Equal(new[]
                {
                    "Success: Engraver PLS6MW set to material 1002 thickness 125 mils.",
                    "Success: Legacy material ID 1103 changed to 1003 thickness set to 125 mils.",
                    "Error: Failed to set PLS6MW for material 4242",
                }, boxes.Seen);
            }
        }
    }
}
