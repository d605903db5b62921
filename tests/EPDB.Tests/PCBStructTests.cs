/*
 * Checks how PCBStruct splits a PCBA name into board number, major revision and assembly revision,
 * and which names it rejects. Each test builds a PCBStruct from one string and asserts on its
 * properties.
 */
using PCBRevision;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// PCBA names, as the PCBA tab builds its folders and revisions from them
    /// </summary>
    public class PCBStructTests
    {
        [Fact]
        public void FirstRevisionOfABoard()
        {
            PCBStruct l_PCBA = new PCBStruct("JALVEVIK0002_01_01A");
            Assert.True(l_PCBA.IsValid);
            Assert.True(l_PCBA.IsFirstRev);
            Assert.Equal("0002", l_PCBA.PCBNumber);
            Assert.Equal("01", l_PCBA.PCBMajRev);
            Assert.Equal("01A", l_PCBA.PCBARev);
            // PCBFullName keeps the name up to the major revision, and PCBAFullName adds the
            // assembly revision to it.
            Assert.Equal("JALVEVIK0002_01", l_PCBA.PCBFullName);
            Assert.Equal("JALVEVIK0002_01_01A", l_PCBA.PCBAFullName);
        }

        [Fact]
        public void LaterRevisionAndLowerCaseName()
        {
            PCBStruct l_PCBA = new PCBStruct("jalvevik0002_02_03b");
            Assert.True(l_PCBA.IsValid);
            // A later major revision (02) or a later assembly revision (02A) both make IsFirstRev
            // false. Every part comes back upper-cased even when the input is lower case.
            Assert.False(l_PCBA.IsFirstRev);
            Assert.Equal("03B", l_PCBA.PCBARev);
            Assert.Equal("JALVEVIK0002_02_03B", l_PCBA.PCBAFullName);
            Assert.False(new PCBStruct("JALVEVIK0002_01_02A").IsFirstRev);
        }

        [Theory]
        [InlineData("JALVEVIK0002_01")]
        [InlineData("BOARD0002_01_01A")]
        [InlineData(null)]
        public void NameThatIsNotValid(string x_strName)
        {
            Assert.False(new PCBStruct(x_strName).IsValid);
        }
    }
}
