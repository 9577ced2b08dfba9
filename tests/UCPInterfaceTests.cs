/*
 * Exercises UCPInterface against the engraver through its public calls: queueing DXF and PDF
 * files, running, pausing and estimating jobs, finding jobs by name, LAS files, raw text commands,
 * refused requests and pipe recovery. EngraverTest gives each test a fresh interface with an empty
 * queue and the Office printer, and disables its timer on dispose. State that arrives through the
 * timer's polling is awaited with Support.Pump, while the status text command shows the engraver's
 * own view of values the interface does not expose.
 */
using System;
using System.IO;
using Xunit;

namespace TorreMex.Tests
{
    public class UCPInterfaceTests : EngraverTest
    {
        /// <summary>
        /// Each call sends a fresh status command and parses its key=value reply.
        /// </summary>
        TextCommandParser Status()
        {
            return new TextCommandParser(Ucp.SendTextCommand("status"));
        }

        [Fact]
        public void ShowAndHideUCP()
        {
            Ucp.ShowUCPGui();
            Assert.Equal("shown", Status().GetStringValue("ucp", ""));
            Ucp.HideUCPGui();
            Assert.Equal("hidden", Status().GetStringValue("ucp", ""));
        }

        [Fact]
        public void StartPauseResumeRunsTheJobToCompletion()
        {
            // Each step waits for the polled state before the next call, so Pause acts on a
            // running job and Resume on a paused one.
            Assert.True(Ucp.ImportDXF(Support.MakeFile("run.dxf", 1000), 3));
            Assert.True(Ucp.Start());
            Assert.True(Support.Pump(() => Ucp.Busy && Ucp.EngraverState == "ENGRAVING"));
            Assert.True(Ucp.Pause());
            Assert.True(Support.Pump(() => Ucp.EngraverState == "PAUSED"));
            // A paused machine counts as idle.
            Assert.True(Ucp.IsIdle());
            Assert.True(Ucp.Resume());
            Assert.True(Support.Pump(() => Ucp.Event == "JobCompleted" && Ucp.EngraverState == "IDLE" && Ucp.Ready));
            // The 1000-byte job is expected to report one second of job time once complete.
            Assert.Equal("00:00:01", Ucp.JobTime);
            Assert.Equal(1, Ucp.TotalJobs);
        }

        [Fact]
        public void EstimateJobShowsTheEngravingTime()
        {
            // 6000 bytes is expected to estimate at 00:00:04, twice the 00:00:02 the Diagnostics
            // test expects for 3000 bytes; until Estimate is called the time reads 00:00:00.
            Assert.True(Ucp.ImportDXF(Support.MakeFile("estimate.dxf", 6000), 3));
            Assert.True(Support.Pump(() => Ucp.TotalJobs == 1));
            Assert.Equal("00:00:00", Ucp.EstimatedTime);
            Ucp.Estimate();
            Assert.True(Support.Pump(() => Ucp.EstimatedTime == "00:00:04"));
        }

        [Fact]
        public void FindJobSelectsTheJobOfThatName()
        {
            string first = Support.MakeFile("first.dxf", 10);
            Assert.True(Ucp.ImportDXF(first, 3));
            Assert.True(Ucp.ImportDXF(Support.MakeFile("second.dxf", 10), 3));
            // Each import displays the newly added job, so the second sits at index 1.
            Assert.Equal(1, Ucp.DisplayedJobIndex);

            Assert.True(Ucp.FindJobName(first));
            Assert.Equal(first, Ucp.JobName);
            Assert.Equal(0, Ucp.DisplayedJobIndex);
            Assert.True(Ucp.FileFoundEvent);
            // The whole name must match: a longer name that starts with a queued one is not found.
            Assert.False(Ucp.FindJobName(first + ".old"));
        }

        // Also fails when GetJobName keeps the NULs after the name's terminator.
        [Fact]
        public void ImportDXFAppendsAndInsertDXFPlacesAtTheIndex()
        {
            string a = Support.MakeFile("a.dxf", 10), b = Support.MakeFile("b.dxf", 10);
            Assert.True(Ucp.ImportDXF(a, 3));
            // Inserting at 0 puts b ahead of a, moves a to index 1 and displays b.
            Assert.True(Ucp.InsertDXF(b, 3, 0));
            Assert.Equal(b, Ucp.JobName);
            Assert.Equal(0, Ucp.DisplayedJobIndex);
            Assert.Equal(2, Ucp.TotalJobs);
            Assert.True(Ucp.FileImportedEvent);
            Assert.True(Ucp.FindJobName(a));
            Assert.Equal(1, Ucp.DisplayedJobIndex);
        }

