/*
 * Drives a Pater Noster or carousel cabinet to a drawer over a serial port, exports Pater Noster
 * stock locations to an SDX text file, and finds, checks and audits stock locations through
 * ManageDataBase queries. Drive checks the drawer and box text, opens the port with settings
 * chosen by cabinet, writes the command frames, and closes the port again in every case. Carousel
 * frames end with a checksum from CarouselCRC. The location helpers share the drawer and box
 * limits held in the constants, and they report problems as message strings or message boxes, not
 * exceptions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Tools;
using Tools.CustomMessage;
using System.IO.Ports;
using System.Threading;

namespace Tools
{
    public class PaterNoster
    {
        /// <summary>
        /// Pater Noster drawers are numbered from 1 up to this limit, and each drawer has
        /// _MAX_BOXES boxes.
        /// </summary>
        private const byte _MAX_DRAWERS = 42;
        /// <summary>
        /// Upper drawer limit for carousel driving, and upper box limit in CheckNewCAStock.
        /// </summary>
        private const byte _MAX_CAROUSEL = 90;
        private const byte _MAX_BOXES = 12;
        /// <summary>
        /// Leading digit of every Pater Noster command frame and of Pater Noster location codes in
        /// the SDX export.
        /// </summary>
        private const string _IDX_PATERNOSTER = "2";
        /// <summary>
        /// Leading digit of location codes for every non-PT cabinet in the SDX export.
        /// </summary>
        private const string _IDX_CAROUSEL = "1";
        
        #region Drive Pater Noster or Carousel
        /// <summary>
        /// Returns true only when the port opened and every frame was written; every failure shows
        /// a message box and returns false.
        /// </summary>
        public static bool Drive(string l_cabinet, string x_drawer, string x_box,string x_port)
        {
            bool bRes = false;
            ushort drawIdx = _MAX_DRAWERS, boxIdx = _MAX_BOXES;

            // A failed parse leaves drawIdx at 0, so non-numeric text ends up in the final generic
            // message. For example, PT drawer 50 gets the Pater Noster message, and any cabinet's
            // drawer 91 gets the carousel message.
            if (!ushort.TryParse(x_drawer, out drawIdx) || (drawIdx < 1) || (l_cabinet == "PT" && drawIdx > _MAX_DRAWERS) || (drawIdx > _MAX_CAROUSEL))
            {
                // The PT test comes first because a PT drawer above 90 also fails the carousel
                // limit.
                if (l_cabinet == "PT" && drawIdx > _MAX_DRAWERS)
                    MessageBox.Show(string.Format("The drawer '{0}' is not compatible with the Pater Noster format (byte range = [1..{1}])", x_drawer, _MAX_DRAWERS), "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (drawIdx > _MAX_CAROUSEL)
                    MessageBox.Show(string.Format("The drawer '{0}' is not compatible with the Carousel format (byte range = [1..{1}])", x_drawer, _MAX_CAROUSEL), "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show("The drawer '" + x_drawer + "' is not compatible with the Pater Noster/Carousel format (byte type and range >= 1", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //  Box number is not mandatory for carousel driving but is for PT driving
            //
            if ((!ushort.TryParse(x_box, out boxIdx) || (boxIdx > _MAX_BOXES) || (boxIdx < 1)) && l_cabinet == "PT")
            {
                // For a non-PT cabinet a bad or empty box is ignored, since only the drawer goes
                // into the carousel frame.
                MessageBox.Show(string.Format("The box '{0}' is not compatible with the Pater Noster format (byte range = [1..{1}])", x_box, _MAX_BOXES), "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            //  Sequence to drive the pater noster
            //
            SerialPort serialPort;
            // PT uses 2400 baud with two stop bits; every other cabinet uses 115200 baud with one
            // stop bit, both 8 data bits and no parity.
            if (l_cabinet == "PT")
                serialPort = new SerialPort(x_port, 2400, Parity.None, 8, StopBits.Two);
            else
                serialPort = new SerialPort(x_port, 115200, Parity.None, 8, StopBits.One);
            // Any exception from Open or Write, such as a port already in use or an unknown port
            // name, falls into the catch.
            try
            {
                serialPort.Open();
                // The PT sequence sends the box frame ("L") and then the drawer frame ("A"), each
                // ending in ETX (0x03). It uses the text as typed, so "07" is sent as "07" and not
                // as "7".
                if (l_cabinet == "PT")
                {
                    string strCmdPT = _IDX_PATERNOSTER + "L" + x_box + "\x03";
                    serialPort.Write(strCmdPT);
                    // Pauses 200 ms so the two PT frames are not written back to back.
                    Thread.Sleep(200);
                    strCmdPT = _IDX_PATERNOSTER + "A" + x_drawer + "\x03";
                    serialPort.Write(strCmdPT);
                }
                else
                {
                    // The drawer becomes two uppercase hex digits, so drawer 10 gives "A0A". The
                    // checksum of that text, also two hex digits, and ETX follow it.
                    string strCmdCaro = "A" + drawIdx.ToString("X2");
                    strCmdCaro = strCmdCaro + (CarouselCRC(strCmdCaro)).ToString("X2") + "\x03";
                    serialPort.Write(strCmdCaro);
                }

                bRes = true;
            }
            catch
            {
                MessageBox.Show("The serial port '" + x_port + "' used to drive the Pater Noster / Carousel reports an error (already used or wrong port ?)", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the port whether the writes worked or failed; a port that never opened is
                // left alone.
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
            return bRes;
        }

        /// <summary>
        /// Folds each character into a running value: the character is XORed with the current
        /// value, and the new value is built from zero by XORing one fixed constant for each set
        /// bit of that result. Only the low 8 bits count, and every constant is below 256, so the
        /// result fits the two hex digits Drive writes. An empty string returns 0.
        /// </summary>
        private static int CarouselCRC(string x_str)
        {
            int crc = 0;
            for (int i = 0; i < x_str.Length; i++)
            {
                int bval = x_str[i] ^ crc;
                crc = 0;
                if ((bval & 0x01) == 0x01)
                {
                    crc = 94;
                }
                if ((bval & 0x02) == 0x02)
                {
                    crc = crc ^ 188;
                }
                if ((bval & 0x04) == 0x04)
                {
                    // Leading zeros do not make a C# integer literal octal, so 097, 035 and 070
                    // are plain decimal values.
                    crc = crc ^ 097;
                }
                if ((bval & 0x08) == 0x08)
                {
                    crc = crc ^ 194;
                }
                if ((bval & 0x10) == 0x10)
                {
                    crc = crc ^ 157;
                }
                if ((bval & 0x20) == 0x20)
                {
                    crc = crc ^ 035;
                }
                if ((bval & 0x40) == 0x40)
                {
                    crc = crc ^ 070;
                }
                if ((bval & 0x80) == 0x80)
                {
                    crc = crc ^ 140;
                }
            }
            return crc;
        }
        #endregion


        #region Export PaterNoster Index to SDX files
        /// <summary>
        /// Returns the path of the written file, or null when the user declines to overwrite an
        /// existing one.
        /// </summary>
        public static string ExportPaterNosterIndex(ManageDataBase x_db, string x_pn, string x_path = null)
        {
            string strCabinet = "PT";

            // For part numbers starting with "YEXT" the user may add a carousel cabinet. The
            // cabinet filter then becomes "PT|" plus the entered ID, for example "PT|CA_418_01",
            // and is passed as is to CreateCondition.
            if (x_pn.StartsWith("YEXT"))
            {
                if (MessageBox.Show("This is an external PN, do you want to associate a carousel stock list ?", "Export Pater Noster Index", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var strResInputBox = InputMessage.Show("Enter the Carousel Stock ID in Cabinet/Shelf (e.g. CA_418_01) for the stock reference(s) to be added :", "", "Add Carousel Stock", false);
                    var strResult = (strResInputBox == null) ? "" : strResInputBox.ToString();
                    if (strResult != "")
                        strCabinet = strCabinet + "|" + strResult;
                }
            }

            // With no path given, the file goes to an Export folder under the current working
            // directory, which is created if absent.
            if (String.IsNullOrEmpty(x_path))
                x_path = Directory.GetCurrentDirectory() + "\\Export";

            if (!Directory.Exists(x_path))
                System.IO.Directory.CreateDirectory(x_path);

            string strFileName = x_path + "\\PaterNoster.sdx";

            if (File.Exists(strFileName))
            {
                if (MessageBox.Show("'PaterNoster.sdx' already exists, do you want to overwrite it ?", "Export Pater Noster Index", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return null;
            }

            ManageDataBase db = x_db;
            // Joins Stock to PartNumber on "Part Number" to get each location's cabinet, drawer
            // and box with the part's case and value.
            DataTable dt = db.SendRequest(MySQLRequestCreator.SelectInMultitable(new Table[] { new Table() { TableName = "Stock", Columns = new Column[] { new Column() { Field = "Cabinet/Shelf" }, new Column() { Field = "Drawer" }, new Column() { Field = "Box" } } },
                                                               new Table() { TableName = "PartNumber", Columns = new Column[] { new Column() { Field = "Part Number" }, new Column() { Field = "Case" }, new Column() { Field = "Value" } } }
            }, new Association[] { new Association() { TableName1 = "Stock", TableName2 = "PartNumber", Field1 = "Part Number", Field2 = "Part Number" } },
                                                                                     MySQLRequestCreator.CreateCondition("Stock", "Cabinet/Shelf", strCabinet)), ManageDataBase.Access.Read);
            StringBuilder sb = new StringBuilder();
            // The header is a version line, a fixed date line and the number of data lines that
            // follow.
            sb.Append("@ VERSION 8.2.0" + "\r\n");
            sb.Append("03.01.2018" + "\r\n");
            sb.Append(dt.Rows.Count.ToString() + "\r\n");

            foreach (DataRow dr in dt.Rows)
            {
                string strPNLoc;
                // The location code is the cabinet digit, then the drawer and the box as two-digit
                // numbers. PT drawer 5 box 3 gives "20503", and a carousel drawer 12 box 7 gives
                // "11207". Empty or non-numeric Drawer or Box text makes int.Parse throw, and
                // nothing here catches it.
                if (dr["Cabinet/Shelf"].ToString() == "PT")
                    strPNLoc = _IDX_PATERNOSTER + int.Parse((string)dr["Drawer"]).ToString("00") + int.Parse((string)dr["Box"]).ToString("00");
                else
                    strPNLoc = _IDX_CAROUSEL + int.Parse((string)dr["Drawer"]).ToString("00") + int.Parse((string)dr["Box"]).ToString("00");

                // Part number, value and case are quoted; the location code and the fixed trailing
                // fields are not.
                string strLine = string.Format("\"{0}\",\"{1}\",\"{2}\",{3},F,1,1,10,0,0,\"\"\r\n", new object[] { dr["Part Number"], dr["Value"], dr["Case"], strPNLoc });
                sb.Append(strLine);
            }

            File.WriteAllText(strFileName, sb.ToString());

            return strFileName;
        }
        #endregion

        //  PaterNoster Stock Location management
        //
        #region PaterNoster Stock Location
        public enum CarouselSize { S90 =90, S66=66, S45=45 };
        

        /// <summary>
        /// Scans PT drawers 1 to 42 in order and returns {drawer, box} for the first free box. When
        /// every drawer holds 12 or more rows, it returns {"", null}.
        /// </summary>
        public static string[] getFirstEmptyPT(ManageDataBase x_db)
        {
            string[] strRes = new string[2];

            for (int i = 1; i <= _MAX_DRAWERS; i++)
            {
                DataTable dt = x_db.SendRequest(MySQLRequestCreator.SelectInTable("Stock", new string[] { "Box" },
                                                        MySQLRequestCreator.CreateCondition("Stock", new string[] { "Cabinet/Shelf=PT", string.Format("Drawer={0}", i) })), ManageDataBase.Access.Read);
                strRes[0] = i.ToString();
                switch (dt.Rows.Count)
                {
                    // A drawer with no stock rows yields box 1.
                    case 0:
                        strRes[1] = "1";
                        return strRes;

                    default:
                        // Drawers with 12 or more rows are skipped. Fewer rows mark at most 11
                        // boxes as used, so FindIndex always finds a free one. For example, used
                        // boxes 1, 2 and 4 give index 2, returned as box "3".
                        if (dt.Rows.Count < _MAX_BOXES)
                        {
                            bool[] tblBoxUsed = new bool[_MAX_BOXES];
                            foreach (DataRow dr in dt.Rows)
                            {
                                byte b = 0;
                                // Box text that does not parse or lies outside 1 to 12 is not
                                // marked, so that box still counts as free.
                                if (byte.TryParse((string)dr["Box"], out b))
                                {
                                    if ((b > 0) && (b <= _MAX_BOXES))
                                        tblBoxUsed[b - 1] = true;
                                }
                            }
                            strRes[1] = (Array.FindIndex<bool>(tblBoxUsed, (x_val) => x_val == false) + 1).ToString();
                            return strRes;
                        }
                        break;
                }
            }
            strRes[0] = "";
            return strRes;
        }

        /// <summary>
        /// Returns null when the location is valid and unused, otherwise a message for the user.
        /// Range checks run before any database lookup.
        /// </summary>
        public static string CheckNewPTStock(ManageDataBase x_db, string x_drawer, string x_box, string x_stockID)
        {
            string strRes = null;
            int iVal = 0;

            if (!int.TryParse(x_drawer, out iVal) || (iVal > _MAX_DRAWERS) || (iVal < 1))
            {
                strRes = string.Format("PT Stock Location drawer '{0}' is not within range [1..{1}] .\nPlease select a correct drawer location...", x_drawer, _MAX_DRAWERS);
                return strRes;
            }
            iVal = 0;
            if (!int.TryParse(x_box, out iVal) || (iVal > _MAX_BOXES) || (iVal < 1))
            {
                strRes = string.Format("PT Stock Location box '{0}' is not within range [1..{1}] .\nPlease select a correct box location...", x_box, _MAX_BOXES);
                return strRes;
            }
            string strID = "";
            // A nonzero result from GetStockIDNb counts as a clash, and the message quotes the ID
            // it returned.
            bool bTest = ManageStock.GetStockIDNb(x_db, x_stockID, "PT", x_drawer, x_box, out strID) == 0;
            if (!bTest)
                strRes = "Stock Location 'PT/" + x_drawer + "/" + x_box + "' for this PN located in PT also exists in PT for PN [" + strID + "].\nPlease select another PT location...";
            return strRes;
        }

        /// <summary>
        /// Same contract as CheckNewPTStock, but the drawer limit comes from the carousel size (66
        /// by default) and the box limit is 90. With S45, drawer 50 is rejected.
        /// </summary>
        public static string CheckNewCAStock(ManageDataBase x_db, string x_cabinet, string x_drawer, string x_box, string x_stockID, CarouselSize x_size = CarouselSize.S66)
        {
            string strRes = null;
            int iVal = 0;

            if (!int.TryParse(x_drawer, out iVal) || (iVal > (int)x_size) || (iVal < 1))
            {
                strRes = string.Format("CA Stock Location drawer '{0}' is not within range [1..{1}] .\nPlease select a correct drawer location...", x_drawer, (int)x_size);
                return strRes;
            }
            iVal = 0;
            if (!int.TryParse(x_box, out iVal) || (iVal > _MAX_CAROUSEL) || (iVal < 1))
            {
                strRes = string.Format("CA Stock Location box '{0}' is not within range [1..{1}] .\nPlease select a correct box location...", x_box, _MAX_CAROUSEL);
                return strRes;
            }
            string strID = "";
            bool bTest = ManageStock.GetStockIDNb(x_db, x_stockID, x_cabinet, x_drawer, x_box, out strID) == 0;
            if (!bTest)
                strRes = "Stock Location '"+ x_cabinet+ "/" + x_drawer + "/" + x_box + "' for this PN located in CA also exists in CA for PN [" + strID + "].\nPlease select another location...";

            return strRes;
        }

        /// <summary>
        /// Returns the first drawer of the named cabinet that has no stock rows at all, always
        /// paired with box "1". Partly used drawers are skipped. If none is empty, the drawer is ""
        /// and the box stays "1".
        /// </summary>
        public static string[] getFirstEmptyCA(ManageDataBase x_db, string x_cabinet, CarouselSize x_size = CarouselSize.S66)
        {
            string[] strRes = new string[2];
            strRes[1] = "1";

            for (int i = 1; i <= (int)x_size; i++)
            {
                DataTable dt = x_db.SendRequest(MySQLRequestCreator.SelectInTable("Stock", new string[] { "Box"}, 
                                                        MySQLRequestCreator.CreateCondition("Stock", new string[] { "Cabinet/Shelf=" + x_cabinet, string.Format("Drawer={0}", i) })), ManageDataBase.Access.Read);
                if (dt.Rows.Count == 0)
                {
                    strRes[0] = i.ToString();
                    return strRes;
                }
            }
            strRes[0] = "";
            return strRes;
        }

        /// <summary>
        /// Checks every PT stock row against GetStockIDNb and lists each clash in one message box,
        /// or shows a no-error summary. Returns true when no clash is found.
        /// </summary>
        public static bool CheckPTStockDoublon(ManageDataBase x_db)
        {
            DataTable dt = x_db.SendRequest(MySQLRequestCreator.SelectAllInTable("Stock", MySQLRequestCreator.CreateCondition("Stock", new string[] { "Cabinet/Shelf=PT" })), ManageDataBase.Access.Read);
            StringBuilder sb = new StringBuilder();

            int iErrCount = 0;
            foreach (DataRow dr in dt.Rows)
            {
                string strRes;
                // Drawer and Box must come back as strings and ID as an int, or these casts throw.
                string strDrawer = (string)dr["Drawer"];
                string strBox = (string)dr["Box"];
                int iStockID = (int)dr["ID"];

                if (ManageStock.GetStockIDNb(x_db, iStockID.ToString(), "PT", strDrawer, strBox, out strRes) > 0)
                {
                    iErrCount++;
                    sb.AppendLine("PN [" + (string)dr["Part Number"] + "] at PT/" + strDrawer + "/" + strBox + " same than PN [" + strRes + "]");
                }
            }
            if (iErrCount > 0)
                MessageBox.Show(sb.ToString(), string.Format("Error checking PT stock ({0} locations)", dt.Rows.Count));
            else
                MessageBox.Show(string.Format("No error found in PT stock locations ({0} locations found)", dt.Rows.Count), "checking PT stock");

            return iErrCount == 0;
        }
        #endregion
    }
}
