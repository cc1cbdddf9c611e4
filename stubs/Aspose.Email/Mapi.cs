// Stand-in for Aspose.Email (a paid, licensed library not to be had here): only the Aspose.Email.Mapi
// members that src/ExportCSVLib.cs calls, written from those calls, settable so that a caller can build items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Email.Mapi
{
    public enum MapiRecipientType { MAPI_TO, MAPI_CC, MAPI_BCC }

    public class MapiRecipient
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    /// <summary>The recipients and bodies that the four item types share.</summary>
    public class MapiItemBase
    {
        public List<MapiRecipient> Recipients { get; set; } = new List<MapiRecipient>();
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string BodyRtf { get; set; }
    }

    public class MailConversionOptions
    {
        public bool ConvertAsTnef { get; set; }
    }

    /// <summary>A message converted to MIME; Save writes it as a plain .eml file.</summary>
    public class MailMessage
    {
        private readonly string mimeText;

        internal MailMessage(string mimeText) { this.mimeText = mimeText; }

        public void Save(string path) { File.WriteAllText(path, mimeText); }
    }

    public class MapiMessage : MapiItemBase
    {
        public string SenderName { get; set; }
        public string SenderSmtpAddress { get; set; }
        public string SubjectPrefix { get; set; }
        public DateTime DeliveryTime { get; set; }

        /// <summary>
        /// This stub never reads the options argument and writes only From, To, Cc, Subject, Date
        /// and the plain-text Body into its MIME text. Aspose's conversion follows options such as
        /// ConvertAsTnef and also carries the HTML body and the attachments.
        /// </summary>
        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            var mime = new StringBuilder();
            mime.Append("From: ").Append(SenderName).Append(" <").Append(SenderSmtpAddress).Append(">\r\n");
            mime.Append("To: ").Append(AddressList(MapiRecipientType.MAPI_TO)).Append("\r\n");
            mime.Append("Cc: ").Append(AddressList(MapiRecipientType.MAPI_CC)).Append("\r\n");
            mime.Append("Subject: ").Append(Subject).Append("\r\n");
            mime.Append("Date: ").Append(DeliveryTime.ToUniversalTime().ToString("r")).Append("\r\n");
            mime.Append("MIME-Version: 1.0\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n");
            mime.Append(Body);
            return new MailMessage(mime.ToString());
        }

        private string AddressList(MapiRecipientType type)
        {
            return string.Join(", ", Recipients.Where(r => r.RecipientType == type).Select(r => r.DisplayName + " <" + r.EmailAddress + ">"));
        }
    }

    public class MapiTask : MapiItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Billing { get; set; }
        public string Mileage { get; set; }
    }

    public class MapiCalendarAttendees
    {
        public List<MapiRecipient> AppointmentRecipients { get; set; } = new List<MapiRecipient>();
    }

    public class MapiCalendarRecurrence
    {
        public DateTime ClipStart { get; set; }
        public DateTime ClipEnd { get; set; }
    }

    public class MapiCalendar : MapiItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public string Billing { get; set; }
        public string Mileage { get; set; }
        public string KeyWords { get; set; }
        public string[] Categories { get; set; }
        public string[] Companies { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        /// <summary>ToString() gives the zone's name (its display name).</summary>
        public TimeZoneInfo StartDateTimeZone { get; set; }
        public TimeZoneInfo EndDateTimeZone { get; set; }
        public MapiCalendarRecurrence Recurrence { get; set; }
    }

    public class MapiContactNameInfo
    {
        public string DisplayName { get; set; }
        public string FileUnder { get; set; }
        public string GivenName { get; set; }
        public string Initials { get; set; }
        public string MiddleName { get; set; }
        public string Nickname { get; set; }
        public string Surname { get; set; }
    }

    public class MapiContactProfessionalInfo
    {
        public string CompanyName { get; set; }
        public string Assistant { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddresses
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; }
        public MapiContactPhysicalAddress OtherAddress { get; set; }
        public MapiContactPhysicalAddress WorkAddress { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string OriginalDisplayName { get; set; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress Email1 { get; set; }
        public MapiContactElectronicAddress Email2 { get; set; }
        public MapiContactElectronicAddress Email3 { get; set; }
        public MapiContactElectronicAddress HomeFax { get; set; }
        public MapiContactElectronicAddress BusinessFax { get; set; }
        public MapiContactElectronicAddress PrimaryFax { get; set; }

        /// <summary>The first of Email1, Email2, Email3 that is set, else null.</summary>
        public MapiContactElectronicAddress DefaultEmailAddress
        {
            get { return Email1 ?? Email2 ?? Email3; }
        }
    }

    public class MapiContactPersonalInfo
    {
        public string Account { get; set; }
        public string BusinessHomePage { get; set; }
        public string[] Children { get; set; }
        public string ComputerNetworkName { get; set; }
        public string CustomerId { get; set; }
        public string FreeBusyLocation { get; set; }
        public string FtpSite { get; set; }
        public string GovernmentIdNumber { get; set; }
        public string Hobbies { get; set; }
        public string Html { get; set; }
        public string InstantMessagingAddress { get; set; }
        public string Language { get; set; }
        public string Location { get; set; }
        public string Notes { get; set; }
        public string OrganizationalIdNumber { get; set; }
        public string ReferredByName { get; set; }
        public string PersonalHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactEvents
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string DefaultTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContact : MapiItemBase
    {
        public MapiContactNameInfo NameInfo { get; set; }
        public MapiContactProfessionalInfo ProfessionalInfo { get; set; }
        public MapiContactPhysicalAddresses PhysicalAddresses { get; set; }
        public MapiContactElectronicAddresses ElectronicAddresses { get; set; }
        public MapiContactPersonalInfo PersonalInfo { get; set; }
        public MapiContactEvents Events { get; set; } = new MapiContactEvents();
        public MapiContactTelephones Telephones { get; set; }
    }
}
