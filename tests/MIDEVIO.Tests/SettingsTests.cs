/*
 * Tests SettingDB's INI settings file: values written through its properties appear under
 * [Setting] and read back, and absent keys or keys of another section read as defaults. The
 * constructor gives each test this run's settings folder and deletes any file left in it.
 */
using System;
using System.IO;
using MIDEVIO.BeltaRa.EPName.Controls.Ini;
using Xunit;

namespace MIDEVIO.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Points the user's application-data folder, and so the settings file, at a folder of
        /// this test run.
        /// </summary>
        internal static void UseTestFolder()
        {
            // On Unix, .NET takes the application-data folder from XDG_CONFIG_HOME; the process id
            // gives each run its own folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "MIDEVIO.Tests." + System.Diagnostics.Process.GetCurrentProcess().Id));
        }

        public SettingsTests()
        {
            UseTestFolder();
            if (File.Exists(SettingDB.FilePath))
            {
                File.Delete(SettingDB.FilePath);
            }
        }

        [Fact]
        public void SettingsAreWrittenToTheIniFileAndReadBack()
        {
            SettingDB.CityID = 3;
            SettingDB.CompanyName = "某公司";
            SettingDB.IsDefautPath = true;
            SettingDB.DefautPath = "/tmp/out";
            SettingDB.IsCloseBySave = true;
            // A second write of the same key must replace the first; the reads below get the later
            // value.
            SettingDB.CompanyName = "某某公司";

            Assert.Contains("[Setting]", File.ReadAllLines(SettingDB.FilePath));
            Assert.Contains("CompanyName=某某公司", File.ReadAllLines(SettingDB.FilePath));
            Assert.Equal(3, SettingDB.CityID);
            Assert.Equal("某某公司", SettingDB.CompanyName);
            Assert.True(SettingDB.IsDefautPath);
            Assert.Equal("/tmp/out", SettingDB.DefautPath);
            Assert.True(SettingDB.IsCloseBySave);
            Assert.False(SettingDB.IsCountSuffix);
        }

        [Fact]
        public void MissingKeysReadAsTheirDefaults()
        {
            Assert.Equal(0, SettingDB.CityID);
            Assert.Equal(string.Empty, SettingDB.CompanyName);
            Assert.False(SettingDB.IsCountSuffix);
            Assert.Equal(SettingDB.DefaultServiceUrl, SettingDB.ServiceUrl);

            Directory.CreateDirectory(Path.GetDirectoryName(SettingDB.FilePath));
            // CityID under another section is ignored, and the spaces around = in CompanyName are
            // trimmed.
            File.WriteAllText(SettingDB.FilePath, "[Other]\nCityID=5\n[Setting]\nCompanyName = 甲\n");

            Assert.Equal(0, SettingDB.CityID);
            Assert.Equal("甲", SettingDB.CompanyName);
        }
    }
}
