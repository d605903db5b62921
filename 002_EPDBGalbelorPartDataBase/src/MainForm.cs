/*
 * Builds and runs the main window: the constructor reads the INI and JSON parameters, checks that
 * the database opens, creates the action objects and the event helper, runs the login dialog, then
 * builds four list tabs and compares the program version with the one stored in the database. Any
 * failure along the way sets a flag, and the form then closes itself on Load without asking for
 * confirmation. After startup, tab changes, resizes and parameter reloads all come back through
 * RefreshCurrentList, ResizeTab and RefreshParams, which act on whichever tab is selected. The
 * Form* properties find secondary windows either through ListForms, keyed by window title, or
 * through Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools;
using WF = System.Windows.Forms;
using LI = Tools.LogIn;

//Pour les requêtes
//http://www.mysqltutorial.org/
//https://dev.mysql.com/doc/connector-net/en/connector-net-tutorials-insert.html
//http://zetcode.com/db/mysqlcsharptutorial/
//https://www.w3schools.com/sql/

namespace EPDB_GalbelorPartDataBase
{
    public partial class MainForm : FormTemplate
    {

        /// <summary>
        /// Relative file name handed to ManageParameters.GetParams on every parameter load, both at
        /// startup and in RefreshParams.
        /// </summary>
        private String m_strPathFileParameters = "Parameters.JSON";
        /// <summary>
        /// Form size recorded by the last ResizeTab that actually resized. It starts as (0,0), so
        /// the first call always resizes. delegateTestSizeChanged compares it with the current
        /// Size.
        /// </summary>
        private Size m_LastSizeTab;
        /// <summary>
        /// Holds the program paths taken from the INI file and loads and checks the JSON
        /// parameters; it is created before anything else in the constructor.
        /// </summary>
        private ManageParameters m_ManageParams;
        /// <summary>
        /// Action personnalisé for SQL_LIST_PN
        /// </summary>
        public MainActionTabPN m_ActTabPN;
        public MainActionTabMPN m_ActTabMPN;
        public MainActionTabCase m_ActTabCase;
        public MainActionTabPCBA m_ActTabPCBA;
        public MainActionPNDetails m_ActPNDetails;
        public MainActionStockView m_ActStockView;
        public MainActionSearchPNinPCBA m_ActSearchPNinPCBA;
        public MainActionCaseView m_ActCaseView;
        public MainActionPCBADetails m_ActPCBADetails;
        public MainActionPCBAStockDetails m_ActPCBAStockDetails;
        public MainActionMfrOrder m_ActMfrOrder;
        public MainActionPNCheckBox m_ActPNCheckBox;
        public MainActionPNReturnBox m_ActPNReturnBox;
        public MainActionBOMReference m_ActBOMReference;
        public MainActionMPNDetails m_ActMPNDetails;
        public MainActionMatesDetails m_ActMatesDetails;
        public MainActionSearchCaseInPN m_ActSearchCaseInPN;
        public MainActionAdminPanel m_ActAdminPanel;

        /// <summary>
        /// Replaced on every GetParams call; it is null when the JSON file could not be loaded.
        /// </summary>
        public JSONParameters Params { set; get; }

        /// <summary>
        /// Filled by reference from IniFile.GetIniParams in the constructor; an empty path value
        /// leaves the matching ManageParameters default in place.
        /// </summary>
        public IniFile.IniParameters IniParameters;

        /// <summary>
        /// Created only after the database check succeeds; every Form* setter goes through it.
        /// </summary>
        public MainEventForm InitEvent { get; set; }

        #region Tabs Area
        public TabControl m_tabControl;
        public TabPage m_TabPageAdmin;
        public Panel m_PanelBtnAdmin;
        public GroupBox m_GroupBoxToolsPwd;
        public GroupBox m_GroupBoxUser;
        public TextBox m_TBUsernameGBUser;
        public GroupBox m_GroupBoxManageTable;
        public TextBox m_TBTableGBTable;
        //=== GroupBox Crypt password
        public TextBox m_TBUsernameGBCrypt;
        public TextBox m_TBPasswordCryptedGBCrypt;
        public TextBox m_TBPasswordGBCrypt;
        public CheckBox m_CBHidePwd;
        #endregion

        /// <summary>
        /// When true, CloseMain asks for confirmation before the window closes; the startup error
        /// path sets it to false so the form closes without a prompt.
        /// </summary>
        public bool CloseAlert { get; set; } = true;

        public ManageTab MTabPN { set; get; }
        public ManageTab MTabMPN { set; get; }
        public ManageTab MTabCase { set; get; }
        public ManageTab MTabPCBA { set; get; }

        public ManageDataBase DVPELEC { set; get; }
        public RequestSimplifier RequestSimplifier { set; get; }

        public ManageBOM ToolsBOM { set; get; }
        public ManageStock StockManagement { set; get; }

        /// <summary>
        /// Secondary forms keyed by their window title (Text); the Form* getters use it when such a
        /// form is active. Dictionary keys are unique, so two windows with the same title share one
        /// entry.
        /// </summary>
        public Dictionary<string, object> ListForms { get; set; } = new Dictionary<string, object>();
        /// <summary>
        /// Each Form* property works the same way. If the active window is exactly this type, the
        /// getter looks it up in ListForms by title and returns null when it is not registered.
        /// Otherwise it returns the first open form of this type, or null if none is open.
        /// </summary>
        public AddInDataBase FormAdd
        {
            get => Form.ActiveForm?.GetType() == typeof(AddInDataBase)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (AddInDataBase)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<AddInDataBase>().FirstOrDefault();
            // Nothing is stored here: the value goes to InitEvent.InitEvent, and later reads find
            // the form again only through ListForms or Application.OpenForms.
            set => InitEvent.InitEvent(value);
        }

        public PNDetails FormPNDetails
        {
            // Unlike the sibling properties, this one reads ActiveForm.Text without the
            // null-conditional operator, after its type test.
            get => Form.ActiveForm?.GetType() == typeof(PNDetails)
            ? (ListForms.ContainsKey(Form.ActiveForm.Text)
                ? (PNDetails)ListForms[Form.ActiveForm.Text]
                : null)
            : Application.OpenForms.OfType<PNDetails>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public MPNDetails FormMPNDetails
        {
            get => Form.ActiveForm?.GetType() == typeof(MPNDetails)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (MPNDetails)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<MPNDetails>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public MatesDetails FormMatesDetails
        {
            get => Form.ActiveForm?.GetType() == typeof(MatesDetails)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (MatesDetails)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<MatesDetails>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public WorkflowValidate FormWorkflowValidate
        {
            get => Form.ActiveForm?.GetType() == typeof(WorkflowValidate)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (WorkflowValidate)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<WorkflowValidate>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public PNStockView FormViewStockPN
        {
            get => Form.ActiveForm?.GetType() == typeof(PNStockView)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (PNStockView)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<PNStockView>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public SearchPNinPCBA FormSearchPNinPCBA
        {
            get => Form.ActiveForm?.GetType() == typeof(SearchPNinPCBA)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (SearchPNinPCBA)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<SearchPNinPCBA>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public PCBADetails FormPCBADetails
        {
            get => Form.ActiveForm?.GetType() == typeof(PCBADetails)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (PCBADetails)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<PCBADetails>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public PCBAStockDetails FormPCBAStockDetails
        {
            get => Form.ActiveForm?.GetType() == typeof(PCBAStockDetails)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (PCBAStockDetails)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<PCBAStockDetails>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public ManufacturingOrder FormManufacturingOrder
        {
            get => Form.ActiveForm?.GetType() == typeof(ManufacturingOrder)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (ManufacturingOrder)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<ManufacturingOrder>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public PNCheckBox FormPNCheckBox
        {
            get => Form.ActiveForm?.GetType() == typeof(PNCheckBox)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (PNCheckBox)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<PNCheckBox>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public SearchCaseInPN FormSearchCaseInPN
        {
            get => Form.ActiveForm?.GetType() == typeof(SearchCaseInPN)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (SearchCaseInPN)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<SearchCaseInPN>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public PNreturnBox FormPNReturnBox
        {
            get => Form.ActiveForm?.GetType() == typeof(PNreturnBox)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (PNreturnBox)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<PNreturnBox>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        public GUI.TableViewer FormTableViewer
        {
            get => Form.ActiveForm?.GetType() == typeof(GUI.TableViewer)
                ? (ListForms.ContainsKey(Form.ActiveForm?.Text)
                    ? (GUI.TableViewer)ListForms[Form.ActiveForm?.Text]
                    : null)
                : Application.OpenForms.OfType<GUI.TableViewer>().FirstOrDefault();
            set => InitEvent.InitEvent(value);
        }

        /// <summary>
        /// The parameters are read before InitializeComponent. Everything after the database check
        /// depends on Params and the database object, so it runs only when both parameter sources
        /// loaded.
        /// </summary>
        public MainForm()
        {
            m_ManageParams = new ManageParameters();

            // Becomes true when the INI file could not be read; later steps add their own failures
            // to it with OR.
            bool bErrorParams = !IniFile.GetIniParams(ref IniParameters);

            // Only non-empty INI paths override the defaults held by m_ManageParams.
            if(IniParameters.Path.CadenceInstallDir != "")
                m_ManageParams.CadenceInstallDir = IniParameters.Path.CadenceInstallDir;
            if(IniParameters.Path.Allegro != "")
                m_ManageParams.Allegro = IniParameters.Path.Allegro;
            if (IniParameters.Path.AllegroViewer != "")
                m_ManageParams.AllegroViewer = IniParameters.Path.AllegroViewer;

            // The non-short-circuit | makes GetParams run even when the INI read already failed,
            // so Params is always attempted.
            bErrorParams = bErrorParams | !GetParams();

            InitializeComponent();

            if (!bErrorParams)
            {
                //INIT DATA BASE
                DVPELEC = new ManageDataBase(Params.LogInInformation);
                // Opens and immediately closes the connection as a reachability test; only the
                // result of Open decides whether the rest runs.
                bErrorParams = !DVPELEC.Open();
                DVPELEC.Close();
                if (!bErrorParams)
                {
                    // These helpers all share the same ManageDataBase instance.
                    RequestSimplifier = new RequestSimplifier(DVPELEC);
                    ToolsBOM = new ManageBOM(DVPELEC);
                    StockManagement = new ManageStock(DVPELEC);

                    //CRÉATION CLASSES ACTION
                    m_ActTabPN = new MainActionTabPN(this);
                    m_ActTabMPN = new MainActionTabMPN(this);
                    m_ActTabCase = new MainActionTabCase(this);
                    m_ActTabPCBA = new MainActionTabPCBA(this);

                    m_ActPNDetails = new MainActionPNDetails(this);
                    m_ActStockView = new MainActionStockView(this);
                    m_ActCaseView = new MainActionCaseView(this);
                    m_ActSearchPNinPCBA = new MainActionSearchPNinPCBA(this);
                    m_ActPCBADetails = new MainActionPCBADetails(this);
                    m_ActPCBAStockDetails = new MainActionPCBAStockDetails(this);
                    m_ActMfrOrder = new MainActionMfrOrder(this);
                    m_ActPNCheckBox = new MainActionPNCheckBox(this);
                    m_ActPNReturnBox = new MainActionPNReturnBox(this);
                    m_ActBOMReference = new MainActionBOMReference(this);
                    m_ActMPNDetails = new MainActionMPNDetails(this);
                    m_ActMatesDetails = new MainActionMatesDetails(this);
                    m_ActSearchCaseInPN = new MainActionSearchCaseInPN(this);
                    m_ActAdminPanel = new MainActionAdminPanel(this);

                    // Created after every action object; the tab callbacks below call
                    // InitEvent.ChangeUser when they run.
                    InitEvent = new MainEventForm(this);

                    //log in window
                    LI.ConnectionStatus retConnection = LI.Show(DVPELEC);
                    // Shows the login dialog again with an error message for as long as the
                    // credentials are rejected, so after the loop the status is no longer Failed.
                    while (retConnection == LI.ConnectionStatus.Failed)
                        retConnection = LI.Show(DVPELEC, "Wrong user name or password");
                    
                    switch (retConnection)
                    {
                        case LI.ConnectionStatus.Success:
                            break;
                        case LI.ConnectionStatus.Failed:
                            break;
                        // Abort only marks the error: the remaining setup still runs, and the form
                        // is closed when it loads.
                        case LI.ConnectionStatus.Abort:
                            bErrorParams = true;
                            break;
                    }

                    //INIT GLOBALE VAR
                    Global.InitGlobalObject(DVPELEC, false);

                    //Init Log system to dataBase
                    ManageLog.InitDataBase(DVPELEC);

                    // Global objects, database logging and the workflow helper are all initialised
                    // after login, on the same database object.
                    ManageWorkflow.Init(DVPELEC);

                    // Computed once and stamped on every tab below; the database version check
                    // also compares against it.
                    String strAppVersion = GetVersion();

                    List<ManageTab> l_ManageTabs = new List<ManageTab>();

                    // Returns true while the form's Size differs from the size recorded by the
                    // last real resize.
                    Func<bool> delegateTestSizeChanged = () => m_LastSizeTab != Size;

                    // The Admin page from the designer is taken out of the tab control, so only
                    // the ManageTab pages remain.
                    m_tabControl.TabPages.Remove(m_TabPageAdmin);
                    
                    // Each tab receives the shared form, tab control and database, plus a
                    // parameter set built from the list-refresh callback, the tab's button area,
                    // its filter and its SQL list, and the size-change test. It also receives the
                    // tab's list actions, a user-change callback and the JSON parameters. Only the
                    // PN tab also gets RefreshParams as a callback.
                    MTabPN = new ManageTab(this,
                         m_tabControl, DVPELEC, CreateParamsTab.ParamsPN(() =>
                         {
                             RefreshCurrentList();
                         }, m_ActTabPN.InitListPNTabButtonArea(), Params.FilterPN, Params.SqlListPNAll,
                        delegateTestSizeChanged, () =>
                        {
                            RefreshParams();
                        }), m_ActTabPN.InitActionSqlListMainPN(), () =>
                           {
                               InitEvent.ChangeUser();
                           }, Params, true);
                    l_ManageTabs.Add(MTabPN);
                    
                    MTabMPN = new ManageTab(this,
                        m_tabControl, DVPELEC, CreateParamsTab.ParamsMPN(() =>
                        {
                            RefreshCurrentList();
                        }, m_ActTabMPN.InitListMPNTabButtonArea(), Params.FilterMPN, Params.SqlListMPN, 
                        delegateTestSizeChanged), m_ActTabMPN.InitActionSqlListMainMPN(), () =>
                              {
                                  InitEvent.ChangeUser();
                              }, Params, true);
                    l_ManageTabs.Add(MTabMPN);

                    MTabCase = new ManageTab(this,
                        m_tabControl, DVPELEC, CreateParamsTab.ParamsCase(() =>
                        {
                            RefreshCurrentList();
                        }, m_ActTabCase.InitListCaseTabButtonArea(), Params.FilterCase, Params.SqlListCase, 
                        delegateTestSizeChanged), m_ActTabCase.InitActionListTabCase(), () =>
                               {
                                   InitEvent.ChangeUser();
                               }, Params, true);
                    l_ManageTabs.Add(MTabCase);

                    // The PCBA tab is the only one built with false as the last argument.
                    MTabPCBA = new ManageTab(this,
                        m_tabControl, DVPELEC, CreateParamsTab.ParamsPCBA(() =>
                        {
                            RefreshCurrentList();
                        }, m_ActTabPCBA.InitListPCBATabButtonArea(), Params.FilterPCBA, Params.SqlListPCBA,
                        delegateTestSizeChanged), m_ActTabPCBA.InitActionListTabPCBA(), () =>
                              {
                                  InitEvent.ChangeUser();
                              }, Params, false);  // false ou true specifier for workflow
                    
                    l_ManageTabs.Add(MTabPCBA);

                    // Gives all four tabs the same version string.
                    foreach (ManageTab manageTab in l_ManageTabs)
                    {
                        manageTab.AppVersion = strAppVersion;
                    }

                    //Clear useless var
                    l_ManageTabs = null;

                    //DB Version verification
                    DataTable cellValue = DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("DBProperties", new string[] { "LatestVersion" }));

                    if(cellValue.Rows.Count > 0)
                    {
                        string dbLatestVersion = cellValue.Rows[0]["LatestVersion"].ToString();
                        // Plain string comparison with GetVersion's output, so any difference,
                        // even an older database value, triggers the warning.
                        if (dbLatestVersion != strAppVersion)
                        {
                            if (System.Windows.Forms.MessageBox.Show(
                                "You are not using the latest version of the Electronic Parts Database, please install the latest one (" + dbLatestVersion + ")." +
                                "\nDo you want to open the location of the latest version to download it manually?",
                                "Latest DB version Check", System.Windows.Forms.MessageBoxButtons.OKCancel,
                                System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                // On OK, opens the folder that contains the path stored in
                                // Params.Applications.Versions.
                                Utils.OpenFile(Path.GetDirectoryName(Params.Applications.Versions));
                            }
                        }
                    }
                    else
                    {
                        // An empty result only shows an error; startup continues.
                        System.Windows.Forms.MessageBox.Show("Impossible to get the latest version of the Electronic Parts Database, please contact administrator (you can still use the DB)", "Latest DB version Check", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }


                    // While locked, CurrentList returns null for the MPN tab, so tab changes and
                    // refresh callbacks leave that list alone.
                    MTabMPN.LockRefresh = true;

                    InitEvent.EnableGroupBox();



                    // ResizeEnd follows a manual resize, but maximizing does not raise it; the
                    // SizeChanged handler below covers the maximized case.
                    ResizeEnd += (sender, e) => ResizeTab();
                    Load += (sender, e) => ResizeTab();
                    // CloseMain may cancel the close; the cursor is reset either way.
                    FormClosing += (sender, x_FormClosed) =>
                    {
                        CloseMain(x_FormClosed);
                        Utils.DefaultCursor();
                    };
                    SizeChanged += (sender, e) =>
                    {
                        if (WindowState == FormWindowState.Maximized)
                            ResizeTab();
                    };
                   
                    // Every tab switch resizes (only if the form size changed) and then refreshes
                    // the newly selected list.
                    m_tabControl.SelectedIndexChanged += (sender, e) =>
                    {
                        ResizeTab();
                        RefreshCurrentList();
                    };



                    // Loads the parameters again and, if the PN tab is selected, applies the SQL
                    // list that matches its checked option.
                    RefreshParams();
                    // Index 7 refers to the button order produced by InitListPNTabButtonArea.
                    MTabPN.ButtonCreated[7].ForeColor = Color.SlateGray;

                    // The PCBA list is loaded and then filtered on its Designer column to the
                    // logged-in user's name.
                    MTabPCBA.RefreshList();
                    MTabPCBA.SetFilterValue("PCBAssembly", "Designer", Global.UserAccess.Username);
                }
            }

            // A form cannot usefully close while it is still being constructed, so the close is
            // queued on Load. CloseAlert is set to false first so that CloseMain does not ask for
            // confirmation.
            if(bErrorParams)
                this.Load += (sender, e) => { CloseAlert = false; Close(); };
        }

        internal String GetVersion()
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            int revGUI = AppDomain.CurrentDomain.GetAssemblies().First(x=>x.FullName.StartsWith("GUI")).GetName().Version.MinorRevision;
            int revTools = AppDomain.CurrentDomain.GetAssemblies().First(x => x.FullName.StartsWith("Tools")).GetName().Version.MinorRevision;
            int[] i_LinkedApps = new int[] { fileVersionInfo.FilePrivatePart, revTools, revGUI};
            return String.Format("{0}.{1}.{2}.{3}", fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, i_LinkedApps.Max());
        }

        /// <summary>
        /// Handler for FormClosing: when CloseAlert is true, anything other than OK in the
        /// confirmation box cancels the close.
        /// </summary>
        private void CloseMain(System.Windows.Forms.FormClosingEventArgs x_FormClosing)
        {
            if (CloseAlert)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to close the application ?", "Main exit", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
                if (result != System.Windows.Forms.DialogResult.OK)
                    x_FormClosing.Cancel = true;
            }
        }
        
        /// <summary>
        /// Updates the PCBA tab's buttons 12 and 13 from the selected row, whose flags are compared
        /// with the string "True". Example: Protected=True and Archived=False gives "Unprotect
        /// Folder" (enabled) and "Archive PCBA". When both flags are False, button 12 is disabled.
        /// Nothing happens before the PCBA tab exists.
        /// </summary>
        public void ChangeButtonStatePCBA()
        {
            if (MTabPCBA != null)
            {
                MTabPCBA.ButtonCreated[12].Text =
                    MTabPCBA.GetSelectedValue("Protected") == true.ToString() ? "Unprotect Folder" : "Protect Folder";
                MTabPCBA.ButtonCreated[12].Enabled =
                    MTabPCBA.GetSelectedValue("Archived") == true.ToString() || MTabPCBA.GetSelectedValue("Protected") == true.ToString();

                MTabPCBA.ButtonCreated[13].Text =
                    MTabPCBA.GetSelectedValue("Archived") == true.ToString() ? "Unarchive PCBA" : "Archive PCBA";
            }
        }

        /// <summary>
        /// Charge les paramètres du fichier JSON et crée une erreur si échec du chargement du fichier
        /// </summary>
        /// <returns>bool indique si le chargement des paramètres a réussi</returns>
        public bool GetParams()
        {
            // Despite its name, this flag means success: it starts true and is cleared when the
            // file is missing or fails CheckParams.
            bool bError = true;

            Params = m_ManageParams.GetParams(m_strPathFileParameters);

            //FOR ADMIN PURPOSE
            Global.ResetUserAccess(DVPELEC);
            
            if (Params != null)
            {
                //Vérifier la version Json
                if (!m_ManageParams.CheckParams(Params))
                {
                    bError = false;
                    System.Windows.Forms.MessageBox.Show("Failed to load JSON parameters", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                bError = false;
                System.Windows.Forms.MessageBox.Show("Failed to load JSON parameters", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return bError;
        }

        /// <summary>
        /// Resizes the tab control only when the form size changed since the last resize, or when
        /// forced. The size is the form's Size minus twice the selected page's margin, minus the
        /// page padding, minus the control's padding, tab header height and 10 more pixels in
        /// height. Example: a 1220x900 form with 3-pixel margin and padding on the page, zero
        /// control padding and 18-pixel headers gives 1202x854.
        /// </summary>
        private void ResizeTab(bool x_bForRefresh = false)
        {
            if (m_LastSizeTab != Size || x_bForRefresh)
            {
                m_tabControl.Size = new Size(0, 0);
                m_tabControl.Size = Size -
                       m_tabControl.SelectedTab.Margin.Size -
                       m_tabControl.SelectedTab.Margin.Size -
                       m_tabControl.SelectedTab.Padding.Size -
                       new Size(m_tabControl.Padding.X, m_tabControl.Padding.Y + m_tabControl.ItemSize.Height + 10);
                m_LastSizeTab = Size;
            }
        }

        ///<summary>
        ///Raffrachis la valeur des paramètres (si le JSON a été modifié)
        ///</summary>
        public void RefreshParams()
        {
            // Reloads the JSON file and, only when the PN tab is selected, re-applies the PN SQL
            // list chosen by the checked option: All, Stock or Quality, otherwise Design. Each
            // list is passed with its own number. The tab lookup by key assumes a page named
            // m_tabPN exists.
            if (GetParams())
            {
                if (m_tabControl.TabPages["m_tabPN"].Name == m_tabControl.SelectedTab.Name)
                {
                    switch (MTabPN.ParamsChecked())
                    {
                        case "All":
                            MTabPN.ChangeParams(Params.SqlListPNAll, 1);
                            break;
                        case "Stock":
                            MTabPN.ChangeParams(Params.SqlListPNStock, 2);
                            break;
                        case "Quality":
                            MTabPN.ChangeParams(Params.SqlListPNQuality, 3);
                            break;
                        default:
                            MTabPN.ChangeParams(Params.SqlListPNDesign, 0);
                            break;
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Failed to load JSON parameters", "Sorry something wrong happened", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns the list of the selected known tab, or null when that tab is locked or when the
        /// selected page is none of the four.
        /// </summary>
        private GUI.SmartSqlList CurrentList()
        {
            System.Windows.Forms.TabPage pageSelected = m_tabControl.SelectedTab;

            if (m_tabControl.TabPages["m_tabPN"].Name == pageSelected.Name)
                return MTabPN.LockRefresh ? null : MTabPN.GetList();
            else if (m_tabControl.TabPages["m_tabMPN"].Name == pageSelected.Name)
                return MTabMPN.LockRefresh ? null : MTabMPN.GetList();
            else if (m_tabControl.TabPages["m_tabCase"].Name == pageSelected.Name)
                return MTabCase.LockRefresh ? null : MTabCase.GetList();
            else if (m_tabControl.TabPages["m_tabPCBA"].Name == pageSelected.Name)
                return MTabPCBA.LockRefresh ? null : MTabPCBA.GetList();

            return null;
        }

        /// <summary>
        /// Same tab matching as CurrentList; any other page gets "1".
        /// </summary>
        private string GetCurrentFilterCondition()
        {
            System.Windows.Forms.TabPage pageSelected = m_tabControl.SelectedTab;

            if (m_tabControl.TabPages["m_tabPN"].Name == pageSelected.Name)
                return MTabPN.FilterCondition;
            else if (m_tabControl.TabPages["m_tabMPN"].Name == pageSelected.Name)
                return MTabMPN.FilterCondition;
            else if (m_tabControl.TabPages["m_tabCase"].Name == pageSelected.Name)
                return MTabCase.FilterCondition;
            else if (m_tabControl.TabPages["m_tabPCBA"].Name == pageSelected.Name)
                return MTabPCBA.FilterCondition;

            return "1";
        }

        /// <summary>
        /// Refreshes the selected list with its filter and tries to keep a sensible row selected,
        /// using column 0 values captured before the refresh. One row fewer means the row above the
        /// old selection is chosen. One row more means the value found by DifferentValue against
        /// the old table, that is, the new row. Otherwise the same row's value is used. Example: 10
        /// rows with row 4 selected, and 9 rows after the refresh, goes to row 3's value.
        /// </summary>
        private void RefreshCurrentList()
        {
            Utils.WaitCursor();
            var list = CurrentList();
            if (list != null)
            {
                var dataBeforeRefreshListRow = list.GetData(0, list.CurrentRowSelect);
                var totalRow = list.TotalRow;
                var dataBeforeRefreshList = list.GetData(0, list.CurrentRowSelect - 1);
                var strGotoRows = "";

                DataTable oldDataTable = list.CurrentDataTable;
                list.RefreshAll(GetCurrentFilterCondition());
                if (totalRow - 1 == list.TotalRow)
                    strGotoRows = dataBeforeRefreshList;
                else if (totalRow + 1 == list.TotalRow)
                    strGotoRows = list.DifferentValue(oldDataTable);
                else
                    strGotoRows = dataBeforeRefreshListRow;

                list.GoToRowWithValue(list.GetColumnName(0), strGotoRows);
            }
            Utils.DefaultCursor();
        }

        /// <summary>
        /// Selecting a different page raises SelectedIndexChanged, which resizes and refreshes that
        /// list.
        /// </summary>
        public void SetTabFocus(string x_strTabName)
        {
            this.m_tabControl.SelectedTab = this.m_tabControl.TabPages[x_strTabName];
        }

        /// <summary>
        /// Writes "Log as : " followed by the name on each tab that already exists; tabs not yet
        /// created are skipped.
        /// </summary>
        public void ChangeUserName(string x_strUserName)
        {
            int i = this.m_tabControl.SelectedIndex;
            string strBeforeName = "Log as : ";

            if (MTabPN != null)
            {
                MTabPN.UserName = strBeforeName + x_strUserName;
            }
            if (MTabMPN != null)
            {
                MTabMPN.UserName = strBeforeName + x_strUserName;
            }
            if (MTabCase != null)
            {
                MTabCase.UserName = strBeforeName + x_strUserName;
            }
            if (MTabPCBA != null)
            {
                MTabPCBA.UserName = strBeforeName + x_strUserName;
            }
        }
    }
}
