/*
 * Builds one sample mail, contact, appointment and task in memory with the Aspose.Email MAPI types
 * and passes them through a single ExportCSVLib session. The session runs in a fixed order: set
 * folderPath, CSVOpen, WriteCSVHeader, one record write per item, then CSVClose. After the close,
 * the four Csv...File paths are read back from the same object.
 */
using System;
using System.IO;
using Aspose.Email.Mapi;

namespace vMailVCFConverter.Example
{
    // Exports one item of each kind into OUTDIR (the first argument) and prints the CSV files written.
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // With no command-line argument, the output folder defaults to csv-out.
            var export = new ExportCSVLib { folderPath = args.Length > 0 ? args[0] : "csv-out" };
            var mail = new MapiMessage { SenderName = "Ann Lee", SenderSmtpAddress = "ann@example.com", Subject = "Quarterly plan", DeliveryTime = new DateTime(2026, 12, 1, 9, 30, 0), BodyRtf = @"{\rtf1\ansi The plan is attached.}" };
            mail.Recipients.Add(new MapiRecipient { DisplayName = "Bob Smith", EmailAddress = "bob@example.com", RecipientType = MapiRecipientType.MAPI_TO });
            var contact = new MapiContact
            {
                NameInfo = new MapiContactNameInfo { GivenName = "Bob", Surname = "Smith", DisplayName = "Bob Smith" },
                ElectronicAddresses = new MapiContactElectronicAddresses { Email1 = new MapiContactElectronicAddress { DisplayName = "Bob Smith", EmailAddress = "bob@example.com" } },
                Telephones = new MapiContactTelephones { MobileTelephoneNumber = "555-0100" },
            };
            var calendar = new MapiCalendar { Subject = "Plan review", StartDate = new DateTime(2026, 12, 14, 10, 0, 0), EndDate = new DateTime(2026, 12, 14, 11, 0, 0), Location = "Room 1" };
            var task = new MapiTask { Subject = "Send the plan", DueDate = new DateTime(2026, 12, 20, 17, 0, 0) };

            // The && chain stops at the first step that returns false, so a failed open or header
            // write skips every record write after it.
            bool ok = export.CSVOpen("Example") && export.WriteCSVHeader()
                && export.WriteMailRecord(mail, 0) && export.WriteContactRecord(contact, 0)
                && export.WriteCalendarRecord(calendar, 0) && export.WriteTaskRecord(task, 0);
            // CSVClose is evaluated before ok, so it still runs after an earlier failure. The exit
            // code is 0 only when every step and the close returned true.
            ok = export.CSVClose() && ok;
            // Paths with no file on disk are skipped rather than printed.
            foreach (string file in new[] { export.CsvMailFile, export.CsvContactFile, export.CsvCalendarFile, export.CsvTaskFile })
            {
                if (File.Exists(file)) { Console.WriteLine(file); }
            }
            return ok ? 0 : 1;
        }
    }
}
