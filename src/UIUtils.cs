using System;
using System.IO;
using System.Windows.Forms;

namespace CreateSpreadPageCS
{
    /// <summary>
    /// UIのユーティリティ
    /// </summary>
    public class UIUtils
    {
        #region Const

        /// <summary>
        /// Internal data store used by application to save non-deploy data
        /// </summary>
        public const string AppFolder = @"Northwind Labs\pSpreadData";

        /// <summary>
        /// Folder to save package setting data
        /// </summary>
        public const string AppSettingFolder = @"Setting";

        /// <summary>
        /// Folder to save log data
        /// </summary>
        public const string AppLogFolder = @"Log";

        /// <summary>
        /// Folder to save xlsx data
        /// </summary>
        public const string AppDataFolder = @"Data";

        /// <summary>
        /// Folder to save image data
        /// </summary>
        public const string AppImageFolder = @"Image";

        #endregion

        /// <summary>
        /// アプリフォルダ名を取得する
        /// </summary>
        /// <returns>アプリフォルダ名</returns>
        public static string GetAppFolder()
        {
            //ローカルアプリケーションデータの下に保存する
            string root = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);   //ローカルアプリケーションデータフォルダのパスを取得
            // AppFolder holds a backslash, so this is two nested folders under the per-user local
            // application data folder.
            string folder = Path.Combine(root, AppFolder);
            if (Directory.Exists(folder) == false)
            {
                // Creates any missing parent folders too. IO or access errors reach the caller;
                // MainFormSetting catches them.
                Directory.CreateDirectory(folder);
            }

            return folder;
        }

        /// <summary>
        /// フォルダ名を取得する
        /// </summary>
        /// <returns>フォルダ名</returns>
        public static string GetSettingFolder()
        {

            //アプリフォルダの下
            string root = GetAppFolder();
            // GetAppFolder has already created the parent. Each of these getters creates its own
            // subfolder on first use.
            string folder = Path.Combine(root, AppSettingFolder);

            //存在しないとき
            if (Directory.Exists(folder) == false)
            {
                if (Directory.Exists(folder) == false)
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return folder;
        }

        /// <summary>
        /// フォルダ名を取得する
        /// </summary>
        /// <returns>フォルダ名</returns>
        public static string GetLogFolder()
        {
            //アプリフォルダの下
            string root = GetAppFolder();
            string folder = Path.Combine(root, AppLogFolder);

            //存在しないとき
            if (Directory.Exists(folder) == false)
            {
                if (Directory.Exists(folder) == false)
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return folder;
        }

        /// <summary>
        /// フォルダ名を取得する
        /// </summary>
        /// <returns>フォルダ名</returns>
        public static string GetDataFolder()
        {
            //アプリフォルダの下
            string root = GetAppFolder();
            string folder = Path.Combine(root, AppDataFolder);

            //存在しないとき
            if (Directory.Exists(folder) == false)
            {
                if (Directory.Exists(folder) == false)
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return folder;
        }

        /// <summary>
        /// フォルダ名を取得する
        /// </summary>
        /// <returns>フォルダ名</returns>
        public static string GetImageFolder()
        {
            //アプリフォルダの下
            string root = GetAppFolder();
            string folder = Path.Combine(root, AppImageFolder);

            //存在しないとき
            if (Directory.Exists(folder) == false)
            {
                if (Directory.Exists(folder) == false)
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return folder;
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="icon">アイコンの種類</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowMsg(string msg, MessageBoxIcon icon)
        {
            //アプリの名称を取得する
            string stCaption = Application.ProductName;

            //メッセージボックスを表示する
            return MessageBox.Show(msg, stCaption, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        /// <param name="frm">フォーム</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="icon">アイコンの種類</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowMsg(Form frm, string msg, MessageBoxIcon icon)
        {
            // A minimized form has no useful rectangle to centre on, so the plain message box is
            // used instead.
            if (frm.WindowState == FormWindowState.Minimized)
            {
                // No owner is given, and the caption is Application.ProductName rather than the
                // form's title.
                return UIUtils.ShowMsg(msg, icon);
            }
            else
            {
                // The caption is the form's title, and the box is centred on the form and kept
                // inside its monitor's working area.
                return MsgBoxEx.Show(frm, msg, frm.Text, MessageBoxButtons.OK, icon);
            }
        }
    }
}
