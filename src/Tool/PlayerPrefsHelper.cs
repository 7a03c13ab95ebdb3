using UnityEngine;
namespace Tool
{
    /// <summary>
    /// Static wrapper over PlayerPrefs. Its getters return fixed defaults for absent keys instead
    /// of the library defaults.
    /// </summary>
    public  class PlayerPrefsHelper 
    {
        /// <summary>
        /// 删除key
        /// </summary>
        /// <param name="key"></param>
        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        /// <summary>
        /// 存储指定的字段
        /// </summary>
        /// <param name="key"></param>
        public static void SaveKey(string key)
        {
            // Stores a key as a flag with the value 1. Test it with CheckKey or GetInt, and clear
            // it with DeleteKey.
            PlayerPrefs.SetInt(key, 1);
        }

        /// <summary>
        /// 保存字段
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SaveString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// 保存字段
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SaveInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        /// <summary>
        /// 保存字段
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SaveFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }


        /// <summary>
        /// 校验是否有相应的key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool CheckKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// 读取一个字段
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            // A missing key returns null, which callers can tell apart from a stored empty string.
            if (CheckKey(key))
            {
                return PlayerPrefs.GetString(key);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取一个字段
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetInt(string key)
        {
            // A missing key reads as 0, the same as a stored 0. Use CheckKey when the difference
            // matters.
            if (CheckKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 读取一个字段
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static float GetFloat(string key)
        {
            // A missing key reads as 0f, so it cannot be told apart from a stored zero without
            // CheckKey.
            if (CheckKey(key))
            {
                return PlayerPrefs.GetFloat(key);
            }
            else
            {
                return 0;
            }
        }
    }
}
