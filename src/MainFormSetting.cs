/*
 * Stores form state, here the single BindingDir integer, as XML in the application's settings
 * folder using XmlSerializer. Read deserializes the saved file into a new instance. It falls back
 * to a default-constructed one when no path is available or no file exists. Write serializes the
 * current instance over that same file. Both find the location through GetFilePath and swallow
 * every exception, so an I/O or parse failure never reaches the caller. In that case Write saves
 * nothing, and Read returns null if the failure happens before its fallback step.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CreateSpreadPageCS
{
    //フォームの状態を保持するためのクラス
    public class MainFormSetting
    {
        /// <summary>
        /// Joined to the settings folder in GetFilePath; renaming it means files saved earlier are
        /// no longer found.
        /// </summary>
        public const string FileName = "MainFormSetting.xml";

        /// <summary>
        /// ハンディから受信したデータのデータバインディングの方向
        /// </summary>
        public int BindingDir { set; get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public MainFormSetting()
        {
            // XmlSerializer needs this public parameterless constructor, and the value set here
            // survives deserialization when the saved XML has no BindingDir element.
            this.BindingDir = 0; //上から下に配置する
        }

        #region Public Method

        private static string GetFilePath()
        {
            // An empty string is the no-path signal checked by Read and Write; it is also returned
            // when locating the folder throws.
            string stFilePath = "";

            try
            {
                //ファイル名をフルパスに変換する
                string stFolder = UIUtils.GetSettingFolder();
                if (stFolder == "")
                {
                    return "";
                }
                stFilePath = Path.Combine(stFolder, FileName);
            }
            catch (System.Exception)
            {
            }
            return stFilePath;
        }

        /// <summary>
        /// 最終保存時の設定を読み込む
        /// </summary>
        /// <returns>最終保存時の設定</returns>
        public static MainFormSetting Read()
        {
            MainFormSetting stg = null;

            try
            {
                string stFilePath = GetFilePath();
                if (stFilePath != "")
                {
                    //ファイルが存在するとき
                    if (File.Exists(stFilePath))
                    {
                        //XMLファイルから読み込み、逆シリアル化する
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(MainFormSetting));
                        using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stFilePath))
                        {
                            // DTDs are rejected and no resolver is set, so no external entity is
                            // fetched; a file containing a DTD throws here, and Read then returns
                            // null.
                            reader.DtdProcessing = DtdProcessing.Prohibit;
                            reader.XmlResolver = null;
                            stg = (MainFormSetting)serializer.Deserialize(reader);
                        }
                    }
                }

                //オブジェクトができていなければ
                if (stg == null)
                {
                    //オブジェクトを作る
                    stg = new MainFormSetting(); 
                }
            }
            catch (System.Exception)
            {
            }
            return stg;
        }

        /// <summary>
        /// 情報をファイルに書き込む
        /// </summary>
        public void Write()
        {
            try
            {
                string stFilePath = GetFilePath();
                if( stFilePath == "" )
                {
                    return;
                }

                //シリアル化して書き込み
                XmlSerializer serializer = new XmlSerializer(typeof(MainFormSetting));
                using (XmlTextWriter writer = new XmlTextWriter(stFilePath, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    serializer.Serialize(writer, this);
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion Public Method
    }


}
