/*
 * Defines the buttons of the PN return box, used when returning parts of a manufacturing order.
 * The bottom row adds or edits a stock location for the current PN. The text box row sets
 * quantities, moves to the next or previous PN, cancels, or clears all potential returns. Moving
 * between PNs goes through GoNextPrevious, which closes the box and calls ReturnPNs with the next
 * or previous PN of m_Main.FormManufacturingOrder.
 */
using System.Collections.Generic;
using Tools;
using System.Windows.Forms;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPNReturnBox
    {
        MainForm m_Main;
        public MainActionPNReturnBox(MainForm x_Main) { m_Main = x_Main; }

        public List<STParamsButton> InitBtnPNReturnBoxBottom()
        {
            List<STParamsButton> l_LSb = new List<STParamsButton>();

            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActStockView.NewStockPN(m_Main.FormPNReturnBox.CurrentPartNumber, null, -1);}, m_bEnable = true, m_iIndex = 0,
                m_strBtnText = "New Location", m_strToolTipText = "Add a new location for this PN", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Add
            });

            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActStockView.EditStockPN(m_Main.FormPNReturnBox.CurrentPartNumber, m_Main.FormPNReturnBox.strStockID, null, -1); }, m_bEnable = true, m_iIndex = 1,
                m_strBtnText = "Edit Location", m_strToolTipText = "Edit the current location", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.EditDoc
            });

            return l_LSb;
        }

        public List<STParamsButton> InitBtnPNReturnBoxTextBox(SmartSqlList x_SmartSqlList)
        {
            List<STParamsButton> l_LSb = new List<STParamsButton>();
            // Moves on only after a successful UpdateStock, and it is the only move that asks
            // GoNextPrevious to refresh the list.
            l_LSb.Add(new STParamsButton {
                m_ActButton = () => { if (m_Main.FormPNReturnBox.UpdateStock()) GoNextPrevious(true, true, x_SmartSqlList); }, m_bEnable = true, m_iIndex = 0,
                m_strBtnText = "OK && Next", m_strToolTipText = "Set quantities && go to next PN of the list to be checked",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.OkNext
            });
            l_LSb.Add(new STParamsButton {
                m_ActButton = () => GoNextPrevious(false, true, x_SmartSqlList), m_bEnable = true, m_iIndex = 1,
                m_strBtnText = "Next", m_strToolTipText = "Go to next PN of the list to be checked (no quantities refreshed)",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Next
            });
            l_LSb.Add(new STParamsButton {
                m_ActButton = () => GoNextPrevious(false, false, x_SmartSqlList), m_bEnable = true, m_iIndex = 2,
                m_strBtnText = "Previous", m_strToolTipText = "Go to previous PN of the list to be checked (no quantities refreshed)",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Previous
            });
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    if (m_Main.FormPNReturnBox.UpdateStock())
                    {
                        m_Main.FormPNReturnBox.Close();
                        m_Main.FormManufacturingOrder?.RefreshMfgList(true, false);
                    }
                }, m_bEnable = true, m_iIndex = 3,
                m_strBtnText = "OK", m_strToolTipText = "Set quantities and close form", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Check
            });
            // Disabled, hidden placeholder that keeps index 4 taken, so Cancel and Clean All stay
            // at indexes 5 and 6 and keep their grid slots.
            l_LSb.Add(new STParamsButton { m_ActButton = () =>{},m_bEnable = false, m_iIndex = 4,
                m_strBtnText = "Hidden button", m_bHide = true });
            l_LSb.Add(new STParamsButton {
                m_ActButton = () => { m_Main.FormPNReturnBox.Close();}, m_bEnable = true, m_iIndex = 5,
                m_strBtnText = "Cancel", m_strToolTipText = "Close form"
            });
            // Clears the potential returns without a stock update; the form closes and the list
            // refreshes only if CleanAllPotReturn returns true.
            l_LSb.Add(new STParamsButton
            {
                m_ActButton = () => {
                    if (m_Main.FormPNReturnBox.CleanAllPotReturn())
                    {
                        m_Main.FormPNReturnBox.Close();
                        m_Main.FormManufacturingOrder?.RefreshMfgList(true, false);
                    }
                }, m_bEnable = true, m_iIndex = 6,
                m_strBtnText = "Clean All !!", m_strToolTipText = "Clean all Potential Return Parts of this delivery note WITHOUT any stock update"
            });
            return (l_LSb);
        }

        /// <summary>
        /// Closes the return box first, then stops if the manufacturing order form reference is
        /// null, because every later step reads from that form.
        /// </summary>
        void GoNextPrevious(bool x_refresh, bool x_next, SmartSqlList x_SmartSqlList)
        {
            m_Main.FormPNReturnBox.Close();
            if (m_Main.FormManufacturingOrder == null) return;
            // The quantity filter is switched to "To return" before NextPN or PreviousPN is read,
            // and it is written only when it differs.
            if (m_Main.FormManufacturingOrder.m_CBQtyFilter.Text != "To return") m_Main.FormManufacturingOrder.m_CBQtyFilter.Text = "To return";
            string l_s = x_next ? m_Main.FormManufacturingOrder.NextPN : m_Main.FormManufacturingOrder.PreviousPN;
            m_Main.m_ActMfrOrder.ReturnPNs(l_s, m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.PotentialReturned,
                m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.SelectedMFGOrder, x_SmartSqlList, true);
            if (x_refresh) m_Main.FormManufacturingOrder?.RefreshMfgList(true, false);//because of the PotentialReturned & DN-date switch during return
        }
    }
}