        // The paths are a multiple of 8 chars long, so no padding follows them in memory: without
        // a terminator the native side reads on into the next object.
        [Fact]
        public void ImportPDFAndInsertPDFGoToTheSelectedPrinter()
        {
            string a = Support.MakeFile("a.pdf", 10), b = Support.MakeFile("bb.pdf", 10);
            // Set before the import; the status reply then names this printer and, after the
            // insert, the inserted file.
            Ucp.PrinterName = "VLS3.60";
            Assert.True(Ucp.ImportPDF(a, 3));
            Assert.Equal("VLS3.60", Status().GetStringValue("printer", ""));
            Assert.True(Ucp.InsertPDF(b, 3, 0));
            Assert.Equal(b, Status().GetStringValue("name", ""));
            Assert.Equal(0, Ucp.DisplayedJobIndex);
            Assert.Equal(2, Ucp.TotalJobs);
        }

        [Fact]
        public void DeleteLastJobRemovesTheCompletedJob()
        {
            // With delete-on-complete on, the finished job leaves the queue, so the wait needs
            // both the event and a count of 0; ResetEngraver switches it off again for the next
            // test.
            Assert.True(Ucp.OnCompleteDeleteJob(true));
            Assert.True(Ucp.ImportDXF(Support.MakeFile("once.dxf", 10), 3));
            Assert.True(Ucp.Start());
            Assert.True(Support.Pump(() => Ucp.Event == "JobCompleted" && Ucp.TotalJobs == 0));
        }

        [Fact]
        public void CopyAndApplyLasFile()
        {
            string las = Support.MakeFile("cut.las", 20);
            Assert.True(Ucp.ImportDXF(Support.MakeFile("las.dxf", 10), 3));
            Assert.True(Ucp.CopyLasFile(las));
            // The copy is expected under .RemoteCtrl in HOME, keeping its file name and its
            // 20-byte length.
            string copy = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".RemoteCtrl", Path.GetFileName(las));
            Assert.Equal(20, new FileInfo(copy).Length);
            Assert.True(Ucp.ApplyLasFile(las));
            // The status reports the path that was passed in, not the copy's path.
            Assert.Equal(las, Status().GetStringValue("las", ""));
        }

        [Fact]
        public void TextCommandReplyIsParsed()
        {
            string job = Support.MakeFile("text.dxf", 10);
            Assert.True(Ucp.ImportDXF(job, 3));
            TextCommandParser reply = Status();
            Assert.Equal(1, reply.GetIntValue("jobs", -1));
            Assert.Equal(0, reply.GetIntValue("index", -1));
            Assert.Equal(job, reply.GetStringValue("name", ""));
            Assert.False(reply.GetBoolValue("busy", true));
            // An unknown command yields an empty string rather than an exception.
            Assert.Equal(string.Empty, Ucp.SendTextCommand("no such command"));
        }

        [Fact]
        public void RequestsThatCannotRunAreRefused()
        {
            // Made and then deleted, so the path surely does not exist; every file call must
            // return false.
            string missing = Support.MakeFile("gone.dxf", 10);
            File.Delete(missing);
            Assert.False(Ucp.ImportDXF(missing, 3));
            Assert.False(Ucp.InsertDXF(missing, 3, 0));
            Assert.False(Ucp.ImportPDF(missing, 3));
            Assert.False(Ucp.InsertPDF(missing, 3, 0));
            Assert.False(Ucp.CopyLasFile(missing));
            Assert.False(Ucp.ApplyLasFile(missing));

            Assert.True(Support.Pump(() => Ucp.AbortCode == "MachineOK"));
            // With nothing queued Start fails and LatestStatus keeps MachineOK; Pause and Resume
            // then fail and leave IDLE.
            Assert.False(Ucp.Start());               // nothing queued
            Assert.Equal("MachineOK", Ucp.LatestStatus);
            Assert.False(Ucp.Pause());
            Assert.False(Ucp.Resume());
            Assert.Equal("IDLE", Ucp.LatestStatus);
        }

        [Fact]
        public void LostPipeIsReconnected()
        {
            Assert.True(Support.Pump(() => Ucp.AbortCode == "MachineOK"));
            // The abort code changes at once; reconnecting is left to polling, hence the longer
            // 10000 ms wait.
            Ucp.DisconnectPipe();
            Assert.False(Ucp.PipeConnected);
            Assert.Equal(0x13, UCPInterface.GetAbortCode());
            Assert.True(Support.Pump(() => Ucp.PipeConnected, 10000));
        }
    }
}
