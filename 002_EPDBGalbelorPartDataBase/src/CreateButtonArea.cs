/*
 * Builds a grid of WinForms buttons inside a GroupBox or a Panel, and lets callers later give each
 * button its text, state, tooltip, icon and click action. CreateButton must run first. It
 * allocates ButtonCreated, lays the buttons out column by column through OneButton, and stores a
 * placeholder action for each in m_STParamsButton. When a button is clicked, its action is looked
 * up by the button's TabIndex. ChangeParameter then replaces those actions and restyles buttons by
 * m_iIndex, while the Enable, Change and Get methods all read the same ButtonCreated array.
 * CreateParamsTab is a set of factories that wrap a button list and callbacks into a ParamsTab for
 * each search tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    #region Button area
    /// <summary>
    /// Holds the container, the created buttons and the layout settings; each constructor sets only
    /// one of m_GroupBox and m_Panel, and the other stays null.
    /// </summary>
    public class CreateButtonArea
    {
        /// <summary>
        /// Null until CreateButton runs; the methods that index into it need that call first.
        /// </summary>
        public System.Windows.Forms.Button[] ButtonCreated { get; set; }
        private GroupBox m_GroupBox;
        private Panel m_Panel;
        private ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// Click action for each button, kept at the same position as the button in ButtonCreated;
        /// CreateButton appends an empty action per button and ChangeParameter overwrites entries
        /// by index.
        /// </summary>
        private List<STParamsButton> m_STParamsButton = new List<STParamsButton>();
        public int PaddingVertical { get; set; } = 5;
        public int PaddingHorizontal { get; set; } = 15;
        public int WidthButton { get; set; } = 180;
        public int HeightButton { get; set; } = 25;
        public int NbBtnPerCol { get; set; } = 3;
        /// <summary>
        /// When true, ChangeParameter shifts buttons right of their neighbour in the previous
        /// column, so the columns follow widths changed by m_relWidth; GetWidth then measures from
        /// the last button.
        /// </summary>
        public bool AutoAlign { get; set; } = false;

        public CreateButtonArea(GroupBox x_GroupBox)
        {
            m_GroupBox = x_GroupBox;
        }

        public CreateButtonArea(Panel x_Panel)
        {
            m_Panel = x_Panel;
            // In debug mode the panel gets a visible border that shows the area the buttons
            // occupy.
            if (Global.DebugMode) m_Panel.BorderStyle = BorderStyle.FixedSingle;
        }

        public void CreateButton(int x_iNbButton)
        {
            ButtonCreated = new Button[x_iNbButton];

            for (int i = 0; i < ButtonCreated.Length; i++)
            {
                // Placeholder entry so the click handler finds an action for this index even
                // before ChangeParameter is called.
                m_STParamsButton.Add(new STParamsButton { m_ActButton = () => { } });
                ButtonCreated[i] = OneButton(i);
                ButtonCreated[i].TabIndex = i;
                if (m_GroupBox != null)
                {
                    m_GroupBox.Controls.Add(ButtonCreated[i]);
                }
                if (m_Panel != null)
                {
                    m_Panel.Controls.Add(ButtonCreated[i]);
                }

                ButtonCreated[i].Show();
                // The handler finds its action through the button's TabIndex, so TabIndex must
                // stay equal to the button's position in ButtonCreated.
                ButtonCreated[i].Click += new EventHandler((x_sender, e) => {
                    Button l_Button = (Button)x_sender;
                    // The wait cursor stays on for the whole action and is reset only after the
                    // action returns.
                    Utils.WaitCursor();
                    if (m_Panel != null) m_Panel.Focus();
                    if (m_GroupBox != null) m_GroupBox.Focus();
                    m_STParamsButton[l_Button.TabIndex].m_ActButton();
                    Utils.DefaultCursor();
                });
            }
        }

        /// <summary>
        /// Creates one red "Not initialized" button and places it in the grid, where the column is
        /// index / NbBtnPerCol and the row is index % NbBtnPerCol. With the defaults (3 per column,
        /// 180x25, padding 15 and 5), index 4 lands in column 1, row 1. Its X is 1*(180+15)+15 =
        /// 210 and its Y is 1*(25+5)+25/4+5 = 41.
        /// </summary>
        Button OneButton(int x_iIndex)
        {
            Button l_Button = new Button();

            l_Button.Name = "m_Button" + x_iIndex.ToString();
            l_Button.Text = "Not initialized";
            l_Button.ForeColor = System.Drawing.Color.Red;
            l_Button.UseVisualStyleBackColor = true;
            l_Button.Size = new System.Drawing.Size(WidthButton, HeightButton);

            l_Button.TabIndex = x_iIndex;

            l_Button.Location = new System.Drawing.Point(
                ((x_iIndex / NbBtnPerCol) * (l_Button.Size.Width + PaddingHorizontal)) + PaddingHorizontal,
                ((x_iIndex % NbBtnPerCol) * (l_Button.Size.Height + PaddingVertical)) + (l_Button.Size.Height / 4) + PaddingVertical
                );

            return l_Button;
        }

        /// <summary>
        /// Applies settings to the button chosen by each entry's m_iIndex and skips entries at or
        /// beyond the button count. The action replaces the placeholder and the text turns black.
        /// m_relWidth is added to the current width, so calling this again for the same button
        /// changes its width again.
        /// </summary>
        public void ChangeParameter(List<STParamsButton> x_ParamsButton)
        {
            for (int i = 0; i < x_ParamsButton.Count; i++)
            {
                if (x_ParamsButton[i].m_iIndex < ButtonCreated.Length)
                {
                    int l_index = x_ParamsButton[i].m_iIndex;
                    m_STParamsButton[l_index] = x_ParamsButton[i];

                    Button l_Button = ButtonCreated[l_index];

                    l_Button.Text = x_ParamsButton[i].m_strBtnText;
                    l_Button.Enabled = x_ParamsButton[i].m_bEnable;
                    l_Button.Visible = !x_ParamsButton[i].m_bHide;
                    l_Button.ForeColor = System.Drawing.Color.Black;
                    l_Button.Width += x_ParamsButton[i].m_relWidth;

                    m_ToolTip.SetToolTip(l_Button, x_ParamsButton[i].m_strToolTipText);
                    if (AutoAlign)
                    {
                        // AutoAlign uses the entry's position i in the list, not m_iIndex, so the
                        // list must be in button order; entries in the first column keep their
                        // place.
                        if (i / NbBtnPerCol > 0)
                        {
                            // With 3 per column, entry 4 is placed after button 1 plus
                            // PaddingHorizontal and keeps its own Y.
                            Button btnPrev = ButtonCreated[i- NbBtnPerCol];
                            l_Button.Location = new System.Drawing.Point(btnPrev.Location.X + btnPrev.Size.Width + PaddingHorizontal, l_Button.Location.Y);
                        }
                    }
                    if (x_ParamsButton[i].m_icon != null)
                    {
                        l_Button.Image = x_ParamsButton[i].m_icon.ToBitmap(); 
                        l_Button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                        l_Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    }

                }
            }
        }

        /// <summary>
        /// Applies the flags by position; flags beyond the button count are ignored, and buttons
        /// with no matching flag keep their state.
        /// </summary>
        public void EnableButton(bool[] x_bEnable)
        {
            for (int i = 0; i < x_bEnable.Length; i++)
            {
                if (i < ButtonCreated.Length)
                {
                    ButtonCreated[i].Enabled = x_bEnable[i];
                }
            }
        }

        /// <summary>
        /// Indexes out of range are ignored without any message, as in the Change methods below.
        /// </summary>
        public void EnableButton(int x_index, bool x_en)
        {
            if (x_index >= 0 && x_index < ButtonCreated.Length)ButtonCreated[x_index].Enabled = x_en;
        }

        public void EnableAllButton()
        {
            for (int i = 0; i < ButtonCreated.Length; i++)
            {
                ButtonCreated[i].Enabled = true;
            }
        }

        public void DisableAllButton()
        {
            for (int i = 0; i < ButtonCreated.Length; i++)
            {
                ButtonCreated[i].Enabled = false;
            }
        }

        public void ChangeText(int x_iIndex, string x_strText)
        {
            if (x_iIndex >= 0 && x_iIndex < ButtonCreated.Length) ButtonCreated[x_iIndex].Text = x_strText;
        }

        public void ChangeColor(int x_iIndex, System.Drawing.Color x_strColor)
        {
            if (x_iIndex >= 0 && x_iIndex < ButtonCreated.Length) ButtonCreated[x_iIndex].ForeColor = x_strColor;
        }

        public void ChangeFont(int x_iIndex, System.Drawing.Font x_Font)
        {
            if (x_iIndex >= 0 && x_iIndex < ButtonCreated.Length) ButtonCreated[x_iIndex].Font = x_Font;
        }

        /// <summary>
        /// Without AutoAlign, the width is (PaddingHorizontal + WidthButton) times the number of
        /// columns, rounded up: 7 buttons at 3 per column make 3 columns, so (15+180)*3 = 585. With
        /// AutoAlign, the width is the right edge of the last button, which needs at least one
        /// button.
        /// </summary>
        public int GetWidth()
        {
            if (AutoAlign) return ((ButtonCreated[ButtonCreated.Length - 1].Location.X) + ButtonCreated[ButtonCreated.Length - 1].Size.Width);
            else return ((PaddingHorizontal + WidthButton) * ((ButtonCreated.Length % NbBtnPerCol == 0) ? (ButtonCreated.Length / NbBtnPerCol) : (ButtonCreated.Length / NbBtnPerCol) + 1)) + PaddingHorizontal - PaddingHorizontal;
        }

        /// <summary>
        /// The height uses the rows actually filled, at most NbBtnPerCol, and each row is
        /// HeightButton + HeightButton/4 + PaddingVertical tall: 2 buttons at the default sizes
        /// give 2*(25+6+5) = 72.
        /// </summary>
        public System.Drawing.Size GetSize()
        {
            return new System.Drawing.Size(GetWidth(),
            ((NbBtnPerCol < ButtonCreated.Length ? NbBtnPerCol : ButtonCreated.Length) * (HeightButton + (HeightButton / 4) + PaddingVertical))
            );
        }
    }
    #endregion

    #region createParams

    /// <summary>
    /// Builds each search tab's ParamsTab from a title, a short name and the caller's button list,
    /// whose Count sets the number of buttons. Only the PN tab gets radio button labels and a
    /// radio-change callback; the others pass null for both.
    /// </summary>
    static class CreateParamsTab
    {
        public static ParamsTab ParamsPN(System.Action x_onRefresh, List<STParamsButton> x_paramsButton, FilterParameters x_paramsFilter, SqlListParameters x_paramsSqlList, Func<bool> x_onSizeChange, Action x_onRadioButtonChanged)
        {
            return new ParamsTab(x_paramsFilter, x_paramsSqlList, x_paramsButton, "Find Part Number", "PN", x_paramsButton.Count, x_onRefresh, x_onSizeChange, 
                new string[] { "All", "Design;Checked", "Stock", "Quality" }, x_onRadioButtonChanged);
        }
        public static ParamsTab ParamsMPN(System.Action x_onRefresh, List<STParamsButton> x_paramsButton, FilterParameters x_paramsFilter, SqlListParameters x_paramsSqlList, Func<bool> x_onSizeChange)
        {
            return new ParamsTab(x_paramsFilter, x_paramsSqlList, x_paramsButton, "Find Manufacturer Part Number", "MPN", x_paramsButton.Count, x_onRefresh, x_onSizeChange, null, null);
        }
        public static ParamsTab ParamsCase(System.Action x_onRefresh, List<STParamsButton> x_paramsButton, FilterParameters x_paramsFilter, SqlListParameters x_paramsSqlList, Func<bool> x_onSizeChange)
        {
            return new ParamsTab(x_paramsFilter, x_paramsSqlList, x_paramsButton, "Find Case/Footprint", "Case", x_paramsButton.Count, x_onRefresh, x_onSizeChange, null, null);
        }
        public static ParamsTab ParamsPCBA(System.Action x_onRefresh, List<STParamsButton> x_paramsButton, FilterParameters x_paramsFilter, SqlListParameters x_paramsSqlList, Func<bool> x_onSizeChange)
        {
            return new ParamsTab(x_paramsFilter, x_paramsSqlList, x_paramsButton, "Find PCBA", "PCBA", x_paramsButton.Count, x_onRefresh, x_onSizeChange, null, null);
        }
    }

    #endregion
}
