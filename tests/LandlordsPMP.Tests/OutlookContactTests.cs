/*
 * Exports four contacts through ALVORIAOutlookManager and reads them back. It checks which
 * contacts return, the name each is filed under, and that every field of the fullest one survives.
 * Each test gets its own store file: the constructor points Outlook.Application.StoreFile at a new
 * temp path and keeps the old value. Dispose, which xUnit calls after each test, restores that
 * value and deletes the file.
 */
using System;
using System.Collections;
using System.IO;
using AlteRix.PTMUtils.PTMUtilsOutlook;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The fields that ALVORIAOutlookManager carries to Outlook's contact items and back, and the
    /// name a contact comes back under.
    /// </summary>
    public class OutlookContactTests : IDisposable
    {
        private readonly string _store = Path.Combine(Path.GetTempPath(), "outlook-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string _savedStore;

        public OutlookContactTests()
        {
            _savedStore = Outlook.Application.StoreFile;
            Outlook.Application.StoreFile = _store;
        }

        public void Dispose()
        {
            Outlook.Application.StoreFile = _savedStore;
            File.Delete(_store);
        }

        [Fact]
        public void ExportedContactsComeBackWithTheirFields()
        {
            Assert.True(ALVORIAOutlookManager.OutlookInstalled);
            ALVORIAOutlookManager.ExportContactsToOutlook(new[]
            {
                new ALVORIAOutlookContact("Lee Plumbing", "Plumber", "Ms", "Ann", "Lee", "A", "0113 1", "0777 1", "0113 2",
                    "ann@example.com", "http://www.lee.example.com", "Leeds", "West Yorkshire", "United Kingdom", "LS1 1AA",
                    "1 High St" + Environment.NewLine + "Flat 2", "Fixes pipes"),
                new ALVORIAOutlookContact("", "", "Mr", "Bob", "Stone", "", "", "", "", "bob@example.com", "", "York", "", "", "", "", ""),
                new ALVORIAOutlookContact("", "", "", "", "Moss", "", "", "", "", "", "", "", "", "", "", "", ""),
                new ALVORIAOutlookContact("", "", "", "", "", "", "0300", "", "", "", "", "", "", "", "", "", "no name"),
            });

            // The fourth contact has only a phone number and a body, with no name, so three
            // contacts come back, in export order.
            ArrayList contacts = ALVORIAOutlookManager.GetAllContacts();

            // FileAs as given; else first and last name; else the last name; a nameless one is left out.
            Assert.Equal(new[] { "Lee Plumbing", "Bob Stone", "Moss" },
                Array.ConvertAll(contacts.ToArray(), c => ((ALVORIAOutlookContact)c).FileAs));
            // The expected array is the first contact's constructor arguments after the first one,
            // compared field by field in the same order; the street keeps its line break.
            ALVORIAOutlookContact ann = (ALVORIAOutlookContact)contacts[0];
            Assert.Equal(new[] { "Plumber", "Ms", "Ann", "Lee", "A", "0113 1", "0777 1", "0113 2", "ann@example.com",
                "http://www.lee.example.com", "Leeds", "West Yorkshire", "United Kingdom", "LS1 1AA",
                "1 High St" + Environment.NewLine + "Flat 2", "Fixes pipes" },
                new[] { ann.Profession, ann.Title, ann.FirstName, ann.LastName, ann.Initials, ann.BusinessTelephoneNumber,
                    ann.MobileTelephoneNumber, ann.BusinessFaxNumber, ann.Email1Address, ann.WebPage, ann.BusinessAddressCity,
                    ann.BusinessAddressState, ann.BusinessAddressCountry, ann.BusinessAddressPostalCode,
                    ann.BusinessAddressStreet, ann.Body });
            Assert.Equal("bob@example.com", ((ALVORIAOutlookContact)contacts[1]).Email1Address);
        }
    }
}
