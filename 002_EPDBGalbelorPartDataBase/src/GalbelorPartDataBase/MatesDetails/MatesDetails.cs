/*
 * Shows one part number's details next to a list of its mating part numbers. The constructor reads
 * the short description, case and part type of the given PN, builds the button areas from
 * caller-supplied parameters, points the SmartSqlList at the database with "$CurrentPN" bound to
 * the PN, then loads both case pictures. The left picture shows the current PN's case; the right
 * one follows the list selection. Window size and location are kept in static fields shared by all
 * instances. ResizeComponent lays controls out again on every size change.
 */
using Tools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

namespace EPDB_GalbelorPartDataBase
{
    public partial class MatesDetails : Tools.FormTemplate
    {
        #region Properties
        /// <summary>
        /// These read the row selected in the mate list, not the PN this window was opened for.
        /// </summary>
        public string SelCase => m_SqlListPN.GetData("Case");
        public string SelPartNumber => m_SqlListPN.GetData("Part Number");
        public string SelShortDesc => m_SqlListPN.GetData("Short Description");

        /// <summary>
        /// Backed by label text, so after a failed lookup these hold "PN not found".
        /// </summary>
        private string CurShortDesc { set { m_lbShortDescState.Text = value; } get { return m_lbShortDescState.Text; } }
        private string CurCase { set { m_lbCaseState.Text = value; } get { return m_lbCaseState.Text; } }
        private string CurPartType { set { m_lbPartTypeState.Text = value; }  get { return m_lbPartTypeState.Text; } }
        /// <summary>
        /// The PN this window was opened for, as shown in the title.
        /// </summary>
        public string CurPartNumber => m_lbTitlePN.Text;
        #endregion

        #region Variable
        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private SqlListParameters m_ParamsList;
        /// <summary>
        /// Static, so every instance shares them. They stay empty until some window fires
        /// ResizeEnd, and a later window opened with x_previousSize reuses them.
        /// </summary>
        private static Size m_size = Size.Empty;
        private static Point m_location = Point.Empty;

        //  Buttons.
        private CreateButtonArea m_BtnTools, m_BtnBottom, m_BtnAdd;
        #endregion

