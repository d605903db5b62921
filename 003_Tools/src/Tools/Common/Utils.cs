/*
 * Static helpers for a WinForms database tool. They cover string and number guessing, sorting
 * mixed letter-and-digit names, opening files or URLs, driving an external application through
 * generated Tcl scripts, and changing permissions on a remote Linux copy of a project folder
 * through a generated batch file run over an SSH client. They also clean and move folders, check
 * users and schema against in-memory tables in Global, and fill export and SQL-list parameter
 * objects by placeholder substitution. Most methods stand alone; the only shared mutable state is
 * one stopwatch for timing and one counter for nested wait cursors. Failures usually come back as
 * a boolean and a message box rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Tools.CustomMessage;
using Newtonsoft.Json;

namespace Tools
{
    /// <summary>
    /// Every member is static, so the stopwatch and the wait-cursor counter below are shared by all
    /// callers in the process.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Plain ASCII bounds used for all character tests in this class; only '0' to '9' count as
        /// digits, so any other Unicode digit falls on the letter side in GetLetterNumberPart and
        /// GuessNextValue.
        /// </summary>
        private const char DIGIT_START = '0';
        private const char DIGIT_END = '9';
        /// <summary>
        /// ASCII letter bounds; accented or other non-ASCII letters fail CheckForLetter,
        /// CheckForSmallLetter and CheckForCapitalLetter.
        /// </summary>
        private const char LOW_START = 'a';
        private const char LOW_END = 'z';
        private const char CAPS_START = 'A';
        private const char CAPS_END = 'Z';
        /// <summary>
        /// Prefixed to a digit run before int parsing so leading zeros survive: "099" becomes 1099,
        /// is incremented to 1100, and dropping the first character gives "100", keeping the width
        /// of three.
        /// </summary>
        private const string ADD_DIGIT_BEGIN = "1";
        /// <summary>
        /// Passed as the last argument of every MySQLRequestCreator.UpdateTable call in
        /// UpdateDateType.
        /// </summary>
        private const string NULL_ST = "NULL";
        /// <summary>
        /// Table name given to the single table built by CreateParamSqlList(DataTable), marking the
        /// columns as coming from a DataTable instead of a database table.
        /// </summary>
        private const string CUSTOM_PARAM = "$Custom DataTable";
        /// <summary>
        /// Only appears in the text of the timeout message in OpenCaptureWithTcl; the polling loop
        /// there counts to its own literal 10.
        /// </summary>
        private const int MAX_TIMEOUT = 10;
        public const string DEF_STR_DB_COL_CASE = "Case";       // Columns of the table Case
        public const string DEF_STR_DB_COL_COMMENT = "Comment";
        public const string DEF_STR_DB_COL_IMAGE = "Image";
        public const string DEF_STR_DB_COL_PATH = "Path";

        /// <summary>
        /// send back the string with two '\'
        /// </summary>
        public static string DoubleSlash(string x_strInputString)
        {
            // Builds the result one character at a time, writing two backslashes for each one
            // found, e.g. "C:\tmp\a" gives "C:\\tmp\\a". A string with no backslash is returned
            // unchanged, and a null input throws at the Contains call.
            string l_strOutput = "";

            if (x_strInputString.Contains('\\'))
            {
                for (int i = 0; i < x_strInputString.Length; i++)
                {
                    if (x_strInputString[i] == '\\')
                    {
                        l_strOutput += @"\\";
                    }
                    else
                    {
                        l_strOutput += x_strInputString[i];
                    }
                }
            }
            else
            {
                l_strOutput = x_strInputString;
            }

            return l_strOutput;
        }

        /// <summary>
        /// remove all links key, for example #test#-> test, #test#some text -> test
        /// </summary>
        public static string ReWriteLink(string x_strLink)
        {
            // Trimming first drops the leading and trailing '#', then only the text before the
            // next '#' is kept: "#test#some text" trims to "test#some text" and splits to "test".
            // An empty or all-'#' input gives "".
            return x_strLink.Trim('#').Split('#')[0];
        }

        public static Color TryConvertColor(string x_color)
        {
            // Color.FromName does not throw on an unknown name; it returns a Color that is not a
            // known color, so callers must test the result themselves.
            Color returnColor = Color.FromName(x_color);

            return returnColor;
        }

        /// <summary>
        /// find and replace x_strToFind by strToReplace
        /// x_strToFind can contain regex
        /// </summary>
        public static void FindAndReplace(string x_filePath, string x_strToFind, string strToReplace)
        {
            // The whole file is read into memory, the pattern is applied case-insensitively to
            // every match, and the text is written back. The replacement follows Regex.Replace
            // rules, so "$1" and similar refer to groups. A missing file is a silent no-op.
            if (File.Exists(x_filePath))
                File.WriteAllText(x_filePath, Regex.Replace(File.ReadAllText(x_filePath), x_strToFind, strToReplace, RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// open multiple files with apps associated with the extension
        /// </summary>
        public static void OpenFile(string[] x_strPath)
        {
            // Each path is opened independently and its result is ignored; only the empty string
            // is skipped, so a null entry still reaches OpenFileWithApp and shows its "Unknown
            // path" box.
            for (int i = 0; i < x_strPath.Length; i++)
            {
                if (x_strPath[i] != "")
                    OpenFileWithApp(x_strPath[i], null);
            }
        }

        /// <summary>
        /// open a folder or a file with default the default app
        /// </summary>
        public static bool OpenFile(string x_strPath)
        {
            // Same as OpenFileWithApp with no application, so the system association for the file,
            // folder or URL decides what opens it.
            return OpenFileWithApp(x_strPath, null);
        }

        /// <summary>
        /// open a folder or a file with the specified app
        /// </summary>
        public static bool OpenFileWithApp(string x_strPath, string x_appPath)
        {
            // Stays false unless a process was started. Each failure is reported to the user with
            // a message box, and the return value is the only signal the caller gets.
            bool l_bOpened = false;

            if (x_strPath != "" && x_strPath != null)
            {
                // A path that starts with "http" in any case is accepted without any existence
                // check, so URLs reach the shell; any other path must be an existing folder or
                // file.
                if (Directory.Exists(x_strPath) || File.Exists(x_strPath) || x_strPath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // With no application given, Windows opens the path through the shell
                        // association, and Unix hands it to xdg-open.
                        if (x_appPath == "" || x_appPath == null)
                        {
                            if (Environment.OSVersion.Platform == PlatformID.Unix)
                                Process.Start("xdg-open", "\"" + x_strPath.Replace("\\", "\\\\") + "\""); // Mono hands no document to the desktop; its argument parser halves backslashes
                            else
                                Process.Start(x_strPath);
                        }
                        else
                        {
                            // An explicit application gets the path as a single argument wrapped
                            // in double quotes, so paths with spaces stay one argument.
                            System.Diagnostics.Process l_proc = new System.Diagnostics.Process();
                            l_proc.StartInfo.FileName = x_appPath;
                            l_proc.StartInfo.Arguments = "\"" + x_strPath + "\"";
                            l_proc.Start();
                        }
                        l_bOpened = true;
                    }
                    catch (FileNotFoundException exFileNotFoundException)
                    {
                        // The catches run from the most specific to the catch-all: a missing file,
                        // then a failure to start the file or application, then anything else.
                        // Each shows its own message and leaves the result false.
                        MessageBox.Show("File " + exFileNotFoundException.FileName + " not found", "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (System.ComponentModel.Win32Exception exWin32Exception)
                    {
                        MessageBox.Show("File or application not found", exWin32Exception.ErrorCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch
                    {
                        MessageBox.Show("Can't open file\nSomething wrong happened", "Unknown error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Reached for a non-URL path that is neither a folder nor a file; nothing is
                    // started.
                    MessageBox.Show("File '" + x_strPath + "' not found", "404 file not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Reached for null or empty paths.
                MessageBox.Show("Unknown path", "404 file not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return l_bOpened;
        }

        /// <summary>
        /// Execute the line in the command prompt
        /// </summary>
        private static int Shell(string x_strExecutionLine, bool x_createNoWindow = true, bool x_waitForExit = false)
        {
            // The line runs through "cmd.exe /c", so batch files and shell syntax work and the
            // console closes when the command ends. The result is 0 unless x_waitForExit is set;
            // only then is the real exit code read and the process handle closed.
            int l_exitCode = 0;
            var l_processInfo = new ProcessStartInfo("cmd.exe", "/c " + x_strExecutionLine);
            l_processInfo.CreateNoWindow = x_createNoWindow;
            // UseShellExecute must be false for CreateNoWindow to have any effect and for cmd.exe
            // to be started directly.
            l_processInfo.UseShellExecute = false;
            Process l_process = Process.Start(l_processInfo);
            // Without waiting, the method returns as soon as cmd.exe starts. ProtectPath and
            // ChangeRights rely on the waiting mode before they look for their log.
            if (x_waitForExit)
            {
                l_process.WaitForExit();
                l_exitCode = l_process.ExitCode;
                l_process.Close();
            }
            return l_exitCode;
        }

        /// <summary>
        /// open x_project in capture
        /// </summary>
        public static bool OpenCaptureProject(string x_project, string x_captureAppPath, string x_tempPath)
        {
            // Returns false without touching the disk when x_project is null; otherwise the result
            // is whatever OpenCaptureWithTcl reports.
            bool l_bSuccesful = false;

            if (x_project != null)
            {
                // The file name is appended to x_tempPath as is, so x_tempPath must already end
                // with a path separator. The same script name is shared with OpenCaptureSymbol, so
                // each call replaces the previous script.
                string l_strFilePath = x_tempPath + "dramedor_capture_tcl.tcl";
                if (File.Exists(l_strFilePath))
                    File.Delete(l_strFilePath);

                // Backslashes become forward slashes because Tcl treats a backslash as an escape
                // character inside the script.
                string l_strProjectTcl = x_project.Replace('\\', '/');

                // The script has one command that opens the project. The file is closed before it
                // is handed on, so the launched application reads complete content.
                System.IO.StreamWriter file = new System.IO.StreamWriter(l_strFilePath);
                file.WriteLine("Open " + l_strProjectTcl);
                file.Close();
                l_bSuccesful = OpenCaptureWithTcl(l_strFilePath, x_captureAppPath);
            }

            return l_bSuccesful;
        }

        /// <summary>
        /// open x_project in capture and select x_symbol
        /// </summary>
        public static bool OpenCaptureSymbol(string x_project, string x_symbol, string x_captureAppPath, string x_tempPath)
        {
            // Same flow as OpenCaptureProject, with two more commands that select x_symbol in the
            // project and invoke the part-edit menu entry. It returns false when x_project is
            // null.
            bool l_bSucced = false;

            if (x_project != null)
            {
                string l_strFilePath = x_tempPath + "dramedor_capture_tcl.tcl";
                if (File.Exists(l_strFilePath))
                    File.Delete(l_strFilePath);

                string l_strProjectTcl = x_project.Replace('\\', '/');

                System.IO.StreamWriter file = new System.IO.StreamWriter(l_strFilePath);
                file.WriteLine("Open " + l_strProjectTcl);
                // x_symbol is placed between double quotes as given, so a symbol name must not
                // contain a double quote of its own.
                file.WriteLine("SelectPMItem \"" + x_symbol + "\"");
                file.WriteLine("Menu \"Edit::Part\"");
                file.Close();
                l_bSucced = OpenCaptureWithTcl(l_strFilePath, x_captureAppPath);
            }

            return l_bSucced;
        }

        /// <summary>
        /// function that open multiple tcl files iside a capture
        /// </summary>
        public static bool OpenCaptureWithTcl(string x_strFile, string x_captureAppPath)
        {
            // The returned value reflects only the first open. When the application has to be
            // started first, the second open from the background thread is not reported to the
            // caller.
            bool l_bExecuted = false;
            // A running instance is detected by process name only; any process with that name
            // counts, even one started by another user or session.
            Process[] l_p = Process.GetProcessesByName("Capture");
            if (l_p.Length == 0)
            {
                // No instance is running yet, so this open also starts the application with the
                // script path as its argument.
                l_bExecuted = OpenFileWithApp(x_strFile, x_captureAppPath);
                if (l_bExecuted)
                {
                    // The polling thread is a foreground thread, so it can keep the process alive
                    // for up to about ten seconds after the UI closes.
                    Thread l_thread = new Thread(() =>
                    {
                        int l_iTimer = 0;
                        // Polls once a second for up to ten seconds until the application's
                        // process appears.
                        while (l_iTimer < 10)//10 second max
                        {
                            System.Threading.Thread.Sleep(1000);
                            l_iTimer++;
                            l_p = Process.GetProcessesByName("Capture");
                            if (l_p.Length != 0)
                            {
                                // Waits one more second after the process appears before sending
                                // the script again to the now running instance; setting the
                                // counter to 11 ends the loop and suppresses the timeout message.
                                System.Threading.Thread.Sleep(1000);
                                OpenFileWithApp(x_strFile, x_captureAppPath);
                                l_iTimer = 11;
                            }
                        }
                        // The counter is exactly 10 only when all ten polls ran without finding
                        // the process.
                        if (l_iTimer == 10)
                            MessageBox.Show(string.Format("Error : Capture has not been started within {0}s", MAX_TIMEOUT), "Capture Launch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    });
                    l_thread.Start();
                }
            }
            else
                l_bExecuted = OpenFileWithApp(x_strFile, x_captureAppPath);

            return l_bExecuted;
        }

        /// <summary>
        /// allow or disallow any modification on this path
        /// </summary>
        public static bool ProtectPath(string x_strPath, string x_tempPath, string x_usrName, bool x_bLock, string x_SSHappPath, string x_linuxProjectPath, bool x_ssh2 = false, int x_delayReadFile = 1000)
        {
            // Result is true only when the remote listing read back afterwards shows the expected
            // permission string on its first entry.
            bool l_bSucced = false;

            // Any missing setting returns false at once, before any file is touched.
            if (string.IsNullOrEmpty(x_tempPath) || string.IsNullOrEmpty(x_usrName) || string.IsNullOrEmpty(x_SSHappPath) || string.IsNullOrEmpty(x_linuxProjectPath))
                return false;

            if (Directory.Exists(x_strPath) || File.Exists(x_strPath))
            {
                // The remote side writes its listing under x_linuxProjectPath +
                // "Encours/Protect/", and the code reads it back from this fixed Windows path, so
                // it relies on that folder being the same location. Deleting an old log first
                // keeps the poll below from reading a stale result.
                string l_logWindows = @"V:\Encours\Protect\protect_" + x_usrName + ".log";
                if (File.Exists(l_logWindows))
                    File.Delete(l_logWindows);

                string l_batFile = x_tempPath + "dramedor_protect_folder.bat";
                if (File.Exists(l_batFile))
                    File.Delete(l_batFile);

                // Converts a local path to its remote form: backslashes become slashes and the
                // first three characters, the drive and its separator, are dropped, e.g.
                // "P:\Proj\Board" becomes "Proj/Board". x_linuxProjectPath is prepended directly,
                // so it must end with '/'.
                string l_strPathOnLinux = x_strPath.Replace('\\', '/');
                l_strPathOnLinux = l_strPathOnLinux.Substring(3);

                // The batch first switches to the C: drive and into x_SSHappPath, so the SSH
                // client executables below can be called without a path.
                StreamWriter file_bat = new StreamWriter(l_batFile);
                file_bat.WriteLine("c:");
                file_bat.WriteLine("cd \"" + x_SSHappPath + "\"");
                // Locking removes write access for everyone recursively (a-w); unlocking gives
                // write back to user and group (ug+w). Both run under sudo on the remote host, and
                // x_ssh2 chooses between the two SSH clients.
                if (x_bLock)
                {
                    if (x_ssh2)
                        file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"sudo chmod -R a-w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                    else
                        file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"sudo chmod -R a-w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                }
                else
                {
                    if (x_ssh2)
                        file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"sudo chmod -R ug+w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                    else
                        file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"sudo chmod -R ug+w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                }
                // A short remote sleep runs first, then ls -l of the target is redirected into the
                // per-user log that the code polls for from Windows.
                if (x_ssh2)
                {
                    file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"sleep 0.02\"");
                    file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                }
                else
                {
                    file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"sleep 0.02\"");
                    file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                }
                file_bat.Close();
                // The batch runs in a visible console and the call blocks until it ends, so the
                // poll below starts only after every remote command has returned.
                Shell(l_batFile, false, true);

                // Checks for the log up to five times, sleeping x_delayReadFile before each check,
                // 5 s in total with the default of 1000 ms.
                int l_iNbLoop = 0;
                do {
                    System.Threading.Thread.Sleep(x_delayReadFile);
                    DirectoryInfo l_di = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(l_logWindows)));
                    l_di.Refresh();
                    l_iNbLoop++;
                } while (!File.Exists(l_logWindows) && l_iNbLoop <= 4);
                // Five passes without an early exit end the method with false.
                if (l_iNbLoop >= 5)
                    return false;

                // For a folder, ls -l prints a "total" line first, so lines[1] is the first entry
                // inside it. A plain file gives a single line and therefore false.
                string[] lines = File.ReadAllLines(l_logWindows);
                // The expected modes are those of a folder: "dr-xr-xr-x" after locking and
                // "drwxrwxr-x" after unlocking. Only the first listed entry is compared, as a
                // prefix of its line.
                string l_letter = x_bLock ? "dr-xr-xr-x" : "drwxrwxr-x";
                if (lines.Length > 1 && lines[1].StartsWith(l_letter))
                    l_bSucced = true;
            }

            return l_bSucced;
        }

        /// <summary>
        /// Authorize ou unauthorize modification on the directory
        /// </summary>
        public static bool ChangeRights(string x_strPath, string x_tempPath, string x_usrName, string x_SSHappPath, string x_linuxProjectPath, bool x_ssh2 = false, bool x_admin = false, int x_delayReadFile = 1000)
        {
            // Runs one or two batch files. The first learns whether the target was group-writable;
            // the second clears all ACLs, restores write access if needed and lists the result.
            bool l_bSucced = false;

            // Any missing setting returns false at once, before any file is touched.
            if (string.IsNullOrEmpty(x_tempPath) || string.IsNullOrEmpty(x_usrName) || string.IsNullOrEmpty(x_SSHappPath) || string.IsNullOrEmpty(x_linuxProjectPath))
                return false; //pas connecte

            if (Directory.Exists(x_strPath) || File.Exists(x_strPath))
            {
                string l_logWindows = @"V:\Encours\Protect\protect_" + x_usrName + ".log";
                if (File.Exists(l_logWindows))
                    File.Delete(l_logWindows);

                string l_batFile = x_tempPath + "dramedor_protect_folder.bat";
                if (File.Exists(l_batFile))
                    File.Delete(l_batFile);

                string l_strPathOnLinux = x_strPath.Replace('\\', '/');
                // "EnCours" is changed to "Encours" before the drive prefix is stripped, so both
                // spellings give the same remote path and the same test below.
                l_strPathOnLinux = l_strPathOnLinux.Replace("EnCours", "Encours");
                l_strPathOnLinux = l_strPathOnLinux.Substring(3);

                bool l_bWrite;
                StreamWriter file_bat;
                int l_iNbLoop;

                // A path containing "Encours" is always treated as writable and skips the first
                // remote listing; any other path is probed.
                if (l_strPathOnLinux.Contains("Encours"))
                    l_bWrite = true;
                else
                {
                    file_bat = new StreamWriter(l_batFile);
                    file_bat.WriteLine("c:");
                    file_bat.WriteLine("cd \"" + x_SSHappPath + "\"");
                    if (x_ssh2)
                    {
                        file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                    }
                    else
                    {
                        file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                    }
                    file_bat.Close();
                    Shell(l_batFile, false, true);

                    l_iNbLoop = 0;
                    do {
                        System.Threading.Thread.Sleep(x_delayReadFile);
                        System.Threading.Thread.Yield();
                        l_iNbLoop++;
                    } while (!File.Exists(l_logWindows) && l_iNbLoop <= 4);
                    if (l_iNbLoop >= 5)
                        return false;

                    string[] lines = File.ReadAllLines(l_logWindows);
                    // In an ls -l mode string such as "drwxrwxr-x", index 5 is the group write
                    // bit. l_bWrite follows that bit on the first entry inside the folder.
                    l_bWrite = lines.Length > 1 && lines[1][5] == 'w';

                    // The probe batch is removed so the second batch can be written to the same
                    // name.
                    if (File.Exists(l_batFile))
                        File.Delete(l_batFile);
                }


                // The second batch always runs; it clears the ACLs on the target and then, if
                // needed, gives write access back.
                file_bat = new StreamWriter(l_batFile);
                file_bat.WriteLine("c:");
                file_bat.WriteLine("cd \"" + x_SSHappPath + "\"");
                // setfacl -bnR removes every extended ACL entry recursively without recalculating
                // the mask. It gets sudo only when x_admin is set; otherwise it runs with the
                // rights of x_usrName.
                string l_strCommandLine = "/usr/bin/setfacl -bnR " + x_linuxProjectPath + l_strPathOnLinux;
                if (x_admin)
                    l_strCommandLine = "sudo " + l_strCommandLine;
                if (x_ssh2)
                    file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"" + l_strCommandLine + "\"");
                else
                    file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"" + l_strCommandLine + "\"");
                // Write access for user and group is restored only when the target was found
                // writable, or is on an "Encours" path.
                if (l_bWrite)
                {
                    if (x_ssh2)
                        file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"sudo chmod -R ug+w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                    else
                        file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"sudo chmod -R ug+w " + x_linuxProjectPath + l_strPathOnLinux + "\"");
                }

                // As in ProtectPath, a short remote sleep runs first, then the listing is
                // redirected into the per-user log read below.
                if (x_ssh2)
                {
                    file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"sleep 0.02\"");
                    file_bat.WriteLine("ssh2.exe -l " + x_usrName + " jalvevik -t \"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                }
                else
                {
                    file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"sleep 0.02\"");
                    file_bat.WriteLine("sexec.exe -keypairFile=z:\\" + x_usrName + ".bkp " + x_usrName + "@sshhost.example -cmd=\"ls -l " + x_linuxProjectPath + l_strPathOnLinux + " > " + x_linuxProjectPath + @"Encours/Protect/protect_" + x_usrName + ".log\"");
                }
                file_bat.Close();
                Shell(l_batFile, false, true);

                // Same bounded poll as before: up to five sleeps of x_delayReadFile, then false.
                l_iNbLoop = 0;
                do {
                    System.Threading.Thread.Sleep(x_delayReadFile);
                    System.Threading.Thread.Yield();
                    l_iNbLoop++;
                } while (!File.Exists(l_logWindows) && l_iNbLoop <= 4);
                if (l_iNbLoop >= 5)
                    return false;

                string[] lines2 = File.ReadAllLines(l_logWindows);
                // In GNU ls long format the character after the ten mode characters is '+' when an
                // ACL is present and '.' when only a security context is. So success means the
                // first entry no longer shows an ACL, assuming the listing carries that marker.
                l_bSucced = lines2.Length > 1 && lines2[1][10] == '.';
            }

            return l_bSucced;
        }

        /// <summary>
        /// clean up files *.??? and *.art from allegro folder and *.dbk and *.xlk from a60 and C60* folders
        /// </summary>
        public static bool CleanUpDirectory(string x_strPath)
        {
            // Gathers the error flags from every RemoveFile call by OR, so a single failure
            // anywhere makes the method return false.
            bool l_bCatch = false;
            string l_strSearchDir = x_strPath;
            string l_strSearch = x_strPath;
            if (Directory.Exists(l_strSearchDir))
            {
                l_strSearch = l_strSearchDir + @"\allegro";
                // RemoveFile returns true on error, and that includes a missing folder, so a root
                // without an "allegro" or an "a60" subfolder makes the whole clean-up report
                // failure even if nothing failed to delete.
                l_bCatch |= RemoveFile(l_strSearch, CleanConditionAllegro());
                l_strSearch = l_strSearchDir + @"\a60";
                l_bCatch |= RemoveFile(l_strSearch, CleanConditionA60());
                // Only subfolders of the root whose names start with "C60" are cleaned, and only
                // at their top level, with the same patterns as "a60".
                string[] l_strAllegroSubDir = Directory.GetDirectories(l_strSearchDir, "C60*");
                for (int i = 0; i < l_strAllegroSubDir.Length; i++)
                {
                    l_bCatch |= RemoveFile(l_strAllegroSubDir[i], CleanConditionA60());
                }
                // The log entry is written whenever the root exists, whether or not every deletion
                // succeeded.
                ManageLog.SetLog("Clean up directory", new string[] { "Path:" + l_strSearchDir });
            }
            else
            {
                // A missing root counts as failure and nothing is logged.
                l_bCatch = true;
            }


            // The flag holds "an error occurred", so it is negated: true means the root and both
            // named subfolders existed and every matching file was deleted.
            return !l_bCatch;
        }

        /// <summary>
        /// remove all files in x_strFolderPath which correspond to at least one of the condition in x_strCondition
        /// return true if an error occurred
        /// </summary>
        public static bool RemoveFile(string x_strFolderPath, string[] x_strCondition)
        {
            // Here true means failure, the opposite of the single-file overload below. Each
            // pattern is matched only at the top level of the folder.
            bool l_bException = false;
            if (Directory.Exists(x_strFolderPath))
            {
                for (int i = 0; i < x_strCondition.Length; i++)
                {
                    // A file matching more than one pattern is listed once per pattern, and a
                    // later delete of a file already gone does not throw, so it is not an error.
                    string[] l_strFolder = Directory.GetFiles(x_strFolderPath, x_strCondition[i]);
                    for (int j = 0; j < l_strFolder.Length; j++)
                    {
                        try
                        {
                            File.Delete(l_strFolder[j]);
                        }
                        catch
                        {
                            // A file that cannot be deleted sets the flag, and the loop goes on
                            // with the rest.
                            l_bException = true;
                        }
                    }
                }
            }
            else
            {
                // A missing folder counts as an error, as CleanUpDirectory relies on.
                l_bException = true;
            }
            return l_bException;
        }

        /// <summary>
        /// remove a file
        /// </summary>
        public static bool RemoveFile(string x_strFilePath)
        {
            // Here true means the file existed and was deleted; false covers both "not there" and
            // "delete threw", since the exception is swallowed.
            bool l_bException = false;
            if (File.Exists(x_strFilePath))
            {
                try
                {
                    File.Delete(x_strFilePath);
                    l_bException = true;
                }
                catch { }
            }
            return l_bException;
        }

        public static string[] CleanConditionAllegro()
        {
            // Search patterns for the "allegro" folder, passed one by one to Directory.GetFiles.
            return new string[] { "*.???,*", "*.art", "*.drl", "*.rou" };
        }

        public static string[] CleanConditionA60()
        {
            // Search patterns for "a60" and the "C60*" folders.
            return new string[] { "*.dbk", "*.xlk" };
        }

        /// <summary>
        /// move a folder, if necessary or if permitted by the user, delete the source folder if any file inside, code will throw an error if a file can't be moved
        /// </summary>
        public static bool MoveDirectory(string x_strPath, string x_strPathDest, out string x_erroMsg)
        {
            // Returns true on success; x_erroMsg holds an exception message only when an exception
            // was caught, and stays "" for the other failures.
            bool l_bError = false;
            // Despite its name, this flag is true when both paths share a root and false once the
            // roots are found to differ.
            bool l_bRootNotSame = true; //both path are on the same root drive (example : C:\ and C:\)
            bool l_bAllowCopyDelete = true; //delete source folder if any file inside. Folder will be delete only if no file into
            bool l_bDestDeleted = false; //dest folder deleted to allow Directory.move
            x_erroMsg = "";

            // Directory.Move fails when the destination exists, so an empty destination is removed
            // first and recorded. A destination with content stops the move as an error below.
            if (Directory.Exists(x_strPathDest))
            {
                if (Directory.GetFiles(x_strPathDest).Length == 0 && Directory.GetDirectories(x_strPathDest).Length == 0)
                {
                    Directory.Delete(x_strPathDest);
                    l_bDestDeleted = true;
                }
            }

            // Proceeds only with an existing source and a destination that is absent, either from
            // the start or after the deletion above.
            if (Directory.Exists(x_strPath) && !Directory.Exists(x_strPathDest))
            {
                // Different roots, e.g. "C:\" and "D:\", lead to a prompt; only Yes allows
                // copy-then-delete, while No and Cancel both end as a failure with an empty
                // message.
                if (Directory.GetDirectoryRoot(x_strPath) != Directory.GetDirectoryRoot(x_strPathDest))
                {
                    DialogResult l_DR = MessageBox.Show("Roots are different, moving file might throw an error, do you want to copy and delete files instead of moving ?", "Move directory", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    l_bRootNotSame = false;
                    l_bAllowCopyDelete = l_DR == DialogResult.Yes;
                }

                try
                {
                    // Same root: a single Directory.Move renames the whole tree.
                    if (l_bRootNotSame)
                    {
                        Directory.Move(x_strPath, x_strPathDest);
                        ManageLog.SetLog("Moving files", new string[] { "Initial path : " + x_strPath, "Destination path : " + x_strPathDest });
                    }
                    else
                    {
                        if (l_bAllowCopyDelete)
                        {
                            //Now Create all of the directories
                            if (!System.IO.Directory.Exists(x_strPathDest))
                            {
                                System.IO.Directory.CreateDirectory(x_strPathDest);
                            }
                            // The folder tree is rebuilt first by swapping the source prefix for
                            // the destination in each subfolder path, so every file copy below has
                            // an existing parent folder.
                            foreach (string dirPath in System.IO.Directory.GetDirectories(x_strPath, "*", System.IO.SearchOption.AllDirectories))
                            {
                                System.IO.Directory.CreateDirectory(dirPath.Replace(x_strPath, x_strPathDest));
                            }

                            //Copy all the files & Replaces any files with the same name
                            foreach (string newPath in System.IO.Directory.GetFiles(x_strPath, "*.*", System.IO.SearchOption.AllDirectories))
                            {
                                // Each file is copied over any existing file of the same name and
                                // its source is deleted right away, so a failure partway leaves
                                // files split between source and destination.
                                System.IO.File.Copy(newPath, newPath.Replace(x_strPath, x_strPathDest), true);
                                System.IO.File.Delete(newPath);
                            }
                            ManageLog.SetLog("Copying files", new string[] { "Initial path : " + x_strPath, "Destination path : " + x_strPathDest });
                            // The emptied source tree is removed recursively once every file has
                            // been copied.
                            Directory.Delete(x_strPath, true);
                            ManageLog.SetLog("Deleting files", new string[] { "Path : " + x_strPath });
                        }
                        else
                        {
                            l_bError = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    l_bError = true;
                    x_erroMsg = ex.Message;
                }
            }
            else
            {
                l_bError = true;
            }

            // On any failure an empty destination deleted at the start is created again, so the
            // caller still finds the folder it passed in.
            if (l_bError)
            {
                if (l_bDestDeleted && !Directory.Exists(x_strPathDest))
                {
                    Directory.CreateDirectory(x_strPathDest);//recreate directory if deleted previously
                }
            }
            return !l_bError;
        }

        /// <summary>
        /// guess the next value based on the input string
        /// </summary>
        public static string GuessNextValue(string x_strCurrentValue)
        {
            // Increments the trailing digit run while keeping its width. Text with no trailing
            // digits is returned unchanged, e.g. "ABC" stays "ABC".
            string l_strNextNum = x_strCurrentValue;
            int l_indexNumEnd = 0;

            //guess ending
            for (int i = l_strNextNum.Length - 1; i >= 0; i--)
            {
                // Scanning from the right, the first non-digit sets the index just after it; the
                // "== 0" test stops later matches from overwriting it. For "AB099", 'B' at index 1
                // gives 2.
                if ((l_strNextNum[i] > DIGIT_END || l_strNextNum[i] < DIGIT_START) && l_indexNumEnd == 0)
                {
                    l_indexNumEnd = i + 1;
                }
            }

            // An index of 0 means the string has no non-digit at all, or is empty.
            if (l_indexNumEnd == 0) //if only digit
            {
                l_strNextNum = ADD_DIGIT_BEGIN + l_strNextNum;
                int l_iNextNum = int.Parse(l_strNextNum.Substring(l_indexNumEnd, l_strNextNum.Length - l_indexNumEnd));
                l_iNextNum++;
                // All digits: "0099" becomes "10099", then 10100, and dropping the first character
                // with the original length gives "0100". An empty input goes "1", then 2, and
                // returns "".
                l_strNextNum = (l_iNextNum).ToString().Substring(1, l_strNextNum.Length - 1);
            }
            else if (l_indexNumEnd != l_strNextNum.Length) //if there is digits
            {
                // For "AB099" the parsed value is 1099 and its length is 4, counting the added
                // leading 1.
                int l_iNextNum = int.Parse(ADD_DIGIT_BEGIN + l_strNextNum.Substring(l_indexNumEnd, l_strNextNum.Length - l_indexNumEnd));
                int l_iNextNumLength = (ADD_DIGIT_BEGIN + l_strNextNum.Substring(l_indexNumEnd, l_strNextNum.Length - l_indexNumEnd)).Length;

                // The limit is 2·10^(n−1) − 1, i.e. 1999 for n = 4, which is the value of an
                // all-nines run such as "999" after the added 1.
                if (l_iNextNum >= (2 * Math.Pow(10, l_iNextNumLength - 1)) - 1)
                {
                    // On overflow, 10^(n−1) + 10^n gives 1000 + 10000 = 11000, and dropping the
                    // leading 1 leaves "1000", so "AB999" becomes "AB1000" and grows by one digit.
                    l_iNextNum = Convert.ToInt32(1 * Math.Pow(10, l_iNextNumLength - 1)) + Convert.ToInt32(1 * Math.Pow(10, l_iNextNumLength));
                }
                else
                {
                    // Normal case: 1099 becomes 1100.
                    l_iNextNum++;
                }

                // The prefix up to the digit run is kept and the incremented digits follow without
                // their added leading 1: "AB" + "100" gives "AB100".
                l_strNextNum = l_strNextNum.Substring(0, l_indexNumEnd) + (l_iNextNum).ToString().Substring(1);
            }

            return l_strNextNum;
        }

        /// <summary>
        /// send back a 2-dimensional list where 0 is the letter part and 1 the digit part, if both dimension are empty it means that the input is empty
        /// </summary>
        public static string[,] GetLetterNumberPart(string x_strString)
        {
            // Digits and non-digits are collected from the whole string, not just its start or
            // end: "A1B2" gives letters "AB" and digits "12". Read the result as [0,0] for the
            // letters and [1,0] for the digits.
            string l_strLetterEnd = "";
            string l_strDigitStart = "";
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (x_strString[i] > DIGIT_END || x_strString[i] < DIGIT_START)
                {
                    l_strLetterEnd += x_strString[i];
                }
                else
                {
                    l_strDigitStart += x_strString[i];
                }
            }
            return new string[,] { { l_strLetterEnd }, { l_strDigitStart } };
        }

        /// <summary>
        /// guess the next pcb name from previous value in db
        /// </summary>
        public static string GuessNextPCB(ManageDataBase x_ConnectedDataBase)
        {
            // Takes the PCB values matching the fixed prefix condition in descending text order,
            // so the first row holds the greatest name. An empty result makes the Rows[0] access
            // below throw.
            DataTable l_DT = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly", new string[] { "PCB" }, MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", "JALVEVIK*")).TrimEnd(';') + " ORDER BY `PCBAssembly`.`PCB` DESC;", ManageDataBase.Access.Read);
            string l_strLastPCB = l_DT.Rows[0][0].ToString();
            string[] l_strLastPCBparted = l_strLastPCB.Split('_');
            // Only the part before the first '_' is incremented, and fixed suffixes are appended:
            // "X123_02_03B" gives "X124_01_01A".
            string l_strNextPCB = GuessNextValue(l_strLastPCBparted[0]) + "_01_01A";
            return l_strNextPCB;
        }

        /// <summary>
        /// sort input according to the value excluding digit value (if more than one char more first then alphabetical order)
        /// return a sorted array
        /// </summary>
        public static string[] SortData(string[] x_strData)
        {
            //sort with respect to the value after removing digit
            string[] l_strPrev = new string[x_strData.Length];

            // Groups are keyed by the letter part from GetLetterNumberPart, i.e. every non-digit
            // character of the item.
            for (int i = 0; i < x_strData.Length; i++)
            {
                l_strPrev[i] = GetLetterNumberPart(x_strData[i])[0, 0];
            }
            // The HashSet removes duplicate keys so that each group is emitted once; Array.Sort
            // then orders the keys with the default string comparison.
            l_strPrev = (new HashSet<string>(l_strPrev)).ToArray();
            Array.Sort(l_strPrev);//sort value according to the starting letter

            // Each group collects its items with their digits as an integer, and 0 when there are
            // none, so "R" sorts before "R1".
            List<int> l_iTempNum = new List<int>();
            List<string> l_strTemp = new List<string>();
            List<string> l_strSorted = new List<string>();
            for (int i = 0; i < l_strPrev.Length; i++)
            {
                l_iTempNum.Clear();
                l_strTemp.Clear();
                for (int j = 0; j < x_strData.Length; j++)
                {
                    if (GetLetterNumberPart(x_strData[j])[0, 0] == l_strPrev[i])
                    {
                        // Digits are taken from the whole item, so "A1B2" sorts under key "AB"
                        // with value 12; a digit run too large for an int throws.
                        string l_strNum = GetLetterNumberPart(x_strData[j])[1, 0];
                        if (l_strNum != "")
                        {
                            l_iTempNum.Add(Convert.ToInt32(l_strNum));//take out the digit corresponding which help to sort the list
                        }
                        else
                        {
                            l_iTempNum.Add(0);
                        }

                        l_strTemp.Add(x_strData[j]);
                    }
                }
                //sort array with the number
                string[] l_strReadyToSort = l_strTemp.ToArray();
                int[] l_iReadyToSortNum = l_iTempNum.ToArray();
                // Sorts the items by their numbers in step. Example {"R10","C2","R2","C10"} gives
                // groups C and R and the output C2, C10, R2, R10. Equal numbers keep no guaranteed
                // relative order.
                Array.Sort(l_iReadyToSortNum, l_strReadyToSort);
                l_strSorted.AddRange(l_strReadyToSort);
            }

            return l_strSorted.ToArray();
        }

        /// <summary>
        /// start timer
        /// </summary>
        public static void TimerStart()
        {
            // Restart resets and starts the one shared stopwatch, so an inner TimerStart/TimerEnd
            // pair resets the outer measurement.
            m_SW.Restart();
        }

        /// <summary>
        /// The single stopwatch shared by TimerStart and TimerEnd.
        /// </summary>
        private static Stopwatch m_SW = new Stopwatch();

        /// <summary>
        /// end timer and send back result in ms (send messagebox if true)
        /// </summary>
        public static long TimerEnd(bool l_bMessageBox)
        {
            // Stops the stopwatch before reading it, so the same value can be read again until the
            // next TimerStart.
            m_SW.Stop();

            long l_iElapsed = m_SW.ElapsedMilliseconds;
            if (l_bMessageBox)
            {
                MessageBox.Show(l_iElapsed.ToString());
            }
            return l_iElapsed;
        }

        /// <summary>
        /// check if the string is only composed of number
        /// </summary>
        public static bool CheckForNumber(string x_strString)
        {
            // Starts true and is cleared by any character outside '0'–'9', so an empty string
            // counts as all digits; a null string throws at Length.
            bool l_bSucced = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                // The loop goes on after a failure, as only the final flag matters.
                if (x_strString[i] > DIGIT_END || x_strString[i] < DIGIT_START)
                {
                    l_bSucced = false;
                }
            }

            return l_bSucced;
        }

        /// <summary>
        /// check if the string is only composed of letter
        /// </summary>
        public static bool CheckForLetter(string x_strString)
        {
            // Only ASCII a–z and A–Z pass; an empty string returns true.
            bool l_bSucced = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                // A character fails when it is in neither range, e.g. '_', ' ', digits or accented
                // letters.
                if (!(x_strString[i] <= LOW_END && x_strString[i] >= LOW_START) && !(x_strString[i] <= CAPS_END && x_strString[i] >= CAPS_START))
                {
                    l_bSucced = false;
                }
            }

            return l_bSucced;
        }

        /// <summary>
        /// identical to SetText of clipboard but allow to set clear if the string is empty
        /// </summary>
        public static void SafeClipboard(string x_strString)
        {
            // Clipboard.SetText rejects null or empty text, so those values clear the clipboard
            // instead. Both calls need an STA thread, as the Windows Forms clipboard always does.
            if (x_strString == "" || x_strString == null)
            {
                Clipboard.Clear();
            }
            else
            {
                Clipboard.SetText(x_strString);
            }
        }

        /// <summary>
        /// check if the string is only composed of capital letter
        /// </summary>
        public static bool CheckForCapitalLetter(string x_strString)
        {
            // Only ASCII A–Z pass; an empty string returns true.
            bool l_bSucced = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (!(x_strString[i] <= CAPS_END && x_strString[i] >= CAPS_START))
                {
                    l_bSucced = false;
                }
            }

            return l_bSucced;
        }

        /// <summary>
        /// check if the string is only composed of small letter
        /// </summary>
        public static bool CheckForSmallLetter(string x_strString)
        {
            // Only ASCII a–z pass; an empty string returns true.
            bool l_bSucced = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (!(x_strString[i] <= LOW_END && x_strString[i] >= LOW_START))
                {
                    l_bSucced = false;
                }
            }

            return l_bSucced;
        }

        /// <summary>
        /// Update date from empty dates to '0000-00-00 00:00:00'
        /// </summary>
        public static void UpdateDateType(ManageDataBase x_ConnectedDataBase)
        {
            // Six write requests, one per table and date column, each built by UpdateTable from
            // the zero date and NULL_ST and sent with ForceWrite access. They run in sequence and
            // none of their results is checked.
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", "Date Import", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", "Date Creation", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("BL", "Emission Date", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("LogStock", "DateLog", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Log", "DateLog", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("MFGorder", "Date", "0000-00-00 00:00:00", NULL_ST), ManageDataBase.Access.ForceWrite);
        }

        /// <summary>
        /// return true if the database contains the table
        /// </summary>
        public static bool CheckTable(string x_strTable)
        {
            // Checked against the cached table-to-fields map in Global.DataTableField, not against
            // the live database, so that map must already be loaded; how case is matched depends
            // on that map.
            bool l_bSucced = Global.DataTableField.ContainsKey(x_strTable);
            if (!l_bSucced)
            {
                MessageBox.Show("Table '" + x_strTable + "' doesn't exist in the database\nCheck for capital letter", "Table missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return l_bSucced;
        }

        /// <summary>
        /// return true if the database contains the field and table
        /// </summary>
        public static bool CheckField(string x_strTable, string x_strField)
        {
            // Same table check as CheckTable, plus a field lookup in that table's cached field
            // list; each failure shows its own warning.
            bool l_bSucced = Global.DataTableField.ContainsKey(x_strTable);
            if (!l_bSucced)
            {
                MessageBox.Show("Table '" + x_strTable + "' doesn't exist in the database\nCheck for capital letter", "Table missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Runs only when the table exists, so a missing table is reported once and the
                // field is not checked.
                l_bSucced = Global.DataTableField[x_strTable].Contains(x_strField);
                if (!l_bSucced)
                {
                    MessageBox.Show("Field '" + x_strField + "' not found in the table '" + x_strTable + "'\nCheck for capital letter", "Field missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return l_bSucced;
        }

        /// <summary>
        /// Nesting depth of WaitCursor calls; DefaultCursor restores the normal cursor only when
        /// the depth gets back to zero.
        /// </summary>
        private static int m_nbWaitCursors = 0;
        /// <summary>
        /// counted wait cursor
        /// </summary>
        public static void WaitCursor()
        {
            // Each call raises the depth and sets the wait cursor both for the current cursor and
            // for the whole application.
            m_nbWaitCursors++;
            Cursor.Current = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
        }

        /// <summary>
        /// counted default cursor
        /// </summary>
        public static void DefaultCursor()
        {
            // Example: WaitCursor, WaitCursor, DefaultCursor leaves the wait cursor on; the second
            // DefaultCursor turns it off.
            m_nbWaitCursors--;
            // Extra DefaultCursor calls clamp the depth at 0 instead of going negative, so a later
            // WaitCursor always shows the wait cursor.
            if (m_nbWaitCursors <= 0)
            {
                m_nbWaitCursors = 0;
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }
     
        /// <summary>
        /// choose a field from specified table and return the field
        /// </summary>
        public static string GetField(string x_strTable, ManageDataBase x_ConnectedDataBase)
        {
            // Field names are read from the "Field" column of the result of GetColumn, one per row
            // and in row order.
            DataTable l_DT_DataTable = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumn(x_strTable), ManageDataBase.Access.Read);
            string[] l_strFields = new string[l_DT_DataTable.Rows.Count];
            for (int i = 0; i < l_strFields.Length; i++)
            {
                l_strFields[i] = l_DT_DataTable.Rows[i]["Field"].ToString();
            }

            int l_iChoice = ListMessage.Show("Fields", "All field found in the table " + x_strTable, l_strFields, MessageBoxIcon.Question);
            // A negative choice from ListMessage, i.e. no selection, returns null; otherwise the
            // chosen field name.
            return l_iChoice >= 0 ? l_strFields[l_iChoice] : null;
        }

        /// <summary>
        /// safely convert value to int
        /// </summary>
        public static int GetInt(object x_value)
        {
            // DBNull and any value that Convert.ToInt32 rejects give 0, so 0 cannot be told apart
            // from a failure.
            int l_iValue = 0;
            if (x_value is DBNull)
                return l_iValue;

            try
            {
                // A boxed double is rounded to the nearest even integer, e.g. 2.5 gives 2 and 3.5
                // gives 4; strings must hold an integer, so "2.5" throws and falls back to 0.
                l_iValue = Convert.ToInt32(x_value);
            }
            catch { }

            return l_iValue;
        }

        /// <summary>
        /// safely convert string to int
        /// </summary>
        public static int StringToInt(string x_str)
        {
            // Null or empty returns 0 at once; any text Convert.ToInt32 cannot parse, e.g. "12a"
            // or an out-of-range number, also gives 0.
            int l_iValue = 0;
            if (string.IsNullOrEmpty(x_str))
                return l_iValue;

            try
            {
                l_iValue = Convert.ToInt32(x_str);
            }
            catch { }
            return l_iValue;
        }

        /// <summary>
        /// return ExportExcel x_Params where all char was replaced using existing value in the database for ExportDeliveryNote function
        /// </summary>
        public static ExportExcel ChangeCharAllParamExportDeliveryNote(ExportExcel x_Params, string x_strDN, ManageDataBase x_ConnectedDataBase)
        {
            // All database values are fetched once up front and reused for every cell and header;
            // the manufacturing order found for the delivery note is then used to look up its name
            // and type.
            RequestSimplifier l_RS = new RequestSimplifier(x_ConnectedDataBase);
            string l_strMFGOrder = l_RS.GetMFGOrderOfDN(x_strDN);
            string l_strPCBA = l_RS.GetMFGDataFromDN(x_strDN, "PCBA");
            string l_strSN = l_RS.GetDNData(x_strDN, "Remark");
            string l_strBoardsQty = l_RS.GetMFGDataFromDN(x_strDN, "Boards Qty");

            string l_strMgfName = l_RS.MfgName(l_strMFGOrder);
            string l_strMgfType = l_RS.MfgType(l_strMFGOrder);
            string l_strPCBADescription = l_RS.DataPCBA(l_strPCBA, "Description");

            // Edits are made on the object returned by Clone, and that object is what the method
            // returns.
            ExportExcel l_Params = (ExportExcel)x_Params.Clone();
            // Every cell of the two-dimensional TitleText array goes through the same
            // substitution.
            for (int i = 0; i < l_Params.TitleText.GetLength(0); i++)
            {
                for (int j = 0; j < l_Params.TitleText.GetLength(1); j++)
                {
                    l_Params.TitleText[i, j] = ChangeCharParamExportDeliveryNote(l_Params.TitleText[i, j], x_strDN, l_strBoardsQty, l_strMgfName, l_strMgfType, l_strMFGOrder, l_strPCBA, l_strPCBADescription, l_strSN);
                }
            }

            // The four PDF header and footer strings get the same placeholders as the title cells.
            l_Params.LeftFooterPDF = ChangeCharParamExportDeliveryNote(l_Params.LeftFooterPDF, x_strDN, l_strBoardsQty, l_strMgfName, l_strMgfType, l_strMFGOrder, l_strPCBA, l_strPCBADescription, l_strSN);
            l_Params.RightFooterPDF = ChangeCharParamExportDeliveryNote(l_Params.RightFooterPDF, x_strDN, l_strBoardsQty, l_strMgfName, l_strMgfType, l_strMFGOrder, l_strPCBA, l_strPCBADescription, l_strSN);
            l_Params.LeftHeaderPDF = ChangeCharParamExportDeliveryNote(l_Params.LeftHeaderPDF, x_strDN, l_strBoardsQty, l_strMgfName, l_strMgfType, l_strMFGOrder, l_strPCBA, l_strPCBADescription, l_strSN);
            l_Params.RightHeaderPDF = ChangeCharParamExportDeliveryNote(l_Params.RightHeaderPDF, x_strDN, l_strBoardsQty, l_strMgfName, l_strMgfType, l_strMFGOrder, l_strPCBA, l_strPCBADescription, l_strSN);

            return l_Params;
        }

        /// <summary>
        /// Replaces each placeholder in a fixed order, each step working on the previous result, so
        /// a value that itself contains a later placeholder text is substituted again. $Date takes
        /// Global.CurrentDate, not a database value.
        /// </summary>
        private static string ChangeCharParamExportDeliveryNote(string x_strData, string x_strDN, string x_strBoardsQty, string x_strMFGName, string x_strMFGType, string x_strMFGOrder, string x_strPCB, string x_strPCBDesc, string x_DNremark)
        {
            string l_strInput = x_strData;

            // String.Replace is case-sensitive, so "$pcbquantity" stays as written.
            l_strInput = l_strInput.Replace("$PCBQuantity", x_strBoardsQty);
            l_strInput = l_strInput.Replace("$MFGName", x_strMFGName);
            l_strInput = l_strInput.Replace("$AssemblyType", x_strMFGType);
            l_strInput = l_strInput.Replace("$DNN°", x_strDN);
            l_strInput = l_strInput.Replace("$Date", Global.CurrentDate);
            l_strInput = l_strInput.Replace("$MFGOrder", x_strMFGOrder);
            l_strInput = l_strInput.Replace("$CurrentPCB", x_strPCB);
            l_strInput = l_strInput.Replace("$PCBDesc", x_strPCBDesc);
            l_strInput = l_strInput.Replace("$Remark", x_DNremark);

            return l_strInput;
        }

        /// <summary>
        /// apply x_DataToChange by placing string of the key by the value in x_ParamsToChange
        /// </summary>
        public static ExportExcel ChangeExcelParam(ExportExcel x_ParamsToChange, Dictionary<string, string> x_DataToChange)
        {
            // Works on the clone and substitutes every key of x_DataToChange into each title cell
            // and into the four header and footer strings.
            ExportExcel l_Params = (ExportExcel)x_ParamsToChange.Clone();
            string[] l_strKeys = x_DataToChange.Keys.ToArray();

            for (int i = 0; i < l_Params.TitleText.GetLength(0); i++)
            {
                for (int j = 0; j < l_Params.TitleText.GetLength(1); j++)
                {
                    // Keys are applied in the dictionary's enumeration order, each on the previous
                    // result, so overlapping keys such as "$A" and "$AB" depend on that order:
                    // replacing "$A" first turns "$AB" into the value of "$A" followed by "B".
                    foreach (var l_strKey in l_strKeys)
                    {
                        l_Params.TitleText[i, j] = l_Params.TitleText[i, j].ToString().Replace(l_strKey, x_DataToChange[l_strKey]);
                    }
                }
            }

            // Same key loop for the four PDF header and footer strings.
            foreach (string l_strKey in l_strKeys)
            {
                l_Params.LeftFooterPDF = l_Params.LeftFooterPDF.Replace(l_strKey, x_DataToChange[l_strKey]);
                l_Params.RightFooterPDF = l_Params.RightFooterPDF.Replace(l_strKey, x_DataToChange[l_strKey]);
                l_Params.LeftHeaderPDF = l_Params.LeftHeaderPDF.Replace(l_strKey, x_DataToChange[l_strKey]);
                l_Params.RightHeaderPDF = l_Params.RightHeaderPDF.Replace(l_strKey, x_DataToChange[l_strKey]);
            }

            return l_Params;
        }

        /// <summary>
        /// apply x_DataToChange by placing string of the key by the value in x_ParamsToChange for each element concerned
        /// </summary>
        public static SqlListParameters ChangeSqlListParameters(SqlListParameters x_ParamsToChange, Dictionary<string, string> x_DataToChange)
        {
            // Returns the same reference it received; the replacements are made on the Condition
            // and Association entries reached through SqlList.
            SqlListParameters l_Params = x_ParamsToChange;
            string[] l_strKeys = x_DataToChange.Keys.ToArray();

            // When Conditions is null, the comparison with a null length is false, so the loop is
            // skipped instead of throwing; the same holds for the other three loops.
            for (int i = 0; i < x_ParamsToChange.SqlList.Conditions?.Length; i++)
            {
                Condition l_Condition = x_ParamsToChange.SqlList.Conditions[i];
                foreach (var l_strKey in l_strKeys)
                {
                    l_Condition.Table = l_Condition.Table.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Condition.Restriction = l_Condition.Restriction.Replace(l_strKey, x_DataToChange[l_strKey]);
                }
            }

            // Union conditions get the same table and restriction replacement as the main
            // conditions.
            for (int i = 0; i < x_ParamsToChange.SqlList.UnionList?.Conditions?.Length; i++)
            {
                Condition l_Condition = x_ParamsToChange.SqlList.UnionList.Conditions[i];
                foreach (var l_strKey in l_strKeys)
                {
                    l_Condition.Table = l_Condition.Table.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Condition.Restriction = l_Condition.Restriction.Replace(l_strKey, x_DataToChange[l_strKey]);
                }
            }

            for (int i = 0; i < x_ParamsToChange.SqlList.Associations?.Length; i++)
            {
                Association l_Asso = x_ParamsToChange.SqlList.Associations[i];
                foreach (var l_strKey in l_strKeys)
                {
                    l_Asso.TableName1 = l_Asso.TableName1.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.TableName2 = l_Asso.TableName2.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.Field1 = l_Asso.Field1.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.Field2 = l_Asso.Field2.Replace(l_strKey, x_DataToChange[l_strKey]);
                }
            }

            // Union associations get the same four field replacements as the main ones.
            for (int i = 0; i < x_ParamsToChange.SqlList.UnionList?.Associations?.Length; i++)
            {
                foreach (var l_strKey in l_strKeys)
                {
                    Association l_Asso = x_ParamsToChange.SqlList.UnionList.Associations[i];
                    l_Asso.TableName1 = l_Asso.TableName1.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.TableName2 = l_Asso.TableName2.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.Field1 = l_Asso.Field1.Replace(l_strKey, x_DataToChange[l_strKey]);
                    l_Asso.Field2 = l_Asso.Field2.Replace(l_strKey, x_DataToChange[l_strKey]);
                }
            }

            return l_Params;
        }

        /// <summary>
        /// return a row of x_iNbTextBox which permit filtering in the specified table
        /// </summary>
        public static ParamsTextBox[] CreateParamFilter(ManageDataBase x_ConnectedDataBase, string x_strTable, int x_iNbTextBox)
        {
            // Builds one parameter for each of the first x_iNbTextBox columns of the table, in
            // column order, then moves the primary-key column to the front.
            RequestSimplifier l_RS = new RequestSimplifier(x_ConnectedDataBase);
            ParamsTextBox[] l_Params = new ParamsTextBox[x_iNbTextBox];
            ParamsTextBox[] l_Params2 = new ParamsTextBox[x_iNbTextBox];

            //get field
            DataTable l_DT = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumn(x_strTable), ManageDataBase.Access.Read);

            DataTable l_DT_FK = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetInfoForeignKey(x_strTable), ManageDataBase.Access.Read);

            string l_strPrimaryKey = l_RS.GetNamePrimaryKey(x_strTable);
            int l_iIndexFirst = 0;

            for (int i = 0; i < x_iNbTextBox; i++)
            {
                l_Params[i] = new ParamsTextBox();
                l_Params[i].TableName = x_strTable;
                // Row i of the column listing gives the field name, so x_iNbTextBox must not
                // exceed the table's column count.
                l_Params[i].Field = l_DT.Rows[i][0].ToString(); //get field
                // A tinyint(1) column is shown as a check box; any other type is a text box unless
                // it is a foreign key, handled below.
                l_Params[i].Type = (x_ConnectedDataBase.TypeField(l_Params[i].TableName, l_Params[i].Field) == "tinyint(1)") ? ParamsTextBox.InputType.SmartCheckBox : ParamsTextBox.InputType.SmartTextBox; //if checkbox renvoie tinyint(1) use checkbox
                l_Params[i].Description = "";//field desc
                l_Params[i].Enabled = new bool[] { true };
                l_Params[i].SpaceLbTb = 0;//space between label and tb
                l_Params[i].TFonction = ParamsTextBox.Fonction.Insert;

                // Foreign-key rows are matched by column name, so a column that is a foreign key
                // is redirected to the table it references.
                for (int j = 0; j < l_DT_FK.Rows.Count; j++)
                {
                    if (l_DT_FK.Rows[j]["Column_name"].ToString() == l_Params[i].Field)
                    {
                        DataTable l_DTTableNameDest = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetReferenceTable(l_DT_FK.Rows[j]["Key_name"].ToString()), ManageDataBase.Access.Read);
                        // The original table and field move to the *Dest properties, and
                        // TableName/Field then point at the referenced table and column.
                        l_Params[i].FieldDest = l_Params[i].Field;
                        l_Params[i].TableNameDest = l_Params[i].TableName;
                        l_Params[i].TableName = l_DTTableNameDest.Rows[0]["REFERENCED_TABLE_NAME"].ToString();
                        l_Params[i].Field = l_DTTableNameDest.Rows[0]["REFERENCED_COLUMN_NAME"].ToString();
                        // If the referenced table has exactly one column besides its primary key,
                        // that column is shown instead of the key, e.g. a label instead of an id;
                        // the same request is sent a second time to read it.
                        if (x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumnWithoutPrimaryKey(l_Params[i].TableName), ManageDataBase.Access.Read).Rows.Count == 1)
                        {
                            l_Params[i].Field = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumnWithoutPrimaryKey(l_Params[i].TableName), ManageDataBase.Access.Read).Rows[0][0].ToString();
                        }
                        l_Params[i].Type = ParamsTextBox.InputType.SmartList;
                    }
                }
            }

            // Looks for the primary key among the fields still on the main table, ignoring case;
            // the last match wins, and with no match the index stays 0 and the order is unchanged.
            for (int i = 0; i < l_Params.Length; i++)
            {
                // A primary key that is also a foreign key has been redirected to another table
                // and is not found here.
                if (l_Params[i].TableName == x_strTable && l_Params[i].Field.ToUpper() == l_strPrimaryKey.ToUpper())
                {
                    l_iIndexFirst = i;
                }
            }

            // Swaps the key entry with entry 0 and keeps the rest in place: fields [Name, Id, Qty]
            // with key Id become [Id, Name, Qty]. The same parameter objects are reused, not
            // copied.
            for (int i = 0; i < l_Params.Length; i++)
            {
                if (i == 0)
                {
                    l_Params2[i] = l_Params[l_iIndexFirst];
                }
                else if (i == l_iIndexFirst)
                {
                    l_Params2[i] = l_Params[0];
                }
                else
                {
                    l_Params2[i] = l_Params[i];
                }
            }

            return l_Params2;
        }

        /// <summary>
        /// return a basic configuration params for sqllist (write every column for every table with foreign key) (more Columns can be added afterward)
        /// </summary>
        public static ParamsSqlList CreateParamSqlList(ManageDataBase x_ConnectedDataBase, string x_strTable)
        {
            // l_iIndex numbers every column across all tables, so the main table's columns come
            // first and each referenced table adds one more.
            List<Table> l_listTables = new List<Table>();
            List<Association> l_listAssociation = new List<Association>();
            Table l_table;
            int l_iIndex = 0;

            // Both the column list and the foreign-key list of the table are read before building
            // anything.
            DataTable l_DT_Columns = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumn(x_strTable), ManageDataBase.Access.Read);
            DataTable l_DT_FK = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetInfoForeignKey(x_strTable), ManageDataBase.Access.Read);

            //list for left table
            DataTable l_DT_ForeignTable, l_DT_ColumnsForeignTable;
            string[] l_strKeys = new string[l_DT_FK.Rows.Count];
            List<string> l_strCol = new List<string>();
            for (int i = 0; i < l_DT_Columns.Rows.Count; i++)
            {
                l_strCol.Add(l_DT_Columns.Rows[i]["Field"].ToString());
            }

            // Foreign-key columns are removed from the main table's column list, as each one is
            // shown through its referenced table instead.
            for (int i = 0; i < l_strKeys.Length; i++)
            {
                l_strKeys[i] = l_DT_FK.Rows[i]["Column_name"].ToString();
                l_strCol.Remove(l_strKeys[i]);
            }

            // The main table gets every remaining column at width 100. Example: columns Id, Name,
            // TypeId with TypeId referencing Type(Id) give main columns Id (0) and Name (1).
            l_table = new Table();
            l_table.TableName = x_strTable;
            l_table.Columns = new Column[l_strCol.Count];
            for (int j = 0; j < l_strCol.Count; j++)
            {
                l_table.Columns[j] = new Column() { Field = l_strCol[j], Index = l_iIndex, Width = 100 };
                l_iIndex++;
            }
            l_listTables.Add(l_table);

            // Each foreign key adds one association from the main table's column to the referenced
            // table and column, and one extra table entry for the referenced table.
            for (int i = 0; i < l_DT_FK.Rows.Count; i++)
            {
                l_DT_ForeignTable = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetReferenceTable(l_DT_FK.Rows[i]["Key_name"].ToString()), ManageDataBase.Access.Read);
                l_listAssociation.Add(new Association() { TableName1 = x_strTable, Field1 = l_DT_FK.Rows[i]["Column_name"].ToString(), TableName2 = l_DT_ForeignTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString(), Field2 = l_DT_ForeignTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString() });

                //list for right table
                l_table = new Table();
                l_table.TableName = l_DT_ForeignTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString();
                l_DT_ColumnsForeignTable = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumnWithoutPrimaryKey(l_DT_ForeignTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString()), ManageDataBase.Access.Read);
                // The referenced table shows its only non-key column if it has exactly one,
                // otherwise the referenced column; in the example above, Type with Id and Label
                // shows Label at index 2.
                l_table.Columns = new Column[] { new Column() { Width = 100, Index = l_iIndex, Field = l_DT_ColumnsForeignTable.Rows.Count == 1 ? l_DT_ColumnsForeignTable.Rows[0][0].ToString() : l_DT_ForeignTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString() } };
                l_iIndex++;
                l_listTables.Add(l_table);
            }

            return new ParamsSqlList() { Tables = l_listTables.ToArray(), Associations = l_listAssociation.ToArray() };
        }

        /// <summary>
        /// return a basic configuration params for sqllist from a datatable
        /// </summary>
        public static ParamsSqlList CreateParamSqlList(DataTable x_DataTable)
        {
            //list for left table
            List<Table> l_listTables = new List<Table>();
            Table l_table;

            // One table named by CUSTOM_PARAM with one column slot per DataTable column.
            l_table = new Table();
            l_table.TableName = CUSTOM_PARAM;
            l_table.Columns = new Column[x_DataTable.Columns.Count];

            Table[] l_Tables;
            l_listTables.Add(l_table);
            l_Tables = l_listTables.ToArray();

            for (int i = 0; i < x_DataTable.Columns.Count; i++)
            {
                // Each column keeps its position as Index and gets width 100; its field name is
                // the DataTable column name with a "$" in front, e.g. "Qty" gives "$Qty".
                l_Tables[0].Columns[i] = new Column() { Field = "$" + x_DataTable.Columns[i].ColumnName, Index = i, Width = 100 };
            }

            return new ParamsSqlList() { Tables = l_Tables };
        }

        /// <summary>
        /// reset users and admin
        /// </summary>
        public static void ResetUsers(ManageDataBase x_ConnectedDataBase)
        {
            // Drops before recreating, so every existing user row and right is lost; all three
            // steps use ForceWrite access.
            x_ConnectedDataBase.SendRequest("DROP TABLE Users", ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest("CREATE TABLE Users (`Username` VARCHAR(30) NOT NULL,`Password` VARCHAR(128) DEFAULT NULL,`Select` BOOLEAN NULL DEFAULT TRUE,`Update` BOOLEAN NULL DEFAULT FALSE,`Insert` BOOLEAN NULL DEFAULT FALSE,`Delete` BOOLEAN NULL DEFAULT FALSE,`Alter` BOOLEAN NULL DEFAULT FALSE,`Drop` BOOLEAN NULL DEFAULT FALSE,`ExportFile` BOOLEAN NULL DEFAULT TRUE,`AdminPanel` BOOLEAN NULL DEFAULT FALSE,`UserTools` BOOLEAN NULL DEFAULT FALSE,`TableTools` BOOLEAN NULL DEFAULT FALSE,`CryptTools` BOOLEAN NULL DEFAULT FALSE,`ExportTable` BOOLEAN NULL DEFAULT FALSE,`ImportTable` BOOLEAN NULL DEFAULT FALSE,PRIMARY KEY (Username)) ENGINE=INNODB;", ManageDataBase.Access.ForceWrite);
            // The first account gets every right flag set to 1; some assignments are packed in a
            // single string, and how they are split is up to InsertInTable.
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("Users", new string[] { "Username=AdminTEMP", "Password=<ADMIN_PASSWORD_HASH>", "Select=1", "Update=1", "Insert=1", "Delete=1", "Alter=1", "AdminPanel=1", "UserTools=1", "TableTools=1", "CryptTools=1, ExportTable=1, ImportTable=1, Drop=1" }), ManageDataBase.Access.ForceWrite);
            // The Guest row sets only its name, so the column defaults apply: Select and
            // ExportFile true, all other rights false, no password.
            x_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("Users", new string[] { "Username=Guest" }), ManageDataBase.Access.ForceWrite);
        }

        /// <summary>
        /// return true if the user has the right to do x_requestType on x_mainTable
        /// </summary>
        public static bool CheckUserAccessRequest(ManageDataBase.RequestType x_requestType, string x_mainTable)
        {
            // Result is false unless the matching right is granted, and true for Undefined
            // requests.
            bool l_bSucced = false;

            // Stock tables come from Global.StockTable; the BOM test is an exact, case-sensitive
            // match on "BOM".
            bool l_StockTable = Global.StockTable.Contains(x_mainTable);
            bool l_bomEdit = x_mainTable == "BOM";

            // Insert, Update and Delete try the general right first, then one narrower right;
            // Select, Alter and Drop use only their general right.
            switch (x_requestType)
            {
                case ManageDataBase.RequestType.Select:
                    l_bSucced = Global.UserAccess.Select;
                    break;
                case ManageDataBase.RequestType.Insert:
                    l_bSucced = Global.UserAccess.Insert;
                    if (!l_bSucced)
                    {
                        // The BOM right is checked before the stock right, so for "BOM" the stock
                        // right is never consulted, even if "BOM" were also in the stock list.
                        // Example: Insert false and InsertStock true on a stock table gives true.
                        if (l_bomEdit)
                            l_bSucced = Global.UserAccess.InsertBOM;
                        else if (l_StockTable)
                            l_bSucced = Global.UserAccess.InsertStock;
                    }
                    break;
                case ManageDataBase.RequestType.Update:
                    l_bSucced = Global.UserAccess.Update;
                    if (!l_bSucced)
                    {
                        if (l_bomEdit)
                            l_bSucced = Global.UserAccess.UpdateBOM;
                        else if (l_StockTable)
                            l_bSucced = Global.UserAccess.UpdateStock;
                    }
                    break;
                case ManageDataBase.RequestType.Delete:
                    l_bSucced = Global.UserAccess.Delete;
                    if (!l_bSucced)
                    {
                        if (l_bomEdit)
                            l_bSucced = Global.UserAccess.DeleteBOM;
                        else if (l_StockTable)
                            l_bSucced = Global.UserAccess.DeleteStock;
                    }
                    break;
                case ManageDataBase.RequestType.Alter:
                    l_bSucced = Global.UserAccess.Alter;
                    break;
                case ManageDataBase.RequestType.Drop:
                    l_bSucced = Global.UserAccess.Drop;
                    break;
                // Undefined requests are always allowed.
                case ManageDataBase.RequestType.Undefined:
                    l_bSucced = true;
                    break;
                // Any other request type shows an error box and is refused.
                default:
                    MessageBox.Show("Error switch Utils.cs l1209");
                    break;
            }

            return l_bSucced;
        }

        /// <summary>
        /// return true if string contains forbidden char, an existing file path is always accepted
        /// </summary>
        public static bool CheckForGhostChar(string x_strString)
        {
            // Returns true when the string must be rejected. A string that names an existing file
            // is accepted without any check, so full paths with forbidden characters pass.
            bool l_bGhostChar = false;
            if (!File.Exists(x_strString))
            {
                string[] l_strGhostChar = GhostChar();
                // The result of CheckCharOperation starts the flag, and each forbidden token can
                // only add to it by OR.
                l_bGhostChar = MySQLRequestCreator.CheckCharOperation(x_strString); //true if contain math operation

                for (int i = 0; i < l_strGhostChar.Length; i++)
                {
                    // Contains is case-sensitive, so "VOID" is caught but "void" is not.
                    l_bGhostChar |= x_strString.Contains(l_strGhostChar[i]);
                }

                if (l_bGhostChar)
                {
                    // The message box is shown asynchronously and lists every forbidden token; the
                    // return value does not wait for it.
                    MessageDetails.ShowAsync("Wrong char", "Some input character are not allowed.\nClic on details to see all the forbidden characters.", l_strGhostChar, MessageBoxIcon.Error, false);
                }
            }

            return l_bGhostChar;
        }

        /// <summary>
        /// Remove all forbidden chars from x_strString
        /// </summary>
        public static string RemoveGhostChar(string x_strString)
        {
            // Removes every occurrence of each forbidden token, once each and in list order:
            // "a&b|c" becomes "abc". Unlike CheckForGhostChar it does not call CheckCharOperation.
            string l_strNewString = x_strString;
            string[] l_strGhostChar = GhostChar();

            // Each token is removed in a single pass through the string, using the same
            // case-sensitive matching as CheckForGhostChar.
            for (int i = 0; i < l_strGhostChar.Length; i++)
            {
                l_strNewString = l_strNewString.Replace(l_strGhostChar[i], "");
            }
            return l_strNewString;
        }

        /// <summary>
        /// Return list of forbidden char
        /// </summary>
        public static string[] GhostChar()
        {
            // A new array is built on each call, so a caller can change the array it gets without
            // affecting the others.
            return new string[] { "&", "|", "*", "!", "VOID", "<", ">", "(minus)", "(add)", "(multiply)", "(divide)", "(SUM)", "(COUNT)", "(DEFAULT)", "(CONCAT)", "(IF)" };
        }
    }
}
