/*
 * Drives the add, modify, view, copy and delete actions for manufacturer part numbers (MPNs) from
 * the main window's MPN tab. Every edit path goes through AddMPN, which builds the shared entry
 * form kept in m_Main.FormAdd. After a successful send, it updates the workflow columns,
 * recomputes the combined purchasing and quality status, and refreshes the open lists. ModifyMPN
 * and CopyMPN call AddMPN first and only then reconfigure m_Main.FormAdd, so that order must be
 * kept. Status recomputation cascades to the multisource status of every part number attached to
 * the MPN. The last two methods supply the tab's buttons and list double-click handlers, which act
 * on the selected row's ID.
 */
using GUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tools;
using Tools.CustomMessage;
using static Tools.ManageDataBase;
using static Tools.Utils;
using Action = System.Action;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionTabMPN
    {
		/// <summary>
		/// Main form whose database connection, parameters, request helpers, tab list and shared
		/// FormAdd slot every method here reads or replaces.
		/// </summary>
		private MainForm m_Main;

		public MainActionTabMPN(MainForm x_Main)
		{
			m_Main = x_Main;
		}

		/// <summary>
		/// Opens the MPN entry form, with three datasheet path fields and a button to create a
		/// manufacturer name. x_addComponents lets callers append fields after these. Passing false
		/// for x_updatePurchAndQualStatus skips the workflow, status and list updates on close.
		/// </summary>
		public void AddMPN(Action<AddInDataBase> x_addComponents = null, bool x_updatePurchAndQualStatus = true)
		{	
			// Builds the base field set that the form runs when it is constructed; caller
			// additions are invoked last so they come after the three PDF paths and the
			// manufacturer button.
			Action<AddInDataBase> l_aAddComponents = x_a =>
				{
					x_a.AddPath("PDF", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
					x_a.AddPath("PDF2", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
					x_a.AddPath("PDF3", false, m_Main.Params.Applications.DefaultDatasheetPath, false, false);
					x_a.AddButton("MfrName", "Manufacturer Name", "New Mfr Name", () =>
					{
						string l_strMfrName = AddMfrName();
						// AddMfrName returns "" when the prompt is cancelled, so the list refresh
						// and selection only happen when a name was typed.
						if (l_strMfrName != null && l_strMfrName != "")
						{
							x_a.RefreshList("MfrName", "Manufacturer Name");
							x_a.SetValue("MfrName", "Manufacturer Name", l_strMfrName);
							x_a.DataChanged = true;
						}
					});

					x_addComponents?.Invoke(x_a);
				};

			// Replaces any previous form in the shared slot; callers that configure the form
			// afterwards rely on this assignment.
			m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertMPN, l_aAddComponents);
			m_Main.FormAdd.OnAfterClosing += () =>
			{
				// Follow-up updates run only if the form actually wrote to the database and the
				// user has update rights.
				if (m_Main.FormAdd.HasBeenSentToDB && Global.UserAccess.Update && x_updatePurchAndQualStatus)
				{
					// The ID is read back from the form so the same path works for new rows,
					// modified rows and copies.
					string l_strMPNID = m_Main.FormAdd.GetValue("MfrPartNumber", "ID");
					
					UpdateWorkflow(l_strMPNID);
					UpdateMFRPurchAndQualityStatus(l_strMPNID);
					RefreshOpenedLists();
				}
			};
		}

		/// <summary>
		/// Moves the MPN's workflow forward. Status "1" with no workflow user records the current
		/// user and logs step 1. Status "2" or "3" records the user, sets status "4" and logs step
		/// 4. Any other status leaves the row unchanged.
		/// </summary>
		private void UpdateWorkflow(string x_MPNId)
		{
			List<string> l_WorflowCmd = new List<string>();
			switch (m_Main.RequestSimplifier.DataMfrPartNumber(x_MPNId, "WorkflowStatus"))
			{
				case "1":
					if (String.IsNullOrEmpty(m_Main.RequestSimplifier.DataMfrPartNumber(x_MPNId, "WorkflowUser")))
					{
						l_WorflowCmd.Add("WorkflowUser=" + Global.UserAccess.Username);
						ManageWorkflow.LogAppend(ManageWorkflow.Type.MPN, x_MPNId, 1, "MFR Item = [" + m_Main.RequestSimplifier.DataMfrPartNumber(x_MPNId, "Mfr Item No") + "]");
					}
					break;
				case "2":
				case "3":
					l_WorflowCmd.Add("WorkflowUser=" + Global.UserAccess.Username);
					l_WorflowCmd.Add("WorkflowStatus=4");
					ManageWorkflow.LogAppend(ManageWorkflow.Type.MPN, x_MPNId, 4, "MFR Item = [" + m_Main.RequestSimplifier.DataMfrPartNumber(x_MPNId, "Mfr Item No") + "]");
					break;
			}

			// No request is sent when the switch added no column assignments.
			if (l_WorflowCmd.Count > 0)
				m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("MfrPartNumber", l_WorflowCmd.ToArray(),
					MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_MPNId)), Access.Read);
		}

		/// <summary>
		/// Method that updates the Status (Purchasing & Quality) value of the given MPN (ID)
		/// </summary>
		/// <param name="x_MPN">ID of the MPN</param>
		public void UpdateMFRPurchAndQualityStatus(string x_MPN)
		{
			// The combined status is derived from the two source statuses. A quality "2" or a
			// purchasing "2", "3" or "4" gives "2". Purchasing "1" with quality "1" gives "1", and
			// with quality "3" gives "4". Everything else, e.g. purchasing "1" with quality "",
			// keeps the default "3".
			string l_strQualityStatus = m_Main.RequestSimplifier.DataMfrPartNumber(x_MPN, "Quality Status (1st Level)");
			string l_strPurchaseStatus = m_Main.RequestSimplifier.DataMfrPartNumber(x_MPN, "Purchasing Status");
			string l_strStatus = m_Main.RequestSimplifier.DataMfrPartNumber(x_MPN, "Purchasing & Quality Status");

			string l_strNewStatus = "3";

			if(l_strQualityStatus == "2" || l_strPurchaseStatus == "2" || l_strPurchaseStatus == "3" || l_strPurchaseStatus == "4")
				l_strNewStatus = "2";
			else if (l_strPurchaseStatus == "1")
			{
				if (l_strQualityStatus == "1")
					l_strNewStatus = "1";
				else if (l_strQualityStatus == "3")
					l_strNewStatus = "4";
			}

			// The write and the part number cascade happen only when the derived value differs
			// from the stored one, so an unchanged status costs no updates.
			if (l_strNewStatus != l_strStatus)
			{
				WaitCursor();
				m_Main.DVPELEC.SendRequest(
					MySQLRequestCreator.UpdateTable("MfrPartNumber", new string[] { "Purchasing & Quality Status=" + l_strNewStatus },
					MySQLRequestCreator.CreateCondition(new Condition() {Table = "MfrPartNumber", Restriction = "ID=" + x_MPN })), Access.Write);

				// REINIT PN MULTISOURCE STATUS
				if (m_Main.RequestSimplifier.GetAttachedPN(x_MPN) > 0)
				{
					// Each assembly row linking a part number to this MPN is fetched, and every
					// linked part number has its multisource status recomputed from the new MPN
					// status.
					DataTable l_dtPN = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("PartNumberAssembly",
						MySQLRequestCreator.CreateCondition(new Condition() {Table = "PartNumberAssembly", Restriction = "Mfr Part Number ID=" + x_MPN })), Access.Read);

					foreach (DataRow l_row in l_dtPN.Rows)
					{
						string l_strPNid = l_row["Part Number"].ToString();

						m_Main.m_ActPNDetails.UpdateMultiSourceStatus(l_strPNid);
					}
				}
				// Restores the cursor set by WaitCursor; it is skipped along with it when the
				// status is unchanged.
				DefaultCursor();
			}
		}

		/// <summary>
		/// Opens the entry form on an existing MPN, either editable or read-only. It adds the two
		/// status boxes and the workflow user box. When x_strPN is given, it also adds the quantity
		/// used by that part number's assembly row.
		/// </summary>
		public void ModifyMPN(string x_strMPNID, string x_strPN = null, bool x_viewOnly = false)
		{
			if (m_Main.RequestSimplifier.MPNExists(x_strMPNID))
			{
				int l_iAttachedPN = m_Main.RequestSimplifier.GetAttachedPN(x_strMPNID);

				// Editing a shared MPN affects every attached part number, so confirmation is
				// asked only when more than one is attached and the form is editable.
				if (l_iAttachedPN > 1 && !x_viewOnly)
				{
					DialogResult l_dResult = MessageBox.Show(string.Format("{0} PNs are attached to this MPN\nDo you want to continue ?", l_iAttachedPN), "Modify MPN", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
					if (l_dResult == DialogResult.Cancel)
						return;
				}

				// Receives the index of the first status box from the lambda; the read-only loop
				// below locks that box and the next one.
				int l_indexStart = 0;
				Action<AddInDataBase> l_aAddComponents = x_a =>
				{
					// First throws if the list has no such association; setting Field2 changes the
					// shared parameter object itself, not a copy.
					Association l_WorkflowIndex = m_Main.Params.SqlListMPN.SqlList.Associations.First(x_as => x_as.Field1 == "Purchasing & Quality Status");
					l_WorkflowIndex.Field2 = "Purchasing and quality Status";
					l_indexStart = x_a.AddTextBoxWithParam("", false, l_WorkflowIndex, true);

					l_WorkflowIndex = m_Main.Params.SqlListMPN.SqlList.Associations.First(x_as => x_as.Field1 == "WorkflowStatus");
					l_WorkflowIndex.Field2 = "Workflow Status";
					x_a.AddTextBoxWithParam("", false, l_WorkflowIndex, true);

					x_a.AddTextBoxWithParam("WorkflowUser$Workflow User:", false, null, false);

					x_a.InitInsertFields();

					// The quantity box exists only when a part number is given, so the assembly
					// quantity is edited only in that context.
					if (x_strPN != null)
					{
						var l_TBQuantity = x_a.AddTextBox("Quantity :", m_Main.RequestSimplifier.GetQuantity(x_strMPNID, x_strPN));
						l_TBQuantity.Enabled = !x_viewOnly;

						// Quantity is written to the assembly row matching both the part number
						// and this MPN, and only if the main form was sent.
						x_a.OnAfterClosing += () =>
						{
							if (x_a.HasBeenSentToDB)
							{
								m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PartNumberAssembly",
									new string[] { "Quantity=" + l_TBQuantity.Text },
									MySQLRequestCreator.CreateCondition("PartNumberAssembly", new string[] { "Part Number=" + x_strPN, "Mfr Part Number ID=" + x_strMPNID })), Access.Write);
							}
						};
					}
				};

				// Default arguments keep the workflow and status follow-up active for
				// modifications.
				AddMPN(l_aAddComponents);
				m_Main.FormAdd.Height += 50;

				if (!x_viewOnly)
				{
					// Locks the two computed status boxes so the user edits only their source
					// fields.
					for (int l_i = 0; l_i < 2; l_i++)
						m_Main.FormAdd.SetReadOnly(l_i + l_indexStart);

					m_Main.FormAdd.ChangeMode(x_strMPNID);
				}
				else
					m_Main.FormAdd.SetViewMode(x_strMPNID);

			}
			else
				MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", "ModifyMPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Prefills a new entry form with an existing MPN's values and switches it to "Auto ID"
		/// mode, so saving inserts a new row. The extra condition guards against overwriting an
		/// existing ID.
		/// </summary>
		public void CopyMPN(string x_strMPN)
		{
			if (m_Main.RequestSimplifier.MPNExists(x_strMPN))
			{
				AddMPN();
				m_Main.FormAdd.FillWithPK(x_strMPN);
				// Turned off so the values just copied in are not auto-filled again by the mode
				// change.
				m_Main.FormAdd.AutoFillOnChangeMode = false;
				m_Main.FormAdd.ChangeMode("Auto ID");
				m_Main.FormAdd.OnAdditionalCondition = CopyMPNCondition;
			}
			else
			{
				MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", "CopyMPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private bool CopyMPNCondition()
		{
			string l_strId = m_Main.FormAdd.LastAutoInsertedId;
			bool l_bOk = true;

			if (m_Main.RequestSimplifier.MPNExists(l_strId))
				l_bOk = MessageBox.Show("WARNING: The MPN " + l_strId + " already exist, are you sure you want to replace it with this new data ?", "Copy MPN", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;

			return l_bOk;
		}

		/// <summary>
		/// Returns true only when the MPN exists, has no attached part numbers and was deleted.
		/// With x_bWarning false, every refusal is silent; with it true, the user confirms the
		/// deletion or sees why it was refused.
		/// </summary>
		public bool DeleteMPN(string x_strMPNID, bool x_bWarning, bool x_refreshList = true)
		{
			int l_numberAttachedPN = m_Main.RequestSimplifier.GetAttachedPN(x_strMPNID);
			bool l_bPossibleDelete =  l_numberAttachedPN < 1;

			DataTable l_dtMPN = m_Main.DVPELEC.SendRequest(
				MySQLRequestCreator.SelectInTable("MfrPartNumber", new string[] { "ID", "Manufacturer Name", "Mfr Item No" },
				MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_strMPNID)), Access.Read);

			if (l_dtMPN.Rows.Count > 0)
			{
				if(x_bWarning)
				{
					if (l_bPossibleDelete)
					{
						// The MPN row stores a manufacturer ID, so the name shown in the prompt is
						// looked up separately, with "Not found" as fallback.
						DataTable l_dtMfrName = m_Main.DVPELEC.SendRequest(
							MySQLRequestCreator.SelectInTable("MfrName", new string[] { "Manufacturer Name" },
							MySQLRequestCreator.CreateCondition("MfrName", "ID", l_dtMPN.Rows[0]["Manufacturer Name"].ToString())), Access.Read);

						if (MessageBox.Show(string.Format("Do you want to delete the MPN with the N° {0}\nManufacturer Name : {1}?", l_dtMPN.Rows[0]["Mfr Item No"], l_dtMfrName.Rows.Count > 0 ? l_dtMfrName.Rows[0]["Manufacturer Name"] : "Not found"), "Delete MPN", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
							return false;
					}
					else
					{
						MessageBox.Show(string.Format("You can't delete this MPN is already attached to {0} PN(s)\nDelete attachments before deleting this MPN", l_numberAttachedPN), "Delete MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else if(!l_bPossibleDelete)
					return false;
			}
			else
			{
				if (x_bWarning)
					MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", "Delete MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			if (l_bPossibleDelete)
			{
				// Logged before the delete because the item number is read from the row being
				// removed.
				ManageWorkflow.LogAppend(ManageWorkflow.Type.MPN, x_strMPNID, 5, "MFR Item = [" + m_Main.RequestSimplifier.DataMfrPartNumber(x_strMPNID, "Mfr Item No") + "]");

				m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("MfrPartNumber", "ID=" + x_strMPNID), ManageDataBase.Access.Write);
				// Passing false lets callers deleting several MPNs refresh once at the end.
				if (x_refreshList)
					RefreshOpenedLists();
			}

			return l_bPossibleDelete;
		}

		/// <summary>
		/// Asks for a new manufacturer name and inserts it with a distributor flag of "1" or "0".
		/// The typed name is returned even when it already exists and nothing is inserted, so the
		/// caller then selects the existing entry.
		/// </summary>
		private string AddMfrName()
		{
			string l_strEntryName;
			bool l_bIsDistributor = false;
			string l_strIsDistributor;

			// A cancelled or null input becomes "", which skips all further steps.
			l_strEntryName = InputMessage.Show("Enter the new name for the Manufacturer", "", "Add new MFR", false)?.ToString() ?? "";
			if (!String.IsNullOrEmpty(l_strEntryName))
			{
				if (m_Main.RequestSimplifier.MfrNameExists(l_strEntryName) == true)
					MessageBox.Show("This MFR already exists\nImpossible to add it", "Add new MFR", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
				{
					l_bIsDistributor = MessageBox.Show("Is this MFR a distributor ?", "Add new MFR", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes;
					l_strIsDistributor = l_bIsDistributor ? "1" : "0";

					m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("MfrName", new string[] { "Manufacturer Name=" + l_strEntryName, "Distributor=" + l_strIsDistributor }), ManageDataBase.Access.Write);
				}
			}
			return l_strEntryName;
		}

		/// <summary>
		/// Refreshes the main MPN list and every open part number detail and MPN detail window, so
		/// they show the database state after a change.
		/// </summary>
		private void RefreshOpenedLists()
		{
			m_Main.MTabMPN.RefreshList();

			foreach (PNDetails l_FormPNDetails in Application.OpenForms.OfType<PNDetails>())
			{
				l_FormPNDetails.InitData();
			}

			foreach (MPNDetails l_FormAsso in Application.OpenForms.OfType<MPNDetails>())
			{
				l_FormAsso.RefreshList();
			}
		}
		
		/// <summary>
		/// Opens the detail window of an MPN with its associated lists. Picking another MPN inside
		/// it closes this window and calls this method again with the new ID and the same selection
		/// list and size flag.
		/// </summary>
		public void MPNDetails(string x_strMPNID, SmartSqlList x_SqlSelectionList, bool x_previousSize = false)
		{		
			if (m_Main.RequestSimplifier.MPNExists(x_strMPNID))
			{
				m_Main.FormMPNDetails = new MPNDetails(
				m_Main.DVPELEC,
				x_strMPNID,
				m_Main.Params.SqlListMPNDetails,
				m_Main.m_ActMPNDetails.InitActionSqlListMPNDetails(),
				m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(x_strIDMPN =>{
					m_Main.FormMPNDetails?.Close();
					MPNDetails(x_strIDMPN, x_SqlSelectionList, x_previousSize);
				}, x_SqlSelectionList, "ID"),
				m_Main.m_ActMPNDetails.InitListMPNDetailsBottom(),
				() =>
				{
					// Reads the case and list from the form stored in the main slot when the
					// action fires, not when it was created.
					m_Main.m_ActTabCase.ViewCase(m_Main.FormMPNDetails.Case, m_Main.FormMPNDetails.m_SqlListMPN);
				}, x_previousSize);
			}
			else
			{
				MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", "MPNDetails", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds the MPN tab's buttons, indexed 0 to 7; each acts on the ID or item number of the
		/// row selected when clicked.
		/// </summary>
		public List<STParamsButton> InitListMPNTabButtonArea()
		{
			List<STParamsButton> l_initActionButton = new List<STParamsButton>();
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					m_Main.m_ActTabMPN.AddMPN();
				},
				m_bEnable = true,
				m_iIndex = 0,
				m_strBtnText = "Add MPN",
				m_strToolTipText = "Add a new MPN",
				m_icon = Properties.Resources.Add,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					m_Main.m_ActTabMPN.ModifyMPN(m_Main.MTabMPN.GetSelectedValue("ID"));
				},
				m_bEnable = true,
				m_iIndex = 1,
				m_strBtnText = "Modify MPN (C+DClic)",
				m_strToolTipText = "Modify the selected MPN",
				m_icon = Properties.Resources.EditDoc,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					m_Main.m_ActTabMPN.DeleteMPN(m_Main.MTabMPN.GetSelectedValue("ID"), true);
				},
				m_bEnable = true,
				m_iIndex = 2,
				m_strBtnText = "Delete MPN",
				m_strToolTipText = "Delete the selected MPN",
				m_icon = Properties.Resources.Remove,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					MPNDetails(m_Main.MTabMPN.GetSelectedValue("ID"), m_Main.MTabMPN.GetList(), true);
				},
				m_bEnable = true,
				m_iIndex = 3,
				m_strBtnText = "Associated PNs (DClic)",
				m_strToolTipText = "Search all PNs with an attachment of the selected MPN",
				m_icon = Properties.Resources.Find
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					m_Main.m_ActTabMPN.ModifyMPN(m_Main.MTabMPN.GetSelectedValue("ID"), null, true);
				},
				m_bEnable = true,
				m_iIndex = 4,
				m_strBtnText = "View MPN",
				m_strToolTipText = "View the selected MPN",
				m_icon = Properties.Resources.ViewDoc,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					// The existence check avoids asking for a datasheet path of a missing or
					// unselected MPN.
					if (m_Main.RequestSimplifier.MPNExists(m_Main.MTabMPN.GetSelectedValue("ID")))
					{
						OpenFile(m_Main.RequestSimplifier.DataSheetMPN(m_Main.MTabMPN.GetSelectedValue("ID")));
					}
				},
				m_bEnable = true,
				m_iIndex = 5,
				m_strBtnText = "DataSheet (S+DClic)",
				m_strToolTipText = "Show the DataSheet(s) of the selected MPN",
				m_icon = Properties.Resources.Pdf,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					m_Main.m_ActTabMPN.CopyMPN(m_Main.MTabMPN.GetSelectedValue("ID"));
				},
				m_bEnable = true,
				m_iIndex = 6,
				m_strBtnText = "Copy MPN",
				m_strToolTipText = "Copy the selected MPN to a new one",
				m_icon = Properties.Resources.Copy,
			});
			l_initActionButton.Add(new STParamsButton
			{
				m_ActButton = () =>
				{
					SafeClipboard(m_Main.MTabMPN.GetSelectedValue("Mfr Item No"));
				},
				m_bEnable = true,
				m_iIndex = 7,
				m_strBtnText = "Clipboard MPN",
				m_strToolTipText = "Copy the selected MPN to the clipboard",
				m_icon = Properties.Resources.Clipboard,
			});

			return l_initActionButton;
		}

		/// <summary>
		/// Maps list double-clicks: with Control it modifies the MPN, plain it opens details, with
		/// Shift it opens the datasheet.
		/// </summary>
		public ActionSQlList InitActionSqlListMainMPN()
		{
			return new ActionSQlList
			{
				m_ActDClickControlSqlList = () =>
				{
					m_Main.m_ActTabMPN.ModifyMPN(m_Main.MTabMPN.GetSelectedValue("ID"));
				},
				m_ActDClickSqlList = () =>
				{
					MPNDetails(m_Main.MTabMPN.GetSelectedValue("ID"), m_Main.MTabMPN.GetList(), true);
				},
				m_ActDClickShiftSqlList = () =>
				{
					if (m_Main.RequestSimplifier.MPNExists(m_Main.MTabMPN.GetSelectedValue("ID")))
					{
						OpenFile(m_Main.RequestSimplifier.DataSheetMPN(m_Main.MTabMPN.GetSelectedValue("ID")));
					}
				},
			};
		}
	}
}
