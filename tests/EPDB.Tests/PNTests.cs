using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Part numbers: the lists and the PN jobs of the PN tab
    /// </summary>
    public class PNTests
    {
        /// <summary>Add a PN through the insert form, as the "Add PN" button opens it</summary>
        internal static void AddPN(string x_strPN, string x_strCase = "R0603", string x_strSchematic = "")
        {
            Db.Exec("INSERT IGNORE INTO `Case` (`Case`, `Allegro_PCB_Footprint`) VALUES ('R0603', 'r0603_fp')");
            TabPage l_Tab = App.Tab("PN");
            App.Click(l_Tab, "Add PN");
            AddInDataBase l_Form = App.Window<AddInDataBase>();
            l_Form.SetValue("PartNumber", "Part Number", x_strPN);
            l_Form.SetValue("PartNumber", "Short Description", "Resistor 10k " + x_strPN);
            l_Form.SetValue("PartType", "Part Type", "Resistor");
            l_Form.SetValue("Case", "Case", x_strCase);
            l_Form.SetValue("PartNumber", "Value", "10k");
            l_Form.SetValue("PartNumber", "Schematic Part", x_strSchematic);
            Ui.Click("New", "OK");
            App.Click(l_Form, "Add");
        }

        [Fact]
        public void AddPNStoresItAndItsWorkflow()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-ADD-1");
                Assert.Equal("Resistor", Db.Scalar("SELECT `Part Type` FROM `PartNumber` WHERE `Part Number`='PN-ADD-1'"));
                Assert.Equal("2", Db.Scalar("SELECT `ECAD Status` FROM `PartNumber` WHERE `Part Number`='PN-ADD-1'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Reference`='PN-ADD-1' AND `NextStatus`=1"));
                App.Tab("PN");
                App.Select(l_Main.MTabPN.GetList(), "Part Number", "PN-ADD-1");
                Assert.Equal("PN-ADD-1", l_Main.MTabPN.GetSelectedValue("Part Number"));
            });
        }
    }
}
