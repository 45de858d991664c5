using System;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Filter choices saved to FilterData.lnf so that a cancelled run can resume. Only primitive,
    /// string and DateTime fields: the reader's binder admits no other type.
    /// </summary>
    [Serializable]
    class SerializeFilterObject
    {
        public bool b_isDemoVer;
        public string strMigrationOptionSel;
        public string strDestinationPath;
        public bool b_ToDoSelected;
        public bool b_MailSelected;
        public bool b_CalendarSelected;
        public bool b_ContactSelected;
        public bool b_JournalSelected;
        public bool b_Email_DeletedItems;
        public bool b_Email_SentItems;
        public bool b_EmailDateFilter;
        public DateTime dt_Email_ReceivedOn_From;
        public DateTime dt_Email_ReceivedOn_To;
        public bool b_CalendarDateFilter;
        public DateTime dt_Calendar_CreatedOn_From;
        public DateTime dt_Calendar_CreatedOn_To;
        public bool b_ToDoDateFilter;
        public DateTime dt_ToDo_CreatedOn_From;
        public DateTime dt_ToDo_CreatedOn_To;
        public bool b_ExcludeFolders;
        public string str_ExcludeFolders;
        public bool b_RemoveEncryption;
        public string strDominoPassword;
        public string strDominoServerName;
        public int i_FileCounter;
    }
}
