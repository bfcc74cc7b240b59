/*
 * Saves JSON text, optionally encrypted, to a primary file and a backup copy under the app's
 * persistent data folder, and reads it back. Each write is bracketed by a PlayerPrefs flag that is
 * set to 1 before the write and cleared to 0 only if the write succeeds, so a flag left at 1 marks
 * a copy whose last save may be incomplete. Loading tries the primary copy first and falls back to
 * the backup, reading a flagged copy but logging it rather than returning it at once. The generic
 * overloads wrap the string overloads with JsonUtility conversion.
 */
using System;
using System.IO;
using System.Text;
using PriraRen.SaveLoad.Cryptography;
using UnityEngine;

namespace PriraRen.SaveLoad
{
    public class SaveLoadManager
    {
        /// <summary>
        /// For a file name "Player", the primary path is the persistent data path plus
        /// "/Data/Player_Config.gcg" and the backup is "/Data/Player_Config_Backup.gcg".
        /// </summary>
        private const string c_fileExtension = ".gcg";
        private const string c_folder = "/Data/";
        private const string c_suffix = "_Config";
        private const string c_backup = "_Backup";
        private const string c_playerPrefsPrefix = "";

        /// <summary>
        /// Filled once by ValidateFolderPath; the path builders read it directly, so it must be set
        /// before either is called.
        /// </summary>
        private static string s_path = string.Empty;

        // Save Methods - Object

        public static void SaveFile<T>(string a_fileName, T a_jsonFile, bool a_encryptData = true) where T : class
        {
            // Pretty-printed JSON, so unencrypted saves stay readable.
            string jsonString = JsonUtility.ToJson(a_jsonFile, true);
            SaveFile(a_fileName, jsonString, a_encryptData);
        }

        // Save Methods - String

        public static void SaveFile(string a_fileName, string a_jsonString, bool a_encryptData = true)
        {
            ValidateFolderPath();
            var path = GetFilePath(a_fileName);
            var backupPath = GetBackupFilePath(a_fileName);
            // The backup gets its own flag key, so each copy's save state is tracked separately.
            var backupFileName = a_fileName + c_backup;

            // If the primary write fails its flag stays at 1, but the backup write still runs, so
            // the backup can serve the next load.
            SetFileInUse(a_fileName);
            if (TrySaveFile(path, a_jsonString, a_encryptData))
            {
                SetFileNotInUse(a_fileName);
            }

            SetFileInUse(backupFileName);
            if (TrySaveFile(backupPath, a_jsonString, a_encryptData))
            {
                SetFileNotInUse(backupFileName);
            }
        }

        private static bool TrySaveFile(string a_filePath, string a_jsonString, bool a_encryptData)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a write cut short leaves a
                // partial file; the in-use flag is what marks that case.
                using (var fs = new FileStream(a_filePath, FileMode.Create))
                using (var sw = new StreamWriter(fs))
                {
                    if (a_encryptData)
                    {
                        sw.Write(Encryption.EncryptData(a_jsonString));
                    }
                    else
                    {
                        sw.Write(a_jsonString);
                    }
                }

