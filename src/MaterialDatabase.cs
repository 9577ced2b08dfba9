/*
 * Supplies the material and printing logic behind the test form. It fills the font and size combo
 * boxes and keeps references to them, validates material ID and thickness text, recognises
 * engravers by printer name prefix, and runs a test print. PrintJob validates its inputs, splits
 * the text into lines with ParseTestText, fills a settings buffer through GetMaterial, and lets
 * SelectMaterial write those settings into the printer's DEVMODE. It then prints with the font
 * picked in the combos, and pd_PrintPage lays out the lines page by page from the static
 * nCurrentLine. InitCBFont and InitCBPoint must run before PrintJob prints, since it reads both
 * combos.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace TorreMex
{
    class MaterialDatabase
    {
        /// <summary>
        /// Indexed by the size combo's SelectedIndex; InitCBPoint adds the items in this order, so
        /// the array and the combo must stay aligned.
        /// </summary>
        int[] nPointSizes = 
            { 
                6,7,8,9,10,11,12,13,14,16,18,20,24,28,32,36,40,48,54,60,66,72,80,88,96  // 25 items
            };
        /// <summary>
        /// Indexed by the font combo's SelectedIndex in the same way.
        /// </summary>
        string[] strTypeFaces = 
            { 
                "Arial", 
                "Arial Bold", 
                "Arial Italic", 
                "Century Schoolbook", 
                "Courier New", 
                "Comic Sans MS", 
                "Lucida Sans", 
                "Script MT Bold",
                "Times New Roman", 
                "WingDings" 
            };

        /// <summary>
        /// Static, so every instance shares it; it holds the next line to print across PrintPage
        /// calls and is reset by ParseTestText.
        /// </summary>
        static int nCurrentLine = 0;
        Font printFont;
        string [] strTestText;
        ComboBox cbFont;
        ComboBox cbPoint;

        /// <summary>
        /// Size in bytes of the buffer that GetMaterial fills; PrintJob allocates exactly this
        /// much.
        /// </summary>
        [DllImport("MaterialDB.dll")]
        public static extern int MatSettingsLen();
        [DllImport("MaterialDB.dll")]
        public static extern bool GetMaterial( int nMatID, int nLaserMode, int nThick, 
            IntPtr szEngName, IntPtr Settings );
        [DllImport("MaterialDB.dll")]
        public static extern bool SelectMaterial( IntPtr pSettings, IntPtr pDevMode );
        [DllImport("MaterialDB.dll")]
        public static extern bool SetEngraverMaterial(int nMatID, int nLaserMode, int nThick, 
            IntPtr szEngName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GlobalLock( IntPtr hMem );
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GlobalUnlock( IntPtr hMem );
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GlobalFree( IntPtr hMem );

        public void InitCBFont( ComboBox cbFt )
        {
            cbFont = cbFt;
            cbFont.Items.Clear();
            // GetUpperBound(0) is Length - 1, so all ten typefaces are added and Arial is
            // selected.
            for( int i = 0; i <= strTypeFaces.GetUpperBound(0); i++ )
                cbFont.Items.Add( strTypeFaces[i]);
            cbFont.SelectedIndex = 0;
        }

        public void InitCBPoint( ComboBox cbPt )
        {
            cbPoint = cbPt;
            cbPoint.Items.Clear();
            // All 25 sizes are added as text, and 6 is selected by default.
            for( int i = 0; i <= nPointSizes.GetUpperBound(0); i++ )
                cbPoint.Items.Add( nPointSizes[i].ToString());
            cbPoint.SelectedIndex = 0;
        }

        public bool PrintJob(string strTestText, string strMaterial, string strMatThickness, int nLaserMode, 
            PrintDialog dlgSettings )
        {
            bool bResult = false;

            int nID = GetMaterialID( strMaterial );
            int nThick = GetThickness(strMatThickness);
            if( nID > 0 && nThick > 0 )
            {
                if (ParseTestText(strTestText))
                {
                    PrintDocument pd = new PrintDocument();
                    pd.DocumentName = "Printer test";

                    short[] shValue = new short[1];
                    int nLen = dlgSettings.PrinterSettings.PrinterName.Length;
                    // NUL-terminated UTF-16 copy of the printer name, with 2 bytes per char plus 2
                    // for the zero short written after the last char.
                    IntPtr strUTF16 = Marshal.AllocHGlobal((IntPtr)(2 * (nLen + 1)));
                    char[] Value = dlgSettings.PrinterSettings.PrinterName.ToCharArray();
                    Marshal.Copy(Value, 0, strUTF16, nLen);
                    Marshal.Copy(shValue, 0, IntPtr.Add(strUTF16, 2 * nLen), 1);

                    
                    int nLenSettings = MatSettingsLen();
                    IntPtr Settings = Marshal.AllocHGlobal(nLenSettings);

                    // GetMaterial fills Settings for this ID, laser mode, thickness and printer;
                    // SelectMaterial then copies those settings into the locked DEVMODE.
                    if( GetMaterial( nID, nLaserMode, nThick,  strUTF16, Settings ) )
                    {
                        // GetHdevmode returns a global handle, which must be locked to get a
                        // pointer that SelectMaterial can write the material settings into. The
                        // modified DEVMODE is then handed back through SetHdevmode, which copies
                        // it, so the handle is freed.
                        IntPtr hDevMode = dlgSettings.PrinterSettings.GetHdevmode();
                        IntPtr pDevMode = GlobalLock(hDevMode);
                        bResult = SelectMaterial(Settings, pDevMode);
                        dlgSettings.PrinterSettings.SetHdevmode(hDevMode);
                        GlobalUnlock(hDevMode);
                        GlobalFree(hDevMode);
                    }
                    else
                    {
                        string strMsg = "Failed to get settings for material ";
                        strMsg += nID.ToString();
                        MessageBox.Show( strMsg, "Error", MessageBoxButtons.OK );
                    }

                    // Both unmanaged buffers are freed whether GetMaterial succeeded or not.
                    Marshal.FreeHGlobal( Settings );
                    Marshal.FreeHGlobal( strUTF16 );


                    // Printing happens only when SelectMaterial reported success; otherwise false
                    // is returned and nothing prints.
                    if (bResult)
                    {
                        // The document prints with the dialog's printer settings, which hold the
                        // material settings, using the font and size chosen in the combos.
                        pd.PrinterSettings = dlgSettings.PrinterSettings;

                        string strTypeFace = strTypeFaces[cbFont.SelectedIndex];
                        int nSize = nPointSizes[cbPoint.SelectedIndex];
                        printFont = new Font(strTypeFace, nSize);

                        pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
                        pd.Print();
                    }
                }
            }      
            return bResult;
        }

        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {  
            float linesPerPage = 0;
            float leftMargin = ev.MarginBounds.Left;
            float topMargin = ev.MarginBounds.Top;
            float currentY = topMargin;
            int nPrintCurLine = 0;
            // The cast truncates: a margin height of 900 with a font height of 18 gives 50 lines,
            // and with 17.5 it gives 51.
            linesPerPage = (int)(ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics));
            SolidBrush intensity = new SolidBrush(Color.Black);
            
            int nLineCount = strTestText.GetUpperBound(0) + 1;
            while (nPrintCurLine < linesPerPage && nCurrentLine < nLineCount )
            {
                ev.Graphics.DrawString( strTestText[nCurrentLine], printFont, intensity, 
                    leftMargin,  currentY, new StringFormat());

                currentY += printFont.GetHeight(ev.Graphics);
                nPrintCurLine++;
                nCurrentLine++;
            }            
            // HasMorePages makes PrintDocument call this handler again for the next page while
            // lines remain.
            if( nCurrentLine < nLineCount )
                ev.HasMorePages = true; 
            else
                ev.HasMorePages = false;
        }

        public bool ParseTestText( string strTemp )
        {
            // Empty text is rejected here, so both passes below produce at least one line.
            if (strTemp.Length == 0)
            {
                MessageBox.Show("No text for print test", "Error", MessageBoxButtons.OK );
                return false;
            }

            int nPos = 0;
            int nStrCount = 0;
            int nLen = strTemp.Length;

            // The first pass counts lines: each '\n' ends one, and text after the last '\n' adds
            // one more. A trailing '\n' adds no empty line because the loop stops once nPos
            // reaches the end, so "a\nb\n" gives 2 lines and "a\n\nb" gives 3 with an empty middle
            // one.
            do
            {
                int nEOL = strTemp.IndexOf( '\n', nPos );

                if (nEOL < 0) { nStrCount++; break; }
                            
                nStrCount++;
                nPos = nEOL + 1;
            } while (nPos < nLen);

            int nIndex = 0;
            strTestText = new string[nStrCount];

            nPos = 0;
            // The second pass fills the array with the same bounds; the '\n' is dropped, but a
            // '\r' before it stays at the end of its line.
            do
            {
                int nEOL = strTemp.IndexOf('\n', nPos);

                if (nEOL < 0)
                {
                    strTestText[nIndex++] = strTemp.Substring(nPos);
                    break;
                }

                strTestText[nIndex++] = strTemp.Substring(nPos, nEOL - nPos);
                nPos = nEOL + 1;
            } while (nPos < nLen);

            // Resets the shared page position so the next print starts from the first line.
            nCurrentLine = 0;
            return true;
        }

        /// <summary>
        /// Accepts 1 to 12000, with the units shown on the form as mils. Returns 0 after showing an
        /// error when the text is empty, starts with a non-digit, is no whole number, or falls out
        /// of range.
        /// </summary>
        public int GetThickness(string strMaterialThickness)
        {
            bool bGoodValue = true;
            int nThick = 0;
            // Requiring a leading digit rejects signs and leading spaces that TryParse would
            // accept; trailing spaces still pass TryParse.
            if (strMaterialThickness.Length == 0 || !Char.IsDigit(strMaterialThickness[0]))
                bGoodValue = false;
            else
            {
                if (!Int32.TryParse(strMaterialThickness, out nThick) || nThick <= 0 || nThick > 12000 )
                    bGoodValue = false;
            }

            if (!bGoodValue)
            {
                MessageBox.Show("Invalid material thickness", "Error", MessageBoxButtons.OK);
                return 0;
            }
            return nThick;
        }

        /// <summary>
        /// Accepts IDs from 1000 to 999999. Returns 0 after showing an error when the text is
        /// empty, starts with a non-digit, is no whole number, or falls out of range.
        /// </summary>
        public int GetMaterialID(string strMaterial)
        {
            bool bGoodValue = true;
            int nID = 0;
            // Same leading-digit check as GetThickness; "0999" parses to 999 and the range then
            // rejects it.
            if (strMaterial.Length == 0 || !Char.IsDigit(strMaterial[0]))
                bGoodValue = false;
            else
            {
                if (!Int32.TryParse(strMaterial, out nID) || nID < 1000 || nID > 999999 )
                    bGoodValue = false;
            }

            if (!bGoodValue)
            {
                MessageBox.Show("Invalid material ID value", "Error", MessageBoxButtons.OK);
                return 0;
            }
            return nID;
        }

        public bool isPELVEBEXPrinter(string strPrinter)
        {
            bool bPELVEBEXPrinter = false;
            // retrieve available printers, make sure it is a PELVEBEX 
            if (strPrinter.Length > 3)
            {
                // The name needs more than three characters, so a name of exactly "ILS" does not
                // match, and the prefix comparison is case-sensitive.
                string strTemp = strPrinter.Substring(0, 3);
                if (strTemp == "ILS" || strTemp == "PLS" || strTemp == "VLS" )
                    bPELVEBEXPrinter = true;
            }
            return bPELVEBEXPrinter;
        }
    }
}
