/*
 * Wraps the native RemoteCtrl.dll remote-control API: job import, selection and run control, plus
 * polled machine status. The constructor registers a native event callback, sets the application
 * name and starts a 500 ms timer. The callback and the timer handler write shared static and
 * instance fields, and the public properties read those fields. While the pipe is down, the timer
 * watches for a connect event and retries the connection. Once it is up, each tick caches
 * interlock, state, busy/ready, carriage position, job list, abort code and times. Import and find
 * calls read the job name back to confirm that the job they named is current.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Timers;

namespace TorreMex
{
    public class UCPInterface
    {
        /// <summary>
        /// Winapi selects the platform default calling convention for the callback, which the
        /// library invokes with an event code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        internal delegate void CallbackRemoteDelegate(int nType);

        /// <summary>
        /// Event codes delivered by the library. Values run 0 to 7 in declared order, so
        /// PipeConnected is 5 and PipeDisconnected is 6.
        /// </summary>
        private enum RemoteEvents
        { NoEvent = 0, JobCompleted, DoorChanged, FileFound, FileImported,
          PipeConnected, PipeDisconnected, JobAborted }
        /// <summary>
        /// Machine state codes. The values 7 to 9 have no member.
        /// </summary>
        private enum State
        { IDLE = 0, PAUSED, INITIAL, 
          HOMING, JOGGING, ENGRAVING, JOBESTIMATE = 6, PROCESSJOB = 10, JOBCOMPLETE = 11, 
          UNKNOWN = -1 }

        /// <summary>
        /// Abort reasons as returned by GetAbortCode.
        /// </summary>
        private enum Abort
        {
            MachineOK = 0,
            TopDoor = 1,
            LowBattery = 2,
            FireAlarm = 3,
            Filter = 4,
            Power = 8, 
            AirAssistFault = 9 ,
            AirPressureLow=0x0a,
            RightDoor=0x0b, 
            RearDoor=0x0c,
            MachineDisconnected=0x13,
            ProcessError = 0x22

        }
        /// <summary>
        /// Counts timer ticks while the pipe is down, to pace reconnection attempts. It is static,
        /// so every instance shares it.
        /// </summary>
        private static int nTimer = 0;

        /// <summary>
        /// Name of the last event recognised by HandleRemoteEvent. It reads "None" until the first
        /// such event arrives.
        /// </summary>
        private static string strEvent = "None";

        /// <summary>
        /// Written by the native callback, the timer handler and ReconnectUcpPipe. It decides
        /// whether the timer polls device status or tries to reconnect.
        /// </summary>
        private static bool m_bPipeConnected = false;
        private static bool m_bFileFound = false;
        private static bool m_bFileImported = false;

        private static string strName = "";
        private static int nJobCount = 0;

        /// <summary>
        /// Last machine state code read by the timer. It starts at 0 (IDLE), and Start and Resume
        /// set it ahead of the next poll.
        /// </summary>
        private static int nMachineState = 0;

        /// <summary>
        /// Public and static, so constructing a second instance overwrites the reference, and
        /// DisableTimer then stops only the newest timer.
        /// </summary>
        public static System.Timers.Timer aTimer;
        /// <summary>
        /// Holding the delegate in a field keeps it reachable while this object is. This stops the
        /// garbage collector from reclaiming it while native code still holds the callback pointer.
        /// </summary>
        private CallbackRemoteDelegate delRemote;

        /// <summary>
        /// The size counts chars, not bytes.
        /// </summary>
        const int maxReplySize = 16384;  // Just in case, replies shouldn't be this long

        /// <summary>
        /// Printer name passed to every import and insert. If it was never set, null + "\0" yields
        /// just a terminator, so an empty name is sent.
        /// </summary>
        private string strPrinter;

        [DllImport("RemoteCtrl.dll")]
        internal static extern bool ShowUCP();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool HideUCP();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool GotPrintJob();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool PurgeJobs();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int InterlockStatus();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool StartJob();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool StopJob();
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool ResumeJob();
        [DllImport("RemoteCtrl.dll")]
        internal static extern uint JobRunTime();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int MachineState();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int MachineBusy();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int MachineReady();
        [DllImport("RemoteCtrl.dll")]
        internal static extern uint EstEngravingTime();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int EstimateJob();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int JobCount();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int JobIndex();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int GetAbortCode();
        [DllImport("RemoteCtrl.dll")]
        internal static extern int GetEvent();

        [DllImport("RemoteCtrl.dll")]
        internal static extern bool SendDXFParameters(uint nParameters);

        [DllImport("RemoteCtrl.dll")]
        internal static extern bool DeleteAfterJobComplete(bool bDelete );

        [DllImport("RemoteCtrl.dll")]
        internal static extern bool SelectJob( int nJobNo );

        [DllImport("RemoteCtrl.dll")]
        internal static extern bool SetJobParameters(uint nModelNumber, uint nDxfParameters, bool bLifoOrder, bool bSelectJob, bool bPrevPrintParams);

        /// <summary>
        /// The buffer receives UTF-16 text, and nLength is a count of chars.
        /// </summary>
        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool GetJobName(IntPtr JobName, int nLength);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool FindJobName(char[] strJob, int nLength);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ImportDXF(char[] strDXF, char[] strPrinter, uint nDxfParameters);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool InsertDXF(char[] strDXF, char[] strPrinter, uint nDxfParameters, int nIndex);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ImportPDF(char[] strPDF, char[] strPrinter, uint nPdfParameters);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool InsertPDF(char[] strPDF, char[] strPrinter, uint nPdfParameters, int nIndex);

        /// <summary>
        /// Returns the number of chars written into strPrinters. The wrapper below uses that number
        /// to cut the string.
        /// </summary>
        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetPrinterList(char[] strPrinters, uint nChars);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool CopyLAS(char[] FileName, int nLength);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ApplyLAS(char[] FileName, int nLength);

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool UpdateDeviceInfo();

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern void KillPipe();

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ReconnectPipe();

        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        internal static extern bool SetAppName(char[] strApp);

        /// <summary>
        /// The native side fills a two-element array, with X at index 0 and Y at index 1.
        /// </summary>
        [DllImport("RemoteCtrl.dll")]
        internal static extern bool GetCarriageLocation( [MarshalAs(UnmanagedType.LPArray, SizeConst = 2)]
                                                         int[] XY);

        /// <summary>
        /// Private overload wrapped by the public SendTextCommand(string). The reply buffer holds
        /// maxReplySize chars.
        /// </summary>
        [DllImport("RemoteCtrl.dll", CharSet = CharSet.Unicode)]
        private static extern bool SendTextCommand(char[] cmd, char[] reply, int maxReplySize);

        /// <summary>
        /// The library receives only a function pointer, so the caller must keep the delegate alive
        /// (see delRemote).
        /// </summary>
        [DllImport("RemoteCtrl.dll")]
        internal static extern void SetRemoteEventsCallback(MulticastDelegate callback);

        public string SendTextCommand(string cmd)
        {
            char[] reply = new char[maxReplySize];

            // The command is null-terminated before marshalling. new string(reply) keeps all 16384
            // chars, so the text is followed by '\0' padding. If the native call fails, an empty
            // string is returned.
            if (SendTextCommand((cmd + "\0").ToCharArray(), reply, maxReplySize))
                return new string(reply);

            return string.Empty;
        }
        public void SetRemoteEvents()
        {
            // The delegate is stored in delRemote before registration so that it outlives this
            // call.
            delRemote = new CallbackRemoteDelegate(HandleRemoteEvent);
            SetRemoteEventsCallback(delRemote);
        }

        /// <summary>
        /// Buffer reused by GetCarriageLocation on every connected tick.
        /// </summary>
        int[] CarriagePosition = new int[2];

        int nJobIndex = 0;

        /// <summary>
        /// These defaults are returned by FindJob, DxfJob and PdfJob until a caller sets them or a
        /// find or import call overwrites them.
        /// </summary>
        string strFindJob = "Graphic3.dxf";
        string strDxf = @"c:\TestData\Graphic3.dxf";
        string strPdf = @"c:\TestData\Graphic2.pdf";
        /// <summary>
        /// 0 means closed interlocks, so Interlocks reads true before the first poll.
        /// </summary>
        int nInterlockStatus = 0;
        int nMachineBusy = 0;
        int nMachineReady = 0;
        /// <summary>
        /// Starts as MachineDisconnected, so AbortCode reports that until the timer reads a real
        /// code.
        /// </summary>
        int nAbortCode = (int)Abort.MachineDisconnected;

        /// <summary>
        /// Short status text that is rebuilt on each connected tick. Start and Resume also set it
        /// when they fail.
        /// </summary>
        string strLatestStatus = "";

        /// <summary>
        /// Both hold milliseconds, formatted by GetEstimatedTime and GetRunTime.
        /// </summary>
        uint nEstimatedTime =0;
        uint nRunTime = 0;

    /// <summary>
    /// The callback is registered first. The app name is then sent null-terminated, and finally the
    /// timer is enabled. Its first Elapsed event comes after 500 ms on a thread-pool thread.
    /// </summary>
    public UCPInterface()
        {
            SetRemoteEvents();

            string appName = "Remote";
            char[] chars = (appName + "\0").ToCharArray();
            SetAppName(chars);  // For job history

            aTimer = new System.Timers.Timer();
            aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            aTimer.Interval = 500;
            aTimer.Enabled = true;
        }

        public string Event { get { return strEvent; } }
        public bool FileFoundEvent { get { return m_bFileFound; } }
        public bool FileImportedEvent { get { return m_bFileImported; } }

        public string JobName { get { return strName; } }
        public int TotalJobs { get { return nJobCount; } }
        public int DisplayedJobIndex { get {  return nJobIndex; } }

        public string FindJob { get { return strFindJob; } set { strFindJob = value ; } }
        public string DxfJob { get { return strDxf; } set { strDxf = value; } }
        public string PdfJob { get { return strPdf; } set { strPdf = value; } }

        /// <summary>
        /// Point is a struct, so callers receive a copy of the last polled position.
        /// </summary>
        public Point CarriageLocation { get { return CarriageXY; } }

        public bool Interlocks { get { return nInterlockStatus == 0; } }

        public string EngraverState { get { return getEngraverState(); } }

        /// <summary>
        /// Both compare against 1, so any other value reads false.
        /// </summary>
        public bool Busy { get { return nMachineBusy == 1; } }
        public bool Ready { get { return nMachineReady == 1; } }

        public string AbortCode { get {return getAbortCode(); } }

        public bool PipeConnected { get {  return m_bPipeConnected; } }

        public string LatestStatus { get { return strLatestStatus; } set { strLatestStatus = value; } } 

        public string EstimatedTime { get { return GetEstimatedTime();} }
        public string JobTime { get { return GetRunTime();}  }

        public string PrinterName { get { return strPrinter; } set { strPrinter = value; } }

        private Point CarriageXY;

        /// <summary>
        /// Runs on whichever thread the native library calls from. Codes 1 to 4 replace strEvent,
        /// and FileFound and FileImported also raise their flags. Codes 0 and 5 to 7 leave strEvent
        /// unchanged.
        /// </summary>
        static private void HandleRemoteEvent(int nType)
        {                          
            if (nType == (int)RemoteEvents.JobCompleted)
                strEvent = RemoteEvents.JobCompleted.ToString();

            if (nType == (int)RemoteEvents.DoorChanged)
                strEvent = RemoteEvents.DoorChanged.ToString() ;

            if (nType == (int)RemoteEvents.FileFound)
            { 
                strEvent = RemoteEvents.FileFound.ToString();
                m_bFileFound = true;
            }
            if (nType == (int)RemoteEvents.FileImported)
            {
                strEvent = RemoteEvents.FileImported.ToString();
                m_bFileImported = true;
            }
            // PipeConnected sets connected, PipeDisconnected clears it, and any other code keeps the
            // current value.
            m_bPipeConnected = nType == (int)RemoteEvents.PipeConnected || (nType == (int)RemoteEvents.PipeDisconnected ? false : m_bPipeConnected);            
        }

        /// <summary>
        /// Called every 500 ms. GetEvent is polled on every tick, but its code is used only while
        /// the pipe is down.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            int nEvent = GetEvent();
            
            if (!m_bPipeConnected)
            {
                // The callback may already have set the flag. Either way, job info is fetched once
                // as soon as the connection is seen.
                m_bPipeConnected = nEvent == (int)RemoteEvents.PipeConnected || m_bPipeConnected;
                if ( m_bPipeConnected )
                {
                    GetJobInfo();
                }
               
                // Trace from a fresh start: nTimer is checked at 0 through 11, so the first
                // attempt comes on the 12th disconnected tick (about 6 s). The counter is then
                // reset and incremented to 1, so later attempts follow every 11 ticks (about 5.5
                // s).
                if (nTimer > 10 && !m_bPipeConnected)
                {
                    ReconnectUcpPipe();                
                    nTimer = 0;
                }
                nTimer++;
            }
            else
            {
                // The cached fields refresh only when UpdateDeviceInfo succeeds. Otherwise they
                // keep their old values.
                if (UpdateDeviceInfo())
                {
                    // Cleared first, so it stays empty on a tick with no change. Later checks
                    // overwrite earlier ones: a state change beats a door change, and abort text
                    // beats both.
                    strLatestStatus = "";
                    if (InterlockStatus() != nInterlockStatus)
                    {
                        nInterlockStatus = InterlockStatus();
                        strLatestStatus = nInterlockStatus == 0 ? "DoorClosed" : "DoorOpened";
                    }

                    if (MachineState() != nMachineState)
                    {
                        nMachineState = MachineState();
                        strLatestStatus = getEngraverState();
                    }

                    if (MachineBusy() != nMachineBusy)
                    {
                        nMachineBusy = MachineBusy();
                    }

                    if (MachineReady() != nMachineReady)
                    {
                        nMachineReady = MachineReady();
                    }

                    // Being neither busy nor ready reports abort text. That text comes from the
                    // nAbortCode read on the previous tick, because the code is refreshed further
                    // down this block.
                    if (nMachineBusy == 0 && nMachineReady == 0)
                    {
                        strLatestStatus = getAbortCode();
                    }

                    GetCarriageLocation(CarriagePosition);

                    // The array copy moves the native X/Y result into the Point that
                    // CarriageLocation returns.
                    CarriageXY.X = CarriagePosition[0];
                    CarriageXY.Y = CarriagePosition[1];

                    nJobCount = JobCount();
                    nJobIndex = JobIndex();
                    // Called for its side effect of updating strName. Its return value is not
                    // needed.
                    this.GetJobName();

                    nAbortCode = GetAbortCode();

                    // Both values are milliseconds.
                    nEstimatedTime = EstEngravingTime();
                    nRunTime = JobRunTime();
                }
            }
        }

        /// <summary>
        /// The flag and counter are cleared before the pipe is killed, so the pipe reads as down
        /// during the reconnect. The flag then takes ReconnectPipe's result.
        /// </summary>
        private void ReconnectUcpPipe()
        {
            m_bPipeConnected = false;
            nTimer = 0;

            KillPipe();
            m_bPipeConnected = ReconnectPipe();            
        }

        /// <summary>
        /// Example: 3,725,000 ms gives 1 hour, 62 % 60 = 2 minutes and 3725 % 60 = 5 seconds, so
        /// "01:02:05". Hours do not wrap, so 100 hours gives "100:00:00". The "00" format pads to
        /// at least two digits.
        /// </summary>
        private string GetEstimatedTime()
        {
            uint nHours = nEstimatedTime / 1000 / 60 / 60;
            uint nMinutes = (nEstimatedTime / 1000 / 60) % 60;
            uint nSeconds = (nEstimatedTime / 1000) % 60;

            return nHours.ToString("00") + ":" + nMinutes.ToString("00") + ":" + nSeconds.ToString("00");
        }
        /// <summary>
        /// Same arithmetic as GetEstimatedTime, applied to the job run time.
        /// </summary>
        private string GetRunTime()
        {
            uint nHours = nRunTime / 1000 / 60 / 60;
            uint nMinutes = (nRunTime / 1000 / 60) % 60;
            uint nSeconds = (nRunTime / 1000) % 60;

            return nHours.ToString("00") + ":" + nMinutes.ToString("00") + ":" + nSeconds.ToString("00");
        }

        /// <summary>
        /// The if-chain returns member names. Unlisted codes such as 7, 8 and 9 come out as
        /// "UNKNOWN" rather than the bare number that Enum.ToString would give for an undefined
        /// value.
        /// </summary>
        private string getEngraverState()
        {
            string strState;

            if (nMachineState == (int)State.IDLE)
                strState = State.IDLE.ToString();
            else if (nMachineState == (int)State.PAUSED)
                strState = State.PAUSED.ToString();
            else if (nMachineState == (int)State.INITIAL)
                strState = State.INITIAL.ToString();
            else if (nMachineState == (int)State.HOMING)
                strState = State.HOMING.ToString();
            else if (nMachineState == (int)State.JOGGING)
                strState = State.JOGGING.ToString();
            else if (nMachineState == (int)State.ENGRAVING)
                strState = State.ENGRAVING.ToString();
            else if (nMachineState == (int)State.PROCESSJOB)
                strState = State.PROCESSJOB.ToString();
            else if (nMachineState == (int)State.JOBCOMPLETE)
                strState = State.JOBCOMPLETE.ToString();
            else if (nMachineState == (int)State.JOBESTIMATE)
                strState = State.JOBESTIMATE.ToString();
            else
            {
                strState = State.UNKNOWN.ToString();
            }

            return strState;
        }

        /// <summary>
        /// Same mapping for abort codes. Any unlisted code yields the name of State.UNKNOWN,
        /// "UNKNOWN".
        /// </summary>
        private string getAbortCode()
        {
            string strState;

            if (nAbortCode == (int)Abort.MachineOK)
                strState = Abort.MachineOK.ToString();
            else if (nAbortCode == (int)Abort.TopDoor)
                strState = Abort.TopDoor.ToString();
            else if (nAbortCode == (int)Abort.RightDoor)
                strState = Abort.RightDoor.ToString();
            else if (nAbortCode == (int)Abort.RearDoor )
                strState = Abort.RearDoor.ToString();
            else if (nAbortCode == (int)Abort.Power)
                strState = Abort.Power.ToString();
            else if (nAbortCode == (int)Abort.LowBattery)
                strState = Abort.LowBattery.ToString();
            else if (nAbortCode == (int)Abort.FireAlarm)
                strState = Abort.FireAlarm.ToString();
            else if (nAbortCode == (int)Abort.Filter)
                strState = Abort.Filter.ToString();
            else if (nAbortCode == (int)Abort.AirPressureLow )
                strState = Abort.AirPressureLow.ToString();
            else if (nAbortCode == (int)Abort.AirAssistFault)
                strState = Abort.AirAssistFault.ToString();
            else if (nAbortCode == (int)Abort.MachineDisconnected)
                strState = Abort.MachineDisconnected.ToString();
            else if (nAbortCode == (int)Abort.ProcessError)
                strState = Abort.ProcessError.ToString();
            else
            {
                strState = State.UNKNOWN.ToString();
            }

            return strState;
        }

        public void ShowUCPGui()
        {
            ShowUCP();
        }

        public void HideUCPGui()
        {
            HideUCP();
        }

        /// <summary>
        /// Refreshes the cached name, count and index in one call.
        /// </summary>
        public void GetJobInfo()
        {
            strName = this.GetJobName();
            nJobCount = JobCount();
            nJobIndex = JobIndex();
        }

        /// <summary>
        /// Starting is allowed only from IDLE or PAUSED with the pipe up. On success the cached
        /// state becomes ENGRAVING at once, so Pause accepts the job before the next poll replaces
        /// it with the machine's reported state. On refusal or failure, LatestStatus gets the abort
        /// text.
        /// </summary>
        public bool Start()
        {
            if ( (nMachineState == (int)State.IDLE || nMachineState == (int)State.PAUSED) && m_bPipeConnected)
            {
                if (StartJob())
                {
                    nMachineState = (int)State.ENGRAVING;
                    return true;
                }
            }
            strLatestStatus = getAbortCode();
            return false;
        }

        public bool Pause()
        {
            // Allowed only from the cached ENGRAVING state. The cached state is left for the next
            // poll to update.
            if (nMachineState == (int)State.ENGRAVING )
            {
                if (StopJob())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Allowed only from PAUSED. On refusal or failure, LatestStatus gets the current state
        /// name.
        /// </summary>
        public bool Resume()
        {
            if ( nMachineState == (int)State.PAUSED)
            {
                if (ResumeJob())
                {
                    nMachineState = (int)State.ENGRAVING;
                    return true;
                }
            }
            strLatestStatus = getEngraverState();
            return false;
        }
        /// <summary>
        /// strFindJob is updated before the search, even if the search fails. The chars go without
        /// a terminator, with the length passed explicitly. Success needs the job name read back to
        /// equal findJob exactly. On a mismatch, count and index are not refreshed.
        /// </summary>
        public bool FindJobName( string findJob  )
        {
            this.strFindJob = findJob;
            char[] chJob = strFindJob.ToCharArray();
            bool bJob = FindJobName(chJob, strFindJob.Length);

            if (bJob)
            {
                this.GetJobName();
                if (strFindJob != strName)
                {
                    return false;
                }
                nJobCount = JobCount();
                nJobIndex = JobIndex();
                return true;
            }

            return bJob;
        }
        /// <summary>
        /// A missing file returns false before any library call and leaves strDxf unchanged. Both
        /// strings are null-terminated. Even a successful import returns false unless the current
        /// job name equals the full path given, such as c:\TestData\Graphic3.dxf.
        /// </summary>
        public bool ImportDXF(string dxfName, int nDxfParameters)
        {
            if (!System.IO.File.Exists(dxfName))
            {
                return false;
            }
            this.strDxf = dxfName;
            char[] strJob = (strDxf + "\0").ToCharArray();
            char[] chPrinter = (strPrinter + "\0").ToCharArray();
            bool bJob = ImportDXF(strJob, chPrinter, (uint)nDxfParameters);
            if (bJob)
            {                
                this.GetJobName();
                if (strDxf != strName)
                {
                    return false;
                }
                nJobCount = JobCount();
                nJobIndex = JobIndex();

                return true;
            }

            return bJob;
        }
        /// <summary>
        /// Follows the same checks as ImportDXF. nIndex is passed to the library unchanged.
        /// </summary>
        public bool InsertDXF(string dxfName, int nDxfParameters, int nIndex)
        {
            if (!System.IO.File.Exists(dxfName))
            {
                return false;
            }
            this.strDxf = dxfName;
            char[] strJob = (strDxf + "\0").ToCharArray();
            char[] chPrinter = (strPrinter + "\0").ToCharArray();
            bool bJob = InsertDXF(strJob, chPrinter, (uint)nDxfParameters, nIndex);
            if ( bJob )
            {
                this.GetJobName();
                if ( strDxf != strName)
                {
                    return false;
                }
                nJobCount = JobCount();
                nJobIndex = JobIndex();

                return true;
            }
            
            return bJob;
        }

        /// <summary>
        /// PDF counterpart of ImportDXF, with the same existence check and name comparison.
        /// </summary>
        public bool ImportPDF(string pdfName, int nPdfParameters)
        {
            if (!System.IO.File.Exists(pdfName) )
                return false;

            strPdf = pdfName;
            char[] strJob = (strPdf + "\0").ToCharArray();
            char[] chPrinter = (strPrinter + "\0").ToCharArray();
            bool bJob = ImportPDF(strJob, chPrinter , (uint)nPdfParameters);
            if ( bJob )
            {
                this.GetJobName();
                if ( strPdf != strName )
                {
                    return false;
                }
                nJobCount = JobCount();
                nJobIndex = JobIndex();
                return true;
            }

            return bJob;
        }
        /// <summary>
        /// PDF counterpart of InsertDXF. nIndex is passed through unchanged.
        /// </summary>
        public bool InsertPDF(string pdfName, int nPdfParameters, int nIndex)
        {
            if (!System.IO.File.Exists(pdfName))
                return false;

            strPdf = pdfName;
            char[] strJob = (strPdf + "\0").ToCharArray();
            char[] chPrinter = (strPrinter + "\0").ToCharArray();
            bool bJob = InsertPDF(strJob, chPrinter, (uint)nPdfParameters, nIndex);
            if ( bJob  )
            {
                this.GetJobName();
                if (strPdf != strName)
                    return false;

                nJobCount = JobCount();
                nJobIndex = JobIndex();
                return true;
            }

            return bJob;
        }

        /// <summary>
        /// Uses a 2048-char buffer, and the string is cut to the count returned. A negative count,
        /// or one above 2048, would make new string throw ArgumentOutOfRangeException.
        /// </summary>
        public string GetPrinterList()
        {
            char[] chBuff = new char[2048];
            int nAvailable = GetPrinterList(chBuff, (uint)chBuff.Length);
            return new string(chBuff, 0, nAvailable);
        }

        /// <summary>
        /// Passes the flag through and returns the library's result.
        /// </summary>
        public bool OnCompleteDeleteJob(bool bDelete)
        {
            return DeleteAfterJobComplete(bDelete);
        }

        /// <summary>
        /// Allocates 521 bytes for up to 260 UTF-16 chars plus a terminator. The name ends at its
        /// terminator. On failure the previous strName is kept.
        /// </summary>
        public string GetJobName()
        {
            int nLength = 260;
            int nLen = nLength * 2 + 1;
            IntPtr ptr = Marshal.AllocHGlobal(nLen);
            bool bGot = GetJobName(ptr, nLength);
            if ( bGot )
            {
                strName = Marshal.PtrToStringUni(ptr);
            }
            Marshal.FreeHGlobal(ptr);
            return strName;
        }

        /// <summary>
        /// The path goes without a terminator, with its length passed explicitly. The return value
        /// reflects only the existence check, because CopyLAS's result is not read.
        /// </summary>
        public bool CopyLasFile(string strLasFile)
        {
            if (!System.IO.File.Exists(strLasFile))
            {
                return false;
            }
            char[] NewFilePath = strLasFile.ToCharArray();

            CopyLAS(NewFilePath, strLasFile.Length);

            return true;
        }

        /// <summary>
        /// Same pattern as CopyLasFile: the return value reflects only the file-existence check.
        /// </summary>
        public bool ApplyLasFile(string strLasFile)
        {
            if (!System.IO.File.Exists(strLasFile))
            {
                return false;
            }
            char[] NewFilePath = strLasFile.ToCharArray();

            ApplyLAS(NewFilePath, strLasFile.Length);

            return true;
        }

        public void Purge()
        {
            PurgeJobs();
        }

        /// <summary>
        /// Runs only from IDLE or PAUSED, and EstimateJob's result is ignored. The estimate reaches
        /// EstimatedTime through the timer's EstEngravingTime read.
        /// </summary>
        public void Estimate()
        {
            if ((nMachineState == (int)State.IDLE || nMachineState == (int)State.PAUSED))
            {
                EstimateJob();
            }
        }

        /// <summary>
        /// PAUSED counts as idle, matching the checks in Start and Estimate.
        /// </summary>
        public bool IsIdle()
        {
            return ((nMachineState == (int)State.IDLE || nMachineState == (int)State.PAUSED));
        }

        /// <summary>
        /// Stops the polling. Native callback events still update the static fields.
        /// </summary>
        public void DisableTimer()
        {
            aTimer.Enabled = false;
        }

        /// <summary>
        /// m_bPipeConnected is not cleared here. It changes only through pipe events or a
        /// reconnect.
        /// </summary>
        public void DisconnectPipe()
        {
            KillPipe();
        }

    }
}
