using System.Collections.Generic;
using System.Drawing;

namespace Tools
{
    public class JSONParameters
    {
        public LogInDataBase LogInInformation { get; set; }

        public Applications Applications { get; set; }

        #region Sql List Information

        public SqlListParameters SqlListPNDesign { get; set; }
        public SqlListParameters SqlListPNAll { get; set; }
        public SqlListParameters SqlListPNStock { get; set; }
        public SqlListParameters SqlListPNQuality { get; set; }
        public SqlListParameters SqlListMPN { get; set; }
        public SqlListParameters SqlListCase { get; set; }
        public SqlListParameters SqlListPCBA { get; set; }

        public SqlListParameters SqlListPNDetailsStock { get; set; }
        public SqlListParameters SqlListPNDetailsMPN { get; set; }
        public SqlListParameters SqlListStockDetailsStock { get; set; }
        public SqlListParameters SqlListStockDetailsInPrep { get; set; }
        public SqlListParameters SqlListStockDetailsPotRet { get; set; }
        public SqlListParameters SqlListStockDetailsOnOrder { get; set; }
        public SqlListParameters SqlListSearchPNinPCBA { get; set; }
        public SqlListParameters SqlListPCBADetails { get; set; }

        public SqlListParameters SqlListPCBADetailsBOM { get; set; }
        public CondensedList BOMTableCondensed { get; set; }

