/*
 * Gives an operator a control panel over a UCPInterface connection. Buttons forward job, import,
 * search and LAS file commands, and a one-second timer copies the interface's state into the
 * form's text boxes. Diagnostics_Load must run first: it creates the interface, starts the timer
 * and fills the printer list that every import and insert handler reads. The timer fires on a pool
 * thread, so SetText moves to the UI thread with BeginInvoke before it touches any control.
 * Handlers and the timer hand values over through DxfJob, PdfJob and FindJob, which the timer
 * shows and then clears. Two flag sets, one for DXF and one for PDF, are rebuilt from the check
 * boxes and sent with each import or insert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace TorreMex
{
	public class Diagnostics : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created and started in Diagnostics_Load; with no synchronizing object set, its Elapsed
		/// event runs on a thread-pool thread, not the UI thread.
		/// </summary>
		private static System.Timers.Timer aTimer1;

		/// <summary>
		/// Appended after a space to the window title on load.
		/// </summary>
		private const string strVersion = "1.0.57.22";

		/// <summary>
		/// Bit flags for nPdfParameters that are added together, so both set gives 3.
		/// </summary>
		private const int PDFIMPORT_SORT = 1;
		private const int PDFIMPORT_STROKESASVECTORS = 2;

		private System.Windows.Forms.TextBox IndexText;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox TotalText;
		private System.Windows.Forms.Label UCPStatusLabel;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox JobNameText;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox ImportText;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox FindJobText;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox InterlockText;
		private System.Windows.Forms.TextBox MachineStateText;
		private System.Windows.Forms.TextBox PositionText;
		private System.Windows.Forms.Button ImportDXFButton;
		private System.Windows.Forms.Button FindJobName;
		private System.Windows.Forms.Button PurgeButton;
		private System.Windows.Forms.Button EstimateButton;
		private System.Windows.Forms.Button HideUCPButton;
		private System.Windows.Forms.Button ShowUCPButton;
		private System.Windows.Forms.Button ResumeButton;
		private System.Windows.Forms.Button PauseButton;
		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox EstimatedText;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox RunTimeText;
		private System.Windows.Forms.Button MDBbutton;
		private System.Windows.Forms.CheckBox CenterImageCheck;
		private System.Windows.Forms.CheckBox SortCheck;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox IndexTextBox;
		private System.Windows.Forms.Button InsertDXFButton;
		private System.Windows.Forms.CheckBox DeleteLastJobCheck;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox CopyLASText;
		private System.Windows.Forms.Button CopyLasButton;
		private System.Windows.Forms.Button btnApplyLAS;

		private System.Windows.Forms.Button ImportPDFButton;
		private System.Windows.Forms.Button InsertPDFButton;
		private System.Windows.Forms.CheckBox StrokesAsVectorsCheck;
		private System.Windows.Forms.GroupBox ImportOptionsGroup;
		private System.Windows.Forms.ComboBox PrinterCombo;
		
		/// <summary>
		/// Thread that hosts the material database form; it is replaced on each Material Database
		/// click.
		/// </summary>
		private Thread diagThread = null;
		/// <summary>
		/// Created in Diagnostics_Load rather than the constructor, so every handler here relies on
		/// Load having run.
		/// </summary>
		private UCPInterface ucpInterface = null;

		/// <summary>
		/// The DXF default of 3 matches SortCheck and CenterImageCheck both starting checked; the PDF
		/// default of 1 matches SortCheck checked and StrokesAsVectorsCheck unchecked.
		/// </summary>
		int nDxfParameters = 3;
		int nPdfParameters = PDFIMPORT_SORT;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Lets SetText queue itself again on the UI thread.
		/// </summary>
		private delegate void SetTextCallback();

		public Diagnostics()
		{
			InitializeComponent();
		}

		private void Diagnostics_Load(object sender, System.EventArgs e)
		{
			ucpInterface = new UCPInterface();
			aTimer1 = new System.Timers.Timer();
			aTimer1.Elapsed += new ElapsedEventHandler(OnTimedEvent1);
			// Interval in milliseconds, so SetText runs about once a second.
			aTimer1.Interval = 1000;
			aTimer1.Enabled = true;

			//	textBox section code
			this.Text = this.Text + " ";
			this.Text = this.Text + strVersion;
			
			UCPInterface.SetAppName("Remote\0".ToCharArray());

			// Runs after the timer is already ticking, and blocks the UI thread while it waits for
			// the pipe.
			InitPrinterCombo();
		}

		private void InitPrinterCombo()
		{
			//let the pipe connect
			int timer = 0;
			// Polls every 50 ms for at most 60 rounds, about 3 seconds, then goes on whether or
			// not the pipe connected.
			while (!ucpInterface.PipeConnected)
			{
				Thread.Sleep(50);
				timer++;
				if (timer == 60) break;
			}

			// The list is tab-separated; an empty string still splits into one empty entry, so
			// setting SelectedIndex to 0 does not fail on an empty list.
			string [] s = ucpInterface.GetPrinterList().Split('\t');
			foreach (string t in s) PrinterCombo.Items.Add(t);
			PrinterCombo.SelectedIndex = 0;
		}

		private void OnTimedEvent1(Object source, ElapsedEventArgs e)
		{
			SetText();
		}	

		/// <summary>
		/// When the timer thread calls this, it posts itself with BeginInvoke and returns without
		/// waiting. The posted call runs on the UI thread, where every InvokeRequired check is
		/// false, so the else branch does all the updates.
		/// </summary>
		private void SetText()
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.MachineStateText.InvokeRequired || this.InterlockText.InvokeRequired ||
				this.PositionText.InvokeRequired || this.TotalText.InvokeRequired || this.JobNameText.InvokeRequired ||
				this.FindJobText.InvokeRequired || this.ImportText.InvokeRequired || this.EstimatedText.InvokeRequired ||
				this.RunTimeText.InvokeRequired || this.UCPStatusLabel.InvokeRequired)
			{
				SetTextCallback d = new SetTextCallback(SetText);
				this.BeginInvoke(d);
			}
			else
			{
				if (!this.MachineStateText.InvokeRequired)
				{
					this.MachineStateText.Text = ucpInterface.EngraverState ;
				}
				if (!this.InterlockText.InvokeRequired)
				{
					this.InterlockText.Text = ucpInterface.Interlocks ? "Doors Closed" : "Doors Open ";
				}
				if (!this.PositionText.InvokeRequired)
				{
					this.PositionText.Text = "X:" + Convert.ToString(ucpInterface.CarriageLocation.X )+ " Y:"+ Convert.ToString(ucpInterface.CarriageLocation.Y);
				}
				if (!this.TotalText.InvokeRequired)
				{
					this.TotalText.Text = ucpInterface.TotalJobs.ToString();
				}
				if (!this.IndexText.InvokeRequired)
				{
					this.IndexText.Text = ucpInterface.DisplayedJobIndex.ToString();
				}
				if (!this.JobNameText.InvokeRequired)
				{
					// JobName is copied only when it is non-empty, so the last name stays visible
					// while the interface reports none.
					if (ucpInterface.JobName.Length > 0)
					{
						this.JobNameText.Text = ucpInterface.JobName;
					}
				}
				if (!this.ImportText.InvokeRequired)
				{
					// DxfJob and PdfJob are shown once and then cleared, so each value reaches
					// ImportText on a single tick. If both are set on the same tick, PdfJob is
					// written last and stays.
					if (ucpInterface.DxfJob != "")
					{
						this.ImportText.Text = ucpInterface.DxfJob;
						ucpInterface.DxfJob = "";
					}
					if (ucpInterface.PdfJob != "")
					{
						this.ImportText.Text = ucpInterface.PdfJob;
						ucpInterface.PdfJob = "";
					}
					// Both import buttons are re-enabled once FileImportedEvent is reported, even
					// when only one of them was disabled.
					if ((!ImportDXFButton.Enabled || !ImportPDFButton.Enabled) && ucpInterface.FileImportedEvent)
					{
						ImportDXFButton.Enabled = true;
						ImportPDFButton.Enabled = true;
						ImportDXFButton.Refresh();
						ImportPDFButton.Refresh();
					}
				}
				if (!this.FindJobText.InvokeRequired)
				{
					if (ucpInterface.FindJob != "")
					{
						this.FindJobText.Text = ucpInterface.FindJob;
						ucpInterface.FindJob = "";
					}
					// The find button stays disabled until the interface reports FileFoundEvent.
					if (!FindJobName.Enabled)
					{
						if (ucpInterface.FileFoundEvent)
						{
							FindJobName.Enabled = true;
							FindJobName.Refresh();
						}
					}
				}
				if (!this.EstimatedText.InvokeRequired)
				{
					this.EstimatedText.Text = ucpInterface.EstimatedTime;
				}
				if (!this.RunTimeText.InvokeRequired)
				{
					this.RunTimeText.Text = ucpInterface.JobTime;
				}
				if(!this.UCPStatusLabel.InvokeRequired)
				{
					this.UCPStatusLabel.Text = "System Status:  Event-" + ucpInterface.Event + "  Ready-"+ ucpInterface.Ready.ToString() + 
						"  Busy-" + ucpInterface.Busy.ToString() + "  Abort Code-" + ucpInterface.AbortCode;
				}
			}
		}

		private void ShowUCPButton_Click(object sender, EventArgs e)
		{
			ucpInterface.ShowUCPGui();
		}

		private void HideUCPButton_Click(object sender, EventArgs e)
		{
			ucpInterface.HideUCPGui();
		}

		private void FindJobText_TextChanged(object sender, EventArgs e)
		{
			string s = FindJobText.Text;
			int index = s.IndexOf(".");
			// A lookup fires only once the text has a dot at position 1 or later followed by
			// exactly three characters. For example, "a.dxf" has the dot at 1 and length 5, so it
			// fires. The lookup is skipped when the text equals the current job name, so a name
			// written back by the timer does not trigger a search, and when it is a failed
			// lookup's message.
			if (index > 0)
			{
				if ((index+4) == s.Length && s != ucpInterface.JobName && !s.StartsWith("unable to find "))
				{
					FindJobName.Enabled = false;
					// On failure the box text is replaced, which raises this handler again; the
					// message starts no new lookup.
					if (!ucpInterface.FindJobName(s)) FindJobText.Text = "unable to find " + s;
				}
			}
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			ucpInterface.Start();
		}
		private void PauseButton_Click(object sender, EventArgs e)
		{
			ucpInterface.Pause();
		}
		private void ResumeButton_Click(object sender, EventArgs e)
		{
			ucpInterface.Resume();
		}
		private void EstimateButton_Click(object sender, EventArgs e)
		{
			ucpInterface.Estimate();
		}

		private void PurgeButton_Click(object sender, EventArgs e)
		{
			DialogResult result;

			// Purge runs only when the operator answers Yes.
			result = MessageBox.Show("This Will Delete All The Print Jobs!\nAre You Sure?",
				"Are You Sure?", MessageBoxButtons.YesNo);
			if (result == DialogResult.No)
			{
				return;
			}
			else
			{
				ucpInterface.Purge();
			}
		}

		private void FindJobName_Click(object sender, EventArgs e)
		{
			FindJobName.Enabled = false;
			// FindJob is set before the lookup; a later tick shows it in FindJobText and clears
			// it.
			ucpInterface.FindJob = this.FindJobText.Text;
			if (!ucpInterface.FindJobName(FindJobText.Text)) FindJobText.Text = "unable to find " + FindJobText.Text;
			FindJobName.Enabled = true;
		}

		private void ImportDXFButton_Click(object sender, EventArgs e)
		{
			// The button is disabled for the length of the call. SetText can also re-enable it
			// once FileImportedEvent is reported.
			ImportDXFButton.Enabled = false;
			ucpInterface.DxfJob = this.ImportText.Text;
			// The printer selected at click time is sent before every import or insert.
			ucpInterface.PrinterName = PrinterCombo.SelectedItem.ToString();
			if (!ucpInterface.ImportDXF(ImportText.Text, nDxfParameters)) ImportText.Text = "unable to import " + ImportText.Text;

			ImportDXFButton.Enabled = true;
		}

		private void MDBbutton_Click(object sender, System.EventArgs e)
		{
			// A second click aborts the previous thread before it starts a new one, so diagThread
			// holds only the latest.
			if(diagThread != null) 
			{
				diagThread.Abort();
				diagThread = null;
			}
			diagThread = new Thread(new ThreadStart(ThreadProcDiag));
			diagThread.Start();
		}

		/// <summary>
		/// Runs on diagThread, so ShowDialog blocks that thread until the material database form
		/// closes, not this form's UI thread.
		/// </summary>
		private void ThreadProcDiag()
		{

			MaterialDBForm mdbf = new MaterialDBForm();
			mdbf.ShowDialog();
			mdbf.BringToFront();
}

		/// <summary>
		/// Maps the two DXF boxes to a value with sort as 2 and center as 1; for example, sort
		/// checked and center unchecked gives 2. ImportOptionCheck_CheckedChanged is attached to
		/// SortCheck after this handler and computes the same DXF value.
		/// </summary>
		private void SortCheck_CheckedChanged(object sender, EventArgs e)
		{
			//  sorting and center image
			if (SortCheck.Checked && CenterImageCheck.Checked) nDxfParameters = 3;
			else if (SortCheck.Checked && !CenterImageCheck.Checked) nDxfParameters = 2;
			else if (CenterImageCheck.Checked && !SortCheck.Checked) nDxfParameters = 1;
			else nDxfParameters = 0;
		}

		/// <summary>
		/// Handler for CenterImageCheck, SortCheck and StrokesAsVectorsCheck. It rebuilds both
		/// flag sets from all three boxes. In the PDF set sort is bit 0 (PDFIMPORT_SORT) and
		/// strokes-as-vectors is bit 1 (PDFIMPORT_STROKESASVECTORS). Sort plus strokes gives 3.
		/// </summary>
		private void ImportOptionCheck_CheckedChanged(object sender, EventArgs e)
		{
			// Both sets restart from zero on every change, so the result does not depend on which
			// box raised the event. For example, sort and center checked with strokes unchecked
			// gives DXF 3 and PDF 1.
			nDxfParameters = 0;
			nPdfParameters = 0;

			// nr 1 for dxf
			if (SortCheck.Checked)
			{
				nDxfParameters += 2;	// binary 10 = vector sort
				nPdfParameters += PDFIMPORT_SORT;
			}
			// Center image is bit 0 of the DXF set.
			if (CenterImageCheck.Checked) nDxfParameters ++;

			if (StrokesAsVectorsCheck.Checked) nPdfParameters += PDFIMPORT_STROKESASVECTORS;
		}

		/// <summary>
		/// Reads the queue position for Insert DXF and Insert PDF. An empty index box means
		/// position 0. Text that is no whole number is refused with a message, and false is returned.
		/// </summary>
		private bool GetQueueIndex(out int n)
		{
			n = 0;
			// The empty check comes first, so an empty box skips parsing and n stays 0. TryParse
			// accepts a leading sign, so "-1" passes as -1, while "2a" fails with n at 0.
			if (IndexTextBox.Text == "" || Int32.TryParse(IndexTextBox.Text, out n)) return true;
			MessageBox.Show("Invalid index in queue", "Error", MessageBoxButtons.OK);
			return false;
		}

		private void InsertDXFButton_Click(object sender, EventArgs e)
		{
			int n;
			// The index is checked before the button is disabled, so a refused index leaves the
			// button usable.
			if (!GetQueueIndex(out n)) return;
			InsertDXFButton.Enabled = false;
			ucpInterface.DxfJob = this.ImportText.Text;
			ucpInterface.PrinterName = PrinterCombo.SelectedItem.ToString();
			// An insert also passes the queue position n; Import DXF sends no position.
			if (!ucpInterface.InsertDXF(ImportText.Text, nDxfParameters, n)) ImportText.Text = "unable to import " + ImportText.Text;
			InsertDXFButton.Enabled = true;
		}

		private void ImportPDFButton_Click(object sender, EventArgs e)
		{
			int n = 0;
			if (IndexTextBox.Text != "") Int32.TryParse(IndexTextBox.Text, out n);

			ImportPDFButton.Enabled = false;
			ucpInterface.PdfJob = this.ImportText.Text;

			ucpInterface.PrinterName = PrinterCombo.SelectedItem.ToString();

			// PDF imports send nPdfParameters, not the DXF flag set.
			if (!ucpInterface.ImportPDF(ImportText.Text, nPdfParameters)) ImportText.Text = "unable to import " + ImportText.Text;
			ImportPDFButton.Enabled = true;
		}

		private void InsertPDFButton_Click(object sender, EventArgs e)
		{
			int n;
			if (!GetQueueIndex(out n)) return;

			InsertPDFButton.Enabled = false;
			ucpInterface.PdfJob = this.ImportText.Text;

			ucpInterface.PrinterName = PrinterCombo.SelectedItem.ToString();

			if (!ucpInterface.InsertPDF(ImportText.Text, nPdfParameters, n)) ImportText.Text = "unable to import " + ImportText.Text;
			
			InsertPDFButton.Enabled = true;
		}



		private void DeleteLastJobCheck_CheckedChanged(object sender, EventArgs e)
		{
			// Each toggle sends the new state straight to the interface; this form keeps no copy
			// of it.
			ucpInterface.OnCompleteDeleteJob(DeleteLastJobCheck.Checked);
		}
		private void CopyLasButton_Click(object sender, EventArgs e)
		{
			// The same LAS path box feeds both Copy Las File and Apply Las File.
			string filename = this.CopyLASText.Text;
			ucpInterface.CopyLasFile(filename);
		}

		private void btnApplyLAS_Click(object sender, EventArgs e)
		{
			string filename = this.CopyLASText.Text;
			ucpInterface.ApplyLasFile(filename);
		}


		private void Diagnostics_FormClosing(object sender, System.EventArgs e)
		{
			Console.Write(" Exit Diagnostics\n");
			// Both timers are turned off before the pipe is disconnected.
			ucpInterface.DisableTimer();
			aTimer1.Enabled = false;	//disable
			ucpInterface.DisconnectPipe();
		}

		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// CenterImageCheck and SortCheck are set checked before their CheckedChanged handlers are
		/// attached, so no handler runs during setup. The field defaults of nDxfParameters and
		/// nPdfParameters must therefore match these initial states. SortCheck has two handlers,
		/// which run in the order they were attached.
		/// </summary>
		private void InitializeComponent()
		{
			this.IndexText = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.TotalText = new System.Windows.Forms.TextBox();
			this.UCPStatusLabel = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.JobNameText = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ImportText = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.FindJobText = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.CopyLASText = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.IndexTextBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.EstimatedText = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.RunTimeText = new System.Windows.Forms.TextBox();
			this.InterlockText = new System.Windows.Forms.TextBox();
			this.MachineStateText = new System.Windows.Forms.TextBox();
			this.PositionText = new System.Windows.Forms.TextBox();
			this.ImportDXFButton = new System.Windows.Forms.Button();
			this.FindJobName = new System.Windows.Forms.Button();
			this.PurgeButton = new System.Windows.Forms.Button();
			this.EstimateButton = new System.Windows.Forms.Button();
			this.HideUCPButton = new System.Windows.Forms.Button();
			this.ShowUCPButton = new System.Windows.Forms.Button();
			this.ResumeButton = new System.Windows.Forms.Button();
			this.PauseButton = new System.Windows.Forms.Button();
			this.StartButton = new System.Windows.Forms.Button();
			this.MDBbutton = new System.Windows.Forms.Button();
			this.CenterImageCheck = new System.Windows.Forms.CheckBox();
			this.SortCheck = new System.Windows.Forms.CheckBox();
			this.InsertDXFButton = new System.Windows.Forms.Button();
			this.DeleteLastJobCheck = new System.Windows.Forms.CheckBox();
			this.CopyLasButton = new System.Windows.Forms.Button();
			this.btnApplyLAS = new System.Windows.Forms.Button();
			this.ImportPDFButton = new System.Windows.Forms.Button();
			this.InsertPDFButton = new System.Windows.Forms.Button();
			this.StrokesAsVectorsCheck = new System.Windows.Forms.CheckBox();
			this.ImportOptionsGroup = new System.Windows.Forms.GroupBox();
			
			this.PrinterCombo = new System.Windows.Forms.ComboBox();
			
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.ImportOptionsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// IndexText
			// 
			this.IndexText.Location = new System.Drawing.Point(205, 40);
			this.IndexText.Name = "IndexText";
			this.IndexText.Size = new System.Drawing.Size(38, 20);
			this.IndexText.TabIndex = 53;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(250, 24);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(31, 13);
			this.label16.TabIndex = 52;
			this.label16.Text = "Total";
			// 
			// TotalText
			// 
			this.TotalText.Location = new System.Drawing.Point(253, 40);
			this.TotalText.Name = "TotalText";
			this.TotalText.Size = new System.Drawing.Size(38, 20);
			this.TotalText.TabIndex = 51;
			// 
			// UCPStatusLabel
			// 
			this.UCPStatusLabel.Location = new System.Drawing.Point(22, 645);
			this.UCPStatusLabel.Name = "UCPStatusLabel";
			this.UCPStatusLabel.Size = new System.Drawing.Size(468, 38);
			this.UCPStatusLabel.TabIndex = 55;
			this.UCPStatusLabel.Text = "Status: ";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(13, 24);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(35, 13);
			this.label15.TabIndex = 50;
			this.label15.Text = "Name";
			// 
			// JobNameText
			// 
			this.JobNameText.Location = new System.Drawing.Point(16, 40);
			this.JobNameText.Name = "JobNameText";
			this.JobNameText.Size = new System.Drawing.Size(175, 20);
			this.JobNameText.TabIndex = 49;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(202, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(33, 13);
			this.label5.TabIndex = 54;
			this.label5.Text = "Index";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 40;
			this.label1.Text = "Position";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(19, 225);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(86, 13);
			this.label14.TabIndex = 49;
			this.label14.Text = "Import DXF/PDF";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.IndexText);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.TotalText);
			this.groupBox3.Controls.Add(this.label15);
			this.groupBox3.Controls.Add(this.JobNameText);
			this.groupBox3.Location = new System.Drawing.Point(183, 20);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(307, 82);
			this.groupBox3.TabIndex = 47;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Job";
			// 
			// ImportText
			// 
			this.ImportText.Location = new System.Drawing.Point(19, 242);
			this.ImportText.Name = "ImportText";
			this.ImportText.Size = new System.Drawing.Size(262, 20);
			this.ImportText.TabIndex = 48;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(19, 140);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(47, 13);
			this.label13.TabIndex = 47;
			this.label13.Text = "Find Job";
			// 
			// FindJobText
			// 
			this.FindJobText.Location = new System.Drawing.Point(19, 157);
			this.FindJobText.Name = "FindJobText";
			this.FindJobText.Size = new System.Drawing.Size(262, 20);
			this.FindJobText.TabIndex = 46;
			this.FindJobText.TextChanged += new System.EventHandler(this.FindJobText_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(81, 13);
			this.label3.TabIndex = 40;
			this.label3.Text = "Interlock Status";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 13);
			this.label2.TabIndex = 39;
			this.label2.Text = "Machine State";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.CopyLASText);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.IndexTextBox);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.EstimatedText);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.RunTimeText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.ImportText);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.FindJobText);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.InterlockText);
			this.groupBox1.Controls.Add(this.MachineStateText);
			this.groupBox1.Controls.Add(this.PositionText);
			this.groupBox1.Location = new System.Drawing.Point(183, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(307, 409);
			this.groupBox1.TabIndex = 44;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "UCP Status";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(19, 182);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(46, 13);
			this.label7.TabIndex = 57;
			this.label7.Text = "LAS File";
			// 
			// CopyLASText
			// 
			this.CopyLASText.Location = new System.Drawing.Point(19, 198);
			this.CopyLASText.Name = "CopyLASText";
			this.CopyLASText.Size = new System.Drawing.Size(262, 20);
			this.CopyLASText.TabIndex = 58;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(19, 270);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(79, 13);
			this.label6.TabIndex = 55;
			this.label6.Text = "Index in Queue";
			// 
			// IndexTextBox
			// 
			this.IndexTextBox.Location = new System.Drawing.Point(19, 287);
			this.IndexTextBox.Name = "IndexTextBox";
			this.IndexTextBox.Size = new System.Drawing.Size(262, 20);
			this.IndexTextBox.TabIndex = 54;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(19, 356);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(102, 13);
			this.label10.TabIndex = 53;
			this.label10.Text = "Estimated Run Time";
			// 
			// EstimatedText
			// 
			this.EstimatedText.Location = new System.Drawing.Point(19, 373);
			this.EstimatedText.Name = "EstimatedText";
			this.EstimatedText.Size = new System.Drawing.Size(262, 20);
			this.EstimatedText.TabIndex = 52;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(19, 311);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 13);
			this.label4.TabIndex = 51;
			this.label4.Text = "Run Time";
			// 
			// RunTimeText
			// 
			this.RunTimeText.Location = new System.Drawing.Point(19, 327);
			this.RunTimeText.Name = "RunTimeText";
			this.RunTimeText.Size = new System.Drawing.Size(262, 20);
			this.RunTimeText.TabIndex = 50;
			// 
			// InterlockText
			// 
			this.InterlockText.Location = new System.Drawing.Point(19, 116);
			this.InterlockText.Name = "InterlockText";
			this.InterlockText.Size = new System.Drawing.Size(262, 20);
			this.InterlockText.TabIndex = 37;
			// 
			// MachineStateText
			// 
			this.MachineStateText.Location = new System.Drawing.Point(19, 76);
			this.MachineStateText.Name = "MachineStateText";
			this.MachineStateText.Size = new System.Drawing.Size(262, 20);
			this.MachineStateText.TabIndex = 35;
			// 
			// PositionText
			// 
			this.PositionText.Location = new System.Drawing.Point(19, 36);
			this.PositionText.Name = "PositionText";
			this.PositionText.Size = new System.Drawing.Size(262, 20);
			this.PositionText.TabIndex = 34;
			// 
			// ImportDXFButton
			// 
			this.ImportDXFButton.Location = new System.Drawing.Point(25, 344);
			this.ImportDXFButton.Name = "ImportDXFButton";
			this.ImportDXFButton.Size = new System.Drawing.Size(132, 30);
			this.ImportDXFButton.TabIndex = 63;
			this.ImportDXFButton.Text = "Import DXF";
			this.ImportDXFButton.UseVisualStyleBackColor = true;
			this.ImportDXFButton.Click += new System.EventHandler(this.ImportDXFButton_Click);
			// 
			// FindJobName
			// 
			this.FindJobName.Location = new System.Drawing.Point(25, 239);
			this.FindJobName.Name = "FindJobName";
			this.FindJobName.Size = new System.Drawing.Size(132, 30);
			this.FindJobName.TabIndex = 62;
			this.FindJobName.Text = "Find Job";
			this.FindJobName.UseVisualStyleBackColor = true;
			this.FindJobName.Click += new System.EventHandler(this.FindJobName_Click);
			// 
			// PurgeButton
			// 
			this.PurgeButton.Location = new System.Drawing.Point(25, 575);
			this.PurgeButton.Name = "PurgeButton";
			this.PurgeButton.Size = new System.Drawing.Size(132, 30);
			this.PurgeButton.TabIndex = 64;
			this.PurgeButton.Text = "Purge Jobs";
			this.PurgeButton.UseVisualStyleBackColor = true;
			this.PurgeButton.Click += new System.EventHandler(this.PurgeButton_Click);
			// 
			// EstimateButton
			// 
			this.EstimateButton.Location = new System.Drawing.Point(25, 204);
			this.EstimateButton.Name = "EstimateButton";
			this.EstimateButton.Size = new System.Drawing.Size(132, 30);
			this.EstimateButton.TabIndex = 61;
			this.EstimateButton.Text = "Estimate Job ";
			this.EstimateButton.UseVisualStyleBackColor = true;
			this.EstimateButton.Click += new System.EventHandler(this.EstimateButton_Click);
			// 
			// HideUCPButton
			// 
			this.HideUCPButton.Location = new System.Drawing.Point(25, 63);
			this.HideUCPButton.Name = "HideUCPButton";
			this.HideUCPButton.Size = new System.Drawing.Size(132, 30);
			this.HideUCPButton.TabIndex = 60;
			this.HideUCPButton.Text = "Hide UCP";
			this.HideUCPButton.UseVisualStyleBackColor = true;
			this.HideUCPButton.Click += new System.EventHandler(this.HideUCPButton_Click);
			// 
			// ShowUCPButton
			// 
			this.ShowUCPButton.Location = new System.Drawing.Point(25, 27);
			this.ShowUCPButton.Name = "ShowUCPButton";
			this.ShowUCPButton.Size = new System.Drawing.Size(132, 30);
			this.ShowUCPButton.TabIndex = 59;
			this.ShowUCPButton.Text = "Show UCP";
			this.ShowUCPButton.UseVisualStyleBackColor = true;
			this.ShowUCPButton.Click += new System.EventHandler(this.ShowUCPButton_Click);
			// 
			// ResumeButton
			// 
			this.ResumeButton.Location = new System.Drawing.Point(25, 169);
			this.ResumeButton.Name = "ResumeButton";
			this.ResumeButton.Size = new System.Drawing.Size(132, 30);
			this.ResumeButton.TabIndex = 58;
			this.ResumeButton.Text = "Resume";
			this.ResumeButton.UseVisualStyleBackColor = true;
			this.ResumeButton.Click += new System.EventHandler(this.ResumeButton_Click);
			// 
			// PauseButton
			// 
			this.PauseButton.Location = new System.Drawing.Point(25, 134);
			this.PauseButton.Name = "PauseButton";
			this.PauseButton.Size = new System.Drawing.Size(132, 30);
			this.PauseButton.TabIndex = 57;
			this.PauseButton.Text = "Pause";
			this.PauseButton.UseVisualStyleBackColor = true;
			this.PauseButton.Click += new System.EventHandler(this.PauseButton_Click);
			// 
			// StartButton
			// 
			this.StartButton.Location = new System.Drawing.Point(25, 99);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(132, 30);
			this.StartButton.TabIndex = 56;
			this.StartButton.Text = "Start";
			this.StartButton.UseVisualStyleBackColor = true;
			this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
			// 
			// MDBbutton
			// 
			this.MDBbutton.Location = new System.Drawing.Point(25, 539);
			this.MDBbutton.Name = "MDBbutton";
			this.MDBbutton.Size = new System.Drawing.Size(132, 30);
			this.MDBbutton.TabIndex = 65;
			this.MDBbutton.Text = "Material Database";
			this.MDBbutton.UseVisualStyleBackColor = true;
			this.MDBbutton.Click += new System.EventHandler(this.MDBbutton_Click);
			// 
			// CenterImageCheck
			// 
			this.CenterImageCheck.AutoSize = true;
			this.CenterImageCheck.Checked = true;
			this.CenterImageCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CenterImageCheck.Location = new System.Drawing.Point(25, 38);
			this.CenterImageCheck.Name = "CenterImageCheck";
			this.CenterImageCheck.Size = new System.Drawing.Size(113, 17);
			this.CenterImageCheck.TabIndex = 67;
			this.CenterImageCheck.Text = "DXF Center Image";
			this.CenterImageCheck.UseVisualStyleBackColor = true;
			this.CenterImageCheck.CheckedChanged += new System.EventHandler(this.ImportOptionCheck_CheckedChanged);
			// 
			// SortCheck
			// 
			this.SortCheck.AutoSize = true;
			this.SortCheck.Checked = true;
			this.SortCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.SortCheck.Location = new System.Drawing.Point(25, 19);
			this.SortCheck.Name = "SortCheck";
			this.SortCheck.Size = new System.Drawing.Size(84, 17);
			this.SortCheck.TabIndex = 66;
			this.SortCheck.Text = "Sort Vectors";
			this.SortCheck.UseVisualStyleBackColor = true;
			this.SortCheck.CheckedChanged += new System.EventHandler(this.SortCheck_CheckedChanged);
			this.SortCheck.CheckedChanged += new System.EventHandler(this.ImportOptionCheck_CheckedChanged);
			// 
			// InsertDXFButton
			// 
			this.InsertDXFButton.Location = new System.Drawing.Point(25, 379);
			this.InsertDXFButton.Name = "InsertDXFButton";
			this.InsertDXFButton.Size = new System.Drawing.Size(132, 30);
			this.InsertDXFButton.TabIndex = 68;
			this.InsertDXFButton.Text = "Insert DXF";
			this.InsertDXFButton.UseVisualStyleBackColor = true;
			this.InsertDXFButton.Click += new System.EventHandler(this.InsertDXFButton_Click);
			// 
			// DeleteLastJobCheck
			// 
			this.DeleteLastJobCheck.AutoSize = true;
			this.DeleteLastJobCheck.Location = new System.Drawing.Point(25, 76);
			this.DeleteLastJobCheck.Name = "DeleteLastJobCheck";
			this.DeleteLastJobCheck.Size = new System.Drawing.Size(100, 17);
			this.DeleteLastJobCheck.TabIndex = 69;
			this.DeleteLastJobCheck.Text = "Delete Last Job";
			this.DeleteLastJobCheck.UseVisualStyleBackColor = true;
			this.DeleteLastJobCheck.CheckedChanged += new System.EventHandler(this.DeleteLastJobCheck_CheckedChanged);
			// 
			// CopyLasButton
			// 
			this.CopyLasButton.Location = new System.Drawing.Point(25, 274);
			this.CopyLasButton.Name = "CopyLasButton";
			this.CopyLasButton.Size = new System.Drawing.Size(132, 30);
			this.CopyLasButton.TabIndex = 70;
			this.CopyLasButton.Text = "Copy Las File";
			this.CopyLasButton.UseVisualStyleBackColor = true;
			this.CopyLasButton.Click += new System.EventHandler(this.CopyLasButton_Click);
			// 
			// btnApplyLAS
			// 
			this.btnApplyLAS.Location = new System.Drawing.Point(25, 309);
			this.btnApplyLAS.Name = "btnApplyLAS";
			this.btnApplyLAS.Size = new System.Drawing.Size(132, 30);
			this.btnApplyLAS.TabIndex = 71;
			this.btnApplyLAS.Text = "Apply Las File";
			this.btnApplyLAS.UseVisualStyleBackColor = true;
			this.btnApplyLAS.Click += new System.EventHandler(this.btnApplyLAS_Click);
			// 
			// ImportPDFButton
			// 
			this.ImportPDFButton.Location = new System.Drawing.Point(25, 414);
			this.ImportPDFButton.Name = "ImportPDFButton";
			this.ImportPDFButton.Size = new System.Drawing.Size(132, 30);
			this.ImportPDFButton.TabIndex = 72;
			this.ImportPDFButton.Text = "Import PDF";
			this.ImportPDFButton.UseVisualStyleBackColor = true;
			this.ImportPDFButton.Click += new System.EventHandler(this.ImportPDFButton_Click);
			// 
			// InsertPDFButton
			// 
			this.InsertPDFButton.Location = new System.Drawing.Point(25, 449);
			this.InsertPDFButton.Name = "InsertPDFButton";
			this.InsertPDFButton.Size = new System.Drawing.Size(132, 30);
			this.InsertPDFButton.TabIndex = 73;
			this.InsertPDFButton.Text = "Insert PDF";
			this.InsertPDFButton.UseVisualStyleBackColor = true;
			this.InsertPDFButton.Click += new System.EventHandler(this.InsertPDFButton_Click);
			// 
			// StrokesAsVectorsCheck
			// 
			this.StrokesAsVectorsCheck.AutoSize = true;
			this.StrokesAsVectorsCheck.Location = new System.Drawing.Point(25, 57);
			this.StrokesAsVectorsCheck.Name = "StrokesAsVectorsCheck";
			this.StrokesAsVectorsCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StrokesAsVectorsCheck.Size = new System.Drawing.Size(154, 17);
			this.StrokesAsVectorsCheck.TabIndex = 74;
			this.StrokesAsVectorsCheck.Text = "PDF All Strokes As Vectors";
			this.StrokesAsVectorsCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.StrokesAsVectorsCheck.UseVisualStyleBackColor = true;
			this.StrokesAsVectorsCheck.CheckedChanged += new System.EventHandler(this.ImportOptionCheck_CheckedChanged);
			// 
			// ImportOptionsGroup
			// 
			this.ImportOptionsGroup.Controls.Add(this.StrokesAsVectorsCheck);
			this.ImportOptionsGroup.Controls.Add(this.CenterImageCheck);
			this.ImportOptionsGroup.Controls.Add(this.SortCheck);
			this.ImportOptionsGroup.Controls.Add(this.DeleteLastJobCheck);
			this.ImportOptionsGroup.Location = new System.Drawing.Point(182, 531);
			this.ImportOptionsGroup.Name = "ImportOptionsGroup";
			this.ImportOptionsGroup.Size = new System.Drawing.Size(309, 104);
			this.ImportOptionsGroup.TabIndex = 75;
			this.ImportOptionsGroup.TabStop = false;
			this.ImportOptionsGroup.Text = "Import Options";
			// 
			// PrinterCombo
			// 
			this.PrinterCombo.FormattingEnabled = true;
			this.PrinterCombo.Location = new System.Drawing.Point(25, 497);
			this.PrinterCombo.Name = "PrinterCombo";
			this.PrinterCombo.Size = new System.Drawing.Size(132, 21);
			this.PrinterCombo.TabIndex = 76;
			// 
			// Diagnostics
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(519, 689);
			this.Controls.Add(this.PrinterCombo);
			this.Controls.Add(this.InsertPDFButton);
			this.Controls.Add(this.ImportPDFButton);
			this.Controls.Add(this.btnApplyLAS);
			this.Controls.Add(this.CopyLasButton);
			this.Controls.Add(this.InsertDXFButton);
			this.Controls.Add(this.MDBbutton);
			this.Controls.Add(this.ImportDXFButton);
			this.Controls.Add(this.FindJobName);
			this.Controls.Add(this.PurgeButton);
			this.Controls.Add(this.EstimateButton);
			this.Controls.Add(this.HideUCPButton);
			this.Controls.Add(this.ShowUCPButton);
			this.Controls.Add(this.ResumeButton);
			this.Controls.Add(this.PauseButton);
			this.Controls.Add(this.StartButton);
			this.Controls.Add(this.UCPStatusLabel);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ImportOptionsGroup);
			this.Name = "Diagnostics";
			this.Text = "Remote Control Diagnostics";
			this.Load += new System.EventHandler(this.Diagnostics_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Diagnostics_FormClosing);

			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ImportOptionsGroup.ResumeLayout(false);
			this.ImportOptionsGroup.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
