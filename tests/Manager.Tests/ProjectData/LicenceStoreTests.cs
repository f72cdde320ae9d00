/*
 * Tests LicenseCollection against a Licenses.nfo store that the test writes itself. WithStore
 * moves any real store aside, writes the given XML and runs the test. In finally it restores the
 * original, so the user's licences survive a failed assertion. Loading must keep only keys a
 * validator accepts and rewrite the store without dashes or dropped entries. Adding an
 * unacceptable key must be refused without touching the store.
 */
using System;
using System.IO;
using System.Linq;
using AppUtility.Licenses;
using Manager.AppUtility;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class LicenceStoreTests
    {
        private static readonly string StorePath = Path.Combine(Constants.ApplicationDataFolder, "Licenses.nfo");

        private static void WithStore(string content, Action action)
        {
            // Moving rather than copying means the test's file and the real store never share the
            // path at once.
            var backup = StorePath + ".testbackup";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(StorePath))
                File.Move(StorePath, backup);
            try
            {
                File.WriteAllText(StorePath, content);
                action();
            }
            finally
            {
                // Deleted first because File.Move throws if the destination still exists.
                File.Delete(StorePath);
                if (File.Exists(backup))
                    File.Move(backup, StorePath);
            }
        }

        [Fact]
        public void StoreKeepsKeysOfKnownFeatureSetsWithoutDashes()
        {
            // Two entries: serial 111 with a dashed key, and serial 222 with a key that must be
            // dropped on load.
            WithStore("<Licenses><License>111;0AAAA-LINK-1234567</License><License>222;0AAAABAMB1234567</License></Licenses>", () =>
            {
                var licences = new LicenseCollection();

                var licence = Assert.Single(licences);
                Assert.Equal("111", licence.SerialNumber);
                // Lookup by the dashed form still matches, while the rewritten store holds the key
                // with its dashes removed.
                Assert.True(licences.ContainsLicenseKey("0AAAA-LINK-1234567"));
                Assert.Contains("111;0AAAALINK1234567", File.ReadAllText(StorePath));
                Assert.DoesNotContain("222", File.ReadAllText(StorePath));
            });
        }

        [Fact]
        public void KeysThatNoValidatorAcceptsAreRefusedAndNotStored()
        {
            WithStore("<Licenses />", () =>
            {
                var licences = new LicenseCollection();

                // One key is rejected with LicenseInvalid and the other throws; after both,
                // neither the collection nor the store may hold serial 111.
                Assert.Equal(LicenseError.LicenseInvalid, licences.AddAndStoreLicense("111", "ZAAAALINK1234567"));
                Assert.ThrowsAny<Exception>(() => licences.AddAndStoreLicense("111", "AAAAALINK1234567"));
                Assert.Empty(licences);
                Assert.DoesNotContain("111", File.ReadAllText(StorePath));
            });
        }
    }
}
