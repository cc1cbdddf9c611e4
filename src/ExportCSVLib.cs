/*
 * Exports MAPI mail, contact, calendar and task items into four UTF-8 CSV files, one per item
 * kind, using CsvHelper with every field quoted. The caller sets folderPath and then calls CSVOpen
 * with a base name, which creates the files and their writers. It then calls WriteCSVHeader once
 * to put a row of column names in each file, one Write*Record call per item, and finally CSVClose.
 * Each record method copies item properties into a flat record object, joins recipients into text,
 * falls back from an empty plain body to text taken from the RTF body, and flushes after every
 * row. Per-kind flags shared by these methods record which kinds received an item, and CSVClose
 * deletes the files whose flag stayed false; every public method catches its exceptions and
 * reports success as a bool.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using CsvHelper;
using CsvHelper.Configuration;

namespace vMailVCFConverter
{
    /// <summary>
    /// Holds the writers, file paths and flags for one export run, from CSVOpen to CSVClose.
    /// CSVOpen resets the flags and replaces the writers, so the same instance can start another
    /// run after that.
    /// </summary>
    public class ExportCSVLib
    {
        /// <summary>
        /// These four flags are reset by CSVOpen and set to true by the matching Write*Record call
        /// as soon as it gets a non-null item, before the row is written. CSVClose deletes every
        /// CSV file whose flag is still false, so a file that holds only its header row is removed
        /// and does not reach the output folder.
        /// </summary>
        bool mail_item = false;
        bool cantact_item = false;
        bool calendar_item = false;
        bool task_item = false;
        public string destonationPath { get; set; }
        /// <summary>
        /// Folder that CSVOpen creates if needed and puts the four CSV files in. It is passed as
        /// given to Directory.Exists and CreateDirectory, so it must be set before CSVOpen; if it
        /// is null, CreateDirectory throws and CSVOpen returns false.
        /// </summary>
        public string folderPath { get; set; }
        /// <summary>
        /// Full paths of the four output files. CSVOpen assigns them and CSVClose reads them again
        /// to decide which files to delete.
        /// </summary>
        public string CsvMailFile { get; set; }
        public string CsvContactFile { get; set; }
        public string CsvCalendarFile { get; set; }
        public string CsvTaskFile { get; set; }
        /// <summary>
        /// UTF-8 file writers, one per output file. Each is wrapped by the matching CsvWriter below
        /// and closed again in CSVClose.
        /// </summary>
        private TextWriter writerMailStream = null;
        private TextWriter writerContactStream = null;
        private TextWriter writerCalendarStream = null;
        private TextWriter writerTaskStream = null;

        /// <summary>
        /// CsvHelper writers that CSVOpen creates with the shared quote-everything configuration.
        /// They stay null until then, so a header or record call made before CSVOpen throws inside
        /// its try and returns false. The one exception is WriteContactRecord, which checks for a
        /// null writer and returns true without writing anything.
        /// </summary>
        public CsvWriter _csvMailWriter { get; set; }
        public CsvWriter _csvContactWriter { get; set; }
        public CsvWriter _csv_CalendarWriter { get; set; }
        public CsvWriter _csv_TaskWriter { get; set; }
        /// <summary>
        /// Column name lists, one per item kind, and all four hold the same eight names. The header
        /// rows in the files come from WriteCSVHeader, which writes record objects whose properties
        /// hold their own names, not from these arrays.
        /// </summary>
        private string[] MailItemsColumn = new[] { "From", "FromAddres", "To", "Cc", "Bcc", "Date", "TXTBody", "HTMLBody" };
        private string[] ContactItemsColumn = new[] { "From", "FromAddres", "To", "Cc", "Bcc", "Date", "TXTBody", "HTMLBody" };
        private string[] CalendarItemsColumn = new[] { "From", "FromAddres", "To", "Cc", "Bcc", "Date", "TXTBody", "HTMLBody" };
        private string[] TaskItemsColumn = new[] { "From", "FromAddres", "To", "Cc", "Bcc", "Date", "TXTBody", "HTMLBody" };

        /// <summary>
        /// Appends a backslash-separated relative path to sourcePath one segment at a time with
        /// Path.Combine. Splitting first means no segment starts with a backslash, which would make
        /// it rooted and make Path.Combine drop everything before it. Empty segments from leading,
        /// trailing or doubled backslashes are skipped. Example: sourcePath out and AppendPath
        /// \a\\b.csv split into "", "a", "", "b.csv", giving out\a\b.csv on Windows. A null
        /// AppendPath throws on Split, and the catch then returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string AppendPath)
        {
            string tmpPath = sourcePath;
            try
            {
                string[] PathSplit = AppendPath.Split('\\');
                foreach (string pathpart in PathSplit)
                {
                    if (!string.IsNullOrEmpty(pathpart))
                    {
                        tmpPath = Path.Combine(tmpPath, pathpart);
                    }
                }
            }
            catch { }
            return tmpPath;
        }
        /// <summary>
        /// Renders a MAPI message as MIME text. It converts the message to a MailMessage with TNEF
        /// conversion turned on, saves that to a file named temp_x.eml in the user's temp folder,
        /// and reads the file back as text. The method returns "" when conversion, saving or
        /// reading fails. The file name is fixed, so calls must not overlap: two calls at once
        /// would write, read and delete the same file.
        /// </summary>
        private string GetMimeContent(MapiMessage message)
        {
            string strmimebody = "";
            try
            {
                // Here PathCombine gets a single-segment name, so the result is the temp folder
                // plus temp_x.eml.
                string tempMimePath = PathCombine(Path.GetTempPath(), "temp_x.eml");
                try
                {
                    // A file left by an earlier call is removed first. If that deletion fails, for
                    // example because the file is in use, the error is ignored and the result
                    // depends on whether the Save below succeeds.
                    if (File.Exists(tempMimePath)) { File.Delete(tempMimePath); }
                }
                catch { }
                MailConversionOptions mailConversionOptions = new Aspose.Email.Mapi.MailConversionOptions();
                mailConversionOptions.ConvertAsTnef = true;
                message.ToMailMessage(mailConversionOptions).Save(tempMimePath);
                // ReadAllText detects the encoding from a byte order mark and reads UTF-8 when
                // there is none.
                if (File.Exists(tempMimePath)) { strmimebody = File.ReadAllText(tempMimePath); }
                return strmimebody;
            }
            catch { }
            return strmimebody;
        }
        /// <summary>
        /// Turns an RTF string into plain text by loading it into a WinForms RichTextBox and
        /// reading back its Text property. The using declaration disposes the control when the
        /// method leaves the try block. Input that the control rejects as RTF throws, and the
        /// method then returns "".
        /// </summary>
        private string TextFromRtf(string rtfString)
        {
            string decodedString = "";
            try
            {
                using var _rtf = new RichTextBox { Rtf = rtfString };
                decodedString = _rtf.Text;
            }
            catch { }
            return decodedString;
        }
        /// <summary>
        /// Writes one mail row to the mail CSV and returns true. A null message writes nothing but
        /// still returns true. Any exception from the writer or from reading message properties
        /// outside the inner try blocks returns false. SrNo is zero-based and becomes a one-based
        /// serial with an M_ prefix and at least four digits.
        /// </summary>
        public bool WriteMailRecord(MapiMessage message, int SrNo)
        {
            try
            {
                if (message != null)
                {
                    // The flag is set before the row is written, so CSVClose keeps the mail file
                    // even if this write then fails.
                    mail_item = true;
                    // Recipients are grouped by type into three strings. Each entry is written as
                    // DisplayName<EmailAddress> followed by a comma, so a non-empty list always
                    // ends in a comma and an empty one stays "". Recipients of any type other than
                    // To, Cc and Bcc are left out.
                    string Mto = "", Mcc = "", Mbcc = "";
                    // If reading the recipients throws part way through, the strings keep the
                    // entries gathered so far and the row is still written.
                    try
                    {
                        foreach (MapiRecipient recipient in message.Recipients)
                        {
                            if (recipient.RecipientType == MapiRecipientType.MAPI_TO) { Mto = Mto + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                            if (recipient.RecipientType == MapiRecipientType.MAPI_CC) { Mcc = Mcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                            if (recipient.RecipientType == MapiRecipientType.MAPI_BCC) { Mbcc = Mbcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                        }
                    }
                    catch { }
                    // D4 pads the number to at least four digits and never cuts it short. SrNo 0
                    // gives M_0001, SrNo 41 gives M_0042, and SrNo 12345 gives M_12346.
                    string strSrNo = string.Format("M_{0:D4}", (SrNo + 1));
                    // The record's column order comes from its type, not from the order of this
                    // initializer. DeliveryTime is turned into text with DateTime.ToString in the
                    // current culture, not the invariant culture given to CsvHelper, because the
                    // value is already a string when it reaches the writer.
                    _mapiMailItems NewMessageobj = new _mapiMailItems()
                    {
                        SrNo = strSrNo
                        ,
                        From = message.SenderName
                        ,
                        FromAddres = message.SenderSmtpAddress
                        ,
                        Subject = message.Subject
                        ,
                        SubjectPrefix = message.SubjectPrefix
                        ,
                        To = Mto
                        ,
                        Cc = Mcc
                        ,
                        Bcc = Mbcc
                        ,
                        Date = message.DeliveryTime.ToString()
                        ,
                        TXTBody = message.Body
                        ,
                        HTMLBody = message.BodyHtml
                    };
                    // An empty or null plain-text body falls back to text taken from the RTF body.
                    // A failed conversion gives "". If reading BodyRtf itself throws, TXTBody
                    // keeps its empty value.
                    if (string.IsNullOrEmpty(NewMessageobj.TXTBody))
                    {
                        try
                        {
                            NewMessageobj.TXTBody = TextFromRtf(message.BodyRtf);
                        }
                        catch { }
                    }
                    // WriteRecord writes the fields only, and NextRecord ends the row. Flush
                    // pushes the buffered row out to the StreamWriter, so each row reaches the
                    // file when it is written rather than only at CSVClose.
                    _csvMailWriter.WriteRecord(NewMessageobj);
                    _csvMailWriter.NextRecord();
                    _csvMailWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes one task row with a TASK_ serial prefix. The null handling, recipient joining,
        /// RTF fallback and flush-per-row steps are the same as in WriteMailRecord. Recipients are
        /// also checked for null first. Sender, subject prefix and date fields are not filled here,
        /// so those columns stay empty.
        /// </summary>
        public bool WriteTaskRecord(MapiTask mapiTask, int SrNo)
        {
            try
            {
                if (mapiTask != null)
                {
                    // Set before the row is written, so CSVClose keeps the task file even if the
                    // write below fails.
                    task_item = true;
                    string Ato = "", Acc = "", Abcc = "";
                    try
                    {
                        if (mapiTask.Recipients != null)
                        {
                            foreach (MapiRecipient recipient in mapiTask.Recipients)
                            {
                                if (recipient.RecipientType == MapiRecipientType.MAPI_TO) { Ato = Ato + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_CC) { Acc = Acc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_BCC) { Abcc = Abcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                            }
                        }
                    }
                    catch { }
                    // Example: SrNo 0 gives TASK_0001 and SrNo 999 gives TASK_1000.
                    string strSrNo = string.Format("TASK_{0:D4}", (SrNo + 1));
                    _mapiTaskItems NewMessageobj = new _mapiTaskItems()
                    {
                        SrNo = strSrNo
                        ,
                        To = Ato
                        ,
                        Cc = Acc
                        ,
                        Bcc = Abcc
                        ,
                        TXTBody = mapiTask.Body
                        ,
                        HTMLBody = mapiTask.BodyHtml
                    };
                    if (string.IsNullOrEmpty(NewMessageobj.TXTBody))
                    {
                        try
                        {
                            NewMessageobj.TXTBody = TextFromRtf(mapiTask.BodyRtf);
                        }
                        catch { }
                    }
                    // Any date in year 1, which includes the default DateTime value, counts as not
                    // set and is written as "". Any other date is written with DateTime.ToString
                    // in the current culture.
                    NewMessageobj.StartDate = ""; if (mapiTask.StartDate.Year != 1) { NewMessageobj.StartDate = string.IsNullOrEmpty(mapiTask.StartDate.ToString()) ? "" : mapiTask.StartDate.ToString(); }
                    NewMessageobj.DueDate = ""; if (mapiTask.DueDate.Year != 1) { NewMessageobj.DueDate = string.IsNullOrEmpty(mapiTask.DueDate.ToString()) ? "" : mapiTask.DueDate.ToString(); }
                    // Billing, Mileage and Subject are normalised so that a null property becomes
                    // an empty string.
                    NewMessageobj.Billing = string.IsNullOrEmpty(mapiTask.Billing) ? "" : mapiTask.Billing;
                    NewMessageobj.Mileage = string.IsNullOrEmpty(mapiTask.Mileage) ? "" : mapiTask.Mileage;
                    NewMessageobj.Subject = string.IsNullOrEmpty(mapiTask.Subject) ? "" : mapiTask.Subject;
                    // Same write, end-of-row and flush sequence as the mail writer, here on the
                    // task CSV.
                    _csv_TaskWriter.WriteRecord(NewMessageobj);
                    _csv_TaskWriter.NextRecord();
                    _csv_TaskWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes one calendar row with a CAL_ serial prefix. Besides the steps it shares with the
        /// other record writers, it flattens attendees, categories and companies into
        /// comma-terminated lists. It writes the start, end and recurrence clip dates as blank when
        /// their year is 1, and turns the two time zone objects into text with their own ToString.
        /// </summary>
        public bool WriteCalendarRecord(MapiCalendar mapiCalendar, int SrNo)
        {
            try
            {
                if (mapiCalendar != null)
                {
                    // Set before any field is read, so CSVClose keeps the calendar file even when
                    // building this row fails later.
                    calendar_item = true;
                    string Ato = "", Acc = "", Abcc = "";
                    try
                    {
                        if (mapiCalendar.Recipients != null)
                        {
                            foreach (MapiRecipient recipient in mapiCalendar.Recipients)
                            {
                                if (recipient.RecipientType == MapiRecipientType.MAPI_TO) { Ato = Ato + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_CC) { Acc = Acc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_BCC) { Abcc = Abcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                            }
                        }
                    }
                    catch { }
                    // Example: SrNo 4 gives CAL_0005.
                    string strSrNo = string.Format("CAL_{0:D4}", (SrNo + 1));
                    _mapiCalendarItems NewMessageobj = new _mapiCalendarItems()
                    {
                        SrNo = strSrNo
                        ,
                        To = Ato
                        ,
                        Cc = Acc
                        ,
                        Bcc = Abcc
                        ,
                        TXTBody = mapiCalendar.Body
                        ,
                        HTMLBody = mapiCalendar.BodyHtml
                    };
                    if (string.IsNullOrEmpty(NewMessageobj.TXTBody))
                    {
                        try
                        {
                            NewMessageobj.TXTBody = TextFromRtf(mapiCalendar.BodyRtf);
                        }
                        catch { }
                    }
                    // Start and end dates follow the same rule as in WriteTaskRecord: year 1 means
                    // not set and gives "".
                    NewMessageobj.StartDate = ""; if (mapiCalendar.StartDate.Year != 1) { NewMessageobj.StartDate = string.IsNullOrEmpty(mapiCalendar.StartDate.ToString()) ? "" : mapiCalendar.StartDate.ToString(); }
                    NewMessageobj.EndDate = ""; if (mapiCalendar.EndDate.Year != 1) { NewMessageobj.EndDate = string.IsNullOrEmpty(mapiCalendar.EndDate.ToString()) ? "" : mapiCalendar.EndDate.ToString(); }
                    // Attendees come from AppointmentRecipients in the same
                    // DisplayName<EmailAddress>, format as the recipients. There is no type filter
                    // here, so every attendee is listed. This loop is not in a local try, so an
                    // exception here makes the whole method return false with no row written.
                    NewMessageobj.Attendees = "";
                    if (mapiCalendar.Attendees != null)
                    {
                        string strAttendees = "";
                        foreach (MapiRecipient attendeesItem in mapiCalendar.Attendees.AppointmentRecipients)
                        {
                            strAttendees = strAttendees + attendeesItem.DisplayName + "<" + attendeesItem.EmailAddress + ">" + ",";
                        }
                        NewMessageobj.Attendees = string.IsNullOrEmpty(strAttendees) ? "" : strAttendees;
                    }
                    NewMessageobj.Billing = string.IsNullOrEmpty(mapiCalendar.Billing) ? "" : mapiCalendar.Billing;
                    // Categories are joined as text with a comma after each one. For two
                    // categories A and B the column reads A,B, and an empty collection gives "".
                    NewMessageobj.Categories = "";
                    if (mapiCalendar.Categories != null)
                    {
                        string strCategories = "";
                        foreach (var categoriesItem in mapiCalendar.Categories)
                        {
                            strCategories = strCategories + categoriesItem + ",";
                        }
                        NewMessageobj.Categories = string.IsNullOrEmpty(strCategories) ? "" : strCategories;
                    }
                    // Companies are joined the same way as categories, each followed by a comma.
                    NewMessageobj.Companies = "";
                    if (mapiCalendar.Companies != null)
                    {
                        string strCompanies = "";
                        foreach (var CompanyItem in mapiCalendar.Companies)
                        {
                            strCompanies = strCompanies + CompanyItem + ",";
                        }
                        NewMessageobj.Companies = string.IsNullOrEmpty(strCompanies) ? "" : strCompanies;
                    }
                    // Time zone columns hold whatever text the time zone object's ToString
                    // produces. A null zone leaves the column "".
                    NewMessageobj.StartDateTimeZone = ""; if (mapiCalendar.StartDateTimeZone != null) { NewMessageobj.StartDateTimeZone = string.IsNullOrEmpty(mapiCalendar.StartDateTimeZone.ToString()) ? "" : mapiCalendar.StartDateTimeZone.ToString(); }
                    NewMessageobj.EndDateTimeZone = ""; if (mapiCalendar.EndDateTimeZone != null) { NewMessageobj.EndDateTimeZone = string.IsNullOrEmpty(mapiCalendar.EndDateTimeZone.ToString()) ? "" : mapiCalendar.EndDateTimeZone.ToString(); }
                    NewMessageobj.KeyWords = string.IsNullOrEmpty(mapiCalendar.KeyWords) ? "" : mapiCalendar.KeyWords;
                    NewMessageobj.Location = string.IsNullOrEmpty(mapiCalendar.Location) ? "" : mapiCalendar.Location;
                    NewMessageobj.Mileage = string.IsNullOrEmpty(mapiCalendar.Mileage) ? "" : mapiCalendar.Mileage;
                    // From is set to "" explicitly. FromAddres, SubjectPrefix and Date are not
                    // assigned in this method and keep the record's default values.
                    NewMessageobj.From = "";
                    NewMessageobj.Recurrence_ClipStart = "";
                    NewMessageobj.Recurrence_ClipEnd = "";
                    // Clip dates are read only when a recurrence exists, so a non-recurring item
                    // leaves both columns "". Year 1 again counts as not set.
                    if (mapiCalendar.Recurrence != null)
                    {
                        if (mapiCalendar.Recurrence.ClipStart.Year != 1) { NewMessageobj.Recurrence_ClipStart = string.IsNullOrEmpty(mapiCalendar.Recurrence.ClipStart.ToString()) ? "" : mapiCalendar.Recurrence.ClipStart.ToString(); }
                        if (mapiCalendar.Recurrence.ClipEnd.Year != 1) { NewMessageobj.Recurrence_ClipEnd = string.IsNullOrEmpty(mapiCalendar.Recurrence.ClipEnd.ToString()) ? "" : mapiCalendar.Recurrence.ClipEnd.ToString(); }
                    }
                    NewMessageobj.Subject = string.IsNullOrEmpty(mapiCalendar.Subject) ? "" : mapiCalendar.Subject;
                    // Same write, end-of-row and flush sequence as the other record writers, here
                    // on the calendar CSV.
                    _csv_CalendarWriter.WriteRecord(NewMessageobj);
                    _csv_CalendarWriter.NextRecord();
                    _csv_CalendarWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes one contact row with a CON_ serial prefix. Unlike the other record writers, it
        /// also checks that the contact writer exists and returns true without writing when it does
        /// not. It copies the name, professional, address, electronic address, personal, event and
        /// telephone groups, each only when its group object is non-null. Fields of a missing group
        /// are not assigned and keep the record's default values.
        /// </summary>
        public bool WriteContactRecord(MapiContact mapiContact, int SrNo)
        {
            try
            {
                if (_csvContactWriter != null && mapiContact != null)
                {
                    // Set before the row is written, so CSVClose keeps the contact file even if a
                    // later step here fails.
                    cantact_item = true;
                    string Ato = "", Acc = "", Abcc = "";
                    try
                    {
                        if (mapiContact.Recipients != null)
                        {
                            foreach (MapiRecipient recipient in mapiContact.Recipients)
                            {
                                if (recipient.RecipientType == MapiRecipientType.MAPI_TO) { Ato = Ato + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_CC) { Acc = Acc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                                if (recipient.RecipientType == MapiRecipientType.MAPI_BCC) { Abcc = Abcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">" + ","; }
                            }
                        }
                    }
                    catch { }
                    // Example: SrNo 9 gives CON_0010.
                    string strSrNo = string.Format("CON_{0:D4}", (SrNo + 1));
                    _mapiContactItems NewMessageobj = new _mapiContactItems()
                    {
                        SrNo = strSrNo
                        ,
                        To = Ato
                        ,
                        Cc = Acc
                        ,
                        Bcc = Abcc
                        ,
                        TXTBody = mapiContact.Body
                        ,
                        HTMLBody = mapiContact.BodyHtml
                    };
                    if (string.IsNullOrEmpty(NewMessageobj.TXTBody))
                    {
                        try
                        {
                            NewMessageobj.TXTBody = TextFromRtf(mapiContact.BodyRtf);
                        }
                        catch { }
                    }
                    if (mapiContact.NameInfo != null)
                    {
                        NewMessageobj.ShortName = string.IsNullOrEmpty(mapiContact.NameInfo.Nickname) ? "" : mapiContact.NameInfo.Nickname; /*ShortName = Nickname*/
                        NewMessageobj.DisplayName = string.IsNullOrEmpty(mapiContact.NameInfo.DisplayName) ? "" : mapiContact.NameInfo.DisplayName;
                        NewMessageobj.FileUnder = string.IsNullOrEmpty(mapiContact.NameInfo.FileUnder) ? "" : mapiContact.NameInfo.FileUnder;
                        NewMessageobj.GivenName = string.IsNullOrEmpty(mapiContact.NameInfo.GivenName) ? "" : mapiContact.NameInfo.GivenName;
                        NewMessageobj.Initials = string.IsNullOrEmpty(mapiContact.NameInfo.Initials) ? "" : mapiContact.NameInfo.Initials;
                        NewMessageobj.MiddleName = string.IsNullOrEmpty(mapiContact.NameInfo.MiddleName) ? "" : mapiContact.NameInfo.MiddleName;
                        NewMessageobj.Nickname = string.IsNullOrEmpty(mapiContact.NameInfo.Nickname) ? "" : mapiContact.NameInfo.Nickname; /*ShortName = Nickname*/
                        NewMessageobj.Surname = string.IsNullOrEmpty(mapiContact.NameInfo.Surname) ? "" : mapiContact.NameInfo.Surname;
                    }
                    // Seven job fields are copied, each null or empty value becoming "".
                    if (mapiContact.ProfessionalInfo != null)
                    {
                        NewMessageobj.CompanyName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.CompanyName) ? "" : mapiContact.ProfessionalInfo.CompanyName;
                        NewMessageobj.Assistant = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Assistant) ? "" : mapiContact.ProfessionalInfo.Assistant;
                        NewMessageobj.DepartmentName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.DepartmentName) ? "" : mapiContact.ProfessionalInfo.DepartmentName;
                        NewMessageobj.ManagerName = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.ManagerName) ? "" : mapiContact.ProfessionalInfo.ManagerName;
                        NewMessageobj.OfficeLocation = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.OfficeLocation) ? "" : mapiContact.ProfessionalInfo.OfficeLocation;
                        NewMessageobj.Profession = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Profession) ? "" : mapiContact.ProfessionalInfo.Profession;
                        NewMessageobj.Title = string.IsNullOrEmpty(mapiContact.ProfessionalInfo.Title) ? "" : mapiContact.ProfessionalInfo.Title;
                    }
                    // The home, other and work addresses are checked separately, so a missing
                    // address leaves only its own eight columns unassigned.
                    if (mapiContact.PhysicalAddresses != null)
                    {
                        if (mapiContact.PhysicalAddresses.HomeAddress != null)
                        {
                            NewMessageobj.HomeAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Address) ? "" : mapiContact.PhysicalAddresses.HomeAddress.Address;
                            NewMessageobj.HomeAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.City) ? "" : mapiContact.PhysicalAddresses.HomeAddress.City;
                            NewMessageobj.HomeAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Country) ? "" : mapiContact.PhysicalAddresses.HomeAddress.Country;
                            NewMessageobj.HomeAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.CountryCode) ? "" : mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                            NewMessageobj.HomeAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.PostalCode) ? "" : mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                            NewMessageobj.HomeAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox) ? "" : mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                            NewMessageobj.HomeAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince) ? "" : mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                            NewMessageobj.HomeAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.HomeAddress.Street) ? "" : mapiContact.PhysicalAddresses.HomeAddress.Street;
                        }
                        if (mapiContact.PhysicalAddresses.OtherAddress != null)
                        {
                            NewMessageobj.OtherAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Address) ? "" : mapiContact.PhysicalAddresses.OtherAddress.Address;
                            NewMessageobj.OtherAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.City) ? "" : mapiContact.PhysicalAddresses.OtherAddress.City;
                            NewMessageobj.OtherAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Country) ? "" : mapiContact.PhysicalAddresses.OtherAddress.Country;
                            NewMessageobj.OtherAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.CountryCode) ? "" : mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                            NewMessageobj.OtherAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.PostalCode) ? "" : mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                            NewMessageobj.OtherAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox) ? "" : mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                            NewMessageobj.OtherAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince) ? "" : mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                            NewMessageobj.OtherAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.OtherAddress.Street) ? "" : mapiContact.PhysicalAddresses.OtherAddress.Street;
                        }
                        if (mapiContact.PhysicalAddresses.WorkAddress != null)
                        {
                            NewMessageobj.WorkAddress_Address = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Address) ? "" : mapiContact.PhysicalAddresses.WorkAddress.Address;
                            NewMessageobj.WorkAddress_City = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.City) ? "" : mapiContact.PhysicalAddresses.WorkAddress.City;
                            NewMessageobj.WorkAddress_Country = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Country) ? "" : mapiContact.PhysicalAddresses.WorkAddress.Country;
                            NewMessageobj.WorkAddress_CountryCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.CountryCode) ? "" : mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                            NewMessageobj.WorkAddress_PostalCode = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.PostalCode) ? "" : mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                            NewMessageobj.WorkAddress_PostOfficeBox = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox) ? "" : mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                            NewMessageobj.WorkAddress_StateOrProvince = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince) ? "" : mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                            NewMessageobj.WorkAddress_Street = string.IsNullOrEmpty(mapiContact.PhysicalAddresses.WorkAddress.Street) ? "" : mapiContact.PhysicalAddresses.WorkAddress.Street;
                        }
                    }
                    // Each of the six electronic address slots (Email1 to Email3, HomeFax,
                    // BusinessFax, PrimaryFax) maps to four columns named slot_field. Each slot is
                    // skipped when it is null.
                    if (mapiContact.ElectronicAddresses != null)
                    {
                        // The null-conditional covers a missing default address. IsNullOrEmpty
                        // then sees null and the column gets "", so the right-hand access is
                        // reached only when the address exists.
                        NewMessageobj.DefaultEmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.DefaultEmailAddress?.EmailAddress) ? "" : mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress;
                        if (mapiContact.ElectronicAddresses.Email1 != null)
                        {
                            NewMessageobj.Email1_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.DisplayName) ? "" : mapiContact.ElectronicAddresses.Email1.DisplayName;
                            NewMessageobj.Email1_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.EmailAddress) ? "" : mapiContact.ElectronicAddresses.Email1.EmailAddress;
                            NewMessageobj.Email1_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.FaxNumber) ? "" : mapiContact.ElectronicAddresses.Email1.FaxNumber;
                            NewMessageobj.Email1_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email1.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.Email1.OriginalDisplayName;
                        }
                        if (mapiContact.ElectronicAddresses.Email2 != null)
                        {
                            NewMessageobj.Email2_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.DisplayName) ? "" : mapiContact.ElectronicAddresses.Email2.DisplayName;
                            NewMessageobj.Email2_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.EmailAddress) ? "" : mapiContact.ElectronicAddresses.Email2.EmailAddress;
                            NewMessageobj.Email2_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.FaxNumber) ? "" : mapiContact.ElectronicAddresses.Email2.FaxNumber;
                            NewMessageobj.Email2_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email2.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.Email2.OriginalDisplayName;
                        }
                        if (mapiContact.ElectronicAddresses.Email3 != null)
                        {
                            NewMessageobj.Email3_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.DisplayName) ? "" : mapiContact.ElectronicAddresses.Email3.DisplayName;
                            NewMessageobj.Email3_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.EmailAddress) ? "" : mapiContact.ElectronicAddresses.Email3.EmailAddress;
                            NewMessageobj.Email3_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.FaxNumber) ? "" : mapiContact.ElectronicAddresses.Email3.FaxNumber;
                            NewMessageobj.Email3_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.Email3.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.Email3.OriginalDisplayName;
                        }
                        if (mapiContact.ElectronicAddresses.HomeFax != null)
                        {
                            NewMessageobj.HomeFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.DisplayName) ? "" : mapiContact.ElectronicAddresses.HomeFax.DisplayName;
                            NewMessageobj.HomeFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.EmailAddress) ? "" : mapiContact.ElectronicAddresses.HomeFax.EmailAddress;
                            NewMessageobj.HomeFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.FaxNumber) ? "" : mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                            NewMessageobj.HomeFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.HomeFax.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.HomeFax.OriginalDisplayName;
                        }
                        if (mapiContact.ElectronicAddresses.BusinessFax != null)
                        {
                            NewMessageobj.BusinessFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.DisplayName) ? "" : mapiContact.ElectronicAddresses.BusinessFax.DisplayName;
                            NewMessageobj.BusinessFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.EmailAddress) ? "" : mapiContact.ElectronicAddresses.BusinessFax.EmailAddress;
                            NewMessageobj.BusinessFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.FaxNumber) ? "" : mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                            NewMessageobj.BusinessFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.BusinessFax.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.BusinessFax.OriginalDisplayName;
                        }
                        if (mapiContact.ElectronicAddresses.PrimaryFax != null)
                        {
                            NewMessageobj.PrimaryFax_DisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.DisplayName) ? "" : mapiContact.ElectronicAddresses.PrimaryFax.DisplayName;
                            NewMessageobj.PrimaryFax_EmailAddress = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.EmailAddress) ? "" : mapiContact.ElectronicAddresses.PrimaryFax.EmailAddress;
                            NewMessageobj.PrimaryFax_FaxNumber = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber) ? "" : mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber;
                            NewMessageobj.PrimaryFax_OriginalDisplayName = string.IsNullOrEmpty(mapiContact.ElectronicAddresses.PrimaryFax.OriginalDisplayName) ? "" : mapiContact.ElectronicAddresses.PrimaryFax.OriginalDisplayName;
                        }
                    }
                    if (mapiContact.PersonalInfo != null)
                    {
                        NewMessageobj.Account = string.IsNullOrEmpty(mapiContact.PersonalInfo.Account) ? "" : mapiContact.PersonalInfo.Account;
                        NewMessageobj.BusinessHomePage = string.IsNullOrEmpty(mapiContact.PersonalInfo.BusinessHomePage) ? "" : mapiContact.PersonalInfo.BusinessHomePage;
                        // Only the first entry of Children is written, and any further entries are
                        // not exported.
                        if (mapiContact.PersonalInfo.Children != null) { NewMessageobj.Children = string.IsNullOrEmpty(mapiContact.PersonalInfo.Children[0]) ? "" : mapiContact.PersonalInfo.Children[0]; }
                        NewMessageobj.ComputerNetworkName = string.IsNullOrEmpty(mapiContact.PersonalInfo.ComputerNetworkName) ? "" : mapiContact.PersonalInfo.ComputerNetworkName;
                        NewMessageobj.CustomerId = string.IsNullOrEmpty(mapiContact.PersonalInfo.CustomerId) ? "" : mapiContact.PersonalInfo.CustomerId;
                        NewMessageobj.FreeBusyLocation = string.IsNullOrEmpty(mapiContact.PersonalInfo.FreeBusyLocation) ? "" : mapiContact.PersonalInfo.FreeBusyLocation;
                        NewMessageobj.FtpSite = string.IsNullOrEmpty(mapiContact.PersonalInfo.FtpSite) ? "" : mapiContact.PersonalInfo.FtpSite;
                        NewMessageobj.GovernmentIdNumber = string.IsNullOrEmpty(mapiContact.PersonalInfo.GovernmentIdNumber) ? "" : mapiContact.PersonalInfo.GovernmentIdNumber;
                        NewMessageobj.Hobbies = string.IsNullOrEmpty(mapiContact.PersonalInfo.Hobbies) ? "" : mapiContact.PersonalInfo.Hobbies;
                        NewMessageobj.Html = string.IsNullOrEmpty(mapiContact.PersonalInfo.Html) ? "" : mapiContact.PersonalInfo.Html;
                        NewMessageobj.InstantMessagingAddress = string.IsNullOrEmpty(mapiContact.PersonalInfo.InstantMessagingAddress) ? "" : mapiContact.PersonalInfo.InstantMessagingAddress;
                        NewMessageobj.Language = string.IsNullOrEmpty(mapiContact.PersonalInfo.Language) ? "" : mapiContact.PersonalInfo.Language;
                        NewMessageobj.Location = string.IsNullOrEmpty(mapiContact.PersonalInfo.Location) ? "" : mapiContact.PersonalInfo.Location;
                        NewMessageobj.Notes = string.IsNullOrEmpty(mapiContact.PersonalInfo.Notes) ? "" : mapiContact.PersonalInfo.Notes;
                        NewMessageobj.OrganizationalIdNumber = string.IsNullOrEmpty(mapiContact.PersonalInfo.OrganizationalIdNumber) ? "" : mapiContact.PersonalInfo.OrganizationalIdNumber;
                        NewMessageobj.ReferredByName = string.IsNullOrEmpty(mapiContact.PersonalInfo.ReferredByName) ? "" : mapiContact.PersonalInfo.ReferredByName;
                        NewMessageobj.PersonalHomePage = string.IsNullOrEmpty(mapiContact.PersonalInfo.PersonalHomePage) ? "" : mapiContact.PersonalInfo.PersonalHomePage;
                        NewMessageobj.SpouseName = string.IsNullOrEmpty(mapiContact.PersonalInfo.SpouseName) ? "" : mapiContact.PersonalInfo.SpouseName;
                    }
                    // Birthday and wedding anniversary use the same rule as the task and calendar
                    // dates: year 1 gives "", and any other date is written with DateTime.ToString
                    // in the current culture.
                    if (mapiContact.Events.Birthday.Year != 1) { NewMessageobj.Birthday = mapiContact.Events.Birthday.ToString(); } else { NewMessageobj.Birthday = ""; }
                    if (mapiContact.Events.WeddingAnniversary.Year != 1) { NewMessageobj.WeddingAnniversary = mapiContact.Events.WeddingAnniversary.ToString(); } else { NewMessageobj.WeddingAnniversary = ""; }
                    // Seventeen telephone fields are copied one to one, each null or empty value
                    // becoming "".
                    if (mapiContact.Telephones != null)
                    {
                        NewMessageobj.AssistantTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.AssistantTelephoneNumber) ? "" : mapiContact.Telephones.AssistantTelephoneNumber;
                        NewMessageobj.Business2TelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.Business2TelephoneNumber) ? "" : mapiContact.Telephones.Business2TelephoneNumber;
                        NewMessageobj.BusinessTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.BusinessTelephoneNumber) ? "" : mapiContact.Telephones.BusinessTelephoneNumber;
                        NewMessageobj.CallbackTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CallbackTelephoneNumber) ? "" : mapiContact.Telephones.CallbackTelephoneNumber;
                        NewMessageobj.CarTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CarTelephoneNumber) ? "" : mapiContact.Telephones.CarTelephoneNumber;
                        NewMessageobj.CompanyMainTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.CompanyMainTelephoneNumber) ? "" : mapiContact.Telephones.CompanyMainTelephoneNumber;
                        NewMessageobj.DefaultTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.DefaultTelephoneNumber) ? "" : mapiContact.Telephones.DefaultTelephoneNumber;
                        NewMessageobj.Home2TelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.Home2TelephoneNumber) ? "" : mapiContact.Telephones.Home2TelephoneNumber;
                        NewMessageobj.HomeTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.HomeTelephoneNumber) ? "" : mapiContact.Telephones.HomeTelephoneNumber;
                        NewMessageobj.IsdnNumber = string.IsNullOrEmpty(mapiContact.Telephones.IsdnNumber) ? "" : mapiContact.Telephones.IsdnNumber;
                        NewMessageobj.MobileTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.MobileTelephoneNumber) ? "" : mapiContact.Telephones.MobileTelephoneNumber;
                        NewMessageobj.OtherTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.OtherTelephoneNumber) ? "" : mapiContact.Telephones.OtherTelephoneNumber;
                        NewMessageobj.PagerTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.PagerTelephoneNumber) ? "" : mapiContact.Telephones.PagerTelephoneNumber;
                        NewMessageobj.PrimaryTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.PrimaryTelephoneNumber) ? "" : mapiContact.Telephones.PrimaryTelephoneNumber;
                        NewMessageobj.RadioTelephoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.RadioTelephoneNumber) ? "" : mapiContact.Telephones.RadioTelephoneNumber;
                        NewMessageobj.TelexNumber = string.IsNullOrEmpty(mapiContact.Telephones.TelexNumber) ? "" : mapiContact.Telephones.TelexNumber;
                        NewMessageobj.TtyTddPhoneNumber = string.IsNullOrEmpty(mapiContact.Telephones.TtyTddPhoneNumber) ? "" : mapiContact.Telephones.TtyTddPhoneNumber;
                    }
                    NewMessageobj.Subject = string.IsNullOrEmpty(mapiContact.Subject) ? "" : mapiContact.Subject;
                    // Same write, end-of-row and flush sequence as the other record writers, here
                    // on the contact CSV.
                    _csvContactWriter.WriteRecord(NewMessageobj);
                    _csvContactWriter.NextRecord();
                    _csvContactWriter.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes a first row of column names to each file. It writes a record object whose
        /// properties hold their own names, because WriteRecord writes values only and adds no
        /// header row. It must follow CSVOpen and come before any item rows. The files are handled
        /// in the order mail, contact, calendar, task, and a failure skips the rest and returns
        /// false.
        /// </summary>
        public bool WriteCSVHeader()
        {
            try
            {
                // Header and data rows line up because both come from the same record type, and
                // that type's member order decides the column order in the file, not the order of
                // this initializer. Any property left unset here is written as an empty header
                // cell.
                _mapiMailItems MessageobjMail = new _mapiMailItems() { SrNo = "SrNo", From = "From", FromAddres = "FromAddres", SubjectPrefix = "SubjectPrefix", Subject = "Subject", To = "To", Cc = "Cc", Bcc = "Bcc", Date = "Date", TXTBody = "TXTBody", HTMLBody = "HTMLBody" };
                _csvMailWriter.WriteRecord(MessageobjMail);
                _csvMailWriter.NextRecord();
                _csvMailWriter.Flush();

                // The contact header sets every contact column, including several that
                // WriteContactRecord does not assign.
                _mapiContactItems MessageobjContact = new _mapiContactItems() { SrNo = "SrNo", ShortName = "ShortName", DisplayName = "DisplayName", FileUnder = "FileUnder", GivenName = "GivenName", Initials = "Initials", MiddleName = "MiddleName", Nickname = "Nickname", Surname = "Surname", CompanyName = "CompanyName", Assistant = "Assistant", DepartmentName = "DepartmentName", ManagerName = "ManagerName", OfficeLocation = "OfficeLocation", Profession = "Profession", Title = "Title", HomeAddress_Address = "HomeAddress_Address", HomeAddress_City = "HomeAddress_City", HomeAddress_Country = "HomeAddress_Country", HomeAddress_CountryCode = "HomeAddress_CountryCode", HomeAddress_PostalCode = "HomeAddress_PostalCode", HomeAddress_PostOfficeBox = "HomeAddress_PostOfficeBox", HomeAddress_StateOrProvince = "HomeAddress_StateOrProvince", HomeAddress_Street = "HomeAddress_Street", OtherAddress_Address = "OtherAddress_Address", OtherAddress_City = "OtherAddress_City", OtherAddress_Country = "OtherAddress_Country", OtherAddress_CountryCode = "OtherAddress_CountryCode", OtherAddress_PostalCode = "OtherAddress_PostalCode", OtherAddress_PostOfficeBox = "OtherAddress_PostOfficeBox", OtherAddress_StateOrProvince = "OtherAddress_StateOrProvince", OtherAddress_Street = "OtherAddress_Street", WorkAddress_Address = "WorkAddress_Address", WorkAddress_City = "WorkAddress_City", WorkAddress_Country = "WorkAddress_Country", WorkAddress_CountryCode = "WorkAddress_CountryCode", WorkAddress_PostalCode = "WorkAddress_PostalCode", WorkAddress_PostOfficeBox = "WorkAddress_PostOfficeBox", WorkAddress_StateOrProvince = "WorkAddress_StateOrProvince", WorkAddress_Street = "WorkAddress_Street", DefaultEmailAddress = "DefaultEmailAddress", Email1_DisplayName = "Email1_DisplayName", Email1_EmailAddress = "Email1_EmailAddress", Email1_FaxNumber = "Email1_FaxNumber", Email1_OriginalDisplayName = "Email1_OriginalDisplayName", Email2_DisplayName = "Email2_DisplayName", Email2_EmailAddress = "Email2_EmailAddress", Email2_FaxNumber = "Email2_FaxNumber", Email2_OriginalDisplayName = "Email2_OriginalDisplayName", Email3_DisplayName = "Email3_DisplayName", Email3_EmailAddress = "Email3_EmailAddress", Email3_FaxNumber = "Email3_FaxNumber", Email3_OriginalDisplayName = "Email3_OriginalDisplayName", HomeFax_DisplayName = "HomeFax_DisplayName", HomeFax_EmailAddress = "HomeFax_EmailAddress", HomeFax_FaxNumber = "HomeFax_FaxNumber", HomeFax_OriginalDisplayName = "HomeFax_OriginalDisplayName", BusinessFax_DisplayName = "BusinessFax_DisplayName", BusinessFax_EmailAddress = "BusinessFax_EmailAddress", BusinessFax_FaxNumber = "BusinessFax_FaxNumber", BusinessFax_OriginalDisplayName = "BusinessFax_OriginalDisplayName", PrimaryFax_DisplayName = "PrimaryFax_DisplayName", PrimaryFax_EmailAddress = "PrimaryFax_EmailAddress", PrimaryFax_FaxNumber = "PrimaryFax_FaxNumber", PrimaryFax_OriginalDisplayName = "PrimaryFax_OriginalDisplayName", Account = "Account", BusinessHomePage = "BusinessHomePage", Children = "Children", ComputerNetworkName = "ComputerNetworkName", CustomerId = "CustomerId", FreeBusyLocation = "FreeBusyLocation", FtpSite = "FtpSite", Gender = "Gender", GovernmentIdNumber = "GovernmentIdNumber", Hobbies = "Hobbies", Html = "Html", InstantMessagingAddress = "InstantMessagingAddress", Language = "Language", Location = "Location", Notes = "Notes", OrganizationalIdNumber = "OrganizationalIdNumber", ReferredByName = "ReferredByName", PersonalHomePage = "PersonalHomePage", SpouseName = "SpouseName", Birthday = "Birthday", WeddingAnniversary = "WeddingAnniversary", AssistantTelephoneNumber = "AssistantTelephoneNumber", Business2TelephoneNumber = "Business2TelephoneNumber", BusinessTelephoneNumber = "BusinessTelephoneNumber", CallbackTelephoneNumber = "CallbackTelephoneNumber", CarTelephoneNumber = "CarTelephoneNumber", CompanyMainTelephoneNumber = "CompanyMainTelephoneNumber", DefaultTelephoneNumber = "DefaultTelephoneNumber", Home2TelephoneNumber = "Home2TelephoneNumber", HomeTelephoneNumber = "HomeTelephoneNumber", IsdnNumber = "IsdnNumber", MobileTelephoneNumber = "MobileTelephoneNumber", OtherTelephoneNumber = "OtherTelephoneNumber", PagerTelephoneNumber = "PagerTelephoneNumber", PrimaryTelephoneNumber = "PrimaryTelephoneNumber", RadioTelephoneNumber = "RadioTelephoneNumber", TelexNumber = "TelexNumber", TtyTddPhoneNumber = "TtyTddPhoneNumber", UseAutocomplete = "UseAutocomplete", Subject = "Subject", To = "To", Cc = "Cc", Bcc = "Bcc", TXTBody = "TXTBody", HTMLBody = "HTMLBody" };
                _csvContactWriter.WriteRecord(MessageobjContact);
                _csvContactWriter.NextRecord();
                _csvContactWriter.Flush();

                // The calendar header names the date, recurrence, attendee and time zone columns
                // that WriteCalendarRecord fills.
                _mapiCalendarItems MessageobjCalendar = new _mapiCalendarItems() { SrNo = "SrNo", From = "From", FromAddres = "FromAddres", SubjectPrefix = "SubjectPrefix", Subject = "Subject", StartDate = "StartDate", EndDate = "EndDate", Attendees = "Attendees", Billing = "Billing", Categories = "Categories", Recurrence_ClipStart = "Recurrence_ClipStart", Recurrence_ClipEnd = "Recurrence_ClipEnd", Mileage = "Mileage", Location = "Location", KeyWords = "KeyWords", Companies = "Companies", StartDateTimeZone = "StartDateTimeZone", EndDateTimeZone = "EndDateTimeZone", To = "To", Cc = "Cc", Bcc = "Bcc", Date = "Date", TXTBody = "TXTBody", HTMLBody = "HTMLBody" };
                _csv_CalendarWriter.WriteRecord(MessageobjCalendar);
                _csv_CalendarWriter.NextRecord();
                _csv_CalendarWriter.Flush();

                // The task header names StartDate, DueDate, Billing and Mileage along with the
                // common columns.
                _mapiTaskItems MessageobjTask = new _mapiTaskItems() { SrNo = "SrNo", From = "From", FromAddres = "FromAddres", SubjectPrefix = "SubjectPrefix", Subject = "Subject", StartDate = "StartDate", DueDate = "DueDate", Billing = "Billing", Mileage = "Mileage", To = "To", Cc = "Cc", Bcc = "Bcc", Date = "Date", TXTBody = "TXTBody", HTMLBody = "HTMLBody" };
                _csv_TaskWriter.WriteRecord(MessageobjTask);
                _csv_TaskWriter.NextRecord();
                _csv_TaskWriter.Flush();

                // Reached only when all four header rows were written and flushed.
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Creates folderPath if it is missing, builds the four file paths from foldername, resets
        /// the item flags, and opens a UTF-8 StreamWriter plus a CsvWriter for each file. An
        /// existing file with the same name is overwritten. The method returns false on any
        /// failure, and writers created before the failing step stay in their fields.
        /// </summary>
        public bool CSVOpen(string foldername)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                // For foldername Inbox, the files are Inbox- mail.csv, Inbox - contact.csv, Inbox
                // - calendar.csv and Inbox - task.csv inside folderPath.
                CsvMailFile = PathCombine(folderPath, foldername + "- mail.csv");
                CsvContactFile = PathCombine(folderPath, foldername + " - contact.csv");
                CsvCalendarFile = PathCombine(folderPath, foldername + " - calendar.csv");
                CsvTaskFile = PathCombine(folderPath, foldername + " - task.csv");
                // The flags are cleared here, so CSVClose keeps only the files for kinds written
                // since this call.
                mail_item = false;
                cantact_item = false;
                calendar_item = false;
                task_item = false;
                // The invariant culture fixes how CsvHelper formats non-string values. Because
                // ShouldQuote always returns true, every field is wrapped in double quotes with
                // inner quotes doubled, so commas and line breaks in bodies stay inside one field.
                // All four writers share this one configuration object.
                var csvConfiguration = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
                {
                    Delimiter = ",",
                    ShouldQuote = args => { return true; },
                };
                // Passing false for append truncates any existing file. Encoding.UTF8 makes each
                // StreamWriter write a byte order mark at the start of its file.
                writerMailStream = new StreamWriter(CsvMailFile, false, Encoding.UTF8);
                writerContactStream = new StreamWriter(CsvContactFile, false, Encoding.UTF8);
                writerCalendarStream = new StreamWriter(CsvCalendarFile, false, Encoding.UTF8);
                writerTaskStream = new StreamWriter(CsvTaskFile, false, Encoding.UTF8);
                // The third argument is leaveOpen false, so disposing a CsvWriter also disposes
                // the StreamWriter it wraps.
                _csvMailWriter = new CsvWriter(writerMailStream, csvConfiguration, false);
                _csvContactWriter = new CsvWriter(writerContactStream, csvConfiguration, false);
                _csv_CalendarWriter = new CsvWriter(writerCalendarStream, csvConfiguration, false);
                _csv_TaskWriter = new CsvWriter(writerTaskStream, csvConfiguration, false);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Disposes the four CsvWriters, which flush and close their StreamWriters, then calls
        /// Close on the StreamWriters and deletes each file whose kind never received an item. If
        /// any step throws, the method returns false and skips the remaining steps, including all
        /// deletions. It must follow CSVOpen, because before that the writers are null and the
        /// first Dispose throws.
        /// </summary>
        public bool CSVClose()
        {
            try
            {
                _csvMailWriter.Dispose();
                _csvContactWriter.Dispose();
                _csv_CalendarWriter.Dispose();
                _csv_TaskWriter.Dispose();
                // These calls act on writers that the Dispose calls above already closed, since
                // leaveOpen was false, so closing them again has no further effect.
                writerMailStream.Close();
                writerContactStream.Close();
                writerCalendarStream.Close();
                writerTaskStream.Close();
                // Deletion happens only after every writer is closed, because an open StreamWriter
                // keeps its file in use and File.Delete would fail. Example: a run that wrote only
                // mails and contacts keeps those two files and deletes the calendar and task
                // files, which hold at most their header rows.
                if (mail_item == false)
                {
                    if (File.Exists(CsvMailFile)) { File.Delete(CsvMailFile); }
                }
                if (cantact_item == false)
                {
                    if (File.Exists(CsvContactFile)) { File.Delete(CsvContactFile); }
                }
                if (calendar_item == false)
                {
                    if (File.Exists(CsvCalendarFile)) { File.Delete(CsvCalendarFile); }
                }
                if (task_item == false)
                {
                    if (File.Exists(CsvTaskFile)) { File.Delete(CsvTaskFile); }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
