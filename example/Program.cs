/*
 * Reads the stored setting and, when the first argument parses as an integer, saves it as the new
 * BindingDir. It then shows a form whose only job is to host an information message listing the
 * stored BindingDir and the setting, log, data and image folders. The form closes itself once that
 * message is dismissed.
 */
using System;
using System.Windows.Forms;
using CreateSpreadPageCS;

namespace Example
{
    /// <summary>
    /// Reads the saved setting, saves a new BindingDir when given one, and reports it over a form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MainFormSetting setting = MainFormSetting.Read();
            // A null result means the file could not be read, for example one with a DTD, and the
            // program stops before any write.
            if (setting == null)
            {
                UIUtils.ShowMsg("The setting file can't be read.", MessageBoxIcon.Error);
                return;
            }

            int bindingDir;
            // A non-numeric or missing argument leaves the file untouched; "3" stores BindingDir
            // 3.
            if (args.Length > 0 && int.TryParse(args[0], out bindingDir))
            {
                setting.BindingDir = bindingDir;
                setting.Write();
            }

            Form form = new Form();
            form.Text = "Example";
            form.Shown += (sender, e) =>
            {
                // Reading again from disk shows what was actually written rather than the value
                // held in memory.
                UIUtils.ShowMsg(form,
                    "BindingDir: " + MainFormSetting.Read().BindingDir + Environment.NewLine +
                    "Setting: " + UIUtils.GetSettingFolder() + Environment.NewLine +
                    "Log: " + UIUtils.GetLogFolder() + Environment.NewLine +
                    "Data: " + UIUtils.GetDataFolder() + Environment.NewLine +
                    "Image: " + UIUtils.GetImageFolder(),
                    MessageBoxIcon.Information);
                form.Close();
            };
            // Returns once the Shown handler closes the form after the message.
            Application.Run(form);
        }
    }
}
