/*
 * Reuses the filter panel to enter a new record: Initialize marks every entry for insertion, and
 * GetValues collects one field assignment per enabled input instead of a combined search
 * condition. Lists are checked with CheckData, and InsertValid reports the result of the last
 * GetValues call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    public class ManageInsert : ManageFilter
    {
        private IContainer components = null;

        public ManageInsert()
        {
        }

        /// <summary>
        /// Hides the base Initialize, so it runs only through a ManageInsert reference. It marks
        /// every entry for Insert, not only the first NbTextBox, and defaults to enable slot 0.
        /// </summary>
        new public void Initialize(byte x_enableIndex = 0, bool x_resize = true)
        {
            this.SmartList.Clear();
            this.InputTextBox.Clear();
            this.SmartCheckBox.Clear();

            for (int i = 0; i < this.TextBoxAssociation.Count; i++)
            {
                this.TextBoxAssociation[i].TFonction = ParamsTextBox.Fonction.Insert;
            }

            this.Init(x_enableIndex, x_resize);
        }

        /// <summary>
        /// Hides the base method only for calls made through ManageInsert; the validation handlers
        /// wired in Init still call the ManageFilter version, because non-virtual calls bind at
        /// compile time.
        /// </summary>
        new protected void BuildConditionAndRefresh(bool x_forceRefresh = false)
        {
            ActValidationTextBox();
        }


        /// <summary>
        /// Returns text boxes, then lists, then check boxes, and an empty condition becomes
        /// Field=NULL. Once a list fails CheckData, later lists are skipped and InsertValid stays
        /// false.
        /// </summary>
        public string[] GetValues()
        {
            InsertValid = true;
            List<string> l_lstrRet = new List<string>();
            for (int i=0;i<InputTextBox.Count;i++)
            {
                if (InputTextBox[i].Enabled == true)
                {
                    InputTextBox[i].SetCondition();
                    l_lstrRet.Add(InputTextBox[i].Condition == "" ? InputTextBox[i].Params.Field + "=NULL" : InputTextBox[i].Condition);
                }
            }

            for (int i = 0; i < this.SmartList.Count; i++)
            {
                if (this.SmartList[i].Enabled == true && InsertValid == true)
                {
                    
                    InsertValid &= this.SmartList[i].CheckData();
                    this.SmartList[i].SetCondition();
                    l_lstrRet.Add(this.SmartList[i].Condition);

                }
            }

            for (int i = 0; i < SmartCheckBox.Count; i++)
            {
                // Runs for disabled check boxes too, though only enabled ones are returned.
                SmartCheckBox[i].SetCondition();


                if (SmartCheckBox[i].Enabled == true)
                {
                    l_lstrRet.Add(SmartCheckBox[i].Condition == "" ? SmartCheckBox[i].Params.Field + "=NULL" : SmartCheckBox[i].Condition);
                }
            }

            return l_lstrRet.ToArray<string>();
        }

        public bool InsertValid { get; private set; } = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
