/*
 * Exercises CRegistryAccess against real registry keys under the product path in both CurrentUser
 * and LocalMachine. It covers values written by Set methods and read back by Get methods, form
 * placement, the recent-file list, views, languages and per-language report data. It also covers
 * copying machine defaults into the user profile and the error raised for an unset value.
 * Machine-side values are planted directly with SetMachineValue. The constructor and Dispose both
 * delete the two trees, so each test starts and ends without product keys. ArrayOrder sorts listed
 * names so they can be compared whatever order the keys come back in.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using custom_exception;
using Microsoft.Win32;
using RegistryAccess;
using Xunit;

namespace Program.Tests
{
    public class RegistryAccessTests : IDisposable
    {
        private const string Product = @"Software\Pritatro\BEACON CPS";
        private readonly CRegistryAccess registry = new CRegistryAccess();

        public RegistryAccessTests()
        {
            // Clearing before each test as well removes keys left by a run that stopped before
            // Dispose.
            Dispose();
        }

        public void Dispose()
        {
            // The false argument makes deleting an absent tree do nothing instead of throwing.
            Registry.CurrentUser.DeleteSubKeyTree(Product, false);
            Registry.LocalMachine.DeleteSubKeyTree(Product, false);
        }

        private static void SetMachineValue(string path, string name, object value)
        {
            // The path is appended directly to the product key, so callers pass it with a leading
            // backslash, and "" writes to the product key itself.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Product + path))
                key.SetValue(name, value);
        }

        [Fact]
        public void ApplicationSettingsReadBackAfterTheyAreSet()
        {
            // InstallPath is planted in the machine tree. The other values go through the Set
            // methods and are expected back unchanged.
            SetMachineValue("", "InstallPath", "/opt/cps");
            registry.SetDefaultFolder("/data/codeplugs");
            registry.SetCOM("COM4");
            registry.SetAutoDetectCOM(true);
            registry.SetShowContextHelp(false);
            registry.SetSoundStatus(true);
            registry.SetCloneRadioIdentity(true);
            registry.SetTransmitOffset("5.000");

            string folder = null, install = null, com = null, offset = null;
            // Each flag starts at the opposite of its expected value, so a Get that left it
            // untouched fails the assertion.
            bool autoDetect = false, help = true, sound = false, clone = false;
            registry.GetDefaultFolder(ref folder);
            registry.GetInstallPath(ref install);
            registry.GetCOM(ref com);
            registry.GetAutoDetectCOM(ref autoDetect);
            registry.GetShowContextHelp(ref help);
            registry.GetSoundStatus(ref sound);
            registry.GetCloneRadioIdentity(ref clone);
            registry.GetTransmitOffset(ref offset);
            Assert.Equal(new[] { "/data/codeplugs", "/opt/cps", "COM4", "5.000" }, new[] { folder, install, com, offset });
            Assert.Equal(new[] { true, false, true, true }, new[] { autoDetect, help, sound, clone });
        }

        [Fact]
        public void FormPositionCarriesOverToAnotherForm()
        {
            Form first = new Form { StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(40, 50, 300, 200) };
            // The bounds stored from the first form are applied to the second. A maximized state
            // is carried over as well, on the second round.
            registry.SetPosition(first);
            Form second = new Form();
            registry.GetPosition(ref second);
            Assert.Equal(first.Bounds, second.Bounds);
            Assert.Equal(FormWindowState.Normal, second.WindowState);

            first.WindowState = FormWindowState.Maximized;
            registry.SetPosition(first);
            registry.GetPosition(ref second);
            Assert.Equal(FormWindowState.Maximized, second.WindowState);
        }

        [Fact]
        public void RecentFilesAreNewestFirstUniqueAndCapped()
        {
            // A requested maximum of 20 reads back as 8, so the stored maximum is capped at 8.
            registry.SetMaximumMRUEntries(20);
            int max = 0;
            registry.GetMaximumMRUEntries(ref max);
            Assert.Equal(8, max);

            registry.SetMaximumMRUEntries(3);
            // With a cap of 3, a repeat moves to the front instead of being duplicated, and the
            // oldest entry drops off. After a, b, c the list is c, b, a. Re-adding a gives a, c,
            // b, and adding d gives d, a, c.
            foreach (string file in new[] { "a.ctb", "b.ctb", "c.ctb", "a.ctb", "d.ctb" })
                registry.AddToMRUList(file);
            ArrayList files = new ArrayList();
            registry.GetMRUList(files);
            Assert.Equal(new object[] { "d.ctb", "a.ctb", "c.ctb" }, files.ToArray());
        }

        [Fact]
        public void ViewsAreAddedListedAndSelected()
        {
            SetMachineValue(@"\Views\Basic_View", "ViewName", "Basic_View");
            SetMachineValue(@"\Views\Basic_View", "ViewResource", "basic.xml");
            registry.VerifyUserProfile();
            registry.AddCustomView("Mine", "mine.xml");
            registry.AddCustomView("Shared", "/srv/views/shared.xml");

            ArrayList views = null;
            registry.GetAvailableViews(ref views);
            // Subkey enumeration has no fixed order, so the names are sorted before comparing.
            Assert.Equal(new object[] { "Basic_View", "Mine", "Shared" }, views.ToArray().OrderBy());

            string name = null, resource = null;
            registry.SetViewSelection("Mine");
            registry.GetViewSelection(ref name, ref resource);
            Assert.Equal("Mine", name);
            // A relative view resource comes back combined with a "views" folder, while a rooted
            // path is returned as stored.
            Assert.Equal(System.IO.Path.Combine("views", "mine.xml"), resource);
            registry.SetViewSelection("Shared");
            registry.GetViewSelection(ref name, ref resource);
            Assert.Equal("/srv/views/shared.xml", resource);
        }

        [Fact]
        public void LanguagesGiveChoicesFilesLayoutSelectionAndDealerInfo()
        {
            SetMachineValue(@"\Language\he", "DisplayName", "Hebrew");
            SetMachineValue(@"\Language\he", "GUIResource", "he.resources");
            SetMachineValue(@"\Language\he", "HelpFileName", "he.chm");
            SetMachineValue(@"\Language\he", "HelpXMLFileName", "he.xml");
            // RightToLeftLayout is stored as an integer, 1 for Hebrew and 0 for English, and
            // IsRightToLeftLayout turns it into a bool.
            SetMachineValue(@"\Language\he", "RightToLeftLayout", 1);
            SetMachineValue(@"\Language\en", "DisplayName", "English");
            SetMachineValue(@"\Language\en", "RightToLeftLayout", 0);

            ArrayList ids = null, names = null;
            // Ids and display names come back as parallel lists, so a name sits at the same index
            // as its id.
            registry.GetLanguageChoices(ref ids, ref names);
            Assert.Equal(new object[] { "en", "he" }, ids.ToArray().OrderBy());
            Assert.Equal("Hebrew", names[ids.IndexOf("he")]);

            string gui = null, help = null, xmlHelp = null;
            bool rtlHebrew = false, rtlEnglish = true;
            registry.GetGUIResourceFile("he", ref gui);
            registry.GetHelpFile("he", ref help);
            registry.GetXMLHelpFile("he", ref xmlHelp);
            registry.IsRightToLeftLayout("he", ref rtlHebrew);
            registry.IsRightToLeftLayout("en", ref rtlEnglish);
            Assert.Equal(new[] { "he.resources", "he.chm", "he.xml" }, new[] { gui, help, xmlHelp });
            Assert.True(rtlHebrew);
            Assert.False(rtlEnglish);

            string selected = null, left = null, middle = null, right = null;
            registry.SetLanguageSelection("he");
            registry.GetLanguageSelection(ref selected);
            Assert.Equal("he", selected);
            // Dealer info is stored under a language id, and its three parts are read back in the
            // order given.
            registry.SetDealerInfo("he", "Dealer", "Street 1", "555-0100");
            registry.GetDealerInfo("he", ref left, ref middle, ref right);
            Assert.Equal(new[] { "Dealer", "Street 1", "555-0100" }, new[] { left, middle, right });
        }

        [Fact]
        public void CustomReportInformationIsKeptPerLanguage()
        {
            // Writing the "he" report after the "en" one must leave the English value intact, so
            // reports are kept per language.
            registry.SetCustomReportInfo("en", "<report>en</report>");
            registry.SetCustomReportInfo("he", "<report>he</report>");
            string xml = null;
            registry.GetCustomReportInfo("en", ref xml);
            Assert.Equal("<report>en</report>", xml);
        }

        [Fact]
        public void VerifyUserProfileCopiesMachineDefaultsAndKeepsUserValues()
        {
            // The machine tree gets COMPort, PlaySound and an English language key, while the user
            // already has COM7. VerifyUserProfile is expected to fill in the missing value and
            // subkey but keep the existing user value.
            SetMachineValue(@"\Settings", "COMPort", "COM1");
            SetMachineValue(@"\Settings", "PlaySound", 1);
            SetMachineValue(@"\Language\en", "DisplayName", "English");
            registry.SetCOM("COM7");

            registry.VerifyUserProfile();

            using (RegistryKey user = Registry.CurrentUser.OpenSubKey(Product))
            {
                Assert.Equal("COM7", user.OpenSubKey("Settings").GetValue("COMPort"));
                // PlaySound keeps its integer type when copied to the user profile.
                Assert.Equal(1, user.OpenSubKey("Settings").GetValue("PlaySound"));
                Assert.Equal("English", user.OpenSubKey(@"Language\en").GetValue("DisplayName"));
            }
        }

        [Fact]
        public void SettingNeverStoredRaisesRegistryError()
        {
            string com = null;
            // Reading a setting that was never stored throws CCustomException with id 1368 and
            // source "RegistryAccess" instead of returning a default.
            CCustomException error = Assert.Throws<CCustomException>(() => registry.GetCOM(ref com));
            Assert.Equal(1368u, error.ErrorID);
            Assert.Equal("RegistryAccess", error.exSource);
        }
    }

    internal static class ArrayOrder
    {
        /// <summary>
        /// Sorts the array in place with the default comparer and returns that same array, so the
        /// call can sit inside an assertion.
        /// </summary>
        public static object[] OrderBy(this object[] items)
        {
            Array.Sort(items);
            return items;
        }
    }
}