        #region Construcor
        public MatesDetails(ManageDataBase x_ConnectedDataBase, string x_PN, SqlListParameters x_ParamsSqlList, ActionSQlList x_ActionList,
                            List<STParamsButton> x_ActBtnAdd,
                            List<STParamsButton> x_ActBtnTools,
                            List<STParamsButton> x_ActBtnBottom,
                            Action<string> x_ActDClickPicture,
                            bool x_previousSize = false)
        {
            InitializeComponent();

            m_ConnectedDataBase = x_ConnectedDataBase;
            // Builds the list parameters with a map from "$CurrentPN" to x_PN.
            m_ParamsList = Utils.ChangeSqlListParameters(x_ParamsSqlList, InitWildChar(x_PN));
            m_lbTitlePN.Text = x_PN;


            // Only the first row is read. With no matching row, all three labels show "PN not
            // found".
            var info = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber", new[] { "Short Description", "Case", "Part Type" },
                                                                                    MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_PN)));    
            m_lbShortDescState.Text =  (info.Rows.Count > 0) ? info.Rows[0][0].ToString() : "PN not found";
            m_lbCaseState.Text = (info.Rows.Count > 0) ? info.Rows[0][1].ToString() : "PN not found";
            m_lbPartTypeState.Text = (info.Rows.Count > 0) ? info.Rows[0][2].ToString() : "PN not found";

            // Create button within buttons panels.
            if (x_ActBtnTools != null)
            {
                m_BtnTools = new CreateButtonArea(m_PanelBtnTools);
                m_BtnTools.NbBtnPerCol = 2;
                m_BtnTools.PaddingHorizontal = 2;
                m_BtnTools.PaddingVertical = 2;
                m_BtnTools.WidthButton = 80;
                m_BtnTools.CreateButton(x_ActBtnTools.Count);
                m_BtnTools.ChangeParameter(x_ActBtnTools);
                // The panel takes the size of its buttons, so ResizeComponent can place the
                // neighbouring panels from that width.
                m_PanelBtnTools.Size = m_BtnTools.GetSize();
            }

            // Unlike the tools list, x_ActBtnAdd and x_ActBtnBottom are used without a null check,
            // so callers must pass lists (possibly empty).
            m_BtnAdd = new CreateButtonArea(m_PanelBtnAdd);
            m_BtnAdd.NbBtnPerCol = 2;
            m_BtnAdd.PaddingHorizontal = 2;
            m_BtnAdd.PaddingVertical = 2;
            m_BtnAdd.WidthButton = 130;
            m_BtnAdd.CreateButton(x_ActBtnAdd.Count);
            m_BtnAdd.ChangeParameter(x_ActBtnAdd);
            m_PanelBtnAdd.Size = m_BtnAdd.GetSize();


            m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnBottom.NbBtnPerCol = 2;
            m_BtnBottom.PaddingHorizontal = 2;
            m_BtnBottom.PaddingVertical = 2;
            m_BtnBottom.WidthButton = 150;
            m_BtnBottom.CreateButton(x_ActBtnBottom.Count);
            m_BtnBottom.ChangeParameter(x_ActBtnBottom);
            m_PanelBtnBottom.Size = m_BtnBottom.GetSize();

            // SqlList
            m_SqlListPN.ConnectedDataBase = m_ConnectedDataBase;
            // Connection and parameters must be set before RefreshAll, which loads rows with them.
            m_SqlListPN.Params = m_ParamsList.SqlList;
            m_SqlListPN.m_ParamsSmartList = m_ParamsList.SmartSqlList;
            m_SqlListPN.ActionOnList = x_ActionList;

            m_SqlListPN.Desc = "Mating PN(s)";
            m_SqlListPN.RefreshAll();

            // Created after the list is filled but before GetData, which needs it to resolve image
            // paths.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);

            GetData(x_PN);

            // Resize Methode.
            this.ResizeEnd += (_, __) => { m_size = Size; m_location = Location; };
            this.SizeChanged += (_, __) => { ResizeComponent(); };
            // Applies the first layout, since SizeChanged has not fired yet.
            ResizeComponent();



            // Each time the selection changes, the right picture reloads for the newly selected
            // PN. An empty path shows ErrorImage.
            m_SqlListPN.ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                m_SelCasePicture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromPN(m_SqlListPN.GetData("Part Number"));
                m_SelCasePicture.SizeMode = PictureBoxSizeMode.Zoom;
                if(m_SelCasePicture.ImageLocation == "") m_SelCasePicture.Image = m_SelCasePicture.ErrorImage;
            };

            // SelCase is read at click time from the current selection. CurCase comes from the
            // label and may be "PN not found".
            m_SelCasePicture.DoubleClick += (_, __) => { x_ActDClickPicture(SelCase); };
            m_CurCasePicture.DoubleClick += (_, __) => { x_ActDClickPicture(CurCase); };

            m_PanelInfo.SendToBack();

            // Geometry is restored only when the caller asks for it and an earlier window has
            // recorded a size.
            if(x_previousSize && !m_size.IsEmpty)
            {
                Size = m_size;
                Location = m_location;
            }

            // The constructor shows the form itself.
            Show();
        }
        #endregion

        #region Public Methods
        public void RefreshList() => m_SqlListPN.RefreshAll();
        #endregion


        #region Private Methods

        /// <summary>
        /// Returns a single-entry map used to substitute the current PN into the list parameters.
        /// </summary>
        private Dictionary<string, string> InitWildChar(string x_PN)
        {
            Dictionary<string, string> WildChar = new Dictionary<string, string>();
            WildChar.Add("$CurrentPN", x_PN);

            return WildChar;
        }


        /// <summary>
        /// The right picture uses whatever row is selected after the initial refresh; the left one
        /// uses x_PN. An empty image path falls back to ErrorImage.
        /// </summary>
        private void GetData(string x_PN)
        {
            m_SelCasePicture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromPN(m_SqlListPN.GetData("Part Number"));
            m_SelCasePicture.SizeMode = PictureBoxSizeMode.Zoom;
            if (m_SelCasePicture.ImageLocation == "") m_SelCasePicture.Image = m_SelCasePicture.ErrorImage;


            m_CurCasePicture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromPN(x_PN);
            m_CurCasePicture.SizeMode = PictureBoxSizeMode.Zoom;
            if (m_CurCasePicture.ImageLocation == "") m_CurCasePicture.Image = m_CurCasePicture.ErrorImage;
        }

        /// <summary>
        /// Example: Width 1070, title 73 wide, PN label 141 wide gives title x = (1070-73-141)/2 =
        /// 428 and PN label x = 501, so the pair is centred.
        /// </summary>
        public void ResizeComponent()
        {
            //  Label.
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePN.Size.Width) / 2, 0);
            m_lbTitlePN.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePN.Size.Height) / 2);

            m_SelCasePicture.Location = new Point(Size.Width - m_SelCasePicture.Size.Width - 40, 0);
            m_CurCasePicture.Location = new Point(20, 0);

            //  Panel.
            m_PanelBtnTools.Location = new Point(Size.Width - m_PanelBtnTools.Size.Width - 60, m_SelCasePicture.Location.Y + m_SelCasePicture.Size.Height);
            // The add panel sits 100 px left of the tools panel, with the same top.
            m_PanelBtnAdd.Location = new Point(m_PanelBtnTools.Location.X - m_PanelBtnAdd.Size.Width - 100, m_PanelBtnTools.Location.Y);
            m_PanelInfo.Location = new Point(0, m_SelCasePicture.Location.Y + m_SelCasePicture.Size.Height);
            // The bottom panel is anchored a fixed 125 px above the window's bottom edge.
            m_PanelBtnBottom.Location = new Point(0, Size.Height - 60 - 65);

            //  SmartSqlList.
            m_SqlListPN.Location = new Point(0, (new int[] { m_PanelInfo.Location.Y + m_PanelInfo.Size.Height, m_PanelBtnTools.Location.Y + m_PanelBtnTools.Size.Height }).Max());
            // The list starts below whichever is lower, the info panel or the tools panel, and
            // stretches to 5 px above the bottom panel.
            m_SqlListPN.AdjustSize(new Size(Size.Width - 20, m_PanelBtnBottom.Location.Y - m_SqlListPN.Location.Y - 5), 20);
        }
        #endregion
    }
}
