using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.Json;

namespace PelreDor.Setting
{
    /// <summary>
    /// 本地登录记录
    /// </summary>
    public class LocalLoginRecord
    {
        public string UserAccount { get; set; }
        /// <summary>
        /// Empty unless the account was saved with remember on.
        /// </summary>
        public string Password { get; set; }
        public long Uid { get; set; }
        public string LoginType { get; set; }
    }

    /// <summary>
    /// 登录设置：saved accounts and the remember/auto-login flags, kept as JSON in LoginSetting.json
    /// beside the user's data (%AppData%\VocoPc) and read back at start.
    /// </summary>
    public class LoginSetting : INotifyPropertyChanged
    {
        private static readonly string kSettingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VocoPc", "LoginSetting.json");

        public static LoginSetting Instance { get; } = Load(kSettingFile);

        public event PropertyChangedEventHandler PropertyChanged;

        private string m_sFile;
        private readonly object m_lock = new object();

        public bool AutoLogin { get; set; }
        public bool Remember { get; set; }
        /// <summary>
        /// Uid and type of the last sign-in, kept only while auto sign-in is on.
        /// </summary>
        public long AutoLoginUid { get; set; }
        public string LoginType { get; set; } = "";

        /// <summary>
        /// Latest first. Replaced, never changed in place, so a list bound to it can be read on
        /// the UI thread while the SDK thread stores a sign-in.
        /// </summary>
        public List<LocalLoginRecord> Records { get; set; } = new List<LocalLoginRecord>();

        /// <summary>
        /// A missing or unreadable file gives the defaults.
        /// </summary>
        public static LoginSetting Load(string sFile)
        {
            LoginSetting setting = null;
            try
            {
                if (File.Exists(sFile))
                    setting = JsonSerializer.Deserialize<LoginSetting>(File.ReadAllText(sFile));
            }
            catch { }
            if (setting == null)
                setting = new LoginSetting();
            if (setting.Records == null)
                setting.Records = new List<LocalLoginRecord>();
            setting.m_sFile = sFile;
            return setting;
        }

        public void Save()
        {
            try
            {
                lock (m_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(m_sFile));
                    File.WriteAllText(m_sFile, JsonSerializer.Serialize(this));
                }
            }
            catch { }
        }

        public bool CanAutoLogin()
        {
            return AutoLogin && AutoLoginUid != 0;
        }

        /// <summary>
        /// After a logout the next start does not sign in again; the auto-login choice itself stays.
        /// </summary>
        public void ResetAutoLogin()
        {
            AutoLoginUid = 0;
            LoginType = "";
            Save();
        }

        /// <summary>
        /// Puts the signed-in account first, replacing its older record; an empty account is not kept.
        /// </summary>
        public void UpdateLoginRecord(long lUid, string sLoginType, LocalLoginRecord record)
        {
            if (record == null || string.IsNullOrEmpty(record.UserAccount))
                return;

            record.Uid = lUid;
            record.LoginType = sLoginType;
            lock (m_lock)
            {
                var records = new List<LocalLoginRecord> { record };
                records.AddRange(Records.FindAll(r => r.UserAccount != record.UserAccount));
                Records = records;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Records)));
        }

        public void RemoveRecord(string sAccount)
        {
            lock (m_lock)
                Records = Records.FindAll(r => r.UserAccount != sAccount);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Records)));
        }

        public int FindUserAccountIndex(string sAccount)
        {
            return Records.FindIndex(r => r.UserAccount == sAccount);
        }
    }
}
