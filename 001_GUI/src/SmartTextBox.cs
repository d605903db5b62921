using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    /// <summary>
    /// Label plus text box for one field. Condition holds the fragment built by SetCondition from
    /// the current text and Params.TFonction.
    /// </summary>
    public class SmartTextBox : UserControl
    {
        ManageDataBase m_ConnectedDataBase;

        TextBox m_TBCond;       // Text Box
        Label m_lbField;        // Name of the text box

        public ParamsTextBox Params { get; set; }

        /// <summary>
        /// Write-only. Assigning a handler also switches the text box cursor to a hand.
        /// </summary>
        public Action ActDClickOnTB
        {
            set
            {
                m_ActionDClickOnTextBox = value;
                m_TBCond.Cursor = Cursors.Hand;
            }

        }

        public int iHeightTB
        {
            get { return m_TBCond.Size.Height; }
        }


        /// <summary>
        /// Readonly of the Text box
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_TBCond.ReadOnly;
            }
            set { m_TBCond.ReadOnly = value; }
        }

        /// <summary>
        /// Text of Text Box research
        /// </summary>
        public string SearchText
        {
            get { return m_lbField.Text; }
            set { m_lbField.Text = value; }
        }

        /// <summary>
        /// With of the label of the textbox
        /// </summary>
        public int iWidthLB
        {
            get { return m_lbField.Width; }
        }

        /// <summary>
        /// Searched value in string
        /// </summary>
        public string InputTextBox
        {
            get { return m_TBCond.Text; }
            set { m_TBCond.Text = value; }
        }




        /// <summary>
        /// Color of the forecolor of text cond
        /// </summary>
        public Color Color
        {
            set { m_TBCond.ForeColor = value; }
        }

        /// <summary>
        /// Condition string (SQL type) to be insert in the requet get row data
        /// </summary>
        public string Condition = "";

        // Action pour la touche entrer
        public Action ActKeyEnter = () => { };

        // Action pour le lost focus de la texte box
        public Action ActValidated = () => { };

        // Action pour le changement du texte box
        public Action ActTextChanged = () => { };

        /// <summary>
        /// Action called on double click on text box
        /// </summary>
        Action m_ActionDClickOnTextBox = () => { };

        /// <summary>
        /// Set wether textbox color change according to changes in stream
        /// </summary>
        public bool AutoGetColorEnabled { get; set; } = false;

        private IContainer components = null;


        public SmartTextBox(ParamsTextBox x_Params, ManageDataBase x_DataBase)
        {
            Params = x_Params;
            m_ConnectedDataBase = x_DataBase;

            // Must come first: every property used below reads m_TBCond or m_lbField.
            InitializeComponent();

            if (Params.Description == "")
                SearchText = Params.Field + " :";   // Initialisationd du texte de la box de recherche
            else
                SearchText = Params.Description;

            ReadOnly = x_Params.ReadOnly;

            CustomValue();

            InitEvent();

            // Events are wired before this assignment, so the TextChanged handlers ("$Last"
            // expansion, ghost-character removal) also apply to the default value.
            InputTextBox = Params.DefaultValue == null ? "" : Params.DefaultValue;

            // Runs after the label text is set, because the layout uses the auto-sized label
            // width.
            ResizeAuto();

            if (Global.DebugMode)
            {
                BorderStyle = BorderStyle.FixedSingle;
            }
        }

        public void InitEvent()
        {
            m_TBCond.Enter += (object sender, EventArgs e) =>
            {
                m_TBCond.SelectAll();   // When the box gain focus it select all the box
            };

            m_TBCond.KeyDown += (object sender, KeyEventArgs x_KeyPressed) =>
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    ActKeyEnter();
                }
            };

            // Condition is rebuilt before ActValidated, so the callback reads the condition for
            // the current text.
            m_TBCond.Validated += (object sender, EventArgs e) =>
            {
                SetCondition();
                ActValidated();
            };  // Mise à jour de la condition

            // The two TextChanged handlers run in subscription order: ActTextChanged, then
            // CustomValue, then ghost-character removal. Assigning InputTextBox inside them raises
            // TextChanged again.
            m_TBCond.TextChanged += (object sender, EventArgs e) =>
            {
                ActTextChanged();
                CustomValue();
            };  // Call back du changement de texte

            m_TBCond.MouseDoubleClick += (object sender, MouseEventArgs e) =>
            {
                m_ActionDClickOnTextBox();
            };  // Callback on double click

            m_TBCond.TextChanged += (object sender, EventArgs e) =>
            {
                CheckAndReplaceGhostChar();
            };  // Callback removing ghost characters
        }

        /// <summary>
        /// Function to unselect all
        /// </summary>
        public void UnselectAll()
        {
            m_TBCond.Select(0, 0);
        }

        /// <summary>
        /// Select all text in the text box 
        /// </summary>
        public void SelectAll()
        {
            m_TBCond.Focus();       // Mettre au focus

            m_TBCond.SelectAll();
        }

        // Function check if ghost char and remove it if it is
        public void CheckAndReplaceGhostChar()
        {
            // Stripping applies only in Insert mode, never to date-time fields or fields that
            // allow ghost characters.
            if (Params.TFonction==ParamsTextBox.Fonction.Insert && !Params.IsDateTime && !Params.GhostCharAllowed)
            {
                if (Utils.CheckForGhostChar(InputTextBox))
                    InputTextBox = Utils.RemoveGhostChar(InputTextBox);    // Remover il-word character
            }
        }


        /// <summary>
        /// Custom value of the textBox "CustomValue"
        /// </summary>
        public void CustomValue()
        {
            

            // "$Last" is replaced by the value following the greatest value in this column. The
            // trailing ';' is trimmed so ORDER BY can be appended, and the first row of the
            // descending result is used. An empty table passes "" to GuessNextValue.
            if (InputTextBox=="$Last")     // Custom value, last raw in ID
            {
                DataTable a = m_ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(Params.TableName, new string[] { Params.Field }).TrimEnd(new char [] { ';' })
                        + " ORDER BY `"+Params.TableName+"`.`"+Params.Field+"` DESC",
                        ManageDataBase.Access.Read
                    ); // Gte all data

                string last = a.Rows.Count > 0 ? a.Rows[0][0].ToString() : "";

                InputTextBox = Utils.GuessNextValue(last);

            }
        }

        /// <summary>
        /// Set default value if it is edit windows
        /// </summary>
        public void SetDefaultValue()
        {
            // Insert mode restores DefaultValue; any other mode empties the box.
            if (Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                InputTextBox = Params.DefaultValue;
            }
            else
            {
                InputTextBox = "";
            }
        }


        /// <summary>
        /// Ajuste size form control textBox
        /// </summary>
        public void AdjusteSize(Size x_Size)
        {
            Size = x_Size;  // Changer la size du control;

            ResizeAuto();    // Call Resize Auto
        }  

        /// <summary>
        /// Function to update size des boite search when windows is resized
        /// </summary>
        public void ResizeAuto()
        {
            // Both controls are centred vertically, and the text box fills the width right of the
            // label. Example: height 32, text box height 20, gives y = 16 - 10 = 6. Width 175,
            // label 29, SpaceLbTb 5, gives a text box width of 141.
            m_lbField.Location = new Point(0, (Size.Height / 2) - (m_lbField.Height / 2));
            m_TBCond.Location = new Point(m_lbField.Width + Params.SpaceLbTb, (Size.Height / 2) - (m_TBCond.Height / 2));
            m_TBCond.Width = Size.Width - m_lbField.Width - Params.SpaceLbTb;
        }

        /// <summary>
        /// Function updating condition according to input strings
        /// </summary>
        public void SetCondition()
        {
            // Empty input always yields an empty Condition. In Insert mode the raw text is
            // appended unquoted after "Field=", with newlines in the field name turned into
            // spaces.
            if (InputTextBox != "")     // Si le texte != vide
            {
                switch (Params.TFonction)       // Différente fonction
                {
                    case ParamsTextBox.Fonction.Search:   // Fonction recherche => Création condition 
                        Condition = MySQLRequestCreator.CreateCondition(Params.TableName, Params.Field.Replace('\n',' '), InputTextBox);
                        break;
                    case ParamsTextBox.Fonction.Insert:      // Fonction édition => Mettre la valeur simplement dans la nouvelle data raw
                        // Stripped again here so the fragment is built from cleaned text.
                        CheckAndReplaceGhostChar();
                        Condition = Params.Field.Replace('\n', ' ') + "=" + InputTextBox;
                        break;
                    default:
                        MessageBox.Show("Error switch SmartTextBox.cs l148");
                    break;
                }
            }
            else
            {
                Condition = "";
            }


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScaleMode None keeps these sizes in pixels, which ResizeAuto relies on.
        /// </summary>
        private void InitializeComponent()
        {
            m_TBCond = new TextBox();
            m_lbField = new Label();
            SuspendLayout();
            // 
            // m_TBCond
            // 
            m_TBCond.AllowDrop = true;
            m_TBCond.Location = new Point(52, 3);
            m_TBCond.Name = "m_TBCond";
            m_TBCond.Size = new Size(100, 20);
            m_TBCond.TabIndex = 0;
            // 
            // m_lbField
            // 
            m_lbField.AutoSize = true;
            m_lbField.Location = new Point(3, 6);
            m_lbField.Name = "m_lbField";
            m_lbField.Size = new Size(29, 13);
            m_lbField.TabIndex = 1;
            m_lbField.Text = "Field";
            // 
            // SmartTextBox
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lbField);
            Controls.Add(m_TBCond);
            Name = "SmartTextBox";
            Size = new Size(175, 32);
            ResumeLayout(false);
            PerformLayout();
        }
      
    }
}
