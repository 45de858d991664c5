/*
 * Holds an export's category and interval choices. Every category flag starts on, and every
 * interval and exclusion flag starts off.
 */
namespace PrinoVex.MailMigration
{
    class FilterClass
    {
        //category filters

        public bool MailCategory;
        public bool ContactsCategory;
        public bool CalenderCategory;
        public bool ToDoCategory;
        /// <summary>
        /// The interval flags are plain booleans; this class stores no date range.
        /// </summary>
        public bool MailInterval;
        public bool CalenderInterval;
        public bool ToDoInterval;

        public bool ExcludeSentItems;
        public bool ExcludeDeletedItems;

        public FilterClass()
        {
            MailCategory = true;
            ContactsCategory = true;
            CalenderCategory = true;
            ToDoCategory = true;
            MailInterval = false;
            CalenderInterval = false;
            ToDoInterval = false;
            ExcludeSentItems = false;
            ExcludeDeletedItems = false;
        }
    }
}
