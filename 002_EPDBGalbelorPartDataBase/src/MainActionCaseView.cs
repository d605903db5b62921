/*
 * Builds the button panels of the case tab and carries out their actions for the case shown in the
 * main form. Each button action reads the current case name from m_Main.FormAdd when clicked and
 * resolves data sheets, image paths, column values or footprint paths through
 * m_Main.RequestSimplifier. The case is then handed to a file opener, the clipboard, an Allegro
 * executable under the configured Cadence install directory, or the tab's ModifyCase.
 * InitButtonAreaCaseView returns the full view panel, and InitButtonAreaCaseUpdate returns only
 * the four Allegro view and edit actions for the update panel.
 */
using GUI;
using System;
using System.Collections.Generic;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// TabCase Action regroup related to case
    /// </summary>
    public class MainActionCaseView
    {
        /// <summary>
        /// Main form shared by every action: it supplies the case input, the database request
        /// helper, application settings and the case tab.
        /// </summary>
        private MainForm m_Main;
        public MainActionCaseView(MainForm x_Main)
        {
            // Only the reference is stored, so the actions below see whatever state the main form
            // holds at click time.
            m_Main = x_Main;
        }
        /// <summary>
        /// Open a data sheet associated to a case
        /// </summary>
        /// <param name="x_strCase">the case name</param>
        public void OpenDataSheet(string x_strCase)
        {
            // DataSheetCase can return several paths for one case, and each non-empty one is
            // opened in turn.
            string[] strFiles = m_Main.RequestSimplifier.DataSheetCase(x_strCase);
            for (int i = 0; i < strFiles.Length; i++)
            {
                // Empty entries are skipped so that no blank path reaches OpenFile.
                if (strFiles[i] != "")
                {
                    Tools.Utils.OpenFile(strFiles[i]);
                }
            }
        }
        /// <summary>
        /// Open the image of a case
        /// </summary>
        /// <param name="x_strCase">the case value</param>
        public void OpenImage(string x_strCase)
        {
            // The image path is looked up and passed straight to OpenFile in one step, with no
            // empty-entry filtering as in OpenDataSheet.
            Tools.Utils.OpenFile(m_Main.RequestSimplifier.GetCaseImagePathFromCase(x_strCase));
        }

        /// <summary>
        /// The button panel for the viewer case
        /// </summary>
        /// <returns>the list of buttons</returns>
        public List<STParamsButton> InitButtonAreaCaseView(SmartSqlList x_SqlSelectionList)
        {
            // Buttons are added in order of m_iIndex, so list position and index match from 0 to
            // 11.
            List<STParamsButton> areaButton = new List<STParamsButton>();
            // The lambda captures m_Main rather than a case value, so the case name is read from
            // the form field at click time, not when the panel is built.
            areaButton.Add(new STParamsButton()
            {
                // Button for modification
                m_ActButton = () =>
                {
                    // Editing is delegated to the case tab's ModifyCase with the case name
                    // currently in the form.
                    m_Main.m_ActTabCase.ModifyCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE));
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Modify",
                m_strToolTipText = "Modify the Case",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.EditDoc,
            });
            // Placeholder at index 1 with an empty action, disabled and hidden, so the following
            // buttons keep indices 2 and up.
            areaButton.Add(new STParamsButton()
            {
                // Not visible button
                m_ActButton = () =>
                {
                },
                m_bEnable = false,
                m_iIndex = 1,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            //Button that open the data sheet
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Uses OpenDataSheet above, so every non-empty data sheet of the case is
                    // opened.
                    OpenDataSheet(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE));
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Datasheet",
                m_strToolTipText = "Show the associated Datasheet",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Pdf,
            });
            // Open The Image
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    OpenImage(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE));
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Image",
                m_strToolTipText = "Show the associated Image",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Pictures,
            });
            // add the button to copy the comment to the clipboard
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // DataCase takes the case name and a column name and returns that column's
                    // value for the case. Here the comment column is copied through SafeClipboard.
                    Tools.Utils.SafeClipboard(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_COMMENT));
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Clipboard " + Tools.Utils.DEF_STR_DB_COL_COMMENT,
                m_strToolTipText = "Copy to clipboard the comment",
                m_relWidth = 12,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Clipboard
            });
            // Copies the image column of the current case, which is the stored value, not the path
            // that GetCaseImagePathFromCase resolves for OpenImage.
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Same lookup as the comment button, with DEF_STR_DB_COL_IMAGE as the column.
                    Tools.Utils.SafeClipboard(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_IMAGE));
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Clipboard " + Tools.Utils.DEF_STR_DB_COL_IMAGE,
                m_strToolTipText = "Copy to clipboard the image path",
                m_relWidth = 12,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Clipboard
            });
            // add the button to copy the Path to the clipboard
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The path column copied here is the same value the Allegro view and edit
                    // buttons open.
                    Tools.Utils.SafeClipboard(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_PATH));
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Clipboard " + Tools.Utils.DEF_STR_DB_COL_PATH,
                m_strToolTipText = "Copy to clipboard the path",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Clipboard
            });
            // add the button to copy the case to the clipboard
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Looks the case up and copies its case column back, so the stored name is
                    // copied rather than the raw text of the form field.
                    Tools.Utils.SafeClipboard(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_CASE));
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Clipboard " + Tools.Utils.DEF_STR_DB_COL_CASE,
                m_strToolTipText = "Copy to clipboard the " + Tools.Utils.DEF_STR_DB_COL_CASE + " name",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Clipboard
            });
            // view using allegro
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The viewer executable path is CadenceInstallDir and AllegroViewer joined by
                    // plain string concatenation, with no separator inserted. The file opened is
                    // the case's path column.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_PATH), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Allegro view...",
                m_strToolTipText = "View the Allegro Footprint",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Allegro
            });
            // view using allegro ALTView
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // AltCasePath takes only the case name and returns the alternate footprint
                    // path that is opened in the same viewer.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.AltCasePath(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE)), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Allegro ALT view...",
                m_strToolTipText = "View the Allegro alternate Footprints",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Allegro
            });
            // edit using allegro
        
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Same file as the view button at index 8, but opened with the Allegro
                    // executable instead of the viewer.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_PATH), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Allegro Edit...",
                m_strToolTipText = "Edit the Allegro Footprint",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.AllegroEdit
            });
            // Alternate footprint path from AltCasePath opened in the Allegro editor, mirroring
            // index 9 with the editor executable.
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Executable path built as in the other Allegro buttons, so a change to the
                    // install directory setting affects all four.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.AltCasePath(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE)), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Allegro ALT Edit...",
                m_strToolTipText = "Edit the alternate Allegro Footprints",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.AllegroEdit
            });
            // The caller receives a new list on every call, and the lambdas stay bound to this
            // instance's m_Main.
            return areaButton;
        }//end InitButtonAreaCaseView
        /// <summary>
        /// The button area for the case update
        /// </summary>
        /// <returns>the GUI List of case value</returns>
        public List<STParamsButton> InitButtonAreaCaseUpdate()
        {
            // Takes no selection list, unlike the view panel, and holds only the four Allegro
            // actions, renumbered from 0.
            List<STParamsButton> areaButton = new List<STParamsButton>();
            // view using allegro
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Same action as view-panel index 8: the path column of the case in the form,
                    // opened with the Allegro viewer.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_PATH), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Allegro view...",
                m_strToolTipText = "Open the Allegro Footprint viewer",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Allegro
            });
            // view using allegro ALTView
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Alternate footprints from AltCasePath opened in the viewer, matching
                    // view-panel index 9.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.AltCasePath(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE)), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Allegro ALT view...",
                m_strToolTipText = "View the Allegro alternate Footprints",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Allegro
            });
            // edit using allegro
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Path column opened with the Allegro editor, matching view-panel index 10.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE), Tools.Utils.DEF_STR_DB_COL_PATH), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Allegro Edit...",
                m_strToolTipText = "Open the Allegro Footprint Editor",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.AllegroEdit
            });
            // Last of the four, matching view-panel index 11: alternate footprints in the editor.
            areaButton.Add(new STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The case name is again read from the form at click time, so edits made on
                    // the update form before clicking are used.
                    Tools.Utils.OpenFileWithApp(m_Main.RequestSimplifier.AltCasePath(m_Main.FormAdd.GetValue("Case", Tools.Utils.DEF_STR_DB_COL_CASE)), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Allegro ALT Edit...",
                m_strToolTipText = "Edit the alternate Allegro Footprints",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.AllegroEdit
            });
            // Returns the four-button list indexed 0 to 3.
            return areaButton;
        }//end InitButtonAreaCaseUpdate
    }//end MainActionCaseView
}
