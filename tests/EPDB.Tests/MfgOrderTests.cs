/*
 * Drives the manufacturing-order window from start to finish on the UI thread. Each test seeds a
 * board, a part number, a two-reference BOM and a stock row of 50 straight into the database. It
 * then opens the orders window from the PCBA tab and clicks through orders, delivery notes,
 * preparations, exports and returns, checking database rows and written files after each step. The
 * helpers chain as OpenOrders, NewOrder, AddDN and then SendAllTheStock, and each relies on the
 * window the previous one left open. Dialog answers are registered with Ui.Click, Ui.Input or
 * Ui.FileDialog before the App.Click that raises them, and each test uses its own board and PN so
 * rows from other tests don't shift its counts.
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
    /// Manufacturing orders, delivery notes, preparation and returns
    /// </summary>
    public class MfgOrderTests
    {
        /// <summary>A board with a BOM of two references of a PN that has 50 in stock, and its order window opened from the PCBA tab</summary>
        internal static ManufacturingOrder OpenOrders(string x_strPCB, string x_strPN)
        {
            // The rows are written before the tab is selected, so SelectPCBA's filter can find the
            // new board in the grid.
            PCBATests.NewPCBA(x_strPCB);
            PNTests.AddPN(x_strPN);
            // Two references of one PN make a need of 2 per board, which the order views multiply
            // by the board quantity: 3 boards give 6.
            PCBATests.NewBOM(x_strPCB, x_strPN, "R1", "R2");
            // One stock row of 50 at A1: the preparation tests expect 50 − 6 = 44 left, or 0 when
            // all of it is taken.
            Db.Exec($"INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`) VALUES ('{x_strPN}', 50, 'A1', '1', '1')");
            TabPage l_Tab = PCBATests.SelectPCBA(x_strPCB);
            App.Click(l_Tab, "Manufacturing order");
            // The window opened by the click, fetched with its type so the tests can read its
            // fields and grids.
            return App.Window<ManufacturingOrder>();
        }

        /// <summary>"New Order" for that many boards, made by the seeded manufacturer</summary>
        internal static string NewOrder(ManufacturingOrder x_Window, string x_strPCB, string x_strQty)
        {
            App.Click(x_Window, "New Order");
            AddInDataBase l_Form = App.Window<AddInDataBase>();
            // The quantity goes in as text, as a user would type it into the form.
            l_Form.SetValue("MFGorder", "Boards Qty", x_strQty);
            l_Form.SetValue("Manufacturer", "MFG Name", "Assembly House");
            // The confirmation titled "New" is answered before Add raises it, or the click would
            // block on the message box.
            Ui.Click("New", "OK");
            App.Click(l_Form, "Add");
            // The new order is taken as the highest order number of the board, which only holds
            // because each test uses a board of its own.
            return Db.Scalar($"SELECT MAX(`MFG Order`) FROM `MFGorder` WHERE `PCBA`='{x_strPCB}'");
        }

        /// <summary>"Add DN" to the selected order, a Pater Noster preparation or not: the new DN is selected</summary>
        internal static string AddDN(ManufacturingOrder x_Window, bool x_bToPT = false)
        {
            // The answers follow the order of the prompts: first the New DN confirmation, then the
            // Pater Noster question, answered Yes only when x_bToPT is set.
            Ui.Click("New DN", "OK");
            Ui.Click("Add DN", x_bToPT ? "Yes" : "No");
            App.Click(x_Window, "Add DN");
            // Adding a DN selects it in the window, so SelectedDN is the new DN's number that the
            // tests use in their queries.
            return x_Window.SelectedDN;
        }

        /// <summary>The cells of the first sheet of a workbook, joined by '|'</summary>
        internal static string Cells(string x_strBook) => string.Join("|", new ClosedXML.Excel.XLWorkbook(x_strBook).Worksheet(1).CellsUsed().Select(c => c.GetString()));

        [Fact]
        public void OrdersAndDeliveryNotes()
        {
            // Every step runs inside Ui.Run, and each one depends on the window state that the
            // step before left.
            Ui.Run(() =>
            {
                // The main form is fetched first so it exists before its PCBA tab is looked up.
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0003_01_01A", "PN-ORD-1");
                string l_strOrder = NewOrder(l_Window, "JALVEVIK0003_01_01A", "3");
                Assert.Equal("3", Db.Scalar($"SELECT `Boards Qty` FROM `MFGorder` WHERE `MFG Order`={l_strOrder}"));
                // The manufacturer picked by name in NewOrder is stored as MFG ID 1.
                Assert.Equal("1", Db.Scalar($"SELECT `MFG ID` FROM `MFGorder` WHERE `MFG Order`={l_strOrder}"));

                // modified with its offer, which the desktop opens
                string l_strOffer = System.IO.Path.Combine(App.RunDir, "offer.pdf");
                // A bare PDF header is enough to give the offer link a file that exists.
                System.IO.File.WriteAllText(l_strOffer, "%PDF-1.4");
                App.Click(l_Window, "Modify Order");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("MFGorder", "Offer link", l_strOffer);
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                Assert.Equal(l_strOffer, Db.Scalar($"SELECT `Offer link` FROM `MFGorder` WHERE `MFG Order`={l_strOrder}"));
                // Calling Desktop with no argument comes before the click that opens the offer;
                // the call with the path afterwards returns what was handed over, which must
                // contain the offer path.
                App.Desktop();
                App.Click(l_Window, "View Offer");
                Assert.Contains(l_strOffer, App.Desktop(l_strOffer));

                // The default answer No stores ToPT as False.
                string l_strDN = AddDN(l_Window);      // not a Pater Noster preparation
                Assert.Equal(l_strDN, Db.Scalar($"SELECT MAX(`DN N°`) FROM `BL` WHERE `MFG Order`={l_strOrder}"));
                Assert.Equal("False", Db.Scalar($"SELECT `ToPT` FROM `BL` WHERE `DN N°`={l_strDN}"));
                // The first row's required quantity: 3 boards × 2 references = 6.
                Assert.Equal("6", App.Rows(l_Window, "Required Qty").Rows[0]["Required Qty"].ToString());     // 3 boards × 2 references

                // The remark is the text answer to the prompt that Edit DN raises, titled "Add
                // DN".
                Ui.Input("Add DN", "first batch");
                App.Click(l_Window, "Edit DN");
                Assert.Equal("first batch", Db.Scalar($"SELECT `Remark` FROM `BL` WHERE `DN N°`={l_strDN}"));

                // an order with a delivery note isn't deleted; a DN with nothing prepared isn't sent
                Ui.Click("Delete order", "OK");
                // The order still has a DN, so deletion is refused and OK closes the message; the
                // order row stays and is deleted below only after its DN.
                App.Click(l_Window, "Delete Order");
                Ui.Click("Error Send Delivery Note", "OK");
                // Nothing is prepared yet, so sending ends on the error message and Sent stays
                // False.
                App.Click(l_Window, "Send DN");
                Assert.Equal("False", Db.Scalar($"SELECT `Sent` FROM `BL` WHERE `DN N°`={l_strDN}"));

                Ui.Click("Delete", "OK");
                // Deleting the only DN leaves the order with no BL rows, which lets the second
                // Delete Order go through.
                App.Click(l_Window, "Delete DN");
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `BL` WHERE `MFG Order`={l_strOrder}"));
                Ui.Click("Delete order", "OK");
                App.Click(l_Window, "Delete Order");
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `MFGorder` WHERE `MFG Order`={l_strOrder}"));
            });
        }

        [Fact]
        public void PreparedPNsLeaveTheStockAndTheDeliveryNoteIsSent()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0004_01_01A", "PN-ORD-2");
                string l_strOrder = NewOrder(l_Window, "JALVEVIK0004_01_01A", "3");
                string l_strDN = AddDN(l_Window);

                // the preparation takes just the required quantity out of the stock
                App.Select(l_Window, "Part Number", "PN-ORD-2");
                // Opens PNCheckBox for the PN selected in the grid just above.
                App.Click(l_Window, "Check prepared PNs");
                PNCheckBox l_Check = App.Window<PNCheckBox>();
                // "Get just" takes only the required 6, whereas "Get all" in SendAllTheStock takes
                // the whole stock row.
                App.Click(l_Check, "Get just");
                App.Click(l_Check, "OK");
                Assert.Equal("6", Db.Scalar($"SELECT `Delivered Qty` FROM `BOMorder` WHERE `DN N°`={l_strDN} AND `PN`='PN-ORD-2'"));
                // 50 in stock − 6 delivered = 44 left at A1.
                Assert.Equal("44", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-ORD-2'"));

                // sent: the delivery note workbook with its placeholders filled, then the DN marked sent
                string l_strBook = System.IO.Path.Combine(App.RunDir, "dn.xlsx");
                // The old workbook is deleted first, so the checks below can only pass on a file
                // written by this send.
                System.IO.File.Delete(l_strBook);
                Ui.FileDialog(l_strBook);
                App.Click(l_Window, "Send DN");
                // ChangeExtension gives dn.pdf next to dn.xlsx; its content must start with the
                // PDF signature.
                Assert.StartsWith("%PDF", System.IO.File.ReadAllText(System.IO.Path.ChangeExtension(l_strBook, ".pdf")));   // its PDF copy beside it
                Assert.Equal("True", Db.Scalar($"SELECT `Sent` FROM `BL` WHERE `DN N°`={l_strDN}"));
                // Sending stamps an emission date on the DN.
                Assert.NotEqual("", Db.Scalar($"SELECT `Emission Date` FROM `BL` WHERE `DN N°`={l_strDN}"));
                string l_strCells = Cells(l_strBook);
                Assert.Contains("JALVEVIK0004_01_01A", l_strCells);
                // The order number, the "DN" label and the DN number sit in adjacent used cells,
                // so they join with '|' in that order.
                Assert.Contains(l_strOrder + "|DN|" + l_strDN, l_strCells);
                // The PN, its delivered 6 and a description cell follow each other in the line of
                // the prepared part.
                Assert.Contains("PN-ORD-2|6|Resistor 10k PN-ORD-2", l_strCells);

                // and set back to not sent
                Ui.Click("Reset DN", "OK");
                // "UnSend DN" asks for confirmation under the title "Reset DN" and then clears
                // Sent.
                App.Click(l_Window, "UnSend DN");
                Assert.Equal("False", Db.Scalar($"SELECT `Sent` FROM `BL` WHERE `DN N°`={l_strDN}"));
            });
        }

        [Fact]
        public void StockViewOfABoardSumsItsStockAndPrintsTheView()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PCBATests.NewPCBA("JALVEVIK0006_01_01A");
                PNTests.AddPN("PN-SV-1");
                PCBATests.NewBOM("JALVEVIK0006_01_01A", "PN-SV-1", "R1", "R2");
                // Two stock rows of one PN, 5 at A1 and 3 at the Pater Noster place PT, which the
                // view adds up.
                Db.Exec("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`) VALUES ('PN-SV-1', 5, 'A1', '1', '1'), ('PN-SV-1', 3, 'PT', '40', '12')");
                TabPage l_Tab = PCBATests.SelectPCBA("JALVEVIK0006_01_01A");
                App.Click(l_Tab, "Stock view");
                PCBAStockDetails l_Stock = App.Window<PCBAStockDetails>();
                DataRow l_Row = App.Rows(l_Stock, "Remaining Stock Qty").Rows[0];
                // One board: stock 5 + 3 = 8, required 2 references × 1 board = 2, remaining 8 − 2
                // = 6.
                Assert.Equal("8|2|6", $"{l_Row["Stock Sum"]}|{l_Row["Required Qty"]}|{l_Row["Remaining Stock Qty"]}");

                // for 5 boards, and on the Pater Noster only
                Ui.Find<TextBox>(l_Stock, "m_TBPCBAQty").Text = "5";
                // For 5 boards the view needs Refresh: required 2 × 5 = 10, remaining 8 − 10 = −2,
                // so a shortage shows as a negative number.
                App.Click(l_Stock, "Refresh");
                l_Row = App.Rows(l_Stock, "Remaining Stock Qty").Rows[0];
                Assert.Equal("8|10|-2", $"{l_Row["Stock Sum"]}|{l_Row["Required Qty"]}|{l_Row["Remaining Stock Qty"]}");
                Ui.Find<CheckBox>(l_Stock, "m_CheckBoxPaterNoster").CheckState = CheckState.Checked;
                // Checking the box alone reloads the grid without Refresh, and it now keeps only
                // the PT row, so the sum is 3.
                Assert.Equal("3", App.Rows(l_Stock, "Remaining Stock Qty").Rows[0]["Stock Sum"].ToString());

                // the stock of the selected PN and the orders of the board
                App.Select(l_Stock, "Part Number", "PN-SV-1");
                // Opens the stock window for the PN selected in the grid.
                App.Click(l_Stock, "Stock (C+DClic)");
                Assert.Equal("PN-SV-1", App.Window<PNStockView>().m_strPartNumberSelected);
                // Opens the order window with the board of the stock view already set as its
                // selection.
                App.Click(l_Stock, "Manufacturing order...");
                Assert.Equal("JALVEVIK0006_01_01A", App.Window<ManufacturingOrder>().PCBASelected);

                // the view printed as a workbook
                string l_strBook = System.IO.Path.Combine(App.RunDir, "stock.xlsx");
                System.IO.File.Delete(l_strBook);
                Ui.FileDialog(l_strBook);
                // The file name was registered above as the answer to the save dialog this click
                // shows.
                App.Click(l_Stock, "Print...");
                string l_strCells = Cells(l_strBook);
                // The view title and the board name sit in adjacent cells.
                Assert.Contains("Stock sum|JALVEVIK0006_01_01A", l_strCells);
                Assert.DoesNotContain("$", l_strCells);     // every placeholder of the layout filled by the window
                Assert.Contains("PN-SV-1", l_strCells);
            });
        }

        [Fact]
        public void PartsSuppliedByTheManufacturerAreSetExportedAndImported()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0009_01_01A", "PN-MFR-1");
                NewOrder(l_Window, "JALVEVIK0009_01_01A", "2");
                string l_strDN = AddDN(l_Window);
                App.Select(l_Window, "Part Number", "PN-MFR-1");
                // The text answer 4 to the prompt is the quantity that Set MFR supply records as
                // delivered.
                Ui.Input("PN supplied by MFR", "4");
                App.Click(l_Window, "Set MFR supply");
                // Unitary Qty 2 is the two references per board; Delivered Qty 4 is the typed
                // answer.
                Assert.Equal("2|4", Db.Scalar($"SELECT CONCAT(`Unitary Qty`, '|', `Delivered Qty`) FROM `BOMorder` WHERE `DN N°`={l_strDN} AND `SuppliedMFR`=1"));

                // exported as PN;Unitary Qty
                string l_strCsv = System.IO.Path.Combine(App.RunDir, "mfr.csv");
                System.IO.File.Delete(l_strCsv);
                Ui.Click("Export MFR supply", "Yes");      // all the DNs of the order
                Ui.FileDialog(l_strCsv);
                // The confirmation that closes the export.
                Ui.Click("Export MFR Supply", "OK");
                App.Click(l_Window, "Export MFR supply");
                // Semicolon-separated, one header line and then one line per supplied PN with its
                // unitary quantity.
                Assert.Equal(new[] { "PN;Unitary Qty", "PN-MFR-1;2" }, System.IO.File.ReadAllLines(l_strCsv));

                // reset from the "Supplied by MFR" view, then imported back for the boards of the order
                l_Window.m_CBQtyFilter.Text = "Supplied by MFR";
                App.Select(l_Window, "Part Number", "PN-MFR-1");
                Ui.Click("Delete BOMorder", "OK");
                // Resetting from the filtered view removes the supplied row entirely, leaving the
                // DN with no BOMorder rows.
                App.Click(l_Window, "Reset MFR supply");
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `BOMorder` WHERE `DN N°`={l_strDN}"));
                l_Window.m_CBQtyFilter.Text = "Synthesis";     // the import checks the PNs against the current view
                // The import opens with the same "Export MFR supply" prompt, answered OK here,
                // then asks for the file.
                Ui.Click("Export MFR supply", "OK");
                Ui.FileDialog(l_strCsv);
                Ui.Click("Import MFR Supply", "OK");
                App.Desktop();     // the report is handed to the desktop
                App.Click(l_Window, "Import MFR supply");
                // The import restores Delivered Qty 4 as unitary 2 × the order's 2 boards.
                Assert.Equal("2|4", Db.Scalar($"SELECT CONCAT(`Unitary Qty`, '|', `Delivered Qty`) FROM `BOMorder` WHERE `DN N°`={l_strDN} AND `SuppliedMFR`=1"));
                // The report file is named after the CSV with "_report" added.
                Assert.Contains("Header Check OK", System.IO.File.ReadAllText(App.RunDir + "\\mfr_report.txt"));

                // a file with other columns is refused
                System.IO.File.WriteAllLines(l_strCsv, new[] { "Part Number;Qty", "PN-MFR-1;2" });
                // The same prompt and file answers as the import above, now for a file with a
                // different header.
                Ui.Click("Export MFR supply", "OK");
                Ui.FileDialog(l_strCsv);
                Ui.Click("Import MFR Supply", "OK");
                App.Click(l_Window, "Import MFR supply");
                // The header is refused, so the count stays at the 1 row of the previous import
                // and no second row is added.
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `BOMorder` WHERE `DN N°`={l_strDN}"));
            });
        }

        /// <summary>A DN of the order with all the stock of the PN prepared, then sent</summary>
        internal static string SendAllTheStock(ManufacturingOrder x_Window, string x_strPN)
        {
            AddDN(x_Window);
            App.Select(x_Window, "Part Number", x_strPN);
            App.Click(x_Window, "Check prepared PNs");
            PNCheckBox l_Check = App.Window<PNCheckBox>();
            // "Get all" takes the whole 50 of the stock row, not just the 6 required.
            App.Click(l_Check, "Get all");
            App.Click(l_Check, "OK");
            // The workbook is named after the PN and deleted first, so each caller gets a fresh
            // file of its own.
            System.IO.File.Delete(System.IO.Path.Combine(App.RunDir, "dn_" + x_strPN + ".xlsx"));
            Ui.FileDialog(System.IO.Path.Combine(App.RunDir, "dn_" + x_strPN + ".xlsx"));
            App.Click(x_Window, "Send DN");
            // The DN that was prepared and sent, still selected in the window.
            return x_Window.SelectedDN;
        }

        [Fact]
        public void PartsNotMountedComeBackToTheStock()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0010_01_01A", "PN-RET-1");
                NewOrder(l_Window, "JALVEVIK0010_01_01A", "3");
                string l_strDN = SendAllTheStock(l_Window, "PN-RET-1");
                // Taking all 50 empties the A1 stock row.
                Assert.Equal("0", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-RET-1'"));

                // 50 sent for 6 required: 44 to return, put back where they came from
                l_Window.m_CBQtyFilter.Text = "To return";
                // 50 delivered − 6 required = 44 that can go back.
                Assert.Equal("44", App.Rows(l_Window, "Potential returned Qty").Rows[0]["Potential returned Qty"].ToString());
                App.Click(l_Window, "PNs return");
                PNreturnBox l_Return = App.Window<PNreturnBox>();
                // Confirming the return box returns the full 44 to the stock row they came from.
                App.Click(l_Return, "OK");
                Assert.Equal("44", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-RET-1'"));
                Assert.Equal("True", Db.Scalar($"SELECT `Returned` FROM `BOMorder` WHERE `DN N°`={l_strDN} AND `PN`='PN-RET-1'"));
                // The view is set again to reload it; a returned row no longer shows there.
                l_Window.m_CBQtyFilter.Text = "To return";
                Assert.Equal(0, App.Rows(l_Window, "Potential returned Qty").Rows.Count);
            });
        }

        [Fact]
        public void ToolsShowThePotentialReturnsAndSetThemReturned()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0011_01_01A", "PN-TLS-1");
                NewOrder(l_Window, "JALVEVIK0011_01_01A", "3");
                string l_strDN = SendAllTheStock(l_Window, "PN-TLS-1");
                App.Click(l_Window, "Tools");
                MfgOrderTools l_Tools = App.Window<MfgOrderTools>();
                // Opens a record viewer with one row per prepared PN.
                App.Click(l_Tools, "All In Prep / Pot. Return");
                GUI.RecordViewer l_Viewer = App.Window<GUI.RecordViewer>();
                // Single fails unless exactly one row of the viewer has this PN.
                DataRow l_Row = App.Rows(l_Viewer, "Pot. Return Qty").AsEnumerable().Single(r => r["PN"].ToString() == "PN-TLS-1");
                // Delivered 50, requested 3 boards × 2 = 6, potential return 50 − 6 = 44.
                Assert.Equal("50|6|44", $"{l_Row["Delivered Qty"]}|{l_Row["Requested Qty"]}|{l_Row["Pot. Return Qty"]}");
                l_Viewer.Close();

                Ui.Click("Set all Returned", "OK");
                // Two confirmations come under the same title, so two OK answers are registered.
                Ui.Click("Set all Returned", "OK");
                App.Click(l_Tools, "Set All Returned");
                // The DN's single BOMorder row is now flagged Returned.
                Assert.Equal("True", Db.Scalar($"SELECT `Returned` FROM `BOMorder` WHERE `DN N°`={l_strDN}"));
            });
        }

        [Fact]
        public void OrderViewsArePrintedAsWorkbooks()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0012_01_01A", "PN-PRT-1");
                string l_strOrder = NewOrder(l_Window, "JALVEVIK0012_01_01A", "3");
                string l_strDN = SendAllTheStock(l_Window, "PN-PRT-1");
                // Each view writes a workbook with its own title but the same header line.
                foreach (string l_strView in new[] { "Synthesis", "Sent only" })
                {
                    l_Window.m_CBQtyFilter.Text = l_strView;
                    // One file name reused for both views, deleted before each print so the checks
                    // read this view's output.
                    string l_strBook = System.IO.Path.Combine(App.RunDir, "print.xlsx");
                    System.IO.File.Delete(l_strBook);
                    Ui.FileDialog(l_strBook);
                        App.Click(l_Window, "Print...");
                    string l_strCells = Cells(l_strBook);
                    // Synthesis puts its name next to the board; "Sent only" titles the sheet with
                    // the DN number.
                    Assert.Contains(l_strView == "Synthesis" ? "Synthesis|JALVEVIK0012_01_01A" : "Prepared PN for the DN N°" + l_strDN, l_strCells);
                    // Label and value pairs in adjacent cells: order, DN, manufacturer and the
                    // type PCBA.
                    Assert.Contains("Order|" + l_strOrder + "|DN|" + l_strDN + "|Manufacturer|Assembly House|Type|PCBA", l_strCells);
                    Assert.Contains("PN-PRT-1", l_strCells);
                }
            });
        }

        [Fact]
        public void EveryOrderViewFiltersOnTheStockBoxesWithNoError()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0015_01_01A", "PN-VIEW-1");
                // A second stock row of 7 at A2, flagged On Order, next to the 50 at A1 that is at
                // hand.
                Db.Exec("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`, `On Order`) VALUES ('PN-VIEW-1', 7, 'A2', '1', '1', 1)");
                NewOrder(l_Window, "JALVEVIK0015_01_01A", "3");
                AddDN(l_Window);
                CheckBox l_OnOrder = Ui.Find<CheckBox>(l_Window, "m_CheckBoxOnOrder");
                // Reserved is unchecked before the loop, so only the On Order box changes across
                // the runs.
                Ui.Find<CheckBox>(l_Window, "m_CheckBoxReserved").CheckState = CheckState.Unchecked;
                // Every view listed in the combo is tried with all three states of the On Order
                // box.
                foreach (string l_strView in l_Window.m_CBQtyFilter.Items)
                    foreach (CheckState l_State in new[] { CheckState.Checked, CheckState.Unchecked, CheckState.Indeterminate })
                    {
                        l_Window.m_CBQtyFilter.Text = l_strView;
                        l_OnOrder.CheckState = l_State;
                        // Lets the change handlers reload the grid before any rows are read.
                        Application.DoEvents();
                        if (l_strView == "Stock only" && l_State != CheckState.Indeterminate)     // the stock on order alone, or the stock at hand alone
                            Assert.Equal(l_State == CheckState.Checked ? "A2" : "A1", string.Join(",", App.Rows(l_Window, "Cabinet/Shelf").Rows.Cast<DataRow>().Select(r => r["Cabinet/Shelf"])));
                    }
            });
        }

        [Fact]
        public void PartsPreparedForThePaterNosterMoveThere()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                ManufacturingOrder l_Window = OpenOrders("JALVEVIK0013_01_01A", "PN-PTM-1");
                // An empty PT row for the PN, as the target of the move.
                Db.Exec("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`, `Drawer`, `Box`) VALUES ('PN-PTM-1', 0, 'PT', '41', '11')");
                // The PT row's ID, which the move must record.
                string l_strPT = Db.Scalar("SELECT `ID` FROM `Stock` WHERE `Part Number`='PN-PTM-1' AND `Cabinet/Shelf`='PT'");
                NewOrder(l_Window, "JALVEVIK0013_01_01A", "3");
                string l_strDN = AddDN(l_Window, true);     // a Pater Noster preparation
                Assert.Equal("True", Db.Scalar($"SELECT `ToPT` FROM `BL` WHERE `DN N°`={l_strDN}"));

                // taken from A1, moved to the PT place chosen in PNChooseStockBox
                App.Select(l_Window, "Part Number", "PN-PTM-1");
                App.Click(l_Window, "Check PNs to PT");
                PNCheckBox l_Check = App.Window<PNCheckBox>();
                // The source row A1 is picked before Get just takes the 6 from it.
                App.Select(l_Check, "Cabinet/Shelf", "A1");
                App.Click(l_Check, "Get just");
                // Registered after Get just because the chooser appears during the OK click below;
                // it picks the PT row.
                Ui.Expect(f => f is PNChooseStockBox, f =>
                {
                    App.Select(f, "Cabinet/Shelf", "PT");
                    Ui.Button(f, "OK").PerformClick();
                });
                App.Click(l_Check, "OK");
                // BOMorderPT holds the 6 moved and the ID of the PT row they went to.
                Assert.Equal("6|" + l_strPT, Db.Scalar($"SELECT CONCAT(`Delivered Qty`, '|', `MovedToPTStockID`) FROM `BOMorderPT` WHERE `DN N°`={l_strDN}"));
                // A1 drops from 50 to 44.
                Assert.Equal("44", Db.Scalar("SELECT `Stock` FROM `Stock` WHERE `Part Number`='PN-PTM-1' AND `Cabinet/Shelf`='A1'"));
                // The prepared row now points at the PT stock row instead of A1.
                Assert.Equal(l_strPT, Db.Scalar($"SELECT `Stock ID` FROM `BOMorder` WHERE `DN N°`={l_strDN}"));

                // the preparation deleted, with its move
                l_Window.m_CBQtyFilter.Text = "In prep. only";
                App.Select(l_Window, "Part Number", "PN-PTM-1");
                Ui.Click("Delete BOMorder", "OK");
                App.Click(l_Window, "Delete Prepared PN");
                // Both the prepared row and its move record are gone, so both counts are 0.
                Assert.Equal("0|0", Db.Scalar($"SELECT CONCAT((SELECT COUNT(*) FROM `BOMorder` WHERE `DN N°`={l_strDN}), '|', (SELECT COUNT(*) FROM `BOMorderPT` WHERE `DN N°`={l_strDN}))"));
            });
        }
    }
}
