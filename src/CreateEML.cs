/*
 * Turns the fields of one mail item into a Chilkat email and hands it, with its attachment and
 * inline image lists and target folder details, to ExchangeOnline for upload. Subject, body,
 * sender, recipients and delivered date are copied onto the email before the hand-off.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace PrinoVex.MailMigration
{
    class CreateEML
    {
        /// <summary>
        /// Created once per instance in the constructor and reused for every message this instance
        /// builds.
        /// </summary>
        ExchangeOnline objEcxhangeOL;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("");
      
        internal CreateEML()
        {
            objEcxhangeOL = new ExchangeOnline();
        }

        internal void createEMLMail(string Received, DateTime DeliveredDate, string form, string From, string SendTo, string CopyTo,
            string BlindCopyTo, string Subject, string Body, string bodyFormat, bool IsDeleted,
            ArrayList f_arrLstOfAttachments, string Empty, int DeliveryPriority, int FlagStatus, bool ReturnReceiptStatus,
            DateTime PostedDate, DateTime FollowUpDate, DateTime FollowUpTime, DateTime ForwardedDate, DateTime OriginalModTime,
            DateTime SentToRepositoryDate, DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate,
             string ConfidentialString, ArrayList f_arrLstOfInlineImages, string nsfName, int Size, string FolderName, string FolderPath,
            string OfficeUserId)
        {

            try
            {
                CHILKATMAILLib2.ChilkatEmail2 email = new CHILKATMAILLib2.ChilkatEmail2Class();
                email.subject = Subject;

              
                // Any format other than the exact, case-sensitive text PLAINTEXT, null included,
                // is added as an HTML alternative body.
                if (bodyFormat != "PLAINTEXT")
                {
                    email.AddHtmlAlternativeBody(Body);
                }
                else {
                    email.Body = Body;
                }
                email.From = From;

                // Each recipient string is passed as both the address and the display name.
                email.AddTo(SendTo, SendTo);
                email.AddCC(CopyTo, CopyTo);
                email.AddBcc(BlindCopyTo, BlindCopyTo);
                // Both the header date and the local date take the delivered date.
                email.EmailDate = DeliveredDate;
                email.LocalDate = DeliveredDate;


               

                objEcxhangeOL.createEmailMessage(email, f_arrLstOfAttachments, f_arrLstOfInlineImages, nsfName, Size, FolderName, FolderPath, OfficeUserId);

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets no sign that the message was
                // not created.
                m_objLogFile.Error("CreateEML class : createEMLMail() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }


        }

       
    }
}
