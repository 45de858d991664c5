/*
 * Plain data holder for one to-do item's fields, with public fields and no behaviour. The
 * parameterless constructor sets nothing, so DateTime fields start at DateTime.MinValue, numbers
 * at zero, and strings and ListOfAttachments at null until a caller fills them.
 */
using System;
using System.Collections;

namespace Office365Writer
{
    public class TaskProperties
    {
        public string Subject;
        public string Body;
        public string HTMLBody;
        public DateTime StartDate;
        public DateTime DueDate;
        public DateTime DueDateTime;
        public DateTime AlarmDueBy;
        public int Importance;
        public int TaskStatus;

        public double PercentComplete;
        public string From;
        public string BlindCopyTo;

        public string CopyTo;
        public string SendTo;
        public string INetBlindCopyTo;
        public string INetCopyTo;
        public string INetSendTo;
        public string Categories;
        public string PublicAccess;
        public string RepeatAdjust;
        public string RepeatForUnit;
        public string RepeatHow;
        public string RepeatInterval;
        public string Repeats;
        public string RepeatUnit;
        public string RepeatWeekends;
        public string AlarmSet;
        public string dispRepeatDateList;
        public DateTime RepeatUntil;
        public DateTime RepeatStartDate;
        public DateTime RepeatInstStartDateTime;
        public DateTime RepeatInstEndDateTime;
        public DateTime ENDDATETIME;
        public DateTime STARTDATETIME;
        public int AlarmOffset;
        public int RepeatFor;
        public int OrignalNSFDocumentSize;
        /// <summary>
        /// An untyped ArrayList, so the type of its elements is not checked at compile time.
        /// </summary>
        public ArrayList ListOfAttachments;

        public TaskProperties()
        {
        }
    }
}
