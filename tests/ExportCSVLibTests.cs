/*
 * Tests ExportCSVLib by building MAPI items, writing them through its CSV writers into a throwaway
 * temp folder, and reading the files back with CsvHelper to check column values. xUnit creates a
 * new instance for each test. The constructor points the exporter at the test's folder, and
 * Dispose closes the files and removes the folder tree. The tests expect calls in this order:
 * CSVOpen, then WriteCSVHeader, then the Write*Record calls, then CSVClose. Each item kind goes to
 * its own file, and CSVClose deletes any file that received no item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Aspose.Email.Mapi;
using CsvHelper;
using Xunit;

namespace vMailVCFConverter.Tests
{
    public class ExportCSVLibTests : IDisposable
    {
        /// <summary>
        /// A GUID directory with an "out" subfolder beneath it. The "N" format gives 32 hex digits
        /// with no hyphens, so parallel or repeated runs never share files. Nothing creates this
        /// path until CSVOpen runs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "exportcsv-" + Guid.NewGuid().ToString("N"), "out");
        private readonly ExportCSVLib export = new ExportCSVLib();

        public ExportCSVLibTests()
        {
            // This must be set before CSVOpen so that the four CSV paths are built under the temp
            // folder.
            export.folderPath = folder;
        }

        public void Dispose()
        {
            // Closing first releases the file handles. Otherwise the recursive delete below could
            // fail on files the exporter still holds open.
            export.CSVClose();
            // The check looks at the "out" folder but deletes its GUID parent, which removes the
            // whole tree. When CSVOpen never ran, neither directory exists and nothing is deleted.
            if (Directory.Exists(folder)) { Directory.Delete(Path.GetDirectoryName(folder), true); }
        }

        private void OpenWithHeader()
        {
            // The set name "Set" is the prefix of every file name asserted in the tests.
            Assert.True(export.CSVOpen("Set"));
            Assert.True(export.WriteCSVHeader());
        }

        // Reads a CSV file (while ExportCSVLib may still hold it open) as rows keyed by the header row's names.
        private static List<Dictionary<string, string>> ReadRows(string path)
        {
            var rows = new List<Dictionary<string, string>>();
            // FileShare.ReadWrite lets this read share the file with the exporter's writer, which
            // may still be open. Without it, opening would fail with a sharing violation.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var csv = new CsvReader(new StreamReader(stream), CultureInfo.InvariantCulture))
            {
                // The first Read plus ReadHeader take the header row as column names. Each later
                // Read yields one data row, so a file holding only a header gives an empty list.
                csv.Read();
                csv.ReadHeader();
                while (csv.Read())
                {
                    var row = new Dictionary<string, string>();
                    foreach (string name in csv.HeaderRecord) { row[name] = csv.GetField(name); }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static MapiRecipient Recipient(string name, MapiRecipientType type)
        {
            return new MapiRecipient { DisplayName = name, EmailAddress = name.ToLower() + "@example.com", RecipientType = type };
        }

        [Fact]
        public void CSVOpenCreatesTheFolderAndFourFilesWithTheirHeaderRows()
        {
            OpenWithHeader();

            // The mail file name has no space before its hyphen, while the other three do. The
            // assertions pin both forms exactly.
            Assert.Equal(Path.Combine(folder, "Set- mail.csv"), export.CsvMailFile);
            Assert.Equal(Path.Combine(folder, "Set - contact.csv"), export.CsvContactFile);
            Assert.Equal(Path.Combine(folder, "Set - calendar.csv"), export.CsvCalendarFile);
            Assert.Equal(Path.Combine(folder, "Set - task.csv"), export.CsvTaskFile);
            using (var stream = new FileStream(export.CsvMailFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The raw first line is read instead of using ReadRows, so the test checks the
                // exact column order, the quoting of every header field and the spelling
                // "FromAddres".
                Assert.Equal("\"SrNo\",\"From\",\"FromAddres\",\"SubjectPrefix\",\"Subject\",\"To\",\"Cc\",\"Bcc\",\"Date\",\"TXTBody\",\"HTMLBody\"", new StreamReader(stream).ReadLine());
            }
            // An empty result shows that each file exists with its header row and no data rows
            // yet.
            Assert.Empty(ReadRows(export.CsvContactFile));
            Assert.Empty(ReadRows(export.CsvCalendarFile));
            Assert.Empty(ReadRows(export.CsvTaskFile));
        }

        [Fact]
        public void WriteMailRecordWritesNumberedRowsWithRecipientsByTypeAndTheRtfTextWhenThereIsNoTextBody()
        {
            OpenWithHeader();
            // The Kind is Unspecified, and the Date cell is expected to match this value's
            // ToString in the current culture.
            var delivered = new DateTime(2026, 12, 1, 9, 30, 0);
            var first = new MapiMessage { SenderName = "Ann", SenderSmtpAddress = "ann@example.com", Subject = "Plan", SubjectPrefix = "RE: ", DeliveryTime = delivered, Body = "Text body", BodyHtml = "<p>Html body</p>" };
            first.Recipients.Add(Recipient("Bob", MapiRecipientType.MAPI_TO));
            first.Recipients.Add(Recipient("Cid", MapiRecipientType.MAPI_TO));
            first.Recipients.Add(Recipient("Dee", MapiRecipientType.MAPI_CC));
            first.Recipients.Add(Recipient("Eve", MapiRecipientType.MAPI_BCC));
            // This message has no Body, so its TXTBody is expected to come from the RTF text. Trim
            // allows for whitespace added during extraction.
            var second = new MapiMessage { Subject = "Rtf only", BodyRtf = @"{\rtf1\ansi Hello from RTF.}" };

            // The zero-based index becomes SrNo: 0 gives M_0001 and 1 gives M_0002, which is the
            // index plus one padded to four digits.
            Assert.True(export.WriteMailRecord(first, 0));
            Assert.True(export.WriteMailRecord(second, 1));

            var rows = ReadRows(export.CsvMailFile);
            Assert.Equal(2, rows.Count);
            Assert.Equal("M_0001", rows[0]["SrNo"]);
            Assert.Equal("Ann", rows[0]["From"]);
            Assert.Equal("ann@example.com", rows[0]["FromAddres"]);
            Assert.Equal("Plan", rows[0]["Subject"]);
            Assert.Equal("RE: ", rows[0]["SubjectPrefix"]);
            Assert.Equal("Bob<bob@example.com>,Cid<cid@example.com>,", rows[0]["To"]);
            Assert.Equal("Dee<dee@example.com>,", rows[0]["Cc"]);
            Assert.Equal("Eve<eve@example.com>,", rows[0]["Bcc"]);
            Assert.Equal(delivered.ToString(), rows[0]["Date"]);
            Assert.Equal("Text body", rows[0]["TXTBody"]);
            Assert.Equal("<p>Html body</p>", rows[0]["HTMLBody"]);
            Assert.Equal("M_0002", rows[1]["SrNo"]);
            Assert.Equal("Hello from RTF.", rows[1]["TXTBody"].Trim());
        }

        [Fact]
        public void WriteContactRecordWritesTheContactsGroupsAndEmptyUnsetDates()
        {
            OpenWithHeader();
            var birthday = new DateTime(1990, 5, 17);
            var contact = new MapiContact
            {
                Subject = "Bob Smith",
                NameInfo = new MapiContactNameInfo { GivenName = "Bob", Surname = "Smith", Nickname = "Bobby", DisplayName = "Bob Smith" },
                ProfessionalInfo = new MapiContactProfessionalInfo { CompanyName = "Acme", Title = "Engineer" },
                PhysicalAddresses = new MapiContactPhysicalAddresses { WorkAddress = new MapiContactPhysicalAddress { City = "Springfield", Street = "1 Main St" } },
                ElectronicAddresses = new MapiContactElectronicAddresses { Email1 = new MapiContactElectronicAddress { DisplayName = "Bob", EmailAddress = "bob@example.com" }, BusinessFax = new MapiContactElectronicAddress { FaxNumber = "555-0101" } },
                PersonalInfo = new MapiContactPersonalInfo { Children = new[] { "Tim", "Sue" }, Hobbies = "Chess" },
                Events = new MapiContactEvents { Birthday = birthday },
                Telephones = new MapiContactTelephones { MobileTelephoneNumber = "555-0100" },
            };

            Assert.True(export.WriteContactRecord(contact, 0));

            var row = Assert.Single(ReadRows(export.CsvContactFile));
            Assert.Equal("CON_0001", row["SrNo"]);
            // ShortName is expected to come from NameInfo.Nickname.
            Assert.Equal("Bobby", row["ShortName"]);
            Assert.Equal("Bob", row["GivenName"]);
            Assert.Equal("Smith", row["Surname"]);
            Assert.Equal("Acme", row["CompanyName"]);
            Assert.Equal("Engineer", row["Title"]);
            Assert.Equal("Springfield", row["WorkAddress_City"]);
            Assert.Equal("1 Main St", row["WorkAddress_Street"]);
            // HomeAddress was never set, so its columns are expected to be empty rather than
            // causing a failure.
            Assert.Equal("", row["HomeAddress_City"]);
            // In the stub, DefaultEmailAddress is Email1 ?? Email2 ?? Email3. Here that resolves
            // to Email1.
            Assert.Equal("bob@example.com", row["DefaultEmailAddress"]);
            Assert.Equal("bob@example.com", row["Email1_EmailAddress"]);
            Assert.Equal("555-0101", row["BusinessFax_FaxNumber"]);
            // Two children are set, but only the first, "Tim", is expected in the Children column.
            Assert.Equal("Tim", row["Children"]);
            Assert.Equal("Chess", row["Hobbies"]);
            Assert.Equal(birthday.ToString(), row["Birthday"]);
            // An unset DateTime is default(DateTime), and it is expected to appear as an empty
            // cell rather than a formatted date.
            Assert.Equal("", row["WeddingAnniversary"]);
            Assert.Equal("555-0100", row["MobileTelephoneNumber"]);
            Assert.Equal("Bob Smith", row["Subject"]);

            // Electronic addresses with no email set: the contact is still written, with an empty default address.
            var faxOnly = new MapiContact { Subject = "Fax Only", ElectronicAddresses = new MapiContactElectronicAddresses { HomeFax = new MapiContactElectronicAddress { FaxNumber = "555-0102" } } };
            Assert.True(export.WriteContactRecord(faxOnly, 1));
            // Index 1 selects the second data row, which belongs to faxOnly.
            row = ReadRows(export.CsvContactFile)[1];
            Assert.Equal("", row["DefaultEmailAddress"]);
            Assert.Equal("555-0102", row["HomeFax_FaxNumber"]);
        }

        [Fact]
        public void WriteCalendarRecordWritesDatesAttendeesListsTimeZonesAndRecurrence()
        {
            OpenWithHeader();
            var start = new DateTime(2026, 12, 14, 10, 0, 0);
            var end = start.AddHours(1);
            // The id is "Test" and the display name is "Test Standard Time". TimeZoneInfo.ToString
            // returns the display name, so that is the value the rows expect.
            var zone = TimeZoneInfo.CreateCustomTimeZone("Test", TimeSpan.FromHours(1), "Test Standard Time", "Test Standard Time");
            var calendar = new MapiCalendar
            {
                Subject = "Review", StartDate = start, EndDate = end, Location = "Room 1",
                Attendees = new MapiCalendarAttendees(), Categories = new[] { "Work", "Q4" }, Companies = new[] { "Acme" },
                StartDateTimeZone = zone, EndDateTimeZone = zone,
                Recurrence = new MapiCalendarRecurrence { ClipStart = start, ClipEnd = new DateTime(2027, 1, 31) },
            };
            calendar.Attendees.AppointmentRecipients.Add(Recipient("Bob", MapiRecipientType.MAPI_TO));
            calendar.Attendees.AppointmentRecipients.Add(Recipient("Dee", MapiRecipientType.MAPI_CC));

            Assert.True(export.WriteCalendarRecord(calendar, 0));

            var row = Assert.Single(ReadRows(export.CsvCalendarFile));
            Assert.Equal("CAL_0001", row["SrNo"]);
            Assert.Equal(start.ToString(), row["StartDate"]);
            Assert.Equal(end.ToString(), row["EndDate"]);
            // Attendees are listed regardless of RecipientType, in order, each followed by a
            // comma, so the Cc recipient Dee appears here too.
            Assert.Equal("Bob<bob@example.com>,Dee<dee@example.com>,", row["Attendees"]);
            // String arrays are joined with a comma after every element: {"Work","Q4"} gives
            // "Work,Q4," and {"Acme"} gives "Acme,".
            Assert.Equal("Work,Q4,", row["Categories"]);
            Assert.Equal("Acme,", row["Companies"]);
            Assert.Equal("Test Standard Time", row["StartDateTimeZone"]);
            Assert.Equal("Test Standard Time", row["EndDateTimeZone"]);
            Assert.Equal(start.ToString(), row["Recurrence_ClipStart"]);
            Assert.Equal(new DateTime(2027, 1, 31).ToString(), row["Recurrence_ClipEnd"]);
            Assert.Equal("Room 1", row["Location"]);
            Assert.Equal("Review", row["Subject"]);
        }

        [Fact]
        public void WriteTaskRecordWritesDatesEmptyWhenUnsetBillingMileageAndSubject()
        {
            OpenWithHeader();
            var due = new DateTime(2026, 12, 20, 17, 0, 0);
            var task = new MapiTask { Subject = "Send report", DueDate = due, Billing = "Project X", Mileage = "12 km" };

            Assert.True(export.WriteTaskRecord(task, 0));

            var row = Assert.Single(ReadRows(export.CsvTaskFile));
            Assert.Equal("TASK_0001", row["SrNo"]);
            // StartDate was never set, so it is default(DateTime) and the cell is expected to be
            // empty.
            Assert.Equal("", row["StartDate"]);
            Assert.Equal(due.ToString(), row["DueDate"]);
            Assert.Equal("Project X", row["Billing"]);
            Assert.Equal("12 km", row["Mileage"]);
            Assert.Equal("Send report", row["Subject"]);
        }

        [Fact]
        public void CSVCloseClosesTheFilesAndDeletesEachKindThatGotNoItem()
        {
            OpenWithHeader();
            Assert.True(export.WriteTaskRecord(new MapiTask { Subject = "Kept" }, 0));

            Assert.True(export.CSVClose());

            // Opening with FileShare.None succeeds only when no other handle holds the file, and
            // otherwise throws IOException. This proves CSVClose released the task file, which is
            // kept because it received one item.
            File.Open(export.CsvTaskFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            // The mail, contact and calendar files received no item, so CSVClose is expected to
            // have deleted them.
            Assert.False(File.Exists(export.CsvMailFile));
            Assert.False(File.Exists(export.CsvContactFile));
            Assert.False(File.Exists(export.CsvCalendarFile));
        }

        [Fact]
        public void NullItemsWriteNothingAndTheirFilesAreGoneAfterClose()
        {
            OpenWithHeader();

            // A null item is expected to return true and write no row. It therefore does not count
            // as an item that keeps its file.
            Assert.True(export.WriteMailRecord(null, 0));
            Assert.True(export.WriteContactRecord(null, 0));
            Assert.True(export.WriteCalendarRecord(null, 0));
            Assert.True(export.WriteTaskRecord(null, 0));
            Assert.Empty(ReadRows(export.CsvMailFile));
            Assert.True(export.CSVClose());

            // All four files are gone because none received a row, even though each held a header
            // before the close.
            Assert.False(File.Exists(export.CsvMailFile));
            Assert.False(File.Exists(export.CsvContactFile));
            Assert.False(File.Exists(export.CsvCalendarFile));
            Assert.False(File.Exists(export.CsvTaskFile));
        }

        [Fact]
        public void WriteMailRecordBeforeCSVOpenReturnsFalse()
        {
            // CSVOpen never ran, so no file is open, the write is expected to fail with false, and
            // no folder is created.
            Assert.False(export.WriteMailRecord(new MapiMessage { Subject = "Too early" }, 0));
        }
    }
}
