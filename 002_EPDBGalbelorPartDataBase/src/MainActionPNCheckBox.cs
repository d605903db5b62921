/*
 * Defines the buttons of the PN check box form, which steps through a manufacturing order's part
 * numbers. The text box row fills in quantities from stock; the right column confirms, moves to
 * the next or previous PN, fetches a preparation, cancels or drives the SM902. Moving on closes
 * the current check box form and hands the next or previous PN of m_Main.FormManufacturingOrder to
 * CheckPrepPN. CheckMfgOrder first confirms that this form reference is still set.
 */
using System.Collections.Generic;
using System.Linq;
using Tools;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPNCheckBox
    {
        MainForm m_Main;
        /// <summary>
        /// Both are 0 before InitBtnPNCheckBoxTextBox runs, and 0 and 2 after it.
        /// </summary>
        public int GetJustButtonIndex { get; private set; }
        public int BackAllButtonIndex { get; private set; }

        public MainActionPNCheckBox(MainForm x_Main) { m_Main = x_Main; }

        /// <summary>
        /// Returns false when the manufacturing order form reference is null, after telling the
        /// user and closing both the check box and return box forms, because the next steps read
        /// from that form.
        /// </summary>
        public bool CheckMfgOrder()
        {
            bool l_b = true;
            if (m_Main.FormManufacturingOrder == null)
            {
                MessageBox.Show("The form Manufacturing order has been closed\nPlease re-open it", "CheckPN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                l_b = false;
                m_Main.FormPNCheckBox?.Close();
                m_Main.FormPNReturnBox?.Close();
            }
            return l_b;
        }

        public List<STParamsButton> InitBtnPNCheckBoxTextBox()
        {
            List<STParamsButton> l_LSb = new List<STParamsButton>();

            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPNCheckBox.InitValues(); }, m_bEnable = true,
                m_iIndex = GetJustButtonIndex = 0, m_strBtnText = "Get just", m_strToolTipText = "Get just the required quantity from stock"
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPNCheckBox.GetAll(); }, m_bEnable = true,
                m_iIndex = 1, m_strBtnText = "Get all", m_strToolTipText = "Get all the stock out"
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPNCheckBox.GetBackAll(); }, m_bEnable = true,
                m_iIndex = BackAllButtonIndex = 2, m_strBtnText = "Back all", m_strToolTipText = "Put back all the preparation in the stock"
            });
            return l_LSb;
        }

        /// <summary>
        /// Every button except SM902 Drive has m_relWidth -20, so ChangeParameter makes it 20
        /// pixels narrower than WidthButton.
        /// </summary>
        public List<STParamsButton> InitBtnPNCheckBoxRight()
        {
            List<STParamsButton> l_LSb = new List<STParamsButton>();
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    // Nothing moves on unless the stock update succeeds; on failure the check box
                    // form stays open.
                    if (m_Main.FormPNCheckBox.UpdateStock(m_Main))
                    {
                        // ExtraFilter and PNtoPT are read before Close, so the closing form's
                        // settings carry over to the next PN's check.
                        ManageStock.ExtraFilter process = m_Main.FormPNCheckBox.ExtraFilter;
                        bool ptp = m_Main.FormPNCheckBox.PNtoPT;
                        m_Main.FormPNCheckBox?.Close();
                        if (CheckMfgOrder())
                        {
                            m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.FormManufacturingOrder.NextPN,
                                m_Main.FormManufacturingOrder.RemainQuantity, m_Main.FormManufacturingOrder.SelectedMFGOrder,
                                m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.BOMorderID,
                                process, ptp, m_Main.FormManufacturingOrder.PCBAforPotReturn, true);
                            // Only this button and OK refresh the order's list, since only they
                            // update stock.
                            m_Main.FormManufacturingOrder?.RefreshMfgList(true, false);
                        }
                    }
                },
                m_bEnable = true, m_iIndex = 0, m_strBtnText = "OK && Next",
                m_strToolTipText = "Create the preparation and set stock quantities & go to next PN of the list to be checked",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.OkNext, m_relWidth = -20
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    ManageStock.ExtraFilter process = m_Main.FormPNCheckBox.ExtraFilter;
                    bool ptp = m_Main.FormPNCheckBox.PNtoPT;
                    m_Main.FormPNCheckBox?.Close();
                    // Same move as OK && Next, but with no stock update first and no list refresh.
                    if (CheckMfgOrder())
                    {
                        m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.FormManufacturingOrder.NextPN,
                            m_Main.FormManufacturingOrder.RemainQuantity, m_Main.FormManufacturingOrder.SelectedMFGOrder,
                            m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.BOMorderID, process,
                            ptp, m_Main.FormManufacturingOrder.PCBAforPotReturn, true);
                        /* Do not close the form Manufacturing Order */
                    }
                },
                m_bEnable = true, m_iIndex = 1, m_strBtnText = "Next",
                m_strToolTipText = "Go to next PN of the list to be checked (no prep. created and no stock quantities set)",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Next, m_relWidth = -20
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    ManageStock.ExtraFilter process = m_Main.FormPNCheckBox.ExtraFilter;
                    bool ptp = m_Main.FormPNCheckBox.PNtoPT;
                    m_Main.FormPNCheckBox?.Close();
                    if (CheckMfgOrder())
                    {
                        // Differs from Next only in passing PreviousPN.
                        m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.FormManufacturingOrder?.PreviousPN, m_Main.FormManufacturingOrder.RemainQuantity,
                            m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.BOMorderID, process,
                            ptp, m_Main.FormManufacturingOrder.PCBAforPotReturn, true);
                    }
                },
                m_bEnable = true, m_iIndex = 2, m_strBtnText = "Previous",
                m_strToolTipText = "Go to previous PN of the list to be checked (no prep. created and no stock quantities set)",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Previous, m_relWidth = -20
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    // Updates stock like OK && Next but does not move to another PN; it only
                    // closes the form and refreshes the order's list.
                    if (m_Main.FormPNCheckBox.UpdateStock(m_Main))
                    {
                        m_Main.FormPNCheckBox?.Close();
                        m_Main.FormManufacturingOrder?.RefreshMfgList(true, false);
                    }
                },
                m_bEnable = true, m_iIndex = 3, m_strBtnText = "OK",
                m_strToolTipText = "Create the preparation and set stock quantities and close form",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Check, m_relWidth = -20
            });
            l_LSb.Add(new STParamsButton
            {
                /* Get First Prep. */
                m_ActButton = () => { m_Main.FormPNCheckBox.GetPrep(true); }, m_bEnable = true, m_iIndex = 4,
                m_strBtnText = "Get 1st prep.", m_strToolTipText = "Get the first associated preparation", m_relWidth = -20
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPNCheckBox.Close(); }, m_bEnable = true, m_iIndex = 5,
                m_strBtnText = "Cancel", m_strToolTipText = "Close form (no prep. created and no stock quantities set)", m_relWidth = -20
            });
            // Enabled only when the hardware settings turn the SM902 drive on; passes the stock
            // list and the value its GetData returns for "ID".
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { PNChooseStockBox.DriveSM902(m_Main, m_Main.FormPNCheckBox.SqlListStock, m_Main.FormPNCheckBox.SqlListStock.GetData("ID")); },
                m_bEnable = m_Main.IniParameters.Hardware.SM902driveEnable, m_iIndex = 6,
                m_strBtnText = "SM902 Drive", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.DriveSM902
            });
            return l_LSb;
        }
    }
}
