using System;
using System.Collections.Generic;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
	/// <summary> Class composed of all the method called from SearchCaseInPN objet. It regroup all specific action that have to be executed on this objet</summary>
	public class MainActionSearchCaseInPN
	{
		/// <summary> The main object. It provide a direct access to all object accessible on the MainForm object. </summary>
		private MainForm m_Main;
	
		/// <summary> Constructor of the object</summary>
		/// <param name="x_Main">The Main form to access its object and its method</param>
		public MainActionSearchCaseInPN(MainForm x_Main)
		{
			m_Main = x_Main;
		}
	
		/// <summary> Define the buttons of the SearchCaseInPN SqlList button area</summary>
		/// <returns>The init the buttons</returns>
		public List<STParamsButton> InitListButtonBottom()
		{
			List<STParamsButton> l_list = new List<STParamsButton>();
			// The m_iIndex values run 0 to 5 in list order. Keep them distinct when adding or
			// reordering buttons.
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// Each action reads strSelectedPN when it is
																// clicked, not when the list is built, so it always
																// follows the current selection of the search form.
																m_Main.m_ActTabPN.ViewPartNumber(m_Main.FormSearchCaseInPN.strSelectedPN);
															}),
												m_bEnable = true,
												m_iIndex = 0,
												m_strBtnText = "View PN",
												m_strToolTipText = "View the selected PN properties",
												m_icon = Properties.Resources.ViewDoc});
	
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActTabPN.ModifyPartNumber(m_Main.FormSearchCaseInPN.strSelectedPN);
															}),
												m_bEnable = true,
												m_iIndex = 1,
												m_strBtnText = "Modify PN (C+DClic)",
												m_strToolTipText = "Modify the selected PN",
												m_icon = Properties.Resources.EditDoc});
	
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// The search list is passed as the parent so the
																// details form can relate to the list it was opened
																// from.
																m_Main.m_ActTabPN.PNDetails(m_Main.FormSearchCaseInPN.strSelectedPN, m_Main.FormSearchCaseInPN.m_SqlListCase, true);
															}),
												m_bEnable = true,
												m_iIndex = 2,
												m_strBtnText = "View PN/MPNs (DClic)",
												m_strToolTipText = "View the attached MPNs of the selected PN",
												m_icon = Properties.Resources.ViewMPN});
	
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																Utils.SafeClipboard(m_Main.FormSearchCaseInPN.strSelectedPN);
															}),
												m_bEnable = true,
												m_iIndex = 3,
												m_strBtnText = "Clipboard PN",
												m_strToolTipText = "Copy the selected PN Name to the clipboard",
												m_icon = Properties.Resources.Clipboard});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// This button copies the short description of the
																// selected row rather than the PN name.
																Utils.SafeClipboard(m_Main.FormSearchCaseInPN.strSelectShortDesc);
															}),
												m_bEnable = true,
												m_iIndex = 4,
												m_strBtnText = "Clipboard Short Desc.",
												m_strToolTipText = "Copy the selected PN Short Description to the clipboard",
												m_icon = Properties.Resources.Clipboard});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActTabCase.ViewCase(m_Main.FormSearchCaseInPN.strCase, m_Main.FormSearchCaseInPN.m_SqlListCase);
															}),
												m_bEnable = true,
												m_iIndex = 5,
												m_strBtnText = "View Case (S+DClic)",
												m_strToolTipText = "View the selected PN Case",
												m_icon = Properties.Resources.ViewCase});
	
			return l_list;
		}
		
		/// <summary> Define the action for specific action on the SearchCaseInPN SqlList</summary>
		/// <returns>The default action for a double click action and the Ctrl or Shift double click</returns>
		public ActionSQlList InitActionSqlList()
		{
			// Ctrl+double-click modifies the PN, a plain double-click shows its MPNs and
			// Shift+double-click views its Case. This matches the "(C+DClic)", "(DClic)" and
			// "(S+DClic)" labels on buttons 1, 2 and 5, so change both places together.
			ActionSQlList l_ActionSqlList = new ActionSQlList{	m_ActDClickControlSqlList = new Action(() =>
																		{
																			m_Main.m_ActTabPN.ModifyPartNumber(m_Main.FormSearchCaseInPN.strSelectedPN);
																		}),
															m_ActDClickSqlList = new Action(() =>
																		{
																			m_Main.m_ActTabPN.PNDetails(m_Main.FormSearchCaseInPN.strSelectedPN, m_Main.FormSearchCaseInPN.m_SqlListCase, true);
																		}),
															m_ActDClickShiftSqlList = new Action(() =>
																		{
																			m_Main.m_ActTabCase.ViewCase(m_Main.FormSearchCaseInPN.strCase, m_Main.FormSearchCaseInPN.m_SqlListCase);
																		})};
			
			return l_ActionSqlList;
		}
	}
}
