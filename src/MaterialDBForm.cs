/*
 * Drives a test form that pushes material settings to an engraver. On load it builds the engraver
 * list from installed printers, then the laser, font and size lists, and keeps one
 * MaterialDatabase instance that the list setup and both buttons share. Test Engraver Setup
 * validates the material ID and thickness through that instance and passes them, with the laser
 * mode and a NUL-terminated UTF-16 copy of the engraver name, to SetEngraverMaterial. Test Print
 * hands the same inputs and the text box contents to MaterialDatabase.PrintJob, along with the
 * printer picked in a print dialog. The laser list depends on the engraver recorded in
 * strSelEngraver.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace TorreMex
{
    public partial class MaterialDBForm : Form
    {
        private const string strCO2_106 = "CO2 10.6 um";
        private const string strFiber = "Fiber 1.06 um";
        private const string strCO2_93 = "CO2 9.3 um";

        /// <summary>
        /// Returns 0 on failure; otherwise it returns the material ID the engraver was set to,
        /// which the caller compares with the ID it asked for.
        /// </summary>
        [DllImport("MaterialDB.dll")]
        public static extern int SetEngraverMaterial(int nMatID, int nLaserMode, int nThick,
            IntPtr szEngName);

        MaterialDatabase MD = null;
        /// <summary>
        /// Starts empty, so the first selection is treated as a change from an engraver without
        /// "MW".
        /// </summary>
        string strSelEngraver = "";

        public MaterialDBForm()
        {
            InitializeComponent();
        }

        private void MaterialDBForm_Load(object sender, EventArgs e)
        {
            MD = new MaterialDatabase();

            // Selecting the first engraver here raises SelectedIndexChanged, which records
            // strSelEngraver, so the laser list built next matches that engraver.
            InitEngraverCombo();
            InitLaserCombo();

            InitFontCombo();
            InitPointCombo();
        }

        private void InitFontCombo()
        {
            MD.InitCBFont(cbFont);
        }

        private void InitPointCombo()
        {
            MD.InitCBPoint(cbPoint);
        }

        private void InitEngraverCombo()
        {
            EngraverCombo.Items.Clear();

            // first pass install all PELVEBEX engravers
            foreach (String strPrinter in PrinterSettings.InstalledPrinters)
            {
                // Engravers with a recognised prefix are listed first, so index 0, selected below,
                // is one of them whenever any is installed.
                if (MD.isPELVEBEXPrinter(strPrinter))
                    EngraverCombo.Items.Add(strPrinter);
            }

            // 2nd pass install all other printers
            foreach (String strPrinter in PrinterSettings.InstalledPrinters)
            {
                if (!MD.isPELVEBEXPrinter(strPrinter))
                    EngraverCombo.Items.Add(strPrinter);
            }

            // If no printer is installed the list is empty and nothing is selected.
            if (EngraverCombo.Items.Count > 0)
                EngraverCombo.SelectedIndex = 0;
        }

        private void InitLaserCombo()
        {
            LaserCombo.Items.Clear();
            LaserCombo.Items.Add(strCO2_106);
            // "MW" anywhere past the first character adds the fiber entry between the two CO2
            // entries; at position 0 it does not count, since IndexOf returns 0 there.
            if (strSelEngraver.IndexOf("MW") > 0)
                LaserCombo.Items.Add(strFiber);
            LaserCombo.Items.Add(strCO2_93);
            LaserCombo.SelectedIndex = 0;
        }

        private void TestEngraverButton_Click(object sender, EventArgs e)
        {
            String strEngraver;
            int nReturnCode = 0;
           
            int nSelEngraver = EngraverCombo.SelectedIndex;
            if (nSelEngraver < 0)
            {
                MessageBox.Show("No engraver selected", "Error", MessageBoxButtons.OK);
                return;
            }

            strEngraver = EngraverCombo.Items[nSelEngraver].ToString();
            
            // store in unmanaged memory so driver can see it
            int nLen = strEngraver.Length;
            // Two bytes per UTF-16 char plus two for the terminator: a 3-char name such as "VLS"
            // takes 8 bytes, with the zero short written at offset 6.
            IntPtr EngName = Marshal.AllocHGlobal((IntPtr)((nLen + 1) * 2));
            char[] Value = strEngraver.ToCharArray();
            Marshal.Copy(Value, 0, EngName, nLen);
            short[] shValue = new short[1];
            Marshal.Copy(shValue, 0, IntPtr.Add(EngName, 2 * nLen), 1);

            String strMaterial = MaterialTextBox.Text;
            String strThickness = MaterialThicknessTextBox.Text;

            int nLaserMode = 0;
            int nSelLaser = LaserCombo.SelectedIndex;
            // Index 0, the 10.6 um entry, leaves mode 0; any other entry gives 2 if it starts with
            // "CO2", else 1. With the fiber entry present, index 1 gives 1 and index 2 gives 2;
            // without it, index 1 is the 9.3 um entry and gives 2.
            if (nSelLaser > 0)
            {
                String strLaser = LaserCombo.Items[nSelLaser].ToString();
                nLaserMode = strLaser.Substring(0, 3) == "CO2" ? 2 : 1;
            }

            // Both validators run even if the first fails, so bad text in both boxes shows two
            // errors; each returns 0 on bad input, which skips the driver call.
            int nMatThickness = MD.GetThickness(strThickness);
            int nMaterialID = MD.GetMaterialID(strMaterial);

            if (nMatThickness > 0 && nMaterialID > 0)
            {
                nReturnCode = SetEngraverMaterial(nMaterialID, nLaserMode, nMatThickness, EngName);
                if (nReturnCode == 0)
                {
                    String strMsg = "Failed to set ";
                    strMsg += strEngraver;
                    strMsg += " for material ";
                    strMsg += nMaterialID.ToString();
                    MessageBox.Show(strMsg, "Error", MessageBoxButtons.OK);
                }
                else if (nReturnCode != nMaterialID)
                {
                    String strMsg = "Legacy material ID ";
                    strMsg += nMaterialID.ToString();
                    strMsg += " changed to ";
                    strMsg += nReturnCode.ToString();
                    strMsg += " thickness set to ";
                    strMsg += nMatThickness.ToString();
                    strMsg += " mils.";
                    MessageBox.Show(strMsg, "Success", MessageBoxButtons.OK);
                }
            }

            Marshal.FreeHGlobal(EngName);

            // nReturnCode stays 0 when validation failed, so this message shows only when the
            // driver confirmed the exact requested ID.
            if (nReturnCode == nMaterialID && nMaterialID > 0)
            {
                String strMsg = "Engraver ";
                strMsg += strEngraver;
                strMsg += " set to material ";
                strMsg += nMaterialID.ToString();
                strMsg += " thickness ";
                strMsg += nMatThickness.ToString();
                strMsg += " mils.";
                MessageBox.Show(strMsg, "Success", MessageBoxButtons.OK);
            }
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            PrintDialog dlgSettings = new PrintDialog();


            if (dlgSettings.ShowDialog() == DialogResult.OK)
            {
                string strMat = MaterialTextBox.Text;
                string strThickness = MaterialThicknessTextBox.Text;
                string strTestText = tbPrintText.Text;

                int nLaserMode = 0;
                int nSelLaser = LaserCombo.SelectedIndex;
                if (nSelLaser > 0)
                {
                    String strLaser = LaserCombo.Items[nSelLaser].ToString();
                    nLaserMode = strLaser.Substring(0, 3) == "CO2" ? 2 : 1;
                }

                MD.PrintJob(strTestText, strMat, strThickness, nLaserMode, dlgSettings);
            }
        }

        private void EngraverCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            String strLastSelEngraver = strSelEngraver;
            int nSelEngraver = EngraverCombo.SelectedIndex;
            strSelEngraver = EngraverCombo.Items[nSelEngraver].ToString();
        
            bool bLastFiberCap = strLastSelEngraver.IndexOf("MW") > 0;
            bool bSelEngraverFiber = strSelEngraver.IndexOf("MW") > 0;

            // The laser list is rebuilt only when "MW" support flips, so the laser choice survives
            // a switch between two engravers of the same kind.
            if (bLastFiberCap != bSelEngraverFiber)
                InitLaserCombo();
        }
    }
}
