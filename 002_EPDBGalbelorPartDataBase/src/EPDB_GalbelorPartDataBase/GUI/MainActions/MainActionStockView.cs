/*
 * Handles stock locations for a part number: adding, editing and deleting stock rows, driving
 * SM902 hardware to a location, exporting a Pater Noster index, and refreshing every open view
 * that shows stock. NewStockPN builds an AddInDataBase form for the "Stock" table. It adds helper
 * buttons that fill in the first empty PT or CA location, prefills the part number, hooks
 * OnBeforeUpdate as validation and refreshes the views once the record is written.
 * AddAdditionalCheckBox links the "On Order" and "Reserved" checkboxes and switches field labels
 * and presets. EditStockPN reuses NewStockPN and then switches the form to an existing record,
 * turning off the m_1stOnOrderChecked gate while it loads. The button list and double-click
 * handlers read the stock view's selection when they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Tools;
using GUI;
using System.Linq;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionStockView
    {
        private MainForm m_Main = null;
        /// <summary>
        /// Gate for the checkbox handlers: when false, a state change only relabels the fields and
        /// does not load presets, clear values or uncheck the other box. It is set true in
        /// NewStockPN and false only while EditStockPN calls ChangeMode.
        /// </summary>
        private bool m_1stOnOrderChecked = false;
        /// <summary>
        /// The "On Order" checkbox of the most recent add form; it is replaced each time
        /// AddAdditionalCheckBox runs and is null if that form has no such field.
        /// </summary>
        private SmartCheckBoxThreeState m_onOrderChk = null;

        // ######################### Constructor #########################

        public MainActionStockView(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        // ######################### Helper functions #########################

        public void NewStockPN(string x_strPartNumber, Action x_onAfterClosing = null, int x_requiredQty = -1)
        {

            // An unknown part number shows a stop message and no form opens.
            if (m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                // Passed to the AddInDataBase constructor, which gives it the form instance (x_a)
                // so buttons can be placed beside the "Stock" fields.
                Action<AddInDataBase> l_action = (x_a) =>
                {
                    x_a.AddButton("Stock", "Cabinet/Shelf", "Get 1st empty PT...", () =>
                    {
                        // The result is used as [0] = drawer and [1] = box; an empty drawer means
                        // no free PT location was found.
                        string[] resCoord = PaterNoster.getFirstEmptyPT(m_Main.DVPELEC);

                        if (string.IsNullOrEmpty(resCoord[0]))
                        {
                            MessageBox.Show("The 1st empty PT drawer/box has not been found", "Get 1st Empty PT drawer/box");
                        }
                        else if (MessageBox.Show("Set the stock location to 1st empty PT location found : PT/" + resCoord[0] + "/" + resCoord[1] + " ?", "Get 1st Empty PT drawer/box", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // The PT location fills in the cabinet "PT", drawer, box and "bulk"
                            // conditioning, and DataChanged marks the form as modified.
                            x_a.SetValue("Stock", "Cabinet/Shelf", "PT", false);
                            x_a.SetValue("Stock", "Drawer", resCoord[0], false);
                            x_a.SetValue("Stock", "Box", resCoord[1], false);
                            x_a.SetValue("Stock", "Conditioning", "bulk", true);
                            x_a.DataChanged = true;
                        }
                    });
                    x_a.AddButton("Stock", "Drawer", "Get 1st empty CA...", () =>
                    {
                        // The CA helper needs the carousel already typed in Cabinet/Shelf with a
                        // "CA_" prefix, for example "CA_1", which is then passed to
                        // getFirstEmptyCA.
                        string l_strCaroussel = x_a.GetValue("Stock", "Cabinet/Shelf");

                        if (!l_strCaroussel.StartsWith("CA_"))
                        {
                            MessageBox.Show("The 'Cabinet/Shelf' should start with 'CA_', impossible to get 1st empty carousel drawer", "Get 1st Empty CA drawer/box");
                            return;
                        }

                        string[] resCoord = PaterNoster.getFirstEmptyCA(m_Main.DVPELEC, l_strCaroussel);

                        if (string.IsNullOrEmpty(resCoord[0]))
                        {
                            MessageBox.Show("The 1st empty CA drawer/box has not been found", "Get 1st Empty CA drawer/box");
                        }
                        else if (MessageBox.Show("Set the stock location to 1st empty CA location found : " + l_strCaroussel + "/" + resCoord[0] + "/" + resCoord[1] + " ?", "Get 1st Empty CA drawer/box", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            x_a.SetValue("Stock", "Drawer", resCoord[0], false);
                            x_a.SetValue("Stock", "Box", resCoord[1], false);
                            // Unlike the PT case, Cabinet/Shelf is left as typed and Reserved is
                            // set to "1".
                            x_a.SetValue("Stock", "Reserved", "1", false);
                            x_a.SetValue("Stock", "Conditioning", "bulk", true);
                            x_a.DataChanged = true;
                        }
                    });
                    x_a.AddButton("Stock", "On Order", "Edit 'On Order' Preset", () =>
                    {
                        Tools.IniFile.OpenFileStockIniParams();
                    });
                    // The "Get required qty" button is added only when a quantity was given: the
                    // default -1 leaves it out, while 0 still adds it and writes "0" to Planned
                    // Use.
                    if (x_requiredQty >= 0)
                        x_a.AddButton("Stock", "Planned Use", "Get required qty", () =>
                        {
                            x_a.SetValue("Stock", "Planned Use", x_requiredQty.ToString(), false);
                        });
                };

                // Opens the gate before the form is built, so user changes to the checkboxes apply
                // presets.
                m_1stOnOrderChecked = true;

                m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertFilterStock, l_action);
                m_Main.FormAdd.SetValue("Stock", "Part Number", x_strPartNumber, false);
                // The views are refreshed and the caller's callback runs only if the form actually
                // sent data to the database; closing without saving does nothing.
                m_Main.FormAdd.OnAfterClosing += () =>
                {
                    if (m_Main.FormAdd.HasBeenSentToDB)
                    {
                        ActionRefreshStock();
                        x_onAfterClosing?.Invoke();
                    }
                };
                // The update goes through only when OnBeforeUpdate returns true; the handler's
                // argument is ignored.
                m_Main.FormAdd.OnBeforeUpdate += (x_multi) => OnBeforeUpdate();

                AddAdditionalCheckBox();

                // The form is made 200 pixels shorter than its default height.
                m_Main.FormAdd.Height -= 200;
            }
            else
            {
                MessageBox.Show("PartNumber not found in the database\nPlease select a row", "New stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Looks up the "Reserved" and "On Order" checkboxes by field name and wires their
        /// state-change handlers; either may be missing, and each piece of wiring is skipped when
        /// its checkbox is absent.
        /// </summary>
        private void AddAdditionalCheckBox()
        {
            ManageInsert l_fields = m_Main.FormAdd.InsertFields;
            SmartCheckBoxThreeState l_reservedChk = l_fields.SmartCheckBox.Find((x_s) => x_s.Params.Field == "Reserved");
            m_onOrderChk = l_fields.SmartCheckBox.Find((x_s) => x_s.Params.Field == "On Order");

            if (m_onOrderChk != null)
            {
                m_onOrderChk.SetToolTip("Change the 'StockIni.json' file in the application directory to auto-initialize the OnOrder fields");
                m_onOrderChk.ActStateChanged = () =>
                {
                    Tools.IniFile.StockIniParameters l_stockIni = null;

                    // A checked box reports "1".
                    bool l_bOnOrder = m_onOrderChk.InputCheckBox == "1";

                    // Presets are loaded only when the box is checked and the gate is open;
                    // otherwise l_stockIni stays null. Checking On Order also clears Reserved.
                    if (l_bOnOrder && m_1stOnOrderChecked)
                    {
                        Tools.IniFile.GetStockIniParams(ref l_stockIni);

                        if (l_reservedChk != null)
                            l_reservedChk.InputCheckBox = "0";
                    }

                    SmartList l_condCoating = l_fields.SmartList.Find((x_s) => x_s.Params.Field == "Conditioning");
                    // Reads l_stockIni only when the box is checked, which is the same case in
                    // which it was loaded above. With the gate open, unchecking clears
                    // Conditioning; with the gate closed, the value is left alone.
                    if (l_condCoating != null && m_1stOnOrderChecked)
                        l_condCoating.InputList = l_bOnOrder ? l_stockIni.Conditioning : "";

                    SmartTextBox l_cabinet = l_fields.InputTextBox.Find((x_s) => x_s.Params.Field == "Cabinet/Shelf");
                    // Labels change whatever the gate: while On Order is checked, Cabinet/Shelf is
                    // shown as Remark, Drawer as Distributor, Box as User and Remark as PCBA prod.
                    // Values are written only with the gate open, as presets when checked and as
                    // empty text when unchecked.
                    if (l_cabinet != null)
                        l_cabinet.SearchText = l_bOnOrder ? "Remark :" : "Cabinet/Shelf :";

                    SmartTextBox l_drawer = l_fields.InputTextBox.Find((x_s) => x_s.Params.Field == "Drawer");
                    if (l_drawer != null)
                    {
                        l_drawer.SearchText = l_bOnOrder ? "Distributor :" : "Drawer :";
                        if (m_1stOnOrderChecked) l_drawer.InputTextBox = l_bOnOrder ? l_stockIni.Distributor : "";
                    }
                    SmartTextBox l_box = l_fields.InputTextBox.Find((x_s) => x_s.Params.Field == "Box");
                    if (l_box != null)
                    {
                        l_box.SearchText = l_bOnOrder ? "User :" : "Box :";
                        if (m_1stOnOrderChecked) l_box.InputTextBox = l_bOnOrder ? l_stockIni.User : "";
                    }
                    SmartTextBox l_remark = l_fields.InputTextBox.Find((x_s) => x_s.Params.Field == "Remark");
                    if (l_remark != null)
                    {
                        l_remark.SearchText = l_bOnOrder ? "PCBA prod. :" : "Remark :";
                        if (m_1stOnOrderChecked) l_remark.InputTextBox = l_bOnOrder ? l_stockIni.PCBAprod : "";
                    }
                };
            }

            if (l_reservedChk != null)
            {
                // Checking Reserved with the gate open unchecks On Order, so the two checkboxes
                // exclude each other.
                l_reservedChk.ActStateChanged = () =>
                {
                    if (l_reservedChk.InputCheckBox == "1" && m_1stOnOrderChecked)
                    {
                        if (m_onOrderChk != null)
                            m_onOrderChk.InputCheckBox = "0";
                    }
                };
            }
        }

        /// <summary>
        /// Returns false to block the update. Stock and Planned Use must both be numeric. A "PT"
        /// cabinet or one starting with "CA_" is then checked by PaterNoster, where an empty
        /// message means the location is accepted. Any other cabinet passes with no location check.
        /// </summary>
        private bool OnBeforeUpdate()
        {
            bool l_bSucess = true;
            string l_sRead = m_Main.FormAdd.GetValue("Stock", "Stock");
            if (Utils.CheckForNumber(l_sRead) == false)
            {
                MessageBox.Show("'Stock' field is not a number.\nPlease correct it...", "Add/Modify stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            l_sRead = m_Main.FormAdd.GetValue("Stock", "Planned Use");
            if (Utils.CheckForNumber(l_sRead) == false)
            {
                MessageBox.Show("'Planned Use' field is not a number.\nPlease correct it...", "Add/Modify stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            string l_strCabinetShelf = m_Main.FormAdd.GetValue("Stock", "Cabinet/Shelf");

            if (l_strCabinetShelf == "PT")
            {
                string l_strDrawer = m_Main.FormAdd.GetValue("Stock", "Drawer");
                string l_strBox = m_Main.FormAdd.GetValue("Stock", "Box");
                // The record ID is sent with the drawer and box so the location check knows which
                // stock row is being saved.
                string l_strStockID = m_Main.FormAdd.GetValue("Stock", "ID");

                string l_sMessage = PaterNoster.CheckNewPTStock(m_Main.DVPELEC, l_strDrawer, l_strBox, l_strStockID);
                l_bSucess = string.IsNullOrEmpty(l_sMessage);
                if (!l_bSucess) MessageBox.Show(l_sMessage, "Add/Modify stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (l_strCabinetShelf.StartsWith("CA_"))
            {
                string l_strDrawer = m_Main.FormAdd.GetValue("Stock", "Drawer");
                string l_strBox = m_Main.FormAdd.GetValue("Stock", "Box");
                string l_strStockID = m_Main.FormAdd.GetValue("Stock", "ID");

                string l_sMessage = PaterNoster.CheckNewCAStock(m_Main.DVPELEC, l_strCabinetShelf, l_strDrawer, l_strBox, l_strStockID);
                l_bSucess = string.IsNullOrEmpty(l_sMessage);
                if (!l_bSucess) MessageBox.Show(l_sMessage, "Add/Modify stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return l_bSucess;
        }

        public void EditStockPN(string x_strPartNumber, string x_strStockID, Action x_onAfterClosing = null, int x_requiredQty = -1)
        {
            // Both the stock ID (in table "Stock") and the part number must exist; otherwise a
            // warning is shown and nothing opens.
            if (m_Main.RequestSimplifier.FieldValueExists("Stock", "ID", x_strStockID) && m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                // Builds the same form as for a new location, including the helper buttons and the
                // validation.
                NewStockPN(x_strPartNumber, x_onAfterClosing, x_requiredQty); // Initialize new stock pn
                // Closes the gate while ChangeMode loads the record, so checkbox changes made
                // during loading only relabel fields and do not overwrite the loaded values with
                // presets. The gate is reopened for the user's edits, and LockModify is then set
                // on the form.
                m_1stOnOrderChecked = false;
                m_Main.FormAdd.ChangeMode(x_strStockID);
                m_1stOnOrderChecked = true;
                m_Main.FormAdd.LockModify = true;
            }
            else
                MessageBox.Show("Please select a PN in the list\nOr add a new location if the list is empty", "Edit stock is impossible", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void DriveSM902(string x_strStockID)
        {
            // Only the ID's existence is checked here; the cabinet, drawer and box come from the
            // row selected in the stock view.
            if (m_Main.RequestSimplifier.FieldValueExists("Stock", "ID", x_strStockID))
            {
                string cabinet = m_Main.FormViewStockPN.GetInfoSelected("Cabinet/Shelf");
                string drawer = m_Main.FormViewStockPN.GetInfoSelected("Drawer");
                string box = m_Main.FormViewStockPN.GetInfoSelected("Box");

                // The prefix here is "CA" without the underscore. "PT" uses the PT drive port, and
                // every other accepted cabinet uses the CA port.
                if (cabinet == "PT" || cabinet.StartsWith("CA"))
                {
                    string comPort = cabinet == "PT" ? m_Main.IniParameters.Hardware.SM902PTdrivePort : m_Main.IniParameters.Hardware.SM902CAdrivePort;
                    Tools.PaterNoster.Drive(cabinet, drawer, box, comPort);
                }
                else
                    MessageBox.Show("The 'Cabinet/Shelf' location should be 'PT' or starting with 'CA' in order to drive the SM902", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
                MessageBox.Show("Please select a PN Location in the list\nOr add a new location if the list is empty", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
               
        /// <summary>
        /// Reloads the PN tab if it exists, then every open form of each stock-related type, using
        /// each type's own refresh method.
        /// </summary>
        private void ActionRefreshStock()
        {
            m_Main.MTabPN?.RefreshList();
            foreach (PNDetails l_form in Application.OpenForms.OfType<PNDetails>())
            {
                l_form.InitData();
            }
            foreach (PNreturnBox l_form in Application.OpenForms.OfType<PNreturnBox>())
            {
                l_form?.RefreshData();
            }
            foreach (PNStockView l_form in Application.OpenForms.OfType<PNStockView>())
            {
                l_form?.RefreshAll();
            }
            foreach (PCBAStockDetails l_form in Application.OpenForms.OfType<PCBAStockDetails>())
            {
                l_form?.UpdateParams();
            }
            foreach (ManufacturingOrder l_form in Application.OpenForms.OfType<ManufacturingOrder>())
            {
                l_form?.RefreshMfgList(true);
            }
            foreach (PNCheckBox l_form in Application.OpenForms.OfType<PNCheckBox>())
            {
                l_form?.RefreshData(false);
            }
        }

        private void DeleteStockLocation(string x_strStockID)
        {
            // Reads the cabinet, quantity and part number of the row with this ID; an empty result
            // shows "Stock not found".
            DataTable l_tabStock = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                                                                                                new string[] { "Cabinet/Shelf", "Stock", "Part Number" },
                                                                                                MySQLRequestCreator.CreateCondition("Stock", "ID", x_strStockID)));


            if (l_tabStock.Rows.Count > 0)
            {
                // The quantity is used only in the confirmation text, for example "'PT' with 12
                // part(s)".
                int l_iFieldQty = Utils.StringToInt(l_tabStock.Rows[0]["Stock"].ToString());
                DialogResult l_dialogRes = MessageBox.Show(string.Format("Do you want to delete the stock location '{0}' with {1} part(s) in stock ?", l_tabStock.Rows[0]["Cabinet/Shelf"], l_iFieldQty), "Delete stock", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (l_dialogRes != DialogResult.Yes) return;

                int l_iStockID;
                // The ID must parse as an int, and the delete condition is built from the parsed
                // number, for example "ID=42". A non-numeric ID returns silently after
                // confirmation.
                if (!int.TryParse(x_strStockID, out l_iStockID)) return;
                string l_strCondition = "ID=" + l_iStockID;

                // The delete is sent with Write access, and all stock views are refreshed
                // afterwards.
                m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("Stock", l_strCondition),
                                                   ManageDataBase.Access.Write);
                ActionRefreshStock();
            }
            else
            {
                MessageBox.Show("Stock not found\nPlease select a PN's stock in the list", "Delete stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        // ######################### List button bottom #########################

        public List<STParamsButton> InitListStockView()
        {
            // Six bottom buttons at indexes 0 to 5, each reading the stock view's current
            // selection when clicked.
            List<STParamsButton> l_listStockView = new List<STParamsButton>();

            Action l_actMPN = () =>
            {
                m_Main.m_ActTabPN.PNDetails(m_Main.FormViewStockPN.m_strPartNumberSelected, null, false);
            };
            Action l_actDelete = () =>
            {
                DeleteStockLocation(m_Main.FormViewStockPN.GetInfoSelected("ID"));
            };
            Action l_actAdd = () =>
            {
                // Passing RequiredQty means the "Get required qty" button appears only when the
                // view holds a quantity of 0 or more.
                NewStockPN(m_Main.FormViewStockPN.m_strPartNumberSelected, null
                            , m_Main.FormViewStockPN.RequiredQty);
            };
            Action l_actEdit = () =>
            {
                EditStockPN(m_Main.FormViewStockPN.m_strPartNumberSelected,
                            m_Main.FormViewStockPN.GetInfoSelected("ID"),
                            null,
                            m_Main.FormViewStockPN.RequiredQty);
            };
            Action l_actDriveSM902 = () =>
            {
                DriveSM902(m_Main.FormViewStockPN.GetInfoSelected("ID"));
            };

            Action l_actPaterNosterIndex = () => // Pater Noster export
            {
                // A null or empty export path shows no message.
                string l_strExportedFilePath = Tools.PaterNoster.ExportPaterNosterIndex(m_Main.DVPELEC, m_Main.FormViewStockPN.m_strPartNumberSelected);
                if (!string.IsNullOrEmpty(l_strExportedFilePath))
                    MessageBox.Show("Pater Noster Stock File exported to '" + l_strExportedFilePath + "'", "PaterNoster Export");
            };

            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actMPN, m_bEnable = true, m_iIndex = 0, m_strBtnText = "View PN/MPNs (C+DClic)", m_icon = Properties.Resources.ViewMPN });
            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actDelete, m_bEnable = true, m_iIndex = 1, m_strBtnText = "Delete stock location", m_icon = Properties.Resources.Remove });
            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actAdd, m_bEnable = true, m_iIndex = 2, m_strBtnText = "Add stock location", m_icon = Properties.Resources.Add });
            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actEdit, m_bEnable = true, m_iIndex = 3, m_strBtnText = "Edit stock", m_icon = Properties.Resources.EditDoc });
            // The SM902 button is enabled from the hardware setting read when the list is built.
            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actDriveSM902, m_bEnable = m_Main.IniParameters.Hardware.SM902driveEnable, m_iIndex = 4, m_strBtnText = "SM902 Drive", m_icon = Properties.Resources.DriveSM902 });
            l_listStockView.Add(new STParamsButton() { m_ActButton = l_actPaterNosterIndex, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Export Pater Noster Idx" });

            return l_listStockView;
        }

        /// <summary>
        /// Control + double-click opens PN details without a list; a plain double-click edits the
        /// selected stock row.
        /// </summary>
        public ActionSQlList InitActionList()
        {
            ActionSQlList l_actions = new ActionSQlList();
            l_actions.m_ActDClickControlSqlList = () =>
            {
                m_Main.m_ActTabPN.PNDetails(m_Main.FormViewStockPN.m_strPartNumberSelected, null, false);
            };
            l_actions.m_ActDClickSqlList = () =>
            {
                EditStockPN(m_Main.FormViewStockPN.m_strPartNumberSelected,
                            m_Main.FormViewStockPN.GetInfoSelected("ID"),
                            null,
                            m_Main.FormViewStockPN.RequiredQty);
            };
            return l_actions;
        }
    }

}
