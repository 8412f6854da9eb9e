/*
 * Tests the settings round trip, its default and its rejection of a DTD. They also check the
 * folder getters and how a message box is captioned according to its owner's window state. Each
 * test points XDG_DATA_HOME at a fresh temporary folder in its constructor and deletes that folder
 * on dispose. xUnit builds a new instance for every test, so no test sees another's files. The
 * message tests use a timer to find the modal box, record its caption and click its button.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CreateSpreadPageCS.Tests
{
    /// <summary>
    /// Runs each test with LocalApplicationData (XDG_DATA_HOME under Mono) in a new temporary
    /// folder, so that the user's own settings are left alone.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        private readonly string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LibraryTests()
        {
            // Must be set before any getter runs, so every folder lands under the temporary home.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        }

        public void Dispose()
        {
            // The folder only exists if some call created it.
            if (Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void WrittenSettingIsReadBack()
        {
            new MainFormSetting { BindingDir = 2 }.Write();

            // Read goes back to the file, so this checks the written value rather than the
            // object's.
            Assert.Equal(2, MainFormSetting.Read().BindingDir);
        }

        [Fact]
        public void ReadWithoutFileGivesDefault()
        {
            // With a fresh home there is no file, so Read gives a default with BindingDir 0.
            Assert.Equal(0, MainFormSetting.Read().BindingDir);
        }

        [Fact]
        public void ReadOfFileWithDtdGivesNull()
        {
            // The getter is evaluated before the write and creates the setting folder, so the
            // write has somewhere to go.
            File.WriteAllText(Path.Combine(UIUtils.GetSettingFolder(), MainFormSetting.FileName),
                "<!DOCTYPE MainFormSetting []><MainFormSetting><BindingDir>3</BindingDir></MainFormSetting>");

            // A file that even declares a DTD is refused as a whole; its BindingDir 3 is never
            // returned.
            Assert.Null(MainFormSetting.Read());
        }

        [Fact]
        public void FoldersAreCreatedUnderLocalApplicationData()
        {
            // The expected application folder under the temporary home.
            string app = Path.Combine(home, "Northwind Labs", "pSpreadData");
            Assert.True(Directory.Exists(UIUtils.GetAppFolder()));
            Assert.True(Directory.Exists(app));
            // Getters and folder names are paired by index.
            Func<string>[] getters = { UIUtils.GetSettingFolder, UIUtils.GetLogFolder, UIUtils.GetDataFolder, UIUtils.GetImageFolder };
            string[] names = { "Setting", "Log", "Data", "Image" };
            for (int i = 0; i < getters.Length; i++)
            {
                Assert.True(Directory.Exists(getters[i]()));
                Assert.True(Directory.Exists(Path.Combine(app, names[i])));
            }
        }

        [Fact]
        public void MessageWithOwnerIsCaptionedWithFormTitle()
        {
            string caption;
            Assert.Equal(DialogResult.OK, ShowAndClick(FormWindowState.Normal, out caption));
            Assert.Equal("Owner form", caption);
        }

        [Fact]
        public void MessageWithMinimizedOwnerIsPlainBox()
        {
            string caption;
            Assert.Equal(DialogResult.OK, ShowAndClick(FormWindowState.Minimized, out caption));
            Assert.NotEqual("Owner form", caption);
        }

        /// <summary>
        /// Shows a message through a form (not shown itself, so a minimized state stays under Xvfb),
        /// which a timer closes by clicking its button.
        /// </summary>
        private static DialogResult ShowAndClick(FormWindowState state, out string caption)
        {
            // Filled in by the tick handler while ShowMsg blocks.
            string seen = null;
            using (Form form = new Form { Text = "Owner form", WindowState = state })
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The first modal open form is taken as the message box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        // Stopping first keeps a later tick from clicking again.
                        timer.Stop();
                        seen = box.Text;
                        // The box has one button, so clicking the first gives OK.
                        box.Controls.OfType<Button>().First().PerformClick();
                    }
                };
                timer.Start();
                // Blocks until the timer clicks; ticks run on the loop the modal box pumps.
                DialogResult result = UIUtils.ShowMsg(form, "Message", MessageBoxIcon.Information);
                caption = seen;
                return result;
            }
        }
    }
}
