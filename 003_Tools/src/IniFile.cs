/*
 * Reads application settings from JSON files beside the executable into plain property classes
 * using Newtonsoft.Json, and opens the stock settings file in Notepad for hand editing.
 * GetIniParams looks first in the parent of the executable's folder and falls back to the
 * executable's own folder, while GetStockIniParams looks only in the executable's folder. Both
 * methods show errors in a message box instead of throwing the exceptions they catch, and return a
 * bool. The ref argument is left as passed in when reading or parsing throws.
 */
using System.IO;
using System.Drawing.Printing;

using System.Windows.Forms;
using Newtonsoft.Json;

namespace Tools
{
    public class IniFile
    {

        /// <summary>
        /// Hardware and Path have no initializers, so a JSON document without those keys leaves
        /// them null after deserialization.
        /// </summary>
        public class IniParameters
        {
            // inner params
            public HardwareDesc Hardware { get; set; }
            public PathDesc Path { get; set; }
        }

        public class HardwareDesc
        {
            /// <summary>
            /// Newtonsoft.Json builds the object through its default constructor, so these initial
            /// values remain for any key the JSON omits.
            /// </summary>
            public bool SM902driveEnable { get; set; } = false;
            public string SM902PTdrivePort { get; set; } = "COM1";
            public string SM902CAdrivePort { get; set; } = "COM1";
        }
        public class PathDesc
        {
            public string CadenceInstallDir { get; set; } = "";
            public string Allegro { get; set; } = "";
            public string AllegroViewer { get; set; } = "";
            public int ProtectDelay { get; set; } = 500;
        }
        public static bool GetIniParams(ref IniParameters x_param)
        {
            bool val = false;

            // With the executable at C:\App\bin\x.exe, the first candidate is in C:\App and the
            // fallback below is in C:\App\bin.
            string T_deptIniFile = Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName + @"\EPDB_ini.json";

            if (!File.Exists(T_deptIniFile))
            {
                // The fallback path is not checked; if it is also missing, ReadAllText throws
                // FileNotFoundException, which the IOException handler below catches.
                T_deptIniFile = Directory.GetParent(Application.ExecutablePath).FullName + @"\EPDB_ini.json";

            }

            try
            {
                // Any exception other than the three caught below propagates to the caller.
                x_param = JsonConvert.DeserializeObject<IniParameters>(File.ReadAllText(T_deptIniFile));

                val = true;
            }

            catch (JsonException x_SER_Exception)
            {
                MessageBox.Show(x_SER_Exception.Message, x_SER_Exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException x_IO_Exception)
            {
                MessageBox.Show(x_IO_Exception.Message, x_IO_Exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.UnauthorizedAccessException x_UA_Exception)
            {
                MessageBox.Show(x_UA_Exception.Message, x_UA_Exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // True only when deserialization completed without a caught exception.
            return val;
        }

        public static void OpenFileStockIniParams()
        {
            try
            {
                // Starts Notepad with the settings path as its argument and returns at once
                // without waiting for the editor to close.
                System.Diagnostics.Process.Start("notepad.exe", Directory.GetParent(Application.ExecutablePath).FullName + @"\StockIni.json");
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("'StockIni.json' File not found in application directory", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        public class StockIniParameters
        {
            public string Distributor { get; set; } = "";
            public string User { get; set; } = "";
            public string Conditioning { get; set; } = "";
            public string PCBAprod { get; set; } = "";
        }
        public static bool GetStockIniParams(ref StockIniParameters x_param)
        {
            bool val = false;

            string T_deptIniFile = Directory.GetParent(Application.ExecutablePath).FullName + @"\StockIni.json";

            if (!File.Exists(T_deptIniFile))
            {
                // A missing file shows an error yet returns true with x_param unchanged, so the
                // caller carries on with the object it passed in.
                MessageBox.Show("'" + T_deptIniFile + "' doesn't exist, Stock Initialization fields set to empty ", "Stock Initialization file load", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else
            {
                try
                {
                    // Only JsonException is caught here; read errors such as a locked file
                    // propagate, unlike in GetIniParams.
                    x_param = JsonConvert.DeserializeObject<StockIniParameters>(File.ReadAllText(T_deptIniFile));
                    val = true;
                }

                catch (JsonException x_SER_Exception)
                {
                    MessageBox.Show(x_SER_Exception.Message, x_SER_Exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return val;

        }
    }
}
