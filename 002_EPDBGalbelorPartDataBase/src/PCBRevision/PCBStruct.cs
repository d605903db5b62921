using System.Text.RegularExpressions;

namespace PCBRevision
{
    /// <summary>
    /// Parts of a PCBA name: JALVEVIK + board number _ PCB major revision _ PCBA revision (two digits and a letter) <br/>
    /// e.g. JALVEVIK0001_01_01A : board 0001, PCB JALVEVIK0001_01, PCBA revision 01A
    /// </summary>
    public class PCBStruct
    {
        public const string PREFIX = "JALVEVIK";
        private static readonly Regex s_Syntax = new Regex("^" + PREFIX + @"(\d+)_(\d{2})_(\d{2}[A-Z])$", RegexOptions.IgnoreCase);

        /// <summary>The name follows the standard syntax</summary>
        public bool IsValid { get; private set; }
        /// <summary>Board number, e.g. 0001</summary>
        public string PCBNumber { get; private set; } = "";
        /// <summary>PCB major revision, e.g. 01</summary>
        public string PCBMajRev { get; private set; } = "";
        /// <summary>PCBA revision, e.g. 01A</summary>
        public string PCBARev { get; private set; } = "";

        /// <summary>PCB name (board and major revision), e.g. JALVEVIK0001_01</summary>
        public string PCBFullName => PREFIX + PCBNumber + "_" + PCBMajRev;
        /// <summary>PCBA name, e.g. JALVEVIK0001_01_01A</summary>
        public string PCBAFullName => PCBFullName + "_" + PCBARev;
        /// <summary>First PCBA revision of the PCB (01A): its files go in A60, the next ones in C60_rev</summary>
        public bool IsFirstRev => PCBARev == "01A";

        public PCBStruct(string x_strPCBA)
        {
            Match l_Match = s_Syntax.Match((x_strPCBA ?? "").Trim());
            IsValid = l_Match.Success;
            if (IsValid)
            {
                PCBNumber = l_Match.Groups[1].Value;
                PCBMajRev = l_Match.Groups[2].Value;
                PCBARev = l_Match.Groups[3].Value.ToUpper();
            }
        }

        public PCBStruct(string x_strNumber, string x_strMajRev, string x_strPCBARev)
            : this(PREFIX + x_strNumber + "_" + x_strMajRev + "_" + x_strPCBARev)
        {
        }
    }
}
