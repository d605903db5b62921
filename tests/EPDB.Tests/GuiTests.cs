/*
 * Drives the GUI library's list filter and integer box directly on the UI thread, without the main
 * window. The filter test builds a ManageFilter over the MfrName table with one text box and one
 * check box, and after each change compares the names its Condition selects with direct counts.
 * The integer test links two IntTextBox controls through their callbacks so that one keeps the
 * rest of a total of 10.
 */
using System.Data;
using System.Linq;
using GUI;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// The rules of the GUI part: a list's filter boxes and the integer box of the stock forms
    /// </summary>
    public class GuiTests
    {
        [Fact]
        public void FilterBoxesBuildTheConditionOfTheList()
        {
            Ui.Run(() =>
            {
                ManageFilter l_Filter = new ManageFilter { ConnectedDatabase = Db.Admin, Params = new ParamsFilter { NbTextBox = 2, NbColumn = 1, WidthColumn = new[] { 200 } } };
                // Index 0 of the association list is the text box on the name and index 1 the
                // check box on Distributor; SetDataTextBox below uses these same indexes.
                l_Filter.TextBoxAssociation.Add(new ParamsTextBox { TableName = "MfrName", Field = "Manufacturer Name", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new[] { true } });
                l_Filter.TextBoxAssociation.Add(new ParamsTextBox { TableName = "MfrName", Field = "Distributor", Description = "", Type = ParamsTextBox.InputType.SmartCheckBox, Enabled = new[] { true } });
                l_Filter.Initialize(0);
                int l_iRefresh = 0;
                // Counts the refresh callback; after four builds it has run only twice, so not
                // every BuildConditionAndRefresh calls it.
                l_Filter.ActValidationTextBox = () => l_iRefresh++;
                string[] Names() => Db.Admin.SendRequest(MySQLRequestCreator.SelectInTable("MfrName", new[] { "Manufacturer Name" }, l_Filter.Condition))
                    .AsEnumerable().Select(r => r[0].ToString()).OrderBy(x => x).ToArray();

                l_Filter.BuildConditionAndRefresh();
                // With both boxes empty the condition is the always-true "1", so every row of
                // MfrName is selected.
                Assert.Equal("1", l_Filter.Condition);
                int l_iAll = Names().Length;
                Assert.Equal(int.Parse(Db.Scalar("SELECT COUNT(*) FROM `MfrName`")), l_iAll);

                // "V*|T*" matches names starting with V or T, and the Distributor check box is set
                // to 0; the expected pair comes from the rows the database already holds.
                l_Filter.SetDataTextBox("V*|T*", 0);
                l_Filter.SetDataTextBox("0", 1);
                l_Filter.BuildConditionAndRefresh();
                Assert.Equal(new[] { "Texas Instruments", "Vishay" }, Names());
                Assert.Equal(1, l_iRefresh);

                l_Filter.SetDataTextBox("1", 1);
                l_Filter.BuildConditionAndRefresh();
                Assert.Empty(Names());

                l_Filter.BuildConditionAndRefresh();
                Assert.Equal(2, l_iRefresh);

                l_Filter.SetDataTextBox("*", 0);
                l_Filter.SetDataTextBox("", 1);
                l_Filter.BuildConditionAndRefresh();
                // A lone wildcard and an empty check box select all rows again; COUNT of a column
                // skips NULL values, so the expected number counts only rows that have a name.
                Assert.Equal(int.Parse(Db.Scalar("SELECT COUNT(`Manufacturer Name`) FROM `MfrName`")), Names().Length);     // every name
            });
        }

        [Fact]
        public void IntTextBoxKeepsAnIntegerAndRefusesNegativeValues()
        {
            Ui.Run(() =>
            {
                IntTextBox l_Taken = new IntTextBox(), l_Remain = new IntTextBox();
                // Remain holds 10 minus Taken: each change of Taken recomputes Remain, and
                // Remain's negative-value callback clamps it to 0.
                l_Taken.m_ActValueChanged = () => { l_Remain.iValue = 10 - l_Taken.iValue; };
                l_Remain.m_ActNegativeValue = () => { l_Remain.iValue = 0; };

                l_Taken.iValue = 4;
                Assert.Equal(6, l_Remain.iValue);
                // Text 12 gives Remain 10 - 12 = -2, which raises the negative callback and sets
                // it to 0, seen both in iValue and in Text.
                l_Taken.Text = "12";
                Assert.Equal(0, l_Remain.iValue);
                Assert.Equal("0", l_Remain.Text);
                // Text that is not an integer reads as 0, so Remain returns to 10 - 0 = 10.
                l_Taken.Text = "abc";
                Assert.Equal(0, l_Taken.iValue);
                Assert.Equal(10, l_Remain.iValue);
            });
        }
    }
}
