/*
 * Builds and runs the Case screens: add, modify, copy, view, delete and listing the PNs that use a
 * case, plus the Case tab's button list and double-click actions. Each editing path goes through
 * AddCase, which creates a new AddInDataBase, stores it in m_Main.FormAdd with a shared set of
 * fields, and lets the caller insert extra components through a callback. When that form closes
 * after writing to the database, ActionOnRefreshCase updates the case's workflow fields, copies
 * case footprint data into PartNumber rows, and refreshes open lists and detail windows. Many
 * methods here read m_Main.FormAdd, so they act on whichever form AddCase created last.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
	/// <summary> Class composed of all the method called from TabCase objet. It regroup all specific action that have to be executed on this objet</summary>
	public class MainActionTabCase
	{
		/// <summary> The main object. It provide a direct access to all object accessible on the MainForm object. </summary>
		private MainForm m_Main;
	
		/// <summary> Constructor of the object</summary>
		/// <param name="x_Main">The Main form to access its object and its method</param>
		public MainActionTabCase(MainForm x_Main)
		{
			m_Main = x_Main;
		}

		/// <summary> This function show a AddInDataBase form to add a new Case.
		///	It is also the base of the modify, copy and view forms of a Case</summary>
		private void AddCase(Action<AddInDataBase> x_addComponents = null)
		{
			// The common fields are wrapped in a callback handed to the AddInDataBase constructor,
			// so the form adds them itself. Caller components come after the common ones and
			// before ConnectImageToTB, which must stay the last step.
			Action<AddInDataBase> l_pre_addComponents = (x_a) =>
			{
				//Add textbox associated to the database column
				x_a.AddPath("PDF", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
				x_a.AddPath("PDF2", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
				x_a.AddPath("PDF3", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
				x_a.AddPath("Image", false, m_Main.Params.Applications.DefaultImagePath, false, false);
				// Get Image asks RequestSimplifier to guess an image path from the current Case
				// name and the default image folder. An empty result means no guess and leaves the
				// form unchanged. DataChanged is set because a value written from code would
				// otherwise not mark the form as edited.
				x_a.AddButton("Case", "Image", "Get Image...", () => 
																	{
																		string l_result = m_Main.RequestSimplifier.GuessImagePath(x_a.GetValue("Case", "Case"), m_Main.Params.Applications.DefaultImagePath);
																		if(l_result != "")
																		{
																			x_a.SetValue("Case", "Image", l_result);
																			x_a.DataChanged = true;
																		}
																	});
				x_a.AddPath("Path", false, m_Main.Params.Applications.DefaultCasePath, false, false);
				// OpenImage here and ConnectImageToTB below use the same index 12, so the two must
				// be changed together.
				x_a.AddConnectedPicture(() =>
											{
												x_a.OpenImage(12);
											});
				x_a.AddButtonTitle("Show in case list ...", () =>
															{
																// Switches to the Case tab and then selects the row
																// whose Case matches the form. It reads
																// m_Main.FormAdd rather than x_a; both refer to the
																// same form once AddCase has stored it.
																m_Main.SetTabFocus("m_tabCase");
																m_Main.MTabCase.GoToRow("Case", m_Main.FormAdd.GetValue("Case", "Case"));
															});
				
				// Null gives the plain add form used by Add CASE and Copy CASE.
				if(x_addComponents != null)
					x_addComponents(x_a);
				x_a.ConnectImageToTB(12);
			};
			
			// Assigning here replaces any earlier FormAdd. Every later step in this class that
			// reads m_Main.FormAdd acts on this new instance.
			m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertFilterCase, l_pre_addComponents);
			// CheckCase is the default extra validation; CopyCase replaces it with
			// CopyCaseCondition.
			m_Main.FormAdd.OnAdditionalCondition = CheckCase;
			m_Main.FormAdd.OnAfterClosing += () =>
												{
													// The refresh runs only when the form actually sent
													// data. Closing without saving leaves the lists and
													// workflow fields untouched.
													if(m_Main.FormAdd.HasBeenSentToDB)
													{
														ActionOnRefreshCase();
													}
												};
		}
		
		/// <summary> Method to modify the selected Case</summary>
		/// <param name="x_strCase">The Case to modify</param>
		public void ModifyCase(string x_strCase)
		{
			// The name is checked against the Case table first. An unknown or empty name shows an
			// error and opens no form.
			if(m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
			{
				// The lambda captures this variable and sets it while AddCase builds the form;
				// SetReadOnly reads it only after AddCase returns.
				int l_indexStart = 0;
				Action<AddInDataBase> l_addComponents = (x_a) =>
				{
					// First throws if no association with Field1 "WorkflowStatus" is configured in
					// the Case list parameters.
					Association l_ass = m_Main.Params.SqlListCase.SqlList.Associations.First(x_as => x_as.Field1 == "WorkflowStatus");
					l_ass.Field2 = "Workflow Status";
					// The index returned for the workflow status box is kept and later passed to
					// SetReadOnly.
					l_indexStart = x_a.AddTextBoxWithParam("", false, l_ass, true);
					x_a.AddTextBoxWithParam("WorkflowUser$Workflow User:");
					
					x_a.InitInsertFields();
					x_a.AddButtonArea(2, 120, m_Main.m_ActCaseView.InitButtonAreaCaseUpdate());
				};
				
				// The calls that follow act on the FormAdd created here, so they must come after
				// AddCase. The height is raised by 50 after the form exists.
				AddCase(l_addComponents);
				m_Main.FormAdd.Height += 50;
				m_Main.FormAdd.SetReadOnly(l_indexStart);
				m_Main.FormAdd.ChangeMode(x_strCase);
				m_Main.FormAdd.LockModify = true;
			}
			else
				MessageBox.Show("Case '" + x_strCase + "' not found\nPlease select a case or check if it exists", "Modify case", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		/// <summary> Method to copy the selected Case</summary>
		/// <param name="x_strCase">The Case to copy</param>
		private void CopyCase(string x_strCase)
		{
			if(m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
			{
				// The plain add form is filled with every value of the source case through its
				// key. The Case field is then overwritten with placeholder text for the user to
				// replace.
				m_Main.m_ActTabCase.AddCase(null);
				m_Main.FormAdd.FillWithPK(x_strCase);
				m_Main.FormAdd.AutoFillOnChangeMode = false;
				m_Main.FormAdd.SetValue("Case", "Case", "Case name there");
				// Replaces the CheckCase validator set in AddCase with one that also asks before
				// overwriting an existing case.
				m_Main.FormAdd.OnAdditionalCondition = CopyCaseCondition;
			}
			else
				MessageBox.Show("Case '" + x_strCase + "' not found\nPlease select a case or check if it exists", "Copy case", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		/// <summary> Method to launch the copy of the selected Case after closing the AddInDataBase form</summary>
		/// <returns>true to close the form</returns>
		private bool CopyCaseCondition()
		{
			// The result is true only when CheckCase passes and either the new name is unused or
			// the user picks OK on the replace warning. Example: copying "A" under an existing
			// name "B" shows the warning; OK gives true, Cancel leaves false.
			bool l_result = false;
			string l_strNewCaseName = "";
			
			if(CheckCase())
			{
				l_strNewCaseName = m_Main.FormAdd.GetValue("Case", "Case");
				if(m_Main.RequestSimplifier.CaseExist(l_strNewCaseName))
				{
					DialogResult l_confirm = MessageBox.Show("WARNING: The Case " + l_strNewCaseName + " already exist, are you sure you want to replace it with this new data ?", "Copy Case", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
							
					switch (l_confirm)
					{
						case DialogResult.OK:
						l_result = true;
						break;
		
						case DialogResult.Yes:
						break;
					}
				}
				else
					l_result = true;
			}
			return l_result;
		}

		/// <summary> Method to show data from the selected Case</summary>
		/// <param name="x_strCase">The Case to show</param>
		/// <param name="x_SqlSelectionList">The SqlList parent</param>
		public void ViewCase(string x_strCase, SmartSqlList x_SqlSelectionList)
		{
			// Builds the same form as ModifyCase but with the view button area and SetViewMode. It
			// also adds a tools area for picking another case from x_SqlSelectionList.
			if(m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
			{
				Action<AddInDataBase> l_addComponents = (x_a) =>
				{
					Association l_ass = m_Main.Params.SqlListCase.SqlList.Associations.First(x_as => x_as.Field1 == "WorkflowStatus");
					l_ass.Field2 = "Workflow Status";
					x_a.AddTextBoxWithParam("", false, l_ass, true);
					x_a.AddTextBoxWithParam("WorkflowUser$Workflow User:");
					
					x_a.InitInsertFields();
					CreateButtonArea l_area = x_a.AddButtonArea(2, 120, m_Main.m_ActCaseView.InitButtonAreaCaseView(x_SqlSelectionList));
					l_area.PaddingHorizontal = 4;
					x_a.AddToolsButtonArea(m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((x_strPN) => 
																										{
																											((AddInDataBase)m_Main.FormAdd)?.Close();
																											// Picking an entry closes this view and reopens
																											// ViewCase on the chosen value with the same parent
																											// list, so browsing can continue through the list.
																											m_Main.m_ActTabCase.ViewCase(x_strPN, x_SqlSelectionList);
																										},
																										x_SqlSelectionList,
																										"Case"));
				};
				
				
				AddCase(l_addComponents);
				m_Main.FormAdd.Height += 50;
				m_Main.FormAdd.SetViewMode(x_strCase);
			}
			else
				MessageBox.Show("Case '" + x_strCase + "' not found\nPlease select a case or check if it exists", "View case", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary> Function to delete the selected Case</summary>
		/// <returns>true to the case has been sent to deletion validly</returns>
		private bool DeleteCase(string x_strCase)
		{
			// Counts the PNs that use this case; a positive count blocks the deletion below.
			int l_cpt = m_Main.RequestSimplifier.GetPNsCase(x_strCase);
			bool l_bResult = false;
			
			if(m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
			{
				// Deletion is refused while any PN references the case. The message adds a plural
				// "s" only above one: 1 gives "1 PN", 3 gives "3 PNs".
				if(l_cpt > 0)
					MessageBox.Show("This case is used by " + l_cpt + " PN" + (l_cpt > 1 ? "s" : "") + "\nCan't delete this case", "Delete case", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
				{
					// Only a Yes answer sets the result; No leaves it false and nothing is sent.
					if(MessageBox.Show("Do you want to delete the CASE : " + x_strCase , "Delete case", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{}
					else	l_bResult = true;
				}
			}
			else
				MessageBox.Show("Case '" + x_strCase + "' not found\nPlease select a case or check if it exists", "Delete case", MessageBoxButtons.OK, MessageBoxIcon.Error);
			
			// The workflow log entry is written before the delete request is sent. Both run only
			// after the existence, usage and confirmation checks pass.
			if(l_bResult)
			{
				ManageWorkflow.LogAppend(ManageWorkflow.Type.Case, x_strCase, (int)ManageWorkflow.CaseStep.DELETED);
				m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("Case", "Case=" + x_strCase), ManageDataBase.Access.Write);
			}
			
			return l_bResult;
		}

		/// <summary> Function to open the SearchCaseInPN form that show all the PN using a specific Case</summary>
		/// <param name="x_strCase">The Case</param>
		/// <param name="x_SqlSelectionList">The SqlList parent</param>
		public void SearchCaseInPN(string x_strCase, SmartSqlList x_SqlSelectionList, bool x_previousSize = false)
		{
			// Opens a new SearchCaseInPN window with the list actions and bottom buttons from
			// MainActionSearchCaseInPN. Choosing another case in its tools area closes this window
			// and calls this method again with the same parent list and size flag.
			if(m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
			{
				m_Main.FormSearchCaseInPN = new SearchCaseInPN(	m_Main.DVPELEC,
																x_strCase,
																m_Main.Params.SqlListSearchCaseInPN,
																m_Main.m_ActSearchCaseInPN.InitActionSqlList(),
																m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((x_strPN) => 
																													{
																														((SearchCaseInPN)m_Main.FormSearchCaseInPN)?.Close();
																														SearchCaseInPN(x_strPN, x_SqlSelectionList, x_previousSize);
																													},
																													x_SqlSelectionList,
																													"Case"),
																m_Main.m_ActSearchCaseInPN.InitListButtonBottom(),
																() =>
																{
																	// This action opens ViewCase on the case currently
																	// shown in the search window, using that window's
																	// own list.
																	m_Main.m_ActTabCase.ViewCase(m_Main.FormSearchCaseInPN.strCase, m_Main.FormSearchCaseInPN.m_SqlListCase);
																},
																x_previousSize);
			}
			else
				MessageBox.Show("Case '" + x_strCase + "' not found\nPlease select a case or check if it exists", "Search Case in PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	
		/// <summary> This functions update all the data in other form to renew the modification of the Case</summary>
		public void ActionOnRefreshCase()
		{
			// Workflow bookkeeping needs update or insert rights and an existing FormAdd. The case
			// name comes from that last add form.
			if((Global.UserAccess.Update || Global.UserAccess.Insert) && m_Main.FormAdd != null)
			{
				string l_strCase = m_Main.FormAdd.GetValue("Case", "Case");
				List<string> l_field_values = new List<string>();
				// Status "1" only claims the case for the current user when no user is set yet.
				// Statuses "2" and "3" set the current user and move the case to WAITING_CHECK.
				// Any other status changes nothing. Example: a case at status "3" edited by user X
				// gets WorkflowUser=X and WAITING_CHECK in one update.
				switch (m_Main.RequestSimplifier.DataCase(l_strCase, "WorkflowStatus"))
				{
					case "1":
						if(string.IsNullOrEmpty(m_Main.RequestSimplifier.DataCase(l_strCase, "WorkflowUser")))
						{
							l_field_values.Add("WorkflowUser=" + Global.UserAccess.Username);
							ManageWorkflow.LogAppend(ManageWorkflow.Type.Case, l_strCase, (int)ManageWorkflow.CaseStep.UPDATED);
						}
						break;
						
					case "2":
					case "3":
						l_field_values.Add("WorkflowUser=" + Global.UserAccess.Username);
						l_field_values.Add("WorkflowStatus=" + (int)ManageWorkflow.CaseStep.WAITING_CHECK);
						ManageWorkflow.LogAppend(ManageWorkflow.Type.Case, l_strCase, (int)ManageWorkflow.CaseStep.WAITING_CHECK);
						break;
				}
				// All collected fields go into a single UPDATE on the matching Case row; an empty
				// list sends no request.
				if(l_field_values.Count > 0)
					m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("Case",
																				l_field_values.ToArray(),
																				MySQLRequestCreator.CreateCondition("Case", "Case", l_strCase)), ManageDataBase.Access.Write);
			}
			
			// Needs update rights. It writes each case's Allegro_PCB_Footprint and ALT_SYMBOLS
			// into the PartNumber rows joined to it on Case. It then refreshes the PN and Case
			// tabs and every open PNDetails, MPNDetails and SearchCaseInPN window.
			if(Global.UserAccess.Update)
			{
				m_Main.DVPELEC.SendRequest(	MySQLRequestCreator.UpdateMultiTable(	new string[]{"PartNumber", "Case"},
																					new Association[]{new Association{TableName1 = "PartNumber", Field1 = "Case", TableName2 = "Case", Field2 = "Case"}},
																					new Condition[]{new Condition{Table = "PartNumber", Restriction = "PCB_Footprint=Case.Allegro_PCB_Footprint"},
																									new Condition{Table = "PartNumber", Restriction = "ALT_SYMBOLS=Case.ALT_SYMBOLS"}},
																					"1"), ManageDataBase.Access.Write);
				
				m_Main.MTabPN.RefreshList();
				m_Main.MTabCase.RefreshList();
				foreach(PNDetails l_form in System.Windows.Forms.Application.OpenForms.OfType<PNDetails>())
				{
					l_form.InitData();
				}
				foreach(MPNDetails l_form in System.Windows.Forms.Application.OpenForms.OfType<MPNDetails>())
				{
					l_form.RefreshList();
				}
				foreach (SearchCaseInPN p in System.Windows.Forms.Application.OpenForms.OfType<SearchCaseInPN>())
				{
					p.RefreshData();
				}
			}
		}

		/// <summary> Method to know if the Case is ready to be inserted into the data base</summary>
		/// <returns>true if the Case can be inserted</returns>
		private bool CheckCase()
		{
			string l_strCase = m_Main.FormAdd.GetValue("Case", "Case");

			// Only the Case name is required; an empty string shows an error and blocks the
			// insert.
			bool l_bResult = (l_strCase != "");
			if(!l_bResult)	MessageBox.Show("The case field must be filled", "Add case", MessageBoxButtons.OK, MessageBoxIcon.Error);

			return l_bResult;
		}
		
		/// <summary> Define the buttons of the TabCase button area</summary>
		/// <returns>The init the buttons</returns>
		public List<STParamsButton> InitListCaseTabButtonArea()
		{
			// The buttons carry m_iIndex values 0 to 13 in order. Indexes 5 and 8 are disabled,
			// hidden entries with empty actions.
			List<STParamsButton> l_list = new List<STParamsButton>();
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActTabCase.AddCase(null);
															}),
												m_bEnable = true,
												m_iIndex = 0,
												m_strBtnText = "Add CASE",
												m_strToolTipText = "Add a new Case",
												m_icon = Properties.Resources.Add});
												
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActTabCase.ModifyCase(m_Main.MTabCase.GetSelectedValue("Case"));
															}),
												m_bEnable = true,
												m_iIndex = 1,
												m_strBtnText = "Modify CASE (C+DClic)",
												m_strToolTipText = "Modify the selected Case",
												m_icon = Properties.Resources.EditDoc});
												
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// The list refreshes only when DeleteCase reports
																// that a deletion was confirmed and sent.
																if(DeleteCase(m_Main.MTabCase.GetSelectedValue("Case")))
																	m_Main.MTabCase.RefreshList();
															}),
												m_bEnable = true,
												m_iIndex = 2,
												m_strBtnText = "Delete CASE",
												m_strToolTipText = "Delete the selected Case",
												m_icon = Properties.Resources.Remove});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// Passes true as x_previousSize, the same value the
																// Shift double-click action uses.
																SearchCaseInPN(m_Main.MTabCase.GetSelectedValue("Case"), m_Main.MTabCase.GetList(), true);
															}),
												m_bEnable = true,
												m_iIndex = 3,
												m_strBtnText = "Associated PNs (S+DClic)",
												m_strToolTipText = "Search all PNs with the selected Case",
												m_icon = Properties.Resources.Find});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActTabCase.ViewCase(m_Main.MTabCase.GetSelectedValue("Case"), m_Main.MTabCase.GetList());
															}),
												m_bEnable = true,
												m_iIndex = 4,
												m_strBtnText = "View Case (DClic)",
												m_strToolTipText = "View the selected Case",
												m_icon = Properties.Resources.ViewDoc});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																
															}),
												m_bEnable = false,
												m_iIndex = 5,
												m_strBtnText = "Hidden button",
												m_bHide = true});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActCaseView.OpenDataSheet(m_Main.MTabCase.GetSelectedValue("Case"));
															}),
												m_bEnable = true,
												m_iIndex = 6,
												m_strBtnText = "DataSheet",
												m_strToolTipText = "Show the DataSheet of the selected Case",
												m_relWidth = -10,
												m_icon = Properties.Resources.Pdf});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																m_Main.m_ActCaseView.OpenImage(m_Main.MTabCase.GetSelectedValue("Case"));
															}),
												m_bEnable = true,
												m_iIndex = 7,
												m_strBtnText = "Image",
												m_strToolTipText = "Show the Image of the selected Case",
												m_relWidth = -10,
												m_icon = Properties.Resources.Pictures});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																
															}),
												m_bEnable = false,
												m_iIndex = 8,
												m_strBtnText = "Hidden button",
												m_bHide = true});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																Utils.SafeClipboard(m_Main.MTabCase.GetSelectedValue("Case"));
															}),
												m_bEnable = true,
												m_iIndex = 9,
												m_strBtnText = "Clipboard Case",
												m_strToolTipText = "Copy the selected Case name to the clipboard",
												m_relWidth = -5,
												m_icon = Properties.Resources.Clipboard});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																Utils.SafeClipboard(m_Main.MTabCase.GetSelectedValue("Image"));
															}),
												m_bEnable = true,
												m_iIndex = 10,
												m_strBtnText = "Clipboard Image",
												m_strToolTipText = "Copy the selected Case image to the clipboard",
												m_relWidth = -5,
												m_icon = Properties.Resources.Clipboard});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																Utils.SafeClipboard(m_Main.MTabCase.GetSelectedValue("Comment"));
															}),
												m_bEnable = true,
												m_iIndex = 11,
												m_strBtnText = "Clipboard Comment",
												m_strToolTipText = "Copy the selected Case name to the clipboard",
												m_relWidth = -5,
												m_icon = Properties.Resources.Clipboard});
			
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																CopyCase(m_Main.MTabCase.GetSelectedValue("Case"));
															}),
												m_bEnable = true,
												m_iIndex = 12,
												m_strBtnText = "Copy CASE",
												m_strToolTipText = "Copy the selected Case to a new one",
												m_relWidth = -20,
												m_icon = Properties.Resources.Copy});
												
			l_list.Add(new STParamsButton{	m_ActButton = new Action(() =>
															{
																// Opens the case's Path column value with a viewer
																// path made by joining CadenceInstallDir and
																// AllegroViewer directly, with no separator added
																// between them.
																Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.MTabCase.GetSelectedValue("Case"), "Path"),
																						m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
															}),
												m_bEnable = true,
												m_iIndex = 13,
												m_strBtnText = "Allegro view...",
												m_strToolTipText = "Open the Allegro Footprint Viewer",
												m_relWidth = -20,
												m_icon = Properties.Resources.Allegro});
			return l_list;
		}
		
		/// <summary> Define the action for specific action on the TabCase SqlList</summary>
		/// <returns>The default action for a double click action and the Ctrl and Shift double click</returns>
		public ActionSQlList InitActionListTabCase()
		{
			// Ctrl double-click modifies, Shift double-click lists the PNs using the case, and a
			// plain double-click views it. This matches the hints in the button labels above.
			ActionSQlList l_ActionSqlList = new ActionSQlList{	m_ActDClickControlSqlList = new Action(() =>
																		{
																			m_Main.m_ActTabCase.ModifyCase(m_Main.MTabCase.GetSelectedValue("Case"));
																		}),
															m_ActDClickShiftSqlList = new Action(() =>
																		{
																			SearchCaseInPN(m_Main.MTabCase.GetSelectedValue("Case"), m_Main.MTabCase.GetList(), true);
																		}),
															m_ActDClickSqlList = new Action(() =>
																		{
																			m_Main.m_ActTabCase.ViewCase(m_Main.MTabCase.GetSelectedValue("Case"), m_Main.MTabCase.GetList());
																		})};
			
			return l_ActionSqlList;
		}
	}
}