                // Need to close the stream and FileStream object otherwise the file stays locked
                Debug.Log("SaveLoadManager: Save of " + a_filePath + " Completed");
                return true;
            }
            catch (Exception e)
            {
                Debug.Log("SaveLoadManager: Save Error: " + e.Message);
                return false;
            }
        }

        // Each flag is written to disk at once, so it outlasts a crash or kill during the write.
        private static void SetFileInUse(string a_filename)
        {
            PlayerPrefs.SetInt(GetPlayerPrefsKey(a_filename), 1);
            PlayerPrefs.Save();
        }

        private static void SetFileNotInUse(string a_filename)
        {
            PlayerPrefs.SetInt(GetPlayerPrefsKey(a_filename), 0);
            PlayerPrefs.Save();
        }
        
        private static bool IsFileInUse(string a_filename)
        {
            // A key that was never set reads as 0, so a file never saved counts as not in use.
            if (PlayerPrefs.GetInt(GetPlayerPrefsKey(a_filename), 0) == 0)
            {
                return false;
            }
            return true;
        }

        private static string GetPlayerPrefsKey(string a_filename)
        {
            return c_playerPrefsPrefix + a_filename;
        }

        // Load Methods - Deserialised Object

        public static T LoadFile<T>(string a_fileName, bool a_encryptData = true) where T : class
        {
            string jsonString = LoadFile(a_fileName, a_encryptData);

            return JsonUtility.FromJson<T>(jsonString);
        }

        // Load Methods - String

        public static string LoadFile(string a_fileName, bool a_encryptData = true)
        {
            ValidateFolderPath();
            string jsonString = null;
            var path = GetFilePath(a_fileName);
            var backupPath = GetBackupFilePath(a_fileName);
            var backupFileName = a_fileName + c_backup;
            
            // A clean primary copy that reads successfully is returned at once and the backup is
            // never touched.
            if (IsFileInUse(a_fileName) == false)
            {
                if (TryLoadFile(path, a_encryptData, ref jsonString))
                {
                    return jsonString;
                }
            }
            else if (TryLoadFile(path, a_encryptData, ref jsonString))
            {
                Debug.LogException(new FileLoadException(string.Format("SaveLoadManager - file:{0}  might contain corrupted json:{1}", a_fileName, jsonString)));
            }
            else
            {
                Debug.LogException(new FileLoadException(string.Format("SaveLoadManager - file:{0} was not correctly saved and so will not be loaded", a_fileName)));
            }

            if (IsFileInUse(backupFileName) == false)
            {
                // The backup's read overwrites jsonString only on success, so a failed read keeps
                // any text from the primary.
                if (TryLoadFile(backupPath, a_encryptData, ref jsonString))
                {
                    return jsonString;
                }
            }
            else if (TryLoadFile(backupPath, a_encryptData, ref jsonString))
            {
                Debug.LogException(new FileLoadException(string.Format("SaveLoadManager - file:{0}  might contain corrupted json:{1}", backupFileName, jsonString)));
            }
            else
            {
                Debug.LogException(new FileLoadException(string.Format("SaveLoadManager - file:{0} was not correctly saved and so will not be loaded", backupFileName)));
            }
            // Reached only when no clean copy was read. It returns the text from the most recent
            // successful read of a flagged copy, the backup's if that read succeeded, otherwise
            // the primary's, or null if neither read succeeded.
            return jsonString;
        }

        private static bool TryLoadFile(string a_filepath, bool a_encryptData, ref string a_json)
        {
            try
            {
                // A missing file throws here and is caught below, so it counts as a failed load.
                using (var sr = new StreamReader(a_filepath))
                {
                    if (a_encryptData)
                    {
                        // a_json is assigned only after the read and decryption succeed, so on any
                        // exception the caller's value is unchanged.
                        a_json = Encryption.DecryptData(sr.ReadToEnd());
                    }
                    else
                    {
                        a_json = sr.ReadToEnd();
                    }
                }
                Debug.Log("SaveLoadManager: Load of " + a_filepath + " Completed");
                return true;
            }
            catch (Exception e)
            {
                Debug.Log("SaveLoadManager: Load Error: " + e.Message);
                return false;
            }
        }

        // Path Methods

        private static void ValidateFolderPath()
        {
            if (string.IsNullOrEmpty(s_path))
            {
                // The folder is computed and created only on the first call; later calls skip the
                // directory check.
                s_path = Application.persistentDataPath + c_folder;

                if (!Directory.Exists(s_path))
                {
                    Directory.CreateDirectory(s_path);
                }
            }
        }

        private static string GetFilePath(string a_fileName)
        {
            var sb = new StringBuilder();
            sb.Append(s_path);
            sb.Append(a_fileName);
            sb.Append(c_suffix);
            sb.Append(c_fileExtension);
            return sb.ToString();
        }

        /// <summary>
        /// Same layout as GetFilePath, with the backup marker placed between the suffix and the
        /// extension.
        /// </summary>
        private static string GetBackupFilePath(string a_fileName)
        {
            var sb = new StringBuilder();
            sb.Append(s_path);
            sb.Append(a_fileName);
            sb.Append(c_suffix);
            sb.Append(c_backup);
            sb.Append(c_fileExtension);
            return sb.ToString();
        }
    }
}
