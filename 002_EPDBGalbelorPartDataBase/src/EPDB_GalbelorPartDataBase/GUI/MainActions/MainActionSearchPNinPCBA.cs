/*
 * Builds the button lists and double-click handlers for a search view that lists part numbers
 * found in PCBAs, and opens the PCBA details window. Each closure reads the search form's current
 * selection (FormSearchPNinPCBA) through the shared MainForm when it runs, not when it is built,
 * so that form must be assigned before any button is clicked. The selected PN or PCBA is passed on
 * to other action objects held by the main form (m_ActTabPN, m_ActTabPCBA) or to PCBADetails here.
 * The InitActionSelectInList overloads all end in the eight-argument version, which makes four
 * cursor buttons over a SmartSqlList and hands the value of the chosen column to an action
 * supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionSearchPNinPCBA
    {
        /// <summary>
        /// Shared main form through which every action reaches forms, parameters and the database
        /// handle; it is set once in the constructor and never null-checked, so a null here only
        /// fails when an action runs.
        /// </summary>
        private MainForm m_Main = null;


        // ######################### Constructor #########################

        public MainActionSearchPNinPCBA(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        // ######################### Public functions #########################

        public void PCBADetails(string x_strPCBA)
        {
            // The PCBA key must exist in column "PCB" of table "PCBAssembly"; if it does not, an
            // error box is shown and no window opens. If it does, the new window replaces whatever
            // FormPCBADetails held before.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCBA))
            {
                // The details form gets the database handle, the PCBA key, the list and BOM SQL
                // definitions from Params, and action sets and button areas built fresh by
                // m_ActPCBADetails on every call.
                m_Main.FormPCBADetails = new PCBADetails(m_Main.DVPELEC, x_strPCBA,
                                                         m_Main.Params.SqlListPCBADetails,
                                                         m_Main.m_ActPCBADetails.InitActionSqlListPCBA(),
                                                         m_Main.Params.FilterPCBADetails,
                                                         m_Main.Params.SqlListPCBADetailsBOM,
                                                         m_Main.Params.BOMTableCondensed,
                                                         m_Main.m_ActPCBADetails.InitActionSqlListBOM(),
                                                         m_Main.m_ActPCBADetails.InitListPCBADetailsButtonAreaTitle(),
                                                         m_Main.m_ActPCBADetails.InitListPCBADetailsButtonAreaBottom());

            }
            else MessageBox.Show("PCBA not found, please select a PCBA a list", "PCBADetails", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public List<STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, SmartSqlList x_SqlListChoice, string x_strColumnToSelect)
        {
            // With no start index the buttons get indexes 0 to 3 and a relative width of 0.
            return InitActionSelectInList(x_ActionWithString, x_SqlListChoice, x_strColumnToSelect, 0, 0);
        }
        public List<STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, SmartSqlList x_SqlListChoice, string x_strColumnToSelect, int x_iStartIndex, int x_relativeWidth = 0)
        {
            // Indexes follow one another from the start index: a start of 4 gives Previous 4, Next
            // 5, First 6, Last 7.
            return InitActionSelectInList(x_ActionWithString, x_SqlListChoice, x_strColumnToSelect, x_iStartIndex, 1 + x_iStartIndex, 2 + x_iStartIndex, 3 + x_iStartIndex, x_relativeWidth);
        }
        public List<STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, SmartSqlList x_SqlListChoice, string x_strColumnToSelect, int x_iIndexPrevious, int x_iIndexNext, int x_iIndexFirst, int x_iIndexLast, int x_relativeWidth = 0)
        {
            List<STParamsButton> l_listFilterDBControlBtn = new List<STParamsButton>();
            // The buttons are enabled only for a non-null list with more than one row. A
            // single-row or null list gives disabled buttons, and this state is fixed when the
            // list is built, not checked again when the rows change.
            bool l_bAuthorize = x_SqlListChoice != null && x_SqlListChoice.TotalRow > 1;

            // Each closure moves the SmartSqlList cursor and passes the value of
            // x_strColumnToSelect at the new row to x_ActionWithString; with a null list the
            // null-conditional calls give null, so the caller's action receives null.
            Action l_actPrevious = () =>
            {
                x_ActionWithString(x_SqlListChoice?.GetPreviousData(x_strColumnToSelect));
            };
            Action l_actNext = () =>
            {
                x_ActionWithString(x_SqlListChoice?.GetNextData(x_strColumnToSelect));
            };
            Action l_actFirst = () =>
            {
                x_ActionWithString(x_SqlListChoice?.GetFirstData(x_strColumnToSelect));
            };
            Action l_actLast = () =>
            {
                x_ActionWithString(x_SqlListChoice?.GetLastData(x_strColumnToSelect));
            };
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actPrevious, m_bEnable = l_bAuthorize, m_iIndex = x_iIndexPrevious, m_strBtnText = "Previous", m_strToolTipText = "Go to the previous row of the list", m_relWidth = x_relativeWidth, m_icon = Properties.Resources.Previous });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actNext, m_bEnable = l_bAuthorize, m_iIndex = x_iIndexNext, m_strBtnText = "Next", m_strToolTipText = "Go to the next row of the list", m_relWidth = x_relativeWidth, m_icon = Properties.Resources.Next });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actFirst, m_bEnable = l_bAuthorize, m_iIndex = x_iIndexFirst, m_strBtnText = "First", m_strToolTipText = "Go to the first row of the list", m_relWidth = x_relativeWidth, m_icon = Properties.Resources.First });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actLast, m_bEnable = l_bAuthorize, m_iIndex = x_iIndexLast, m_strBtnText = "Last", m_strToolTipText = "Go to the last row of the list", m_relWidth = x_relativeWidth, m_icon = Properties.Resources.Last });

            return l_listFilterDBControlBtn;
        }

        /// <summary>
        /// Six bottom buttons at indexes 0 to 5. The "(C+DClic)", "(DClic)" and "(S+DClic)" actions
        /// repeat the handlers wired in InitActionSqlListSearchPNinPCBA.
        /// </summary>
        public List<STParamsButton> InitListSearchInPCBABottomBtn()
        {
            List<STParamsButton> l_listFilterDBControlBtn = new List<STParamsButton>();

            Action l_actCondensedList = () =>
            {
                m_Main.FormSearchPNinPCBA.CondenseList();
            };
            Action l_actViewMPN = () =>
            {
                // Opens PN details for the search form's part number, passing the form's
                // SmartSqlList along with true.
                m_Main.m_ActTabPN.PNDetails(m_Main.FormSearchPNinPCBA.PartNumberSelected, m_Main.FormSearchPNinPCBA.m_SmartSqlList, true);
            };
            Action l_actViewPCBA = () =>
            {
                m_Main.m_ActTabPCBA.ViewPCBA(m_Main.FormSearchPNinPCBA.SelectedPCBA);
            };
            Action l_actViewBOM = () =>
            {
                PCBADetails(m_Main.FormSearchPNinPCBA.SelectedPCBA);
            };
            Action l_actSearchBackPN = () =>
            {
                // Takes the "Part Number" of the row currently selected in the PN tab as the new
                // search key, then reloads the list with a null argument.
                m_Main.FormSearchPNinPCBA.PartNumberSelected = m_Main.MTabPN.GetSelectedValue("Part Number");
                m_Main.FormSearchPNinPCBA.RefreshList(null);
            };

            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actCondensedList, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Condensed list", m_strToolTipText = "View a PN condensed list", m_icon = Properties.Resources.ViewCondensed });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actViewMPN, m_bEnable = true, m_iIndex = 1, m_strBtnText = "View PN/MPNs (C+DClic)", m_strToolTipText = "View the attached MPNs of the selected PN", m_icon = Properties.Resources.ViewMPN });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actViewPCBA, m_bEnable = true, m_iIndex = 2, m_strBtnText = "View PCBA (DClic)", m_strToolTipText = "View the PCBA properties", m_icon = Properties.Resources.ViewDoc });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actViewBOM, m_bEnable = true, m_iIndex = 3, m_strBtnText = "View BOM (S+DClic)", m_strToolTipText = "View the PCBA BOM", m_icon = Properties.Resources.ViewBOM });
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = l_actSearchBackPN, m_bEnable = true, m_iIndex = 4, m_strBtnText = "Search back PN", m_strToolTipText = "Search back from the initial selected PN", m_icon = Properties.Resources.Find });
            // The sixth slot is a hidden, disabled button with an empty action, placed at index 5.
            l_listFilterDBControlBtn.Add(new STParamsButton() { m_ActButton = () => { }, m_bEnable = false, m_iIndex = 5, m_strBtnText = "Hidden button", m_bHide = true });
            return l_listFilterDBControlBtn;
        }

        /// <summary>
        /// Double-click map: the Control variant opens PN details, the plain one views the selected
        /// PCBA, and the Shift variant opens the PCBA BOM details.
        /// </summary>
        public ActionSQlList InitActionSqlListSearchPNinPCBA()
        {
            return new ActionSQlList()
            {
                m_ActDClickControlSqlList = () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.FormSearchPNinPCBA.PartNumberSelected, m_Main.FormSearchPNinPCBA.m_SmartSqlList, true);
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActTabPCBA.ViewPCBA(m_Main.FormSearchPNinPCBA.SelectedPCBA);
                },
                m_ActDClickShiftSqlList = () =>
                {
                    // Goes through the main form's m_ActSearchPNinPCBA instance rather than this
                    // object, so it opens the BOM window only if that field is set.
                    m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.FormSearchPNinPCBA.SelectedPCBA);
                }
            };
        }

    }
}
