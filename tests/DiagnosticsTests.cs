/*
 * Drives the Diagnostics window on the test's thread: each test builds and shows a fresh form,
 * reaches its private controls and its UCPInterface by field name through reflection, clicks
 * buttons or sets text, and checks the controls and the engraver's replies. The constructor resets
 * the shared queue and pipe, then waits for MachineOK, so a test starts on a connected, idle
 * machine. Support.Pump keeps the message loop turning so timer-driven status updates reach the
 * controls, and MessageBoxes answers dialogs while recording each caption and text.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorreMex.Tests
{
    /// <summary>The main window, shown on the test's thread with the stand-in engraver.</summary>
    public class DiagnosticsTests : IDisposable
    {
        readonly Diagnostics form;
        readonly UCPInterface ucp;

        public DiagnosticsTests()
        {
            Support.ResetEngraver();
            form = new Diagnostics();
            form.Show();
            // Read from the private field ucpInterface; if that field is renamed, GetField returns
            // null and Field throws.
            ucp = Support.Field<UCPInterface>(form, "ucpInterface");
            // Pump gives up after its default 5000 ms and returns false, which fails construction
            // before any test body runs.
            Assert.True(Support.Pump(() => ucp.AbortCode == "MachineOK"));
        }

        public void Dispose()
        {
            // Close runs before Dispose so the form's closing handling takes place.
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Every control lookup goes through here, so each name must match the form's field name
        /// exactly.
        /// </summary>
        T Get<T>(string name)
        {
            return Support.Field<T>(form, name);
        }

        [Fact]
        public void StartConnectsAndListsThePrinters()
        {
            // The expected list comes from lpstat -e, one queue per line; empty entries are
            // dropped, so the trailing newline adds no item.
            Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-e") { RedirectStandardOutput = true, UseShellExecute = false });
            string[] printers = lpstat.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            lpstat.WaitForExit();

            Assert.Equal("Remote Control Diagnostics 1.0.57.22", form.Text);
            Assert.True(ucp.PipeConnected);
            Assert.NotEmpty(printers);
            // Same names in the same order as lpstat prints them, with the first one selected.
            Assert.Equal(printers, Get<ComboBox>("PrinterCombo").Items.Cast<string>());
            Assert.Equal(0, Get<ComboBox>("PrinterCombo").SelectedIndex);
        }

        [Fact]
        public void LiveStatusFollowsTheRunningJob()
        {
            string job = Support.MakeFile("status.dxf", 3000);
            Assert.True(ucp.ImportDXF(job, 3));
            // Estimate is clicked before Start so EstimatedText holds a value by the time it is
            // checked.
            Get<Button>("EstimateButton").PerformClick();
            Get<Button>("StartButton").PerformClick();
            // Waiting on both state and run time makes the checks below read a job that is still
            // running.
            Assert.True(Support.Pump(() => Get<TextBox>("MachineStateText").Text == "ENGRAVING" && Get<TextBox>("RunTimeText").Text == "00:00:01"));
            Assert.Equal(job, Get<TextBox>("JobNameText").Text);
            // The index is zero-based while the total is a count, so one queued job shows 0 and 1.
            Assert.Equal("0", Get<TextBox>("IndexText").Text);
            Assert.Equal("1", Get<TextBox>("TotalText").Text);
            Assert.Equal("Doors Closed", Get<TextBox>("InterlockText").Text);
            Assert.Equal("00:00:02", Get<TextBox>("EstimatedText").Text);
            Assert.NotEqual("X:0 Y:0", Get<TextBox>("PositionText").Text);
            // Checked while the job still runs; the next wait then needs the same label to reach
            // the completed, ready, not-busy text.
            Assert.Contains("Busy-True", Get<Label>("UCPStatusLabel").Text);
            Assert.True(Support.Pump(() => Get<Label>("UCPStatusLabel").Text ==
                "System Status:  Event-JobCompleted  Ready-True  Busy-False  Abort Code-MachineOK"));
        }

        [Fact]
        public void PurgeEmptiesTheQueueOnlyOnYes()
        {
            Assert.True(ucp.ImportDXF(Support.MakeFile("purge.dxf", 10), 3));
            // Answered No, the click must raise exactly one confirmation and leave the single job
            // queued.
            using (var boxes = new MessageBoxes(DialogResult.No))
            {
                Get<Button>("PurgeButton").PerformClick();
                Assert.Equal(new[] { "Are You Sure?: This Will Delete All The Print Jobs!\nAre You Sure?" }, boxes.Seen);
            }
            Assert.Equal(1, UCPInterface.JobCount());
            using (new MessageBoxes(DialogResult.Yes))
                Get<Button>("PurgeButton").PerformClick();
            Assert.Equal(0, UCPInterface.JobCount());
        }

        // A failed lookup's message must not start another lookup.
        [Fact]
        public void TypingAJobNameFindsIt()
        {
            string first = Support.MakeFile("typed.dxf", 10);
            Assert.True(ucp.ImportDXF(first, 3));
            Assert.True(ucp.ImportDXF(Support.MakeFile("other.dxf", 10), 3));
            TextBox find = Get<TextBox>("FindJobText");

            // Setting Text alone starts the lookup. The second import left job 1 displayed, so
            // index 0 shows the find moved it.
            find.Text = first;
            Assert.Equal(0, ucp.DisplayedJobIndex);
            Assert.Equal(first, ucp.JobName);

            // The error written back into the box changes its Text again; the expected value shows
            // the message stays rather than being looked up in turn.
            find.Text = "/tmp/missing.dxf";
            Assert.Equal("unable to find /tmp/missing.dxf", find.Text);
        }

        [Fact]
        public void ImportDXFBeforeAnyPDFHandsOnTheSelectedPrinter()
        {
            // Imported from the form with no PDF imported yet, the job still carries the combo's
            // selected printer, and the box keeps the path.
            string job = Support.MakeFile("first.dxf", 10);
            Get<TextBox>("ImportText").Text = job;
            Get<Button>("ImportDXFButton").PerformClick();
            Assert.Equal(job, Get<TextBox>("ImportText").Text);
            Assert.Equal(Get<ComboBox>("PrinterCombo").SelectedItem, ucp.PrinterName);

            // IndexTextBox gives the insert position; the same file inserted at 0 makes a second
            // job.
            Get<TextBox>("IndexTextBox").Text = "0";
            Get<TextBox>("ImportText").Text = job;
            Get<Button>("InsertDXFButton").PerformClick();
            Assert.Equal(job, Get<TextBox>("ImportText").Text);
            Assert.Equal(2, UCPInterface.JobCount());
        }

        /// <summary>Imports a file with the given button and returns the options the stand-in got.</summary>
        int ImportedOptions(string button)
        {
            Get<TextBox>("ImportText").Text = Support.MakeFile("options.pdf", 10);
            Get<Button>(button).PerformClick();
            // The options key of the status reply holds what the last import sent; -1 means the
            // key is missing.
            return new TextCommandParser(ucp.SendTextCommand("status")).GetIntValue("options", -1);
        }

        [Fact]
        public void ImportOptionsFollowTheirCheckBoxes()
        {
            // Expected values: 1 with the default boxes, 3 once strokes-as-vectors is checked, 2
            // after sort is cleared, and 1 from the DXF button with the same boxes.
            Assert.Equal(1, ImportedOptions("ImportPDFButton"));
            Get<CheckBox>("StrokesAsVectorsCheck").Checked = true;
            Assert.Equal(3, ImportedOptions("ImportPDFButton"));
            Get<CheckBox>("SortCheck").Checked = false;
            Assert.Equal(2, ImportedOptions("ImportPDFButton"));
            Assert.Equal(1, ImportedOptions("ImportDXFButton"));
        }

        [Fact]
        public void ClosingStopsTheTimersAndDropsThePipe()
        {
            form.Close();
            // Both timers are static and read with no instance; after Close neither may run, and
            // UpdateDeviceInfo must fail without the pipe.
            Assert.False(UCPInterface.aTimer.Enabled);
            Assert.False(Support.Field<System.Timers.Timer>(typeof(Diagnostics), "aTimer1").Enabled);
            Assert.False(ucp.PipeConnected);
            Assert.False(UCPInterface.UpdateDeviceInfo());
        }
    }
}
