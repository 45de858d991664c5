/*
 * Saves and restores the bulk-migration selection through custom ISerializable handling. The
 * selection is a DataTable of selected files, a ListDictionary of files and a demo flag.
 * GetObjectData writes three named values, and the deserializing constructor reads them back under
 * the same names.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Data;

namespace PrinoVex.MailMigration
{
    [Serializable()]
    public class SerializeBulkMigrationClass : ISerializable
    {

        public ListDictionary objLstOfNsf;
        public DataTable objSelNsfDataTable;
        public bool b_isDemoVer = false;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("SerializeBulkMigrationClass");
        /// <summary>
        /// Constructor
        /// </summary>
        public SerializeBulkMigrationClass()
        {
            objSelNsfDataTable = null;
            objLstOfNsf = null;
            // Only this constructor configures log4net from the application config; the
            // deserializing constructor does not.
            log4net.Config.XmlConfigurator.Configure();
     
        }
        #region ISerializable Members

        /// <summary>
        /// Function to serialize class object
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext cntxt)
        {
            try
            {
                // These key names must match the ones read in the deserializing constructor, or
                // reading them back fails.
                info.AddValue("SelectedNsfFiles", objSelNsfDataTable);
                info.AddValue("IsDemoVersion", b_isDemoVer);
                info.AddValue("LstOfNsfFiles", objLstOfNsf);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("SerializeBulkMigrationClass -> GetObjectData() :  On " + ex.Message);
            }
        }

        #endregion
        /// <summary>
        /// Function for desirialisation
        /// </summary>
        public SerializeBulkMigrationClass(SerializationInfo info, StreamingContext cntxt)
        {
            // Values are read in order and a failure is only logged. If IsDemoVersion is missing,
            // the table is restored, b_isDemoVer stays false and objLstOfNsf stays null.
            try
            {
                objSelNsfDataTable = (DataTable)info.GetValue("SelectedNsfFiles", typeof(DataTable));
                b_isDemoVer = (bool)info.GetValue("IsDemoVersion", typeof(bool));
                objLstOfNsf = (ListDictionary)info.GetValue("LstOfNsfFiles", typeof(ListDictionary)); 
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("SerializeBulkMigrationClass -> SerializeBulkMigrationClass()[Deserialization] :  On " + ex.Message);
            }
        }
    }
}