        public SqlListParameters SqlListPCBAStockDetails { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsAll { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsDetails { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsSum { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsInPrep { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsPotRet { get; set; }
        public SqlListParameters SqlListMfrOrderMfr { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryStockOnly { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySentOnly { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryInPrep { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySuppliedByMfr { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySynthesis { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryStockAll { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryReturned { get; set; }
        public SqlListParameters SqlListStockPNCheckBox { get; set; }
        public SqlListParameters SqlListPotReturnPNCheckBox { get; set; }

        public SqlListParameters SqlListMPNDetails { get; set; }
        public SqlListParameters SqlListSearchCaseInPN { get; set; }
        public SqlListParameters SqlListMatesDetails { get; set; }

        #endregion

        #region Filter Panel Information

        public FilterParameters FilterPN { get; set; }
        public FilterParameters FilterMPN { get; set; }
        public FilterParameters FilterCase { get; set; }
        public FilterParameters FilterPCBA { get; set; }
        public FilterParameters InsertFilterPartNumber { get; set; }
        public FilterParameters InsertFilterStock { get; set; }
        public FilterParameters InsertFilterCase { get; set; }
        public FilterParameters InsertFilterPCBA { get; set; }
        public FilterParameters InsertFilterMFGOrder { get; set; }
        public FilterParameters FilterPCBADetails { get; set; }
        public FilterParameters InsertBOMReference { get; set; }
        public FilterParameters FilterSearchPNinPCBA { get; set; }
        public FilterParameters InsertMPN { get; set; }

        #endregion

        #region Sheet Parameters

        public ImportBomParameters ImportBOM { get; set; }
        public ExportExcel ExportBOM { get; set; }
        public ExportExcel ExportBOMAssembly { get; set; }

        public ExportExcel ExportDeliveryNote { get; set; }
        public ExportExcel ExportDeliveryNoteAll { get; set; }
        public ExportExcel ExportDeliveryNoteReturned { get; set; }
        public ExportExcel ExportDeliveryNoteSynthesis { get; set; }
        public ExportExcel ExportDeliveryNoteSuppliedByMfr { get; set; }
        public ExportExcel ExportDeliveryNoteInPrep { get; set; }
        public ExportExcel ExportDeliveryNoteSentOnly { get; set; }
        public ExportExcel ExportDeliveryNoteStockOnly { get; set; }
        public ExportExcel ExportDeliveryNoteRemaining { get; set; }
        public ExportExcel ExportDeliveryNoteToReturn { get; set; }

        public ExportExcel ExportPCBAStockDetails { get; set; }
        public ExportExcel ExportPCBAStockSum { get; set; }
        public ExportExcel ExportPCBAStockInPrep { get; set; }
        public ExportExcel ExportPCBAStockPotRet { get; set; }
        public ExportExcel ExportPCBAStockAll { get; set; }

        #endregion

        /// <summary>
        /// Shallow copy. The clone gets its own property slots, but every nested object
        /// (SqlListParameters, FilterParameters, ExportExcel, LogInDataBase and so on) is shared
        /// with the original. Editing a nested member through one instance shows up in the other,
        /// so replace the whole property to change only the clone.
        /// </summary>
        public JSONParameters Clone()
        {
            return this.MemberwiseClone() as JSONParameters;
        }
    }

    [System.Serializable]
    public class ExportExcel : System.ICloneable
    {
        public float[] WidthColumn { get; set; }
        public string[,] TitleText { get; set; }
        public ExcelHeaderStyle[] StyleTitle { get; set; }
        public ExcelStyle StyleHeader { get; set; }
        public ExcelStyle StyleHeaderTable { get; set; }
        public ParamsSqlList BOMTable { get; set; }
        public CondensedList BOMTableCondensed { get; set; }
        public ParamsSqlList TableToExport { get; set; }
        public string RightHeaderPDF { get; set; }
        public string LeftHeaderPDF { get; set; }
        public string RightFooterPDF { get; set; }
        public string LeftFooterPDF { get; set; }

        /// <summary>
        /// Deep copy by a Newtonsoft.Json round trip, so nested tables, styles and arrays are fresh
        /// objects and edits to the copy never reach the source. Only members Newtonsoft serializes
        /// come back; a member added without a public getter and setter would return at its
        /// default. ICloneable types the result as object, so callers cast it to ExportExcel.
        /// </summary>
        public object Clone()
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ExportExcel>(json);
        }
    }

    [System.Serializable]
    public class CondensedList
    {
        public Column ColumnToCondense { get; set; }
        public Column[] ColumnConsistence { get; set; }
        public Column CoutingColumn { get; set; }
    }

    [System.Serializable]
    public class ExcelStyle
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public System.Drawing.Color TextColor { get; set; }
        public System.Drawing.Color UnderlineTextColor { get; set; }
    }

    [System.Serializable]
    public class ExcelHeaderStyle
    {
        public int ColumnIndex { get; set; }
        public ExcelStyle Style { get; set; }
    }

    public class ImportBomParameters
    {
        public string[] CountValues { get; set; }
        public string[] CheckValues { get; set; }
        public CheckInfoPN[] CheckInfoPN { get; set; }
    }

    public class CheckInfoPN
    {
        public string PNFieldName { get; set; }
        public string BOMFieldName { get; set; }
        public ErrorType TErrorBOM { get; set; }
        public bool CheckContain { get; set; } = false;
    }

    public class SqlListParameters
    {
        public ParamsSqlList SqlList { get; set; }
        public ParamsSmartSqlList SmartSqlList { get; set; }
    }

    public class FilterParameters
    {
        public ParamsFilter Filter { get; set; }
        public ParamsTextBox[] TextBox { get; set; }
    }

    public class ParamsSmartSqlList
    {
        public int HeaderHeight { get; set; }
        public int SpaceBetweenLabel { get; set; }
        public string TextToDisplay { get; set; }
    }

    [System.Serializable]
    public class ParamsSqlList
    {
        public Table[] Tables { get; set; }
        public Association[] Associations { get; set; }
        public Condition[] Conditions { get; set; }
        public TableField[] GroupBys { get; set; }
        public Condition[] Havings { get; set; }
        public OrderBy[] OrderBys { get; set; }
        /// <summary>
        /// Self-referencing: a ParamsSqlList can hold another through UnionList, to any depth.
        /// Newtonsoft's default loop handling throws on a reference cycle, so the JSON round trip
        /// in ExportExcel.Clone needs the chain to end in null.
        /// </summary>
        public ParamsSqlList UnionList { get; set; }
    }

    public class ActionSQlList
    {
        #region Actions

        ////////////////////////////////// EVENTS //////////////////////////////////
        public System.Action m_ActDClickSqlList = () =>
        {

        };

        public System.Action m_ActDClickControlSqlList = () =>
        {

        };

        public System.Action m_ActDClickShiftSqlList = () =>
        {

        };

        public System.Action m_ActDataBinded = () =>
        {

        };

        public System.Action m_ActSelectedIndexChanged = () =>
        {

        };
        #endregion
    }

    public class ParamsTextBox
    {

        public enum Fonction
        {
            Search, Insert
        }

        public enum InputType
        {
            SmartTextBox, SmartList, SmartCheckBox
        }

        /// <summary>
        /// The field corresponding to the attached textBox.
        /// Mandatory
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Name of the Table associated with the Field.
        /// Mandatory
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Type of the input (Textbox, List, etc.)
        /// Mandatory
        /// </summary>
        public InputType Type { get; set; }
        /// <summary>
        /// Description of the Field
        /// Mandatory
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// In case it's the field (Label) setting setting up the base point of 
        /// the control(s) the position relatif to the textbox.
        /// This position is the mean distance between 
        /// the corresponding textBox and another control 
        /// Mandatory
        /// </summary>
        public int SpaceLbTb { get; set; }
        /// <summary>
        /// In case that we need to place  a control (e.g Button) and place it 
        /// on the right of the (label,textbox). 
        /// It's the space between the right of (labelTextbox) 
        /// and the left of the control. The maximum width between all the
        /// (labelTextBox) is taken into account
        /// This could be defined in the column [PlaceOnRightControl]
        /// </summary>
        public int[] PlaceOnRightOfControl { get; set; } = new int[] { -1, 0 };

        /// <summary>
        /// In case it's the field (Label) setting up the base point of the
        /// control (s) the activate or not presence of one or the
        /// metioned bellow controls.
        /// - 0: TextBox
        /// - 1: List
        /// - 2: CheckBox
        /// if null neither TextBox nor List nor CheckBox will add into the FilterPanel
        /// Mandatory
        /// </summary>
        public bool[] Enabled { get; set; }
        /// <summary>
        /// In case it's the field (Label) setting up the base point of the control(s)
        /// and if one is TextBox as a day , start day and end day.
        /// In case there are DateTime control... they will be ajusted automaticly.
        /// This could be defined in the column [IsDateTime]
        /// </summary>
        public bool IsDateTime { get; set; } = false;
        /// <summary>
        /// In case it's the field (Label) setting up the base point of the control(s)
        /// and if one is ListBox as a textbox
        /// to type the PartNumber we need.
        /// This could be defined in the column [GhostCharAllowed]
        /// </summary>
        public bool GhostCharAllowed { get; set; } = false;
        /// <summary>
        /// In case it's the field (Label) setting up the base point of the control(s)
        /// and if one is ListBox as a textbox.
        /// Get automatically the current color.
        /// This could be defined in the column [AutoGetColorEnabled]
        /// </summary>
        public bool AutoGetColorEnabled { get; set; } = false;
        /// <summary>
        /// In case it's the field (Label) setting up the base point of the control(s)
        /// and if one is TextBox then the parameter is in ReadOnly mode.
        /// This could be defined in the column [ReadOnly]
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Fonction associated with one TextBox
        /// </summary>
        public Fonction TFonction { get; set; }
        /// <summary>
        /// In case it's the field (Label) setting up the base point of
        /// the defaultValue control(s)
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// In case we need to link with the other parameters (multiple order)
        /// send with one box type Ghost Char
        /// </summary>
        public string FieldDest { get; set; }
        /// <summary>
        /// In case we need to link with the other parameters (multiple order)
        /// send with one box type Ghost Char
        /// </summary>
        public string TableNameDest { get; set; }
    }

    public class ParamsFilter
    {
        /// <summary>
        /// The number of textbox type to display
        /// </summary>
        public int NbTextBox { get; set; }
        /// <summary>
        /// The nb divisions (Colum) on which elements  will be display Y
        /// </summary>
        public int NbColumn { get; set; }
        /// <summary>
        /// The vertical Space between elements
        /// </summary>
        public int VerticalSpace { get; set; }
        /// <summary>
        /// The horizontal Space between Columns (elements)
        /// </summary>
        public int HorizontalSpace { get; set; }
        /// <summary>
        /// The horizontal Space between the left of the 
        /// Filter and the left of the first element
        /// </summary>
        public int HorizontalPaddingLeft { get; set; }
        /// <summary>
        /// Tab of width  column(s). There is one value per column
        /// </summary>
        public int[] WidthColumn { get; set; }
    }

    /* Objects dedicated to create a SqlList */

    [System.Serializable]
    public class Table
    {
        public string TableName { get; set; }
        public Column[] Columns { get; set; }

        /// <summary>
        /// Hides object.ToString, as do the other parameterless ToString methods here, so it is
        /// chosen only through a Table-typed reference. Example: TableName "PN" with two columns
        /// gives "TableName:PN{Field:Ref,Index:0,Width:50/Index:1,Width:20}".
        /// </summary>
        public string ToString()
        {
            System.String result = "" + "TableName:" + TableName;
            // With Columns null, the lifted comparison against null is false and the loop is
            // skipped. Null and empty arrays both give just "TableName:PN" with no braces.
            for (int i = 0; i < Columns?.Length; i++)
            {
                if (i == 0)
                {
                    result += "{";
                }

                // Columns[i] is statically Column, so Column's own ToString is used here, not the
                // object one. A null element throws NullReferenceException.
                result += Columns[i].ToString();

                if (i == Columns.Length - 1)
                {
                    result += "}";
                }
                else
                {
                    result += "/";
                }
            }

            return result;
        }

        /// <summary>
        /// Same layout as ToString(), but each column goes through Column.ToString(bool): true
        /// keeps only Field and Alias, false only Index and Width. A column with neither Field nor
        /// Alias prints as empty, leaving e.g. "{/Field:Ref}".
        /// </summary>
        public string ToString(bool x_bColStringOnly)
        {
            System.String result = "" + "TableName:" + TableName;
            for (int i = 0; i < Columns?.Length; i++)
            {
                if (i == 0)
                {
                    result += "{";
                }

                result += Columns[i].ToString(x_bColStringOnly);

                if (i == Columns.Length - 1)
                {
                    result += "}";
                }
                else
                {
                    result += "/";
                }
            }

            return result;
        }
    }

    [System.Serializable]
    public class Column
    {
        public string Field { get; set; }
        public int Index { get; set; }
        public int Width { get; set; }
        public string Alias { get; set; }
        public Column()
        {

        }

        public Column(string x_field, int x_index, int x_width, string x_alias = null)
        {
            Field = x_field;
            Index = x_index;
            Width = x_width;
            Alias = x_alias;
        }

        /// <summary>
        /// A null Field or Alias is skipped, and TrimStart removes the leading comma left by
        /// whichever part comes first. Example: Field "Ref", Alias null, Index 2, Width 80 gives
        /// "Field:Ref,Index:2,Width:80"; Field null gives "Index:2,Width:80".
        /// </summary>
        public string ToString()
        {
            System.String result = (Field == null ? "" : ",Field:" + Field)
                                    + (Alias == null ? "" : ",Alias:" + Alias)
                                    + ",Index:" + Index.ToString()
                                    + ",Width:" + Width.ToString();
            return result.TrimStart(',');
        }

        /// <summary>
        /// Example for Field "Ref", Alias "R", Index 2, Width 80: true gives "Field:Ref,Alias:R",
        /// false gives "Index:2,Width:80". True with both strings null gives "".
        /// </summary>
        public string ToString(bool x_bStringOnly)
        {
            System.String result = "";
            if (x_bStringOnly)
            {
                result = (Field == null ? "" : ",Field:" + Field)
                                   + (Alias == null ? "" : ",Alias:" + Alias);
            }
            else
            {
                result = ",Index:" + Index.ToString()
                        + ",Width:" + Width.ToString();
            }
            return result.TrimStart(',');
        }
    }

    [System.Serializable]
    public class Condition
    {
        public string Table { get; set; }
        public string Restriction { get; set; }
    }

    [System.Serializable]
    public class Association
    {
        public string TableName1 { get; set; }
        public string Field1 { get; set; }
        public string TableName2 { get; set; }
        public string Field2 { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// Parts are joined by ", " and TrimStart removes only the comma, so the result starts with
        /// a space: " TableName1:A, Field1:Id". With all five null the result is "".
        /// </summary>
        public string ToString()
        {
            System.String result = (TableName1 == null ? "" : ", TableName1:" + TableName1)
                                    + (Field1 == null ? "" : ", Field1:" + Field1)
                                    + (TableName2 == null ? "" : ", TableName2:" + TableName2.ToString())
                                    + (Field2 == null ? "" : ", Field2:" + Field2.ToString())
                                    + (Alias == null ? "" : ", Alias:" + Alias.ToString());
            return result.TrimStart(',');
        }
    }

    [System.Serializable]
    public class TableField
    {
        public string TableName { get; set; }
        public string Field { get; set; }
        /// <summary>
        /// Same leading-space pattern as Association: TableName "PN", Field "Ref" gives "
        /// TableName:PN, Field:Ref". Both null gives "".
        /// </summary>
        public string ToString()
        {
            System.String result = (TableName == null ? "" : ", TableName:" + TableName)
                                    + (Field == null ? "" : ", Field:" + Field);
            return result.TrimStart(',');
        }
    }

    [System.Serializable]
    public class OrderBy
    {
        public string TableName { get; set; }
        public string Field { get; set; }
        public bool Desc { get; set; } = false;
        /// <summary>
        /// Desc is always appended, so the text is never empty. With TableName and Field null it is
        /// " Desc:False".
        /// </summary>
        public string ToString()
        {
            System.String result = (TableName == null ? "" : ", TableName:" + TableName)
                                    + (Field == null ? "" : ", Field:" + Field)
                                    + string.Format(", Desc:{0}", Desc);
            return result.TrimStart(',');
        }
    }

    public class LogInDataBase
    {
        private string m_Database { get; set; } = "DVPELEC";
        private string m_User { get; set; } = "DVPELECADMIN";
        private string m_Password = "<password>";

        public string Server { get; set; }
        public string Port { get; set; }
        public string Database
        {
            get => m_Database;
            // Null or "" leaves the current value, so an absent or empty entry keeps the default
            // given above. Whitespace such as " " is still accepted. User and Password follow the
            // same rule.
            set => m_Database = ((value != null && value != "")) ? value : m_Database;
        }
        public string User
        {
            get => m_User;
            set => m_User = ((value != null && value != "")) ? value : m_User;
        }
        public string Password
        {
            get => m_Password;
            set => m_Password = ((value != null && value != "")) ? value : m_Password;
        }

        /// <summary>
        /// This hides object.ToString instead of overriding it, so it runs only through a
        /// LogInDataBase-typed reference. String interpolation or a call through object gives the
        /// type name. Null Server or Port print as empty, e.g. "SERVER = ; PORT = ; DATABASE =
        /// ...", and the password is included as stored.
        /// </summary>
        public string ToString()
        {
            return string.Format("SERVER = {0}; PORT = {1}; DATABASE = {2}; UID = {3}; PASSWORD = {4};", Server, Port, Database, User, Password);
        }
    }

    public class Applications
    {
        public string CadenceInstallDir { get; set; }
        public string Allegro { get; set; }
        public string AllegroViewer { get; set; }
        public string Capture { get; set; }
        public string SM902Path { get; set; }
        public string TempPath { get; set; }
        public string PCBtools { get; set; }
        public string UserGuide { get; set; }
        public string BugReport { get; set; }
        public string Versions { get; set; }
        public string SSHPath { get; set; }
        public string LinuxProjectPath { get; set; }
        public string DefaultImagePath { get; set; }
        public string DefaultDatasheetPath { get; set; }
        public string DefaultProjectPath { get; set; }
        public string DefaultSchematicLibPath { get; set; }
        public string DefaultCasePath { get; set; }
    }
}
