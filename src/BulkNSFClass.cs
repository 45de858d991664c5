/*
 * Reads one NSF's mail, contact, calendar and to-do views into four string tables for preview,
 * choosing which views to read from the ExportFilterOptions given at construction.
 * PopulateDataTable opens the database and builds each table with createTable, then calls
 * fillTable per selected view, so rows from several views land in one table tagged by folder name.
 * Any exception is logged and swallowed, leaving the tables filled only as far as reading got.
 */
using System;
using System.Data;
using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Reads the mail, contact, calendar and to-do views of one NSF into four tables, a row per
    /// document, for the bulk migration preview.
    /// </summary>
    class BulkNSFClass
    {
        /// <summary>
        /// Mail rows from up to five views share this table; column 0 tells which folder each row
        /// came from.
        /// </summary>
        public DataTable objMailTable;
        public DataTable objContactsTable;
        public DataTable objCalenderTable;
        public DataTable objToDoTable;
        private ExportFilterOptions m_objExportFilter;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("BulkNSFClass");

        public BulkNSFClass(ExportFilterOptions p_objExportFilter)
        {
            m_objExportFilter = p_objExportFilter;
        }

        #region PopulateDataTable
        /// <summary>
        /// Opens the NSF and fills each selected table from the views the converters read.
        /// </summary>
        public void PopulateDataTable(NotesSession p_objNotesSession, string p_strNsfPath)
        {
            try
            {
                // The tables are built only after the database opens, so if GetDatabase throws,
                // the four fields keep whatever they held before.
                NotesDatabase objDatabase = p_objNotesSession.GetDatabase("", p_strNsfPath, false);
                objMailTable = createTable("From", "SendTo", "CopyTo", "Subject", "DeliveredDate");
                objContactsTable = createTable("FullName", "CompanyName", "MailAddress", "OfficePhoneNumber");
                objCalenderTable = createTable("Subject", "STARTDATETIME", "EndDateTime", "Chair");
                objToDoTable = createTable("Subject", "StartDate", "DueDate");
                if (m_objExportFilter.MailSelected)
                {
                    fillTable(objMailTable, objDatabase, "Inbox", "($Inbox)");
                    // Sent Items is read only when Email_SentItems is false; the Deleted Items
                    // check below works the same way.
                    if (!m_objExportFilter.Email_SentItems)
                        fillTable(objMailTable, objDatabase, "Sent Items", "($Sent)");
                    fillTable(objMailTable, objDatabase, "Drafts", "($Drafts)");
                    if (!m_objExportFilter.Email_DeletedItems)
                        fillTable(objMailTable, objDatabase, "Deleted Items", "($Trash)");
                    fillTable(objMailTable, objDatabase, "Junk E-mail", "($JunkMail)");
                }
                // Contacts come from ($People) when that view exists; ($Contacts) is tried only
                // when fillTable reports ($People) missing, so both are never read.
                if (m_objExportFilter.ContactSelected && !fillTable(objContactsTable, objDatabase, "Contacts", "($People)"))
                    fillTable(objContactsTable, objDatabase, "Contacts", "($Contacts)");
                if (m_objExportFilter.CalendarSelected)
                    fillTable(objCalenderTable, objDatabase, "Calendar", "($Meetings)");
                if (m_objExportFilter.ToDoSelected)
                    fillTable(objToDoTable, objDatabase, "Tasks", "($ToDo)");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFClass class -> PopulateDataTable() : " + ex.Message);
            }
        }
        #endregion

        #region createTable
        /// <summary>
        /// Folder_Name is always column 0, which fillTable writes on its own and skips in its item
        /// loop; the given names follow as string columns and are looked up as item names.
        /// </summary>
        private DataTable createTable(params string[] p_arrItemNames)
        {
            DataTable objTable = new DataTable();
            objTable.Columns.Add("Folder_Name", typeof(string));
            foreach (string strItemName in p_arrItemNames)
                objTable.Columns.Add(strItemName, typeof(string));
            return objTable;
        }
        #endregion

        #region fillTable
        /// <summary>
        /// Adds a row per document of the view, each column holding the item of that name
        /// (several values joined by "; "). Returns false when the view does not exist.
        /// </summary>
        private bool fillTable(DataTable p_objTable, NotesDatabase p_objDatabase, string p_strFolderName, string p_strViewName)
        {
            NotesView objView = p_objDatabase.GetView(p_strViewName);
            if (objView == null)
                return false;
            NotesDocument objDoc = objView.GetFirstDocument();
            while (objDoc != null)
            {
                DataRow objRow = p_objTable.NewRow();
                objRow[0] = p_strFolderName;
                // Starting at 1 skips Folder_Name. Each item's values are converted to strings and
                // joined, so SendTo values "a" and "b" give "a; b".
                for (int i = 1; i < p_objTable.Columns.Count; i++)
                    objRow[i] = string.Join("; ", Array.ConvertAll((object[])objDoc.GetItemValue(p_objTable.Columns[i].ColumnName), Convert.ToString));
                p_objTable.Rows.Add(objRow);
                // The next document is found from the current one, so objDoc must still be the
                // previous document when this runs.
                objDoc = objView.GetNextDocument(objDoc);
            }
            // True even when the view had no documents; false only for a missing view.
            return true;
        }
        #endregion
    }
}
