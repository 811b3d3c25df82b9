/*
 * Per-user settings for logging and profiles, stored through ApplicationSettingsBase, where each
 * property reads and writes its value by key through the base indexer. Boolean getters return
 * their declared default when the stored value cannot be parsed, but integer getters convert with
 * no fallback. Folder getters return a folder under the user's Documents folder when the stored
 * folder is missing, and the last-profile-file getter returns an empty string when the file is
 * gone. Setters store values without checking them, and the checks happen only when a value is
 * read.
 */
using System;
using System.Configuration;
using System.IO;
using SpecialFolder = System.Environment.SpecialFolder;

namespace AlreTia
{
    public class userdataclass : ApplicationSettingsBase
    {
        #region Log

        /// <summary>
        /// A user-scoped setting keeps one value per user; the DefaultSettingValue text is
        /// converted to the property type when nothing is stored.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Log_IndividualTimeColumns
        {
            get
            {
                // A FormatException comes only from a stored string other than a boolean literal,
                // and returns true, the same as the declared default.
                try { return Convert.ToBoolean(this["Log_IndividualTimeColumns"]); }
                catch (FormatException) { return true; }
            }
            set { this["Log_IndividualTimeColumns"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Log_UseLastLogSettings
        {
            // An unreadable value gives false, the same as the declared default.
            get { try { return Convert.ToBoolean(this["Log_UseLastLogSettings"]); } catch (FormatException) { return false; } }
            set { this["Log_UseLastLogSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int Log_LastLogInterval
        {
            // Convert.ToInt32 has no fallback here, so a non-numeric stored string throws
            // FormatException to the caller.
            get { return Convert.ToInt32(this["Log_LastLogInterval"]); }
            set { this["Log_LastLogInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int Log_LastLogWriteInterval
        {
            get { return Convert.ToInt32(this["Log_LastLogWriteInterval"]); }
            set { this["Log_LastLogWriteInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Log_LastLogDuration
        {
            get { return Convert.ToInt32(this["Log_LastLogDuration"]);}
            set { this["Log_LastLogDuration"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Log_LastLogPath
        {
            get
            {
                // An empty or deleted folder falls back to Documents\Belsator-Assistent\Logs, so the
                // path returned may not exist yet and callers may need to create it.
                if (Directory.Exists(this["Log_LastLogPath"].ToString())) return this["Log_LastLogPath"].ToString();
                // Same fallback as the getter above: a missing folder returns a Logs folder under
                // the user's Documents folder, which may not exist yet.
                return Path.Combine(Environment.GetFolderPath(SpecialFolder.Personal), "Belsator-Assistent", "Logs");
            }
            set { this["Log_LastLogPath"] = value; }
        }


        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int Log_StandardLogInterval
        {
            // The Standard* and Last* settings use separate keys, so writing one never changes the
            // other.
            get { return Convert.ToInt32(this["Log_StandardLogInterval"]); }
            set { this["Log_StandardLogInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int Log_StandardLogWriteInterval
        {
            get { return Convert.ToInt32(this["Log_StandardLogWriteInterval"]); }
            set { this["Log_StandardLogWriteInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Log_StandardLogDuration
        {
            get { return Convert.ToInt32(this["Log_StandardLogDuration"]); }
            set { this["Log_StandardLogDuration"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Log_LogElapsedTime
        {
            get { try { return Convert.ToBoolean(this["Log_LogElapsedTime"]); } catch (FormatException) { return false; } }
            set { this["Log_LogElapsedTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Log_StandardLogPath
        {
            get 
            { 
                // The path is checked for existence only on reading; the setter stores any string,
                // even one that names no folder.
                if (Directory.Exists(this["Log_StandardLogPath"].ToString())) return this["Log_StandardLogPath"].ToString();
                return Path.Combine(Environment.GetFolderPath(SpecialFolder.Personal), "Belsator-Assistent", "Logs");
            }
            set { this["Log_StandardLogPath"] = value; }
        }

        #endregion

        #region Profile

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Profile_RememberLastProfilePath
        {
            // An unreadable value gives true, the same as the declared default.
            get { try { return Convert.ToBoolean(this["Profile_RememberLastProfilePath"]); } catch (FormatException) { return true; } }
            set { this["Profile_RememberLastProfilePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Profile_StandardProfilePath
        {
            get 
            { 
                if (Directory.Exists(this["Profile_StandardProfilePath"].ToString())) return this["Profile_StandardProfilePath"].ToString();
                // A missing folder falls back to Documents\Belsator-Assistent.
                return Path.Combine(Environment.GetFolderPath(SpecialFolder.Personal), "Belsator-Assistent");
            }
            set { this["Profile_StandardProfilePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Profile_LastProfilePath
        {
            get
            {
                // Same Documents-based fallback as Profile_StandardProfilePath, so both settings
                // can return the same folder.
                if (Directory.Exists(this["Profile_LastProfilePath"].ToString())) return this["Profile_LastProfilePath"].ToString();
                return Path.Combine(Environment.GetFolderPath(SpecialFolder.Personal), "Belsator-Assistent");
            }
            set { this["Profile_LastProfilePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Profile_AutoloadLastProfile
        {
            // An unreadable value falls back to the declared default "False".
            get { try { return Convert.ToBoolean(this["Profile_AutoloadLastProfile"]); } catch (FormatException) { return false; } }
            set { this["Profile_AutoloadLastProfile"] = value;}
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Profile_LastProfileFile
        {
            get
            {
                // Unlike the folder settings, a missing file gives an empty string instead of a
                // default path, so an empty result means there is no usable last profile.
                if (File.Exists(this["Profile_LastProfileFile"].ToString())) return this["Profile_LastProfileFile"].ToString();
                return "";
            }
            set { this["Profile_LastProfileFile"] = value; }
        }

        #endregion

        #region Main

        [UserScopedSetting]
        [DefaultSettingValue("1000")]
        public int LogIntervalMin
        {
            // The default is 1000; like the other integer settings, a non-numeric value throws
            // instead of falling back.
            get { return Convert.ToInt32(this["LogIntervalMin"]); }
            set { this["LogIntervalMin"] = value; }
        }

        #endregion

    }
}
