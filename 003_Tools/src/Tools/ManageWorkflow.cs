/*
 * Records workflow status changes of part numbers, manufacturer parts, cases and part-to-MPN links
 * as rows in LogWorkflow. Init must run first, since every other method uses the database and
 * RequestSimplifier it stores. Each log row pairs the item's current WorkflowStatus, read by
 * GetCurrentStatus, with the new status.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Tools
{
    public static class ManageWorkflow
    {
        static ManageDataBase m_ConnectedDataBase = null;
        static RequestSimplifier m_RequestSimplifier = null;
        public enum Type { PN, MPN, Case, PNAssembly };
        /// <summary>
        /// AttachDetachMPN uses these same numbers as literals: 1 to attach, 5 to detach and 4 to
        /// reset the part number.
        /// </summary>
        public enum CaseStep { UPDATED = 1, WAITING_CHECK = 4, DELETED = 5 };   // WorkflowStatus ID

        public static void Init(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
        }


        public static void AttachDetachMPN(string x_PN, string x_MPNID, bool x_detach=false)
        {
            logAppend(Type.PNAssembly, x_PN, x_detach? 5:1, "MFR Item = [" + m_RequestSimplifier.DataMfrPartNumber(x_MPNID, "Mfr Item No") + "]", x_MPNID);

            // Only a part number at status 2 or 3 is moved to WAITING_CHECK (4); any other status,
            // including 0 for no row, is left as it is.
            int previousStatus = GetCurrentStatus(Type.PN, x_PN);
            if (previousStatus == 2 || previousStatus==3)
            {
                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PartNumber", new string[] { "WorkflowStatus=4", "WorkflowUser=" + Global.UserAccess.Username }, MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_PN)), ManageDataBase.Access.Write);
            }
        }
        /// <summary>
        /// Returns 0 for a type with no table or when no row matches. PNAssembly rows are looked up
        /// by part number and MPN ID together, and the other types by their field in
        /// m_conditionField. The (int) cast unboxes, so the stored value must be a boxed int.
        /// </summary>
        static int GetCurrentStatus(Type x_type, string x_ref, string x_MPNid="-1")
        {
            string tablename;
            m_table.TryGetValue(x_type, out tablename);

            if (string.IsNullOrEmpty(tablename))
                return (int)0;

            string field; string condition;
            if (x_type == Type.PNAssembly)
                condition = MySQLRequestCreator.CreateCondition(tablename, new string[] { "Part Number=" + x_ref, "Mfr Part Number ID=" + x_MPNid });
            else
            {
                m_conditionField.TryGetValue(x_type, out field);
                condition = MySQLRequestCreator.CreateCondition(tablename, new string[] { field + "=" + x_ref });
            }

            DataTable table = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(tablename, new string[] { "WorkflowStatus" }, condition), ManageDataBase.Access.Read);
            if (table.Rows.Count > 0)
                return (int)table.Rows[0][0];
            else
                return (int)0;
        }
        public static void LogAppend(Type x_type, string x_ref, int x_nextStatus, string x_comment = null)
        {
            logAppend(x_type, x_ref, x_nextStatus, x_comment);
        }
        /// <summary>
        /// The previous status is read before the insert, so it shows the item's state before this
        /// change; without an MPN ID, "-1" is stored in MPNID.
        /// </summary>
        static void logAppend(Type x_type, string x_ref, int x_nextStatus, string x_comment = null, string x_MPNid="-1")
        {
            int previousStatus = GetCurrentStatus(x_type, x_ref, x_MPNid);
            string[] x_out = {  "Type="+ x_type.ToString(),
                                "Reference="+ x_ref,
                                "Date="+ Global.CurrentSQLDate,
                                "User="+ Global.UserAccess.Username,
                                "Comment="+ ((x_comment==null)? "NULL" : x_comment),
                                "PreviousStatus="+ previousStatus.ToString(),
                                "NextStatus="+ x_nextStatus.ToString(),
                                "MPNID="+ x_MPNid};
            string request = MySQLRequestCreator.InsertInTable("LogWorkflow", x_out);
            m_ConnectedDataBase.SendRequest(request, ManageDataBase.Access.Write);
        }


        static Dictionary<Type, string> m_table = new Dictionary<Type, string>()
        {
            { Type.PN,      "PartNumber" },
            { Type.MPN,     "MfrPartNumber" },
            { Type.Case,    "Case" },
            { Type.PNAssembly, "PartNumberAssembly" },
        };

        static Dictionary<Type, string> m_conditionField = new Dictionary<Type, string>()
        {
            { Type.PN,      "Part Number" },
            { Type.MPN,     "ID" },
            { Type.Case,   "Case" },
        };
    }
}
