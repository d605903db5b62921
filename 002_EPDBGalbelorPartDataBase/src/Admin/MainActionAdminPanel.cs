/*
 * Builds and runs the admin tab of the main form. Three button grids are created: the top panel,
 * the user group box and the table-management group box. Each grid is described by a list of
 * STParamsButton whose lambdas call the private methods here. Those methods walk the user through
 * modal dialogs, then send read or write requests built by MySQLRequestCreator through
 * m_Main.DVPELEC. Methods that change the schema usually call Global.InitGlobalObject so the
 * cached table and field lists match the database again. The username and table text boxes act as
 * shared input that button actions read and that several methods write back, and every table
 * viewer opened here is stored in m_Main.FormTableViewer, which the double-click callbacks read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;

using Tools;
using CustomMessage = Tools.CustomMessage;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    //Set all action possible for the admin tab
    public class MainActionAdminPanel
    {
        /// <summary>
        /// Gives access to every control, the database connection DVPELEC, RequestSimplifier and
        /// the FormTableViewer/FormAdd slots that the actions below read and replace.
        /// </summary>
        private MainForm                m_Main;           //Main form

        /// <summary>
        /// Kept as a field, unlike the two group-box areas, because ToggleDebugMode and InitEvent
        /// recolor and retitle one of its buttons after creation.
        /// </summary>
        private CreateButtonArea        m_BtnPanelAdminTop;

        /// <summary>
        /// ChangeColor and ChangeText address buttons by index, so this value must equal the
        /// m_iIndex given to the debug button; InitListAdminPanel reads this same field so the two
        /// stay in step.
        /// </summary>
        private int                     m_iIndexButtonToggleDebug = 7;  //Remember the index of the debug button

        public MainActionAdminPanel(MainForm x_Main)
        {
            m_Main = x_Main;

            // Buttons must exist before InitEvent runs, because InitEvent colors the debug button
            // on m_BtnPanelAdminTop; swapping these two calls would target a grid that is not
            // built yet.
            CreateButtons();

            InitEvent();
        }

        //Set all event on the tab page admin
        private void InitEvent()
        {
            //Foreach TextBox on the tab page Admin
            foreach (GroupBox groupBoxToInitEvent in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>())
            {
                // Only text boxes that sit directly inside a GroupBox of the admin tab are wired;
                // a text box placed elsewhere on the tab gets no default-text or Enter handling.
                foreach (TextBox textBoxToInit in groupBoxToInitEvent.Controls.OfType<TextBox>())
                {
                    // The text the box holds right now (from the designer) becomes its default
                    // text and is captured in the handlers' closures, so it is read once here and
                    // later edits do not change it.
                    InitEventTB(textBoxToInit, textBoxToInit.Text);
                }
            }

            //Init the crypted password box
            m_Main.m_TBPasswordCryptedGBCrypt.Click += (object sender, EventArgs e) => { m_Main.m_TBPasswordCryptedGBCrypt.SelectAll(); };

            //When text change in password/username update the cryptpwd
            m_Main.m_TBPasswordGBCrypt.TextChanged += (object sender, EventArgs e) => { m_Main.m_TBPasswordCryptedGBCrypt.Text = LogIn.CryptPassword(m_Main.m_TBPasswordGBCrypt.Text, m_Main.m_TBUsernameGBCrypt.Text); };
            // Both handlers recompute from both boxes, so editing either the password or the
            // username refreshes the crypted result; the username is a second input to
            // CryptPassword, not just a label.
            m_Main.m_TBUsernameGBCrypt.TextChanged += (object sender, EventArgs e) => { m_Main.m_TBPasswordCryptedGBCrypt.Text = LogIn.CryptPassword(m_Main.m_TBPasswordGBCrypt.Text, m_Main.m_TBUsernameGBCrypt.Text); };

            //Set at start the color of btn green if th debug mode is true
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleDebug, Global.DebugMode ? Color.Green : Color.Red);

            //Hide password or not
            m_Main.m_CBHidePwd.CheckStateChanged += (object x_Sender, EventArgs x_E) => { m_Main.m_TBPasswordGBCrypt.PasswordChar = m_Main.m_CBHidePwd.Checked ? '*':'\0'; };
            // CheckStateChanged fires only on later changes, so the current checkbox state is
            // applied once here; '\0' makes the text visible and '*' masks it.
            m_Main.m_TBPasswordGBCrypt.PasswordChar = m_Main.m_CBHidePwd.Checked ? '*' : '\0';
        }

        //Initialize all TextBox that receive data inclued in the admin panel
        //Move the cursor when a key is pressed to the next TB
        //Give a default text value that is removed when selected
        private void InitEventTB(TextBox x_TextBoxToInit, string x_strDefaultText)
        {
            // Re-assigns the captured default so the box and the value the Click handler compares
            // against start out equal.
            x_TextBoxToInit.Text                                    = x_strDefaultText;     //Set default table name
            // Selecting on Enter lets keyboard focus (Tab, or the Enter-key hop below) land on a
            // fully selected box, ready to be overwritten.
            x_TextBoxToInit.Enter                                   += (object sender, EventArgs e) => { x_TextBoxToInit.SelectAll(); };                                                        //Select all text when focus
            // A mouse click can replace the selection made on Enter with a caret; this puts the
            // full selection back, but only while the text is still the default, so once the user
            // has typed real text clicks place the caret normally.
            x_TextBoxToInit.Click                                   += (object sender, EventArgs e) => { if (x_TextBoxToInit.Text == x_strDefaultText && x_TextBoxToInit.SelectionLength != x_TextBoxToInit.Text.Length) x_TextBoxToInit.SelectAll(); }; //Select all text once when click in it
            // KeyData must equal Keys.Enter exactly, so Enter with Shift, Ctrl or Alt does
            // nothing; SelectNextControl moves forward, stops only on tab stops, looks into nested
            // containers and wraps to the first control.
            x_TextBoxToInit.KeyDown                                 += (object sender, KeyEventArgs x_Keys) => { if (x_Keys.KeyData == (Keys.Enter)) m_Main.m_TabPageAdmin.SelectNextControl(x_TextBoxToInit, true, true, true, true); };                 //When enter is pressed go to the next control
        }

        //Create all admin panel buttons
        private void CreateButtons()
        {
            CreateButtonArea btnPanelAdminMsg       = new CreateButtonArea(m_Main.m_PanelBtnAdmin);

            m_BtnPanelAdminTop                      = new CreateButtonArea(m_Main.m_PanelBtnAdmin);     //Create an instance of CreateButtonArea
            // The top grid holds the 12 entries from InitListAdminPanel at 4 per column, which
            // gives 3 columns of 180×25 buttons.
            m_BtnPanelAdminTop.PaddingHorizontal    = 15;                                               //Set padding to default value
            m_BtnPanelAdminTop.PaddingVertical      = 5;
            m_BtnPanelAdminTop.WidthButton          = 180;                                              //Set width of button also
            m_BtnPanelAdminTop.HeightButton         = 25;                                               //and the height
            m_BtnPanelAdminTop.NbBtnPerCol          = 4;                                                //Set nb of btn per col
            List<STParamsButton> listBtnParams      = InitListAdminPanel();                             //Get the list of params
            // CreateButton must run before ChangeParameter, because the parameters are applied to
            // buttons that have to exist already; the count comes from the list so every entry
            // gets a button.
            m_BtnPanelAdminTop.CreateButton(listBtnParams.Count);                                       //will initialise the nb of button need for this tab page
            m_BtnPanelAdminTop.ChangeParameter(listBtnParams);                                          //Set btn params
            // The panel is resized to the grid's computed size so all columns fit without
            // clipping.
            m_Main.m_PanelBtnAdmin.Size             = m_BtnPanelAdminTop.GetSize();                     //Set size of the panel buttons

            //--------------Group Box User-------------
            CreateButtonArea groupBoxInfo           = new CreateButtonArea(m_Main.m_GroupBoxUser);

            // The user box holds 6 entries at 3 per column, so 2 columns; no HeightButton is set
            // here, so the area's own default height applies.
            groupBoxInfo.PaddingHorizontal          = 5;                                                //Set padding
            groupBoxInfo.PaddingVertical            = 8;
            groupBoxInfo.WidthButton                = 120;                                              //Set size of button
            groupBoxInfo.NbBtnPerCol                = 3;                                                //Set nb of button
            List<STParamsButton> listBtnParamsGUser = InitListAdminPanelGBUser();                       //Set params
            groupBoxInfo.CreateButton(listBtnParamsGUser.Count);
            groupBoxInfo.ChangeParameter(listBtnParamsGUser);

            //--------------Group Box Manage Table-------------
            CreateButtonArea groupBoxManTable       = new CreateButtonArea(m_Main.m_GroupBoxManageTable);

            // The table box holds 15 entries at 3 per column, so 5 columns of 120-wide buttons.
            groupBoxManTable.PaddingHorizontal      = 5;                                                //Set padding
            groupBoxManTable.PaddingVertical        = 8;
            groupBoxManTable.WidthButton            = 120;                                              //Set size of button
            groupBoxManTable.NbBtnPerCol            = 3;                                                //Set nb of button
            List<STParamsButton> listBtnParamsManTable= InitListAdminPanelGBManageTable();              //Set btn params
            groupBoxManTable.CreateButton(listBtnParamsManTable.Count);
            groupBoxManTable.ChangeParameter(listBtnParamsManTable);
        }

        //Create a new user in the Database Users Table
        private void NewUser()
        {
            // Starting at Failed makes the loop below show the registration dialog at least once.
            Register.RegisterState StatusRegister = Register.RegisterState.Failed;

            //Continue while register failed
            while (StatusRegister == Register.RegisterState.Failed)
            {
                StatusRegister = Register.Show(m_Main.DVPELEC);
            }

            switch(StatusRegister)
            {
                case Register.RegisterState.Sucess:
                    // Writing the new name into the username box lets the Delete, Modify and
                    // Permission buttons act on this user right away.
                    m_Main.m_TBUsernameGBUser.Text = Register.LastUserName;
                    DialogResult strStatus = MessageBox.Show("User " + Register.LastUserName + " has been added successfully\nDo you want to edit his permissions ?", "New User", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    switch(strStatus)
                    {
                        case DialogResult.Yes:
                            // Reads the name back from the text box that was just set, so the
                            // permission dialog opens for the newly registered user.
                            ModifyUserPermission(m_Main.m_TBUsernameGBUser.Text);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        //Delete the user with all his rights
        private void DeleteUser(string x_strUserToDelete)
        {
            DialogResult strStatus = MessageBox.Show("Do you want to delete the user " + x_strUserToDelete + " ?", "Delete user", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            switch(strStatus)
            {
                case DialogResult.OK:
                    // Removes the Users row whose Username equals the given text, and only after
                    // OK; the text box then gets the literal "Username" back.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("Users", "Username=" + x_strUserToDelete), ManageDataBase.Access.Write);
                    m_Main.m_TBUsernameGBUser.Text = "Username";
                    break;
                default:
                    break;
            }
        }

        //Modify a user by opening a form add
        private void ModifyUser(string x_strUserToModify)
        {
            // The username is checked first, so the edit form opens only for a name that exists;
            // otherwise an error message appears and nothing else happens.
            if (m_Main.RequestSimplifier.FieldValueExists("Users", "Username", x_strUserToModify))
            {
                // Opens an add form on the Users table and stores it in m_Main.FormAdd, then
                // switches it to work on the given username through ChangeMode.
                m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, "Users", null);
                m_Main.FormAdd.SetReadOnly(0);
                m_Main.FormAdd.ChangeMode(x_strUserToModify);
            }
            else
            {
                MessageBox.Show("Username '" + x_strUserToModify + "' not found in the database", "Delete user", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Modify the user permission
        private void ModifyUserPermission(string x_strUserToModify)
        {
            // Exactly one matching row is required; zero rows, or several rows with the same name,
            // give the not-found message.
            DataTable dataTableUser = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("Users", MySQLRequestCreator.CreateCondition("Users", "Username", x_strUserToModify)), ManageDataBase.Access.Read);
            if (dataTableUser.Rows.Count == 1)
            {
                Dictionary<string, bool> dictPermission = new Dictionary<string, bool>();

                // The column listing of Users (rows with Field and Type) decides which permissions
                // exist, so adding a tinyint(1) column to Users adds a permission here with no
                // code change.
                DataTable dataTableColumnUser = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetColumn("Users"), ManageDataBase.Access.Read);
                for (int iIndexData = 0; iIndexData < dataTableColumnUser.Rows.Count; ++iIndexData)
                {
                    // Only columns whose type is tinyint(1), compared case-insensitively, count as
                    // permissions; any other column of the user row is ignored.
                    if (dataTableColumnUser.Rows[iIndexData]["Type"].ToString().ToUpper() == "tinyint(1)".ToUpper()) //-------------Only Bool type--------------
                    {
                        // A permission starts checked when the user's cell, as text, equals bool
                        // true's text "True"; for example a tinyint(1) column CanEdit whose cell
                        // reads True starts checked, and any other value starts unchecked.
                        dictPermission.Add(dataTableColumnUser.Rows[iIndexData]["Field"].ToString(), dataTableUser.Rows[0][dataTableColumnUser.Rows[iIndexData]["Field"].ToString()].ToString() == (true).ToString());
                    }
                }
                // The dialog shows the permission names with their current states and returns the
                // names left checked, or null when dismissed, in which case nothing is written.
                string[] strCheckedItems = Tools.CustomMessage.CheckListMessage.Show("User permission", "Set the permission for the user " + x_strUserToModify + "\nThe permission will be updated when you'll press the button 'OK'", dictPermission.Keys.ToArray(), dictPermission.Values.ToArray());
                if (strCheckedItems != null)
                {
                    // Every permission is reset to false first, so any box the user unchecked ends
                    // up false; the checked names are then set back to true.
                    for (int iIndexKeys = 0; iIndexKeys < dictPermission.Count; ++iIndexKeys)
                    { dictPermission[dictPermission.ElementAt(iIndexKeys).Key] = false; };    //set all values to false
                    for (int iIndexSelected = 0; iIndexSelected < strCheckedItems.Length; ++iIndexSelected)
                    {
                        // The dictionary indexer also adds a key, so a returned name that was not
                        // in the list would be added here and written too.
                        dictPermission[strCheckedItems[iIndexSelected]] = true;                     //Set this permission to true
                    }

                    // Each permission becomes a "Field=1" or "Field=0" assignment, for example
                    // {"CanEdit=1","CanDelete=0"}, and all bool columns are written at once, not
                    // just the changed ones.
                    strCheckedItems = new string[dictPermission.Count];
                    string[] strKeys = dictPermission.Keys.ToArray();
                    for (int iIndexKeys = 0; iIndexKeys < strKeys.Length; ++iIndexKeys)
                    {
                        strCheckedItems[iIndexKeys] = strKeys[iIndexKeys] + "=" + (dictPermission[strKeys[iIndexKeys]] == true? "1" : "0");           //convert booleean to 1 and 0
                    }
                    // The whole assignment list goes into one update on the Users row that matches
                    // the username.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("Users", strCheckedItems, MySQLRequestCreator.CreateCondition("Users", "Username", x_strUserToModify)), ManageDataBase.Access.Write);
                    MessageBox.Show(x_strUserToModify + "'s rights has been successfully updated", "User permission", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            else
            {
                MessageBox.Show("Username '" + x_strUserToModify + "' not found in the database", "Delete user", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Set the button on the admin panel GB User
        private List<STParamsButton> InitListAdminPanelGBUser()
        {
            // Six entries at 3 per column give two columns. The hidden, disabled entry at index 2
            // fills the last slot of the first column, so Delete, Modify and Permission start the
            // second column. Index 1 opens Users with InitActionUserList, so a double click there
            // picks a user instead of deleting a row.
            List<STParamsButton> listBtnParamsAdminPanel = new List<STParamsButton>();

            //Create a new user
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { NewUser(); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add user"
            });
            //Open the users table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ShowTable("Users", InitActionUserList()); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "View users"
            });
            //Hide this button
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 2,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            //Delete a user
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { DeleteUser(m_Main.m_TBUsernameGBUser.Text); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Delete users"
            });
            //Modify a user
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ModifyUser(m_Main.m_TBUsernameGBUser.Text); },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Modify user"
            });
            //Modify the permission of a user
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ModifyUserPermission(m_Main.m_TBUsernameGBUser.Text); },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Permission user"
            });

            // The m_iIndex values 0–5 match list positions; CreateButtonArea receives the list
            // count as its button count.
            return listBtnParamsAdminPanel;
        }

        //Return the action to perform when an event in the user datatable is call (double click for example)
        private ActionSQlList InitActionUserList()
        {
            // Only a double-click action is set, so a shift double click on the user list does
            // nothing here.
            return new ActionSQlList()
            {
                m_ActDClickSqlList = () =>
                {
                    // The viewer's selected primary key goes into the username box, or an empty
                    // string when there is no viewer; the viewer is then closed so the admin panel
                    // is in front again.
                    m_Main.m_TBUsernameGBUser.Text = m_Main.FormTableViewer?.PrimaryKeySelected??"";          //Update table name if DoubleClick
                    m_Main.FormTableViewer?.Close();
                }
            };
        }

        //Show a table in a new TableViewer
        public void ShowTable(string x_strTable)
        {
            // Default behaviour for a plain table view: double click deletes the selected row, and
            // the shift variant reloads the viewer's data. The Log, LogStock and Table View
            // buttons use this.
            ActionSQlList actionOnList = new ActionSQlList()
            { m_ActDClickSqlList = () => { m_Main.FormTableViewer.DeleteRow(); }, m_ActDClickShiftSqlList = () => { m_Main.FormTableViewer.RefreshData(); } };

            ShowTable(x_strTable, actionOnList);
        }
        
        private void ShowTable(string x_strTable, ActionSQlList x_ActionOnList)
        {
            // Nothing opens for a name that fails Utils.CheckTable; on success the new viewer
            // replaces the reference kept in m_Main.FormTableViewer, which the callbacks use.
            if (Utils.CheckTable(x_strTable))
            {
                m_Main.FormTableViewer = new TableViewer(m_Main.DVPELEC, x_strTable, x_ActionOnList);
            }
        }

        //Show the column infos for this table
        private void ShowColumnInfo(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // The viewer shows the table's column listing rather than its rows, and
                // GetData("Field") reads the column name of the clicked line.
                m_Main.FormTableViewer = new TableViewer(m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetColumn(x_strTable),ManageDataBase.Access.Read), new ActionSQlList() {
                    m_ActDClickSqlList = () =>
                    {
                        if(DeleteField(x_strTable, m_Main.FormTableViewer.GetData("Field")))
                        {
                            m_Main.FormTableViewer?.Close();
                            // After a successful delete the viewer is closed and this method runs
                            // again, so a fresh listing without the removed field is shown with a
                            // new callback; a refused delete leaves the viewer open.
                            ShowColumnInfo(x_strTable);
                        }
                    }
                });
                // Info is set after construction, so it applies to the viewer that was just stored
                // in FormTableViewer.
                m_Main.FormTableViewer.Info = "Double click to delete a field";
            }
        }

        //Show the column relation infos for this table
        private void ShowColumnRelation(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // Lists the table's keys and indexes; Key_name of the clicked line picks which
                // relation the callbacks act on.
                m_Main.FormTableViewer = new TableViewer(m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetInfoRelation(x_strTable), ManageDataBase.Access.Read), new ActionSQlList() {
                    m_ActDClickSqlList = () =>
                    {
                        // Plain double click only shows details; nothing is changed.
                        ShowRelationInfos(m_Main.FormTableViewer.GetData("Key_name"));
                    },
                    m_ActDClickShiftSqlList = () =>
                    {
                        if (DeleteRelation(x_strTable, m_Main.FormTableViewer.GetData("Key_name")))
                        {
                            m_Main.FormTableViewer?.Close();
                            // As with ShowColumnInfo, a confirmed delete closes and rebuilds the
                            // listing so the removed constraint no longer shows.
                            ShowColumnRelation(x_strTable);
                        }
                    }
                });
                m_Main.FormTableViewer.Info = "Double click to show constraint details (do not works with primary key)\nShift click to delete a constraint";
            }
        }

        //Get more details on the relations
        private void ShowRelationInfos(string x_strRelationName)
        {
            // The foreign-key details are looked up by constraint name alone; an empty result,
            // such as for the primary key the viewer hint mentions, gives an error message instead
            // of an empty viewer.
            DataTable dataTableRelation = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetDetailsFK(x_strRelationName), ManageDataBase.Access.Read);
            if(dataTableRelation.Rows.Count > 0)
            {
                // An empty ActionSQlList means the details viewer is read-only: clicks on it
                // trigger nothing.
                m_Main.FormTableViewer = new TableViewer(dataTableRelation, new ActionSQlList());
            }
            else
            {
                MessageBox.Show("Relation '" + x_strRelationName + "' not found", "Relation info", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Create a new field in the table
        private bool CreateNewField(string x_strTable, bool x_bCreateDataTable)
        {
            //first check if the table exist in the database
            bool bFail = false;
            // When a new table is being created the table cannot exist yet, so the existence check
            // runs only when adding a field to an existing table.
            if (!x_bCreateDataTable)
            {
                if (!Utils.CheckTable(x_strTable))
                {
                    bFail = true;
                }
            }

            /*First get field type*/
            string[] strTypes = Global.MySQLDataType;
            // -1 marks "no type chosen", the value ListMessage.Show is compared against below;
            // strFieldName and strDefaultValue hold the text first proposed in their input
            // dialogs.
            int iTmpIndex = -1;
            string strFieldName = "FieldName";
            string strDefaultValue = "NULL";
            bool bNull = false;

            if (!bFail)
            {
                bFail = false;
                // Each prompt that follows runs only if the previous one gave an answer; leaving
                // any dialog sets bFail, and the final check then sends nothing.
                iTmpIndex = CustomMessage.ListMessage.Show("MySqlType", "Please select a type for the new field\nMore info in MySQL.com", strTypes, MessageBoxIcon.Question);     //Get the data type
                if (iTmpIndex != -1)
                {
                    //Get the field length if exist
                    if (Global.MySQLDataTypeLength.ContainsKey(strTypes[iTmpIndex]))
                    {
                        // Types listed in MySQLDataTypeLength also ask for a length, which is
                        // parsed by Utils.StringToInt and appended, so entering 50 for a listed
                        // type T yields "T(50)"; a dismissed prompt passes an empty string to the
                        // parser.
                        strTypes[iTmpIndex] += string.Format("({0})", Utils.StringToInt(CustomMessage.InputMessage.Show("Please define a length\n" + Global.MySQLDataTypeLength[strTypes[iTmpIndex]],"1","Create a new field",true)?.ToString() ?? ""));                                 //Append length
                    }

                    /*Then get the field name*/
                    strFieldName = CustomMessage.InputMessage.Show("Please enter the field name you want", strFieldName, "Create a new field")?.ToString()??"";
                    // An empty name, which is also what a dismissed dialog gives through the ??
                    // "", ends the process.
                    if (strFieldName != "")
                    {
                        if (!x_bCreateDataTable)
                        {
                            // Duplicates are checked against the cached Global.DataTableField
                            // list, which is why the method refreshes that cache after each schema
                            // change.
                            if(Global.DataTableField[x_strTable].Contains(strFieldName))
                            {
                                bFail = true;
                                MessageBox.Show("The field '" + strFieldName + "' already exist in the table", "new Field", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        if(!bFail)
                        {
                            //Then get default value
                            strDefaultValue = CustomMessage.InputMessage.Show("Please enter the default value you want\nSet 'NULL' if you want it as NULL", strDefaultValue, "Create a new field")?.ToString()??"";
                            // An empty default value skips the NULL question entirely: bNull stays
                            // false and the flow still goes on to the final confirmation.
                            if (strDefaultValue != "")
                            {
                                // Yes allows NULL, No forbids it, and Cancel or closing the box
                                // aborts.
                                DialogResult StatusMessage = MessageBox.Show("Allow NULL value ?", "New field", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                switch (StatusMessage)
                                {
                                    case DialogResult.Yes:
                                        bNull = true;
                                        break;
                                    case DialogResult.No:
                                        bNull = false;
                                        break;
                                    default:
                                        bFail = true;
                                        break;
                                }
                            }

                            if (!bFail)
                            {
                                // The final confirmation repeats every choice; only Yes goes on,
                                // both No and Cancel abort.
                                DialogResult StatusMessage = MessageBox.Show("Do you want to add a new field : '" + strFieldName + "' to the table '" + x_strTable + "' as type '" + strTypes[iTmpIndex] + "' with default value = '"
                                    + strDefaultValue + "' and NULL values " + (bNull ? "allowed" : "forbidden") + "", "new Field", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                switch (StatusMessage)
                                {
                                    case DialogResult.Yes:
                                        break;
                                    default:
                                        bFail = true;
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        bFail = true;
                    }
                }
                else
                {
                    bFail = true;
                }
            }

            //Send request to create a new field in the datatable
            if (!bFail)
            {
                if (x_bCreateDataTable)
                {
                    // The typed word "NULL" is passed on as "VOID" while any other default value
                    // is sent as typed; a new table is created with this field as its first
                    // column, and its name is put into the table box.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.NewTable(x_strTable, strFieldName, strTypes[iTmpIndex], bNull, strDefaultValue == "NULL" ? "VOID" : strDefaultValue), ManageDataBase.Access.Write);
                    m_Main.m_TBTableGBTable.Text = x_strTable;
                    MessageBox.Show("Table '" + x_strTable + "' successfully added", "Add table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.NewField(x_strTable, strFieldName, strTypes[iTmpIndex], bNull, strDefaultValue == "NULL" ? "VOID" : strDefaultValue), ManageDataBase.Access.Write);
                    MessageBox.Show("Field '" + strFieldName + "' successfully added to the table '" + x_strTable + "'", "Add field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Refreshing the globals makes the new table or field visible to CheckTable,
                // CheckField and the duplicate check right away.
                Global.InitGlobalObject(m_Main.DVPELEC, false);      //Refresh the fields list in the parameters
            }

            // True only when a create request was actually sent, meaning every prompt was answered
            // and confirmed.
            return !bFail;
        }

        //Delete a field from the data base table
        private bool DeleteField(string x_strTable, string x_strField)
        {
            bool bDeleted = false;

            // Utils.CheckField gates the prompt, so an unknown table or field returns false with
            // no dialog from this method.
            if(Utils.CheckField(x_strTable, x_strField))
            {
                DialogResult StatusMessage = MessageBox.Show("Do you want to remove the field '" + x_strField + "' from the table '" + x_strTable + "' ?", "Remove field", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                switch(StatusMessage)
                {
                    case DialogResult.Yes:
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteField(x_strTable, x_strField), ManageDataBase.Access.Write);
                        bDeleted = true;
                        // The cache is refreshed right after the drop so later checks no longer
                        // see the field; true tells ShowColumnInfo to rebuild its listing.
                        Global.InitGlobalObject(m_Main.DVPELEC, false);      //Refresh the fields list in the parameters
                        MessageBox.Show("Field " + x_strField + " has been deleted from " + x_strTable, "Remove field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    default:
                        break;
                }
            }

            return bDeleted;
        }

        //Show all tables in data base in a list
        private string GetTable(string x_strDefaultTable)
        {
            // The first column of each result row is taken as a table name, which fills the
            // selection list in database order.
            DataTable dataTableTables = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetTable(), ManageDataBase.Access.Read);
            string[] strTables = new string[dataTableTables.Rows.Count];
            int iIndexTable = -1;
            for(int iIndex = 0; iIndex < strTables.Length; ++iIndex)
            {
                strTables[iIndex] = dataTableTables.Rows[iIndex][0].ToString();
            }

            iIndexTable = CustomMessage.ListMessage.Show("Tables", "All tables found in the database", strTables, MessageBoxIcon.Question);
            // Cancel returns the caller's default: the current table-box text for the Get table
            // button, or null for CreateRelation, which then stops.
            return iIndexTable == -1 ? x_strDefaultTable : strTables[iIndexTable];
        }

        //Create a relation between two tables
        private void CreateRelation(string x_strTable)
        {
            // The association is filled step by step: table 1, then field 1, table 2, field 2. A
            // null at any step ends the method silently with no request sent.
            Association associationToCreate             = new Association();
            associationToCreate.TableName1              = x_strTable;

            if (Utils.CheckTable(associationToCreate.TableName1))
            {
                // The field is chosen through Utils.GetField; a null result ends the process.
                associationToCreate.Field1              = Utils.GetField(associationToCreate.TableName1, m_Main.DVPELEC);      //Get field in first table
                if (associationToCreate.Field1 != null)
                {
                    associationToCreate.TableName2      = GetTable(null);                                                       //Get the second table name
                    if (associationToCreate.TableName2 != null)
                    {
                        associationToCreate.Field2      = Utils.GetField(associationToCreate.TableName2, m_Main.DVPELEC);   //Get field in second table
                        if (associationToCreate.Field2 != null)
                        {
                            DialogResult StatusMessage  = MessageBox.Show("Do you want to create the relation between\n'" +
                                                                associationToCreate.Field1 + "' from '" + associationToCreate.TableName1 + "'\n'" +
                                                                associationToCreate.Field2 + "' from '" + associationToCreate.TableName2 + "'", "New relation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            switch (StatusMessage)
                            {
                                case DialogResult.Yes:
                                    // The foreign key is added only after the summary naming both
                                    // fields and tables is confirmed with Yes.
                                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.AddForeignKey(associationToCreate), ManageDataBase.Access.Write);
                                    MessageBox.Show("New relation has been created", "New relation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        //Delete a relation between to table
        private bool DeleteRelation(string x_strTable, string x_strRelation)
        {
            bool bDeleted = false;
            // No existence check is made here; the listing it is called from already names a real
            // constraint, and only Yes sends the drop and returns true.
            DialogResult StatusMessage  = MessageBox.Show("Do you want to delete the relation '" + x_strRelation + "' from the table " + x_strTable + "?", "Delete relation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            switch (StatusMessage)
            {
                case DialogResult.Yes:
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteForeignKey(x_strTable, x_strRelation), ManageDataBase.Access.Write);
                    bDeleted = true;
                    break;
                default:
                    break;
            }

            return bDeleted;
        }

        //Add a table in the data base
        private void AddTable()
        {
            // A dismissed dialog gives an empty name and nothing happens.
            string strTableName = CustomMessage.InputMessage.Show("Please enter the name of the new table", "TableName", "Add Table")?.ToString()??"";
            if(strTableName != "")
            {
                // The name is looked up among the cached table keys before anything is created.
                if(Global.DataTableField.ContainsKey(strTableName))
                {
                    MessageBox.Show("This table already exists\nCan't create it", "New table", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // A table is never created empty: CreateNewField with true asks for its first
                    // field and sends a single create-table request, so cancelling any of those
                    // prompts creates nothing.
                    CreateNewField(strTableName, true);
                }
            }
        }

        //Remove the table in the data base
        private void RemoveTable(string x_strTable)
        {
            if(Utils.CheckTable(x_strTable))
            {
                // Yes drops the table, No only removes its rows, and Cancel does nothing.
                DialogResult StatusMessage = MessageBox.Show("Do you want to delete the table '" + x_strTable + "' (yes)\nOr clear all the table '" + x_strTable + "' (no)\nYou can also cancel?", "Delete table", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch(StatusMessage)
                {
                    case DialogResult.Yes:
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTable(x_strTable), ManageDataBase.Access.Write);
                        // Only the drop refreshes the globals, because clearing rows leaves the
                        // table and its fields unchanged; the table box then gets the literal
                        // "Table".
                        Global.InitGlobalObject(m_Main.DVPELEC, false);      //Refresh the tables in the parameters
                        m_Main.m_TBTableGBTable.Text = "Table";
                        MessageBox.Show("Table '" + x_strTable + "' deleted", "Delete Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case DialogResult.No:
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.ClearTable(x_strTable), ManageDataBase.Access.Write);
                        MessageBox.Show("Table '" + x_strTable + "' cleaned", "Clean Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    default:
                        break;
                }
            }
        }

        //Set atuo increment field
        private void SetAutoIncrement(string x_strTable)
        {
            if(Utils.CheckTable(x_strTable))
            {
                // The field is picked through Utils.GetField, and nothing is sent unless the
                // confirmation that follows gets Yes.
                string strField             = Utils.GetField(x_strTable, m_Main.DVPELEC);
                if(strField != "")
                {
                    DialogResult StatusMessage = MessageBox.Show("Do you want to set the field '" + strField + "' in the table " + x_strTable + " as AUTO INCREMENT ?", "AI Field", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    switch (StatusMessage)
                    {
                        case DialogResult.Yes:
                            m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SetAutoIncrement(x_strTable, strField), ManageDataBase.Access.Write);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //Export the TableS in x_strTableToExport as sql
        private void ExportTable(List<string> x_strTableToExport)
        {
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();       //Open folder browser window dialog
            DialogResult dlgRes                     = DialogResult.None;                //Temporary result of the dialog
            string strDestinationFolder             = "";                               //Destination folder
            bool bStart                             = false;                            //Start the export ?

            // A null list means the whole database; a non-empty list means just those tables; an
            // empty list, which SelectTable returns on cancel or when nothing is ticked, skips the
            // folder dialog and exports nothing.
            if (x_strTableToExport == null)
            {
                bStart = true;
            }
            else if(x_strTableToExport.Count > 0)
            {
                bStart = true;
            }

            //Shows browser
            if (bStart)
            {
                bStart = false;

                //Wait for the good result
                dlgRes = FolderBrowserDialog1.ShowDialog();
                // The export starts only for an OK or Yes result that points at a folder which
                // exists.
                if (dlgRes == DialogResult.OK || dlgRes == DialogResult.Yes)          //Dialog result
                {
                    strDestinationFolder = FolderBrowserDialog1.SelectedPath;           //Get the folder path
                    if (Directory.Exists(strDestinationFolder))
                    {
                        bStart = true;
                    }
                }
            }

            //Start the export
            if (bStart)
            {
                //Get the file created
                m_Main.DVPELEC.ExportFile(strDestinationFolder, x_strTableToExport);
            }
        }

        //Import a table from a sql file
        private void ImportTable()
        {
            OpenFileDialog fileDialog               = new OpenFileDialog();                                     //Open file browser
            string strPath                          = "";                                                       //Temporary path of the file

            // The filter only limits what the dialog shows at first; a typed name can still pick
            // another file, which is why the confirmation warns when the extension is not .sql.
            fileDialog.Filter                       = "Fichier SQL|*.sql";                                      //Open only sql file

            //Open file
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                strPath                             = fileDialog.FileName;                                      //Get the file path

                DialogResult StatusMessage          = MessageBox.Show("Do you want to import the file\n'" + strPath + "' to the database ?" +
                    (Path.GetExtension(strPath).ToUpper() == ".SQL" ? "" : "\nBe careful this is not a SQL file an error might occur"),
                    "Import file", MessageBoxButtons.YesNo, MessageBoxIcon.Question);                           //Ask question (sql or not)
                switch (StatusMessage)
                {
                    case DialogResult.Yes:
                        // The file is checked again just before import, so a file removed between
                        // picking and confirming gives an error message.
                        if (File.Exists(strPath))                                                               //Check if file exist
                        {
                            // Globals are refreshed only when ImportFile reports success, since an
                            // import can add or change tables.
                            if (m_Main.DVPELEC.ImportFile(strPath))                                             //Import
                            {
                                Global.InitGlobalObject(m_Main.DVPELEC, false);                                 //Refresh the tables in the parameters
                            }
                        }
                        else
                        {
                            MessageBox.Show("File not found", "Error 404", MessageBoxButtons.OK, MessageBoxIcon.Error);      //Not found of corrupted
                        }

                        break;
                    default:
                        break;
                }

            }
        }

        //Select multiple table in the data base
        private List<string> SelectTable()
        {
            DataTable dataTableTables   = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetTable(), ManageDataBase.Access.Read);
            string[] strTables          = new string[dataTableTables.Rows.Count];
            string[] strTablesSelected;
            for (int iIndex = 0; iIndex < strTables.Length; ++iIndex)
            {
                strTables[iIndex]       = dataTableTables.Rows[iIndex][0].ToString();
            }

            // The ticked names are returned, or an empty list when the dialog is dismissed, so
            // ExportTable then does nothing.
            strTablesSelected           = CustomMessage.CheckListMessage.Show("Tables", "All tables found in the database\nPlease select the table to export", strTables, true);
            return strTablesSelected == null ? new List<string>() : strTablesSelected.ToList();
        }

        //Set the button on the admin panel GB Manage Table
        private List<STParamsButton> InitListAdminPanelGBManageTable()
        {
            // Fifteen entries at 3 per column give 5 columns; as in the user box, the hidden entry
            // at index 2 ends the first column, and each action reads the table name from
            // m_TBTableGBTable at click time.
            List<STParamsButton> listBtnParamsAdminPanel = new List<STParamsButton>();

            //See the table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Uses the public overload, so in this viewer a double click deletes a row and
                    // a shift double click refreshes.
                    ShowTable(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Table View"
            });
            //Add a new data on the table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The add form opens only for a table that passes Utils.CheckTable, and it is
                    // stored in m_Main.FormAdd.
                    if (Utils.CheckTable(m_Main.m_TBTableGBTable.Text))
                    {
                        m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.m_TBTableGBTable.Text, null);
                    }
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Add in table"
            });
            //Hide button
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                },
                m_bEnable = false,
                m_iIndex = 2,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            //Create new field
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    CreateNewField(m_Main.m_TBTableGBTable.Text, false);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "New field"
            });
            //Open PHP my admin link
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Opens the web admin page through Utils.OpenFile, then shows the connection
                    // details in a message dialog.
                    Utils.OpenFile("http://db-server.example/phpMyAdmin/index.php");
                    Tools.CustomMessage.MessageDetails.Show("LogIn", "Username : <DB_USER>\nPassword : <DB_PASSWORD>\nPort : dbhost.example", new string[] { "<DB_USER>", "<DB_PASSWORD>", "http://db-server.example/phpMyAdmin/index.php" }, MessageBoxIcon.Information, false);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "PhpMyAdmin"
            });
            //Get a table from the datat base
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // GetTable returns the current text on cancel, so the box keeps its value
                    // unless a table is picked.
                    m_Main.m_TBTableGBTable.Text             = GetTable(m_Main.m_TBTableGBTable.Text);        //Update table name
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Get table"
            });
            //Get columns infos
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    ShowColumnInfo(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Get columns info"
            });
            //Get columns relation infos
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    ShowColumnRelation(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Get columns relations"
            });
            //Create a new relation
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    CreateRelation(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Create relation"
            });
            //Add a table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    AddTable();
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Add table"
            });
            //Remove/delete a table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    RemoveTable(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Delete table"
            });
            //Set auto increment to a field
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    SetAutoIncrement(m_Main.m_TBTableGBTable.Text);
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Set Auto Increment"
            });
            //Export data base
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // null asks ExportTable for the whole database, not for a table selection.
                    ExportTable(null);
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Export database"
            });
            //Export table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // SelectTable runs first; its list, which may be empty, decides what is
                    // exported.
                    ExportTable(SelectTable());
                },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Export tables"
            });
            //Import data base
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    ImportTable();
                },
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "Import table"
            });

            return listBtnParamsAdminPanel;
        }


        //Toggle the debug mode
        private void ToggleDebugMode()
        {
            // The flag is global, so every other part of the program that reads Global.DebugMode
            // sees the new value at once.
            Global.DebugMode                                                    = !Global.DebugMode;                                        //Toggle debug mode
            // Green means on and red means off, the same rule InitEvent applies at start.
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleDebug, Global.DebugMode ? Color.Green : Color.Red);                          //Change color indicator
            // bool.ToString gives "True" or "False", matching the text the button was first
            // created with in InitListAdminPanel.
            m_BtnPanelAdminTop.ChangeText(m_iIndexButtonToggleDebug, "Debug Mode : [" + Global.DebugMode.ToString() + "]");                 //Change text of button to debug mode [on/off]
            MessageBox.Show("Debug mode : " + (Global.DebugMode ? "On" : "Off"), "Admin info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //Update all path by moving old files to a new place
        private void DeplaceCase()
        {
            // One dialog serves both picks, so the destination browser opens where the source pick
            // was left.
            FolderBrowserDialog folderBrowserDialog                             = new FolderBrowserDialog();                                //Open folder browser window dialog
            string strOldPath                                                   = "";
            string strNewPath                                                   = "";

            bool bStart                                                         = false;

            // Anything but Yes here skips all steps, bStart stays false, and the method goes
            // straight to restoring the cursor.
            DialogResult dlgAnswer = MessageBox.Show("Do you want to move the case path ?\nIt will update also all the database and may take a while", "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (dlgAnswer)
            {
                case DialogResult.Yes:
                    MessageBox.Show("Please select the folder to move", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The browser's own result is ignored; the question that follows decides: No
                    // re-opens the browser, Yes accepts the path, Cancel leaves the loop and skips
                    // the later steps.
                    do
                    {
                        folderBrowserDialog.ShowDialog();                                       //Wait the user to select a folder
                        strOldPath                                              = folderBrowserDialog.SelectedPath;
                        dlgAnswer = MessageBox.Show("Folder to move is : '" + strOldPath + "'", "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    } while (dlgAnswer == DialogResult.No);         //Re a browser send

                    // The destination is asked for only if the source was accepted with Yes; a
                    // Cancel carries through and the checks below fail too.
                    if(dlgAnswer == DialogResult.Yes)
                    {
                        MessageBox.Show("Please select the destination folder", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        do
                        {
                            folderBrowserDialog.ShowDialog();                                       //Wait the user to select a folder
                            strNewPath                                              = folderBrowserDialog.SelectedPath;
                            dlgAnswer = MessageBox.Show("Destination folder is : '" + strNewPath + "'", "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        } while (dlgAnswer == DialogResult.No);                                             //Re open a browser
                    }

                    if(dlgAnswer == DialogResult.Yes)
                    {
                        //Check folder
                        dlgAnswer = MessageBox.Show("Do you want to move ALL files\nfrom '" + strOldPath + "'\nto'" + strNewPath
                            + "'\nand update the case path in the datatable ?\nPlease close all exlorer windows/files that might be deplaced"
                            , "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        // Only this last Yes starts the move; both folders must also exist, which
                        // is checked afterwards.
                        if(dlgAnswer == DialogResult.Yes)
                        {
                            bStart                                                  = true;
                        }
                    }

                    break;
                default:
                    break;
            }

            if(bStart)
            {
                //Check if folders exist
                if (Directory.Exists(strOldPath) && Directory.Exists(strNewPath))
                {
                    // The wait cursor is reset by the DefaultCursor call at the end of the method,
                    // which runs on every path, even when the wait cursor was never set.
                    Utils.WaitCursor();
                    string strErr                                                   = "";
                    // Files are moved on disk first; the database is updated only if the move
                    // reports success, otherwise the error text from strErr is shown.
                    if (Utils.MoveDirectory(strOldPath, strNewPath, out strErr))
                    {
                        //Update all path in the case data table
                        DataTable dataTableCase                                                                                                                                                         =
                            m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable(Global.DVPCase, new string[] { Global.DVPCaseFieldCase, Global.DVPCaseFieldPath }), ManageDataBase.Access.Read);
                        int iNbUpdated                                                                                                                                                  = 0;    //Count how many case are updated
                        for (int iIndexRow = 0; iIndexRow < dataTableCase.Rows.Count; ++iIndexRow)                                                                                                      //Foreach case
                        {
                            // Stored paths are split on backslash and rebuilt one segment at a
                            // time, so the old folder is matched on whole folder names, not on a
                            // raw text prefix.
                            string[] strSplitPath                                                                                                                                       = dataTableCase.Rows[iIndexRow][Global.DVPCaseFieldPath].ToString().Split(new char[] { '\\' });     //Split path
                            string strNewPathToUpdate                                                                                                                                   = "";   //To create path not ending with '\\'
                            bool bUpdated                                                                                                                                               = false;//Check if it has been update at any moment
                            for (int iIndex                                                                                                                                             =  0; iIndex< strSplitPath.Length; ++iIndex)
                            {
                                strNewPathToUpdate                                                                                                                                      += strSplitPath[iIndex] + "\\";                                 //-------------construct path----------------
                                // Each partial path is compared to the old folder
                                // case-insensitively with trailing backslashes ignored. Example:
                                // old "D:\Cases\A", stored "D:\Cases\A\x\f.pdf"; after
                                // "D:\Cases\A\" matches, the prefix becomes the new folder plus
                                // "\", and the segments "x" and "f.pdf" are appended after it.
                                if(strNewPathToUpdate.TrimEnd(new char[] {'\\'}).ToUpper() == strOldPath.TrimEnd(new char[] { '\\' }).ToUpper())                                        //Check if the final path is the one to update (remove final \")
                                {
                                    bUpdated                                                                                                                                            = true;
                                    strNewPathToUpdate                                                                                                                                  = strNewPath + "\\";
                                }
                            }
                            // The loop leaves a trailing backslash after the last segment, which
                            // is removed here to get the final path.
                            strNewPathToUpdate = strNewPathToUpdate.TrimEnd(new char[] { '\\' });                                                                                       //Remove last '\'
                            if (bUpdated)                                                                                                                                               //Updated path // No need to move the file {File is already moved when calling MoveDirectory)
                            {
                                // The files were already moved by MoveDirectory; a row is updated
                                // only if a file exists at the rebuilt path, so rows whose file is
                                // missing keep their old path and are not counted.
                                if(File.Exists(strNewPathToUpdate))                                                                     //The new file exist ?
                                {
                                    // Each row is updated on its own through its case id, so one
                                    // request is sent per moved case.
                                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable(Global.DVPCase, new string[] { Global.DVPCaseFieldPath + "=" + strNewPathToUpdate },
                                        MySQLRequestCreator.CreateCondition(Global.DVPCase, Global.DVPCaseFieldCase, dataTableCase.Rows[iIndexRow][Global.DVPCaseFieldCase].ToString()))
                                        , ManageDataBase.Access.Write);                                                                                                                                                               //Update case with the new path
                                    ++iNbUpdated;
                                }

                            }
                        }

                        // The count covers only rows that were rewritten, not every row that was
                        // read.
                        MessageBox.Show("Done\n" + iNbUpdated + " case updated", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Error while moving files : " + strErr, "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Folder not found", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            Utils.DefaultCursor();
        }

        //Set the button on the admin panel
        private List<STParamsButton> InitListAdminPanel()
        {
            // Twelve entries, indexes 0–11; the debug entry takes its index from
            // m_iIndexButtonToggleDebug (7), so the list stays consistent with the field
            // ToggleDebugMode uses.
            List<STParamsButton> listBtnParamsAdminPanel = new List<STParamsButton>();

            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The status update runs before the list refresh, so the refreshed lists show
                    // the new statuses; null is passed straight to
                    // UpdateMultiSourceStatusAndRefreshLists.
                    m_Main.RequestSimplifier.UpdateAllMFRPurchAndQualityStatus();
                    m_Main.m_ActPNDetails.UpdateMultiSourceStatusAndRefreshLists(null);

                    MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Update All MPN purch. && qual. status"
            });

            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The ECAD statuses are updated in the database first, then every opened PN
                    // list is refreshed from it.
                    MainActionTabPN.ECADStatusAllUpdate(m_Main.DVPELEC);
                    MainActionTabPN.refreshAllOpenedPNLists(m_Main);
                    MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Update All PN ECAD status"
            });

            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActPNDetails.UpdateMultiSourceStatusAndRefreshLists(null);
                    MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Update All PN Multi-source status"
            });

            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Runs the case tab's refresh action and only reports "Done" when it returns.
                    m_Main.m_ActTabCase.ActionOnRefreshCase();
                    MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Update All PN PCB_FootPrint"
            });

            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Passes true to the PCBA tab's refresh action, then shows "Done".
                    m_Main.m_ActTabPCBA.ActionOnRefreshPCBA(true);
                    MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Show Arch. and unprot. PCBA"
            });

            //Open the log table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ShowTable("Log"); },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Log"
            });
            //Open the log stock table
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ShowTable("LogStock"); },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Log stock"
            });
            //Toggle the debug mode
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { ToggleDebugMode(); },
                m_bEnable = true,
                m_iIndex = m_iIndexButtonToggleDebug,
                m_strBtnText = "Debug Mode : [" + Global.DebugMode.ToString() + "]"
            });
            //Change the case path
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => { DeplaceCase(); },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Move case path"
            });
            //Refresh parameters + global
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Parameters are reloaded first, then the globals, so InitGlobalObject runs
                    // after the new parameters are in place.
                    m_Main.GetParams(); Global.InitGlobalObject(m_Main.DVPELEC, false);
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Refresh parameters+Global"
            });
            //Set latest DB version to this
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () => {
                    // The program's own version from GetVersion is written as LatestVersion in the
                    // DBProperties row with ID 0, and the value written is shown back to the user.
                    string strVersionFromAssembly = m_Main.GetVersion();
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("DBProperties", 
                        new string[] { "LatestVersion=" + strVersionFromAssembly }, "`ID` = 0"), ManageDataBase.Access.Write);
                    MessageBox.Show("Latest Version updated to '" + strVersionFromAssembly + "'", "Update");
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Set Latest Version"
            });
            //Check the doubles in the Pater Noster stock
            listBtnParamsAdminPanel.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The check is passed the database connection to work with.
                    PaterNoster.CheckPTStockDoublon(m_Main.DVPELEC);
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Check Pater Noster Doubles"
            });

            return listBtnParamsAdminPanel;
        }
    }
}
