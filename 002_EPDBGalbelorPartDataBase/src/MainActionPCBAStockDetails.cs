/*
 * Supplies the PCBA stock details window with its bottom buttons and its double-click actions, and
 * opens a manufacturing order for a PCB. Each lambda reads m_Main.FormPCBAStockDetails when it
 * fires, not when the list is built, so it acts on whatever details form is current at that
 * moment. The shift, plain and control double-clicks run the same calls as buttons 1, 4 and 5.
 * MfrOrderPCBA checks that the PCB exists in PCBAssembly before building the ManufacturingOrder
 * form from the main form's SQL list and export settings.
 */
using System.Collections.Generic;
using Tools;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPCBAStockDetails
    {
        MainForm m_Main;
        /// <summary>
        /// Set to 1 only when InitListPCBAStockDetailsButtonBottom builds its list; before that
        /// call it is 0.
        /// </summary>
        public int IndexButtonGetPNClearFilter { get; private set; }
        public MainActionPCBAStockDetails(MainForm x_Main) { m_Main = x_Main; }
        /// <summary>
        /// Looks up x_strPCB in the PCB field of PCBAssembly. On a match, the new
        /// ManufacturingOrder form replaces m_Main.FormManufacturingOrder; otherwise the user gets
        /// a message and no form opens.
        /// </summary>
        public void MfrOrderPCBA(string x_strPCB)
        {
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                m_Main.FormManufacturingOrder = new ManufacturingOrder(m_Main.DVPELEC, x_strPCB, m_Main.Params.SqlListMfrOrderMfr,
            m_Main.m_ActMfrOrder.InitActionSqlListDelivery(), m_Main.Params.SqlListMfrOrderDeliveryStockOnly, m_Main.Params.SqlListMfrOrderDeliverySentOnly,
            m_Main.Params.SqlListMfrOrderDeliveryInPrep, m_Main.Params.SqlListMfrOrderDeliverySuppliedByMfr, m_Main.Params.SqlListMfrOrderDeliverySynthesis,
            m_Main.Params.SqlListMfrOrderDeliveryStockAll, m_Main.Params.SqlListMfrOrderDeliveryReturned, m_Main.m_ActMfrOrder, m_Main.Params.ExportDeliveryNoteStockOnly,
            m_Main.Params.ExportDeliveryNoteSentOnly, m_Main.Params.ExportDeliveryNoteInPrep, m_Main.Params.ExportDeliveryNoteSuppliedByMfr, m_Main.Params.ExportDeliveryNoteSynthesis,
            m_Main.Params.ExportDeliveryNoteAll, m_Main.Params.ExportDeliveryNoteReturned, m_Main.Params.ExportDeliveryNoteRemaining, m_Main.Params.ExportDeliveryNoteToReturn,
            m_Main.Params.ExportDeliveryNote);
            } else
            {
                MessageBox.Show("PCBA not found, please select one in the list", "MfrOrder", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public List<STParamsButton> InitListPCBAStockDetailsButtonBottom()
        {
            List<STParamsButton> l_L = new List<STParamsButton>();
            // The m_iIndex values 0 to 5 match each entry's place in the list, so this list also
            // works when ChangeParameter aligns by list position.
            l_L.Add(new STParamsButton {
                m_ActButton = () => { m_Main.FormPCBAStockDetails.UpdateParams(false); }, m_bEnable = true, m_iIndex = 0,
                m_strBtnText = "Refresh", m_strToolTipText = "Refresh the current list", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Refresh
            });
            l_L.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPCBAStockDetails.FastSearchPN();
                },
                m_bEnable = true, m_iIndex = (IndexButtonGetPNClearFilter = 1), m_strBtnText = "get PN (S+DClic)",
                m_strToolTipText = "Get The PN and put it in filter criteria", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.DragHand
            });
            // Passes the PCBA currently selected in the details form; MfrOrderPCBA rejects it if
            // it is not in PCBAssembly.
            l_L.Add(new STParamsButton
            {
                m_ActButton = () => { MfrOrderPCBA(m_Main.FormPCBAStockDetails.PCBASelected); },
                m_bEnable = true, m_iIndex = 2, m_strBtnText = "Manufacturing order...", m_strToolTipText = "Open the manufacturing order window", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Manufacturing
            });
            l_L.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormPCBAStockDetails.ExportCurrentTable(); },
                m_bEnable = true, m_iIndex = 3, m_strBtnText = "Print...", m_strToolTipText = "Print the current view for a BOM preparation", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Print
            });
            l_L.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.PNDetails(m_Main.FormPCBAStockDetails.PartNumberSelected,
                m_Main.FormPCBAStockDetails.m_SqlListPCBAStock, true); },
                m_bEnable = true, m_iIndex = 4, m_strBtnText = "View PN/MPNs (DClic)", m_strToolTipText = "Show the MPNs of th selected PN", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.ViewMPN
            });
            // The on-order check state becomes a bool in which any nonzero state counts as
            // checked, while the reserved state is passed unchanged.
            l_L.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ViewStockPn(m_Main.FormPCBAStockDetails.PartNumberSelected,
                m_Main.FormPCBAStockDetails.m_SqlListPCBAStock, m_Main.FormPCBAStockDetails.OnOrderCheckedState != 0, m_Main.FormPCBAStockDetails.ReservedCheckedState, -1, true); },
                m_bEnable = true, m_iIndex = 5, m_strBtnText = "Stock (C+DClic)", m_strToolTipText = "Show the current PN stock", m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Stock
            });
            return l_L;
        }
        /// <summary>
        /// Double-click actions for the stock list: shift runs FastSearchPN like button 1, plain
        /// runs PNDetails like button 4, and control runs ViewStockPn like button 5. These match
        /// the "(S+DClic)", "(DClic)" and "(C+DClic)" labels.
        /// </summary>
        public ActionSQlList InitActionSqlListPCBA()
        {
            return new ActionSQlList
            {
                m_ActDClickShiftSqlList = () => { m_Main.FormPCBAStockDetails.FastSearchPN(); },
                m_ActDClickSqlList = () => {
                    m_Main.m_ActTabPN.PNDetails(m_Main.FormPCBAStockDetails.PartNumberSelected,
                    m_Main.FormPCBAStockDetails.m_SqlListPCBAStock, true);
                },
                m_ActDClickControlSqlList = () => {
                    m_Main.m_ActTabPN.ViewStockPn(m_Main.FormPCBAStockDetails.PartNumberSelected,
                    m_Main.FormPCBAStockDetails.m_SqlListPCBAStock, m_Main.FormPCBAStockDetails.OnOrderCheckedState != 0, m_Main.FormPCBAStockDetails.ReservedCheckedState, -1, true);
                }
            };
        }
    }
}
