/*
 * Checks the stock window of a part number. It covers adding, editing and deleting stock places
 * through the window's insert form, the rules for Pater Noster places, the serial frames sent to
 * the storage machines and the Pater Noster index file. ShowStock and AddStock are the shared
 * route through the PN tab to that window and its form. Pty sets up a pseudo-terminal pair whose
 * far end a test reads to see the bytes the program sent. As elsewhere, dialogs are answered
 * before the click that raises them.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Stock locations, the Pater Noster index and the SM902 drive
    /// </summary>
    public class StockTests
    {
        /// <summary>Open the stock window of a PN from the PN tab, as "Show stock" does</summary>
        internal static PNStockView ShowStock(string x_strPN)
        {
            TabPage l_Tab = App.Tab("PN");
            // Filtering and then selecting by the Part Number column picks the one row that Show
            // stock opens the window for.
            App.Filter(l_Tab, "Part Number", x_strPN);
            App.Select(l_Tab, "Part Number", x_strPN);
            App.Click(l_Tab, "Show stock");
            return App.Window<PNStockView>();
        }

        /// <summary>Add a stock location through the window's insert form</summary>
        internal static void AddStock(PNStockView x_View, string x_strQty, string x_strCabinet, string x_strDrawer, string x_strBox)
        {
            // Quantity and place are typed into the Stock fields and the conditioning is always
            // reel; the 'New' confirmation is queued before Add is pressed.
            App.Click(x_View, "Add stock location");
            AddInDataBase l_Form = App.Window<AddInDataBase>();
            l_Form.SetValue("Stock", "Stock", x_strQty);
            l_Form.SetValue("Stock", "Cabinet/Shelf", x_strCabinet);
            l_Form.SetValue("Stock", "Drawer", x_strDrawer);
            l_Form.SetValue("Stock", "Box", x_strBox);
            l_Form.SetValue("Conditioning", "Conditioning", "reel");
            Ui.Click("New", "OK");
            App.Click(l_Form, "Add");
        }

        /// <summary>
        /// Adds a place holding 25, checks the list's width, edits the quantity to 20 and deletes
        /// the place.
        /// </summary>
        [Fact]
        public void AddEditAndDeleteStockLocations()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-STK-1");
                PNStockView l_View = ShowStock("PN-STK-1");
                AddStock(l_View, "25", "A1", "3", "2");
                // the list is drawn as wide as its visible columns, or as the window
                DataGridView l_Grid = Ui.All(l_View).OfType<DataGridView>().First(g => g.Columns.Contains("Cabinet/Shelf"));
                // Width the columns need: the visible column widths plus the row header column.
                // With 600 px of columns, 40 px of row headers and a window 500 px wide, the list
                // must be at least 476 px, which is the window less 24.
                int l_iColumns = l_Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width) + l_Grid.RowHeadersWidth;
                Assert.True(l_Grid.Width >= System.Math.Min(l_iColumns, l_View.Width - 24), $"list {l_Grid.Width} px, columns {l_iColumns} px");
                Assert.Equal("25", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-STK-1' AND `Cabinet/Shelf`='A1'"));
                // The form stores the conditioning by number, 2 for reel here, while the list
                // shows its name.
                Assert.Equal("2", Db.Scalar("SELECT `Conditioning` FROM `Stock` WHERE `Part Number`='PN-STK-1'"));
                Assert.Equal("reel", App.Rows(l_View, "Cabinet/Shelf").Rows[0]["Conditioning"]);

                // Edit and delete act on the row selected by its Cabinet/Shelf value.
                App.Select(l_View, "Cabinet/Shelf", "A1");
                App.Click(l_View, "Edit stock");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Stock", "Stock", "20");
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                Assert.Equal("20", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-STK-1' AND `Cabinet/Shelf`='A1'"));

                App.Select(l_View, "Cabinet/Shelf", "A1");
                Ui.Click("Delete", "Yes");
                App.Click(l_View, "Delete stock location");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `Stock` WHERE `Part Number`='PN-STK-1'"));
            });
        }

        /// <summary>
        /// Gets the first free Pater Noster place for one part, then tries to give a second part
        /// the same place and an out-of-range drawer, both refused. It then drives the machines
        /// over pseudo-terminals and exports the index.
        /// </summary>
        [Fact]
        public void PaterNosterPlacesAreCheckedDrivenAndExported()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // All PT stock is cleared so the first empty place can only be PT/1/1.
                Db.Exec("DELETE FROM `Stock` WHERE `Cabinet/Shelf`='PT'");
                PNTests.AddPN("PN-PT-1");
                PNTests.AddPN("PN-PT-2");
                PNStockView l_View = ShowStock("PN-PT-1");
                App.Click(l_View, "Add stock location");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Stock", "Stock", "100");
                Ui.Click("Get 1st Empty PT drawer/box", "OK");      // the first empty place: PT/1/1, in bulk
                App.Click(l_Form, "Get 1st empty PT...");
                // Getting a PT place also sets the conditioning to bulk.
                Assert.Equal("bulk", l_Form.GetValue("Conditioning", "Conditioning"));
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("1/1", Db.Scalar("SELECT CONCAT(`Drawer`, '/', `Box`) FROM `Stock` WHERE `Part Number`='PN-PT-1' AND `Cabinet/Shelf`='PT'"));

                // the place is taken, and a drawer out of the Pater Noster is refused
                App.CloseWindows();
                l_View = ShowStock("PN-PT-2");
                App.Click(l_View, "Add stock location");
                l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Stock", "Stock", "5");
                l_Form.SetValue("Stock", "Cabinet/Shelf", "PT");
                l_Form.SetValue("Stock", "Drawer", "1");
                l_Form.SetValue("Stock", "Box", "1");
                Ui.Click("Add/Modify stock", "OK");
                // PT/1/1 is now held by PN-PT-1, so this Add is refused with the message answered
                // above.
                App.Click(l_Form, "Add");
                l_Form.SetValue("Stock", "Drawer", "43");
                Ui.Click("Add/Modify stock", "OK");
                // Drawer 43 is refused too, and the count of 0 shows that neither attempt wrote a
                // row.
                App.Click(l_Form, "Add");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `Stock` WHERE `Part Number`='PN-PT-2'"));
                l_Form.SetValue("Stock", "Drawer", "2");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                // Drawer 2 with box 1 is free and is accepted.
                Assert.Equal("2/1", Db.Scalar("SELECT CONCAT(`Drawer`, '/', `Box`) FROM `Stock` WHERE `Part Number`='PN-PT-2'"));

                // the SM902 drive: the Pater Noster gets its box then its drawer on the port of EPDB_ini.json
                using (var l_Pty = new Pty("/tmp/epdb-ttyPT", 8))
                {
                    // The reader on the far end is already waiting when the button is pressed, and
                    // the program must write to this link as the port set in EPDB_ini.json.
                    App.Select(l_View, "Cabinet/Shelf", "PT");
                    App.Click(l_View, "SM902 Drive");
                    Assert.Equal("2L1\u00032A2\u0003", l_Pty.Read());
                }
                // a carousel gets its drawer in hexadecimal and the frame's CRC-8 (Maxim), on its own port
                Db.Exec("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`) VALUES ('PN-PT-2', 4, 'CA_418_01', '5', '1')");
                App.CloseWindows();
                l_View = ShowStock("PN-PT-2");
                using (var l_Pty = new Pty("/tmp/epdb-ttyCA", 6))
                {
                    App.Select(l_View, "Cabinet/Shelf", "CA_418_01");
                    App.Click(l_View, "SM902 Drive");
                    // This time the frame is six characters, five then ETX, and the Pty reads
                    // exactly six.
                    Assert.Equal("A0536\u0003", l_Pty.Read());
                }

                // the index of the Pater Noster
                string l_strIndex = App.RunDir + "\\Export\\PaterNoster.sdx";    // the working directory joined with backslashes
                // The old index is deleted so the lines read below come from this export.
                System.IO.File.Delete(l_strIndex);
                Ui.Click("PaterNoster Export", "OK");
                App.Click(l_View, "Export Pater Noster Idx");
                string[] l_astrLines = System.IO.File.ReadAllLines(l_strIndex);
                // Only the header, the third line and one record line of PN-PT-2 are checked.
                // Contains on the array needs a whole line to match exactly.
                Assert.Equal("@ VERSION 8.2.0", l_astrLines[0]);
                Assert.Equal("2", l_astrLines[2]);
                Assert.Contains("\"PN-PT-2\",\"10k\",\"R0603\",20201,F,1,1,10,0,0,\"\"", l_astrLines);
            });
        }

        /// <summary>
        /// Opens the preset file from the insert form, then checks that ticking On Order fills the
        /// fields from its presets and that the stored row keeps them.
        /// </summary>
        [Fact]
        public void OnOrderStockTakesThePresetsOfStockIni()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-OO-1");
                PNStockView l_View = ShowStock("PN-OO-1");
                App.Click(l_View, "Add stock location");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                // notepad.log is deleted so the log read next holds only what this click wrote.
                System.IO.File.Delete(System.IO.Path.Combine(App.RunDir, "notepad.log"));
                App.Click(l_Form, "Edit 'On Order' Preset");
                Assert.EndsWith("StockIni.json", MPNCaseTests.Log("notepad.log").Trim());     // Mono's parsing of the arguments drops the joining backslash

                // StockIni.json: distributor Farnell, user admin, in reels
                l_Form.SetValue("Stock", "On Order", "1");
                // Setting On Order to 1 fills Drawer, Box and Conditioning with the preset
                // distributor, user and conditioning.
                Assert.Equal("Farnell|admin|reel", l_Form.GetValue("Stock", "Drawer") + "|" + l_Form.GetValue("Stock", "Box") + "|" + l_Form.GetValue("Conditioning", "Conditioning"));
                l_Form.SetValue("Stock", "Stock", "1000");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                // The stored row has On Order true, Drawer Farnell and conditioning 2, the number
                // reel is stored as.
                Assert.Equal("True|Farnell|2", Db.Scalar("SELECT CONCAT_WS('|', IF(`On Order`, 'True', 'False'), `Drawer`, `Conditioning`) FROM `Stock` WHERE `Part Number`='PN-OO-1'"));
            });
        }

        /// <summary>
        /// Inserts two PT rows at the same place 39/9 directly. The check must name the second part
        /// number against the first, and the rows are deleted afterwards.
        /// </summary>
        [Fact]
        public void PaterNosterDoublesAreReported()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                Db.Exec("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`) VALUES ('PN-DBL-1', 1, 'PT', '39', '9'), ('PN-DBL-2', 1, 'PT', '39', '9')");
                Ui.Expect(f => f.Text.StartsWith("Error checking PT stock") && Ui.Describe(f).Contains("PN [PN-DBL-2] at PT/39/9 same than PN [PN-DBL-1]"), f => Ui.Button(f, "OK").PerformClick());
                App.Click(App.Tab("Admin"), "Check Pater Noster Doubles");
                App.Tab("PN");
                Db.Exec("DELETE FROM `Stock` WHERE `Part Number` LIKE 'PN-DBL-%'");
            });
        }

        /// <summary>A pseudo-terminal pair made by socat, standing for the serial line of a storage machine: the program opens one end, the test reads the other</summary>
        internal class Pty : System.IDisposable
        {
            /// <summary>
            /// The socat process that holds both pseudo-terminals open for the life of the object.
            /// </summary>
            private readonly System.Diagnostics.Process m_Socat;
            /// <summary>
            /// The reader of the far end, whose standard output receives the bytes written on the
            /// first link.
            /// </summary>
            private readonly System.Diagnostics.Process m_Read;

            /// <summary>A socat pair of pseudo-terminals, whose other end is read from before the program writes</summary>
            public Pty(string x_strPort, int x_iCount)
            {
                // The program opens x_strPort and the test reads the .end link, and socat copies
                // what is written on one to the other.
                string l_strEnd = x_strPort + ".end";
                System.IO.File.Delete(x_strPort);       // the links a killed socat left
                System.IO.File.Delete(l_strEnd);
                m_Socat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("socat", $"pty,raw,echo=0,link={x_strPort} pty,raw,echo=0,link={l_strEnd}") { UseShellExecute = false });
                // Waits up to 50 × 100 ms, that is 5 s, for socat to create both links, and goes
                // on after that whether or not they exist.
                for (int i = 0; i < 50 && !(System.IO.File.Exists(x_strPort) && System.IO.File.Exists(l_strEnd)); i++)
                    System.Threading.Thread.Sleep(100);
                // The reader starts before the program writes, so no byte is lost. head stops
                // after x_iCount bytes, and timeout ends it after 10 s if fewer arrive.
                m_Read = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("timeout", $"10 head -c {x_iCount} {l_strEnd}") { UseShellExecute = false, RedirectStandardOutput = true });
            }

            /// <summary>The bytes that came to the other end</summary>
            public string Read()
            {
                // ReadToEnd returns once head has exited, either at the count or at the timeout,
                // so too few bytes show up as a shorter string that fails the assert.
                string l_strRead = m_Read.StandardOutput.ReadToEnd();
                m_Read.WaitForExit();
                return l_strRead;
            }

            public void Dispose()
            {
                // Killing socat closes the pseudo-terminals, and WaitForExit lets it end before
                // the links are made again.
                m_Socat.Kill();
                m_Socat.WaitForExit();
            }
        }
    }
}
