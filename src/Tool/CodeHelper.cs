/*
 * Reads fields from LitJson data without throwing on missing keys. Also converts size strings to
 * byte counts, builds the request token and cleans nickname input. Missing or mistyped JSON falls
 * back to null, an empty string, 0 or an empty array, depending on the reader.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace Tool
{
    /// <summary>
    /// 数据解析与编码
    /// </summary>
    public class CodeHelper
    {
        #region Json
        /// <summary>
        /// 读取字段 不存在时返回空字符串
        /// </summary>
        public static string GetJsonValue(JsonData data, string key)
        {
            JsonData value = GetJsonFromJsonDataValue(data, key);
            return value == null ? string.Empty : value.ToString();
        }

        public static int GetIntJsonValue(JsonData data, string key)
        {
            int value;
            // A missing or non-numeric field leaves value at 0.
            int.TryParse(GetJsonValue(data, key), out value);
            return value;
        }

        public static JsonData GetJsonFromJsonDataValue(JsonData data, string key)
        {
            // Only objects have keys. A null, an array or a scalar yields null, and a missing key
            // is caught and turned into null.
            if (data == null || !data.IsObject)
            {
                return null;
            }
            try
            {
                return data[key];
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        public static string[] GetStringArrayJsonValue(JsonData data, string key)
        {
            JsonData array = GetJsonFromJsonDataValue(data, key);
            if (array == null || !array.IsArray)
            {
                return new string[0];
            }
            string[] values = new string[array.Count];
            for (int i = 0; i < array.Count; i++)
            {
                values[i] = array[i] == null ? string.Empty : array[i].ToString();
            }
            return values;
        }

        /// <summary>
        /// 按键路径读取 数字键读数组 遇到空值返回空
        /// </summary>
        public static JsonData GetJsonValueByParamKeys(JsonData data, string[] keys)
        {
            JsonData current = data;
            foreach (string key in keys)
            {
                int index;
                if (current == null)
                {
                    return null;
                }
                // A numeric key indexes into an array, and an index out of range gives null. Any
                // other key is looked up as an object key. For example, keys {"list","2","name"}
                // read data.list[2].name.
                if (current.IsArray && int.TryParse(key, out index))
                {
                    current = index >= 0 && index < current.Count ? current[index] : null;
                }
                else
                {
                    current = GetJsonFromJsonDataValue(current, key);
                }
            }
            return current;
        }
        #endregion

        /// <summary>
        /// 可读大小("1.5GB","512MB","20KB","100B")转字节数
        /// </summary>
        public static long ReadableSizeToFileSize(string size)
        {
            if (string.IsNullOrEmpty(size))
            {
                return 0;
            }
            // The input is uppercased, so "20kb" matches "KB".
            size = size.Trim().ToUpper();
            string[] units = { "GB", "MB", "KB", "B" };
            for (int i = 0; i < units.Length; i++)
            {
                double value;
                if (size.EndsWith(units[i]) && double.TryParse(size.Substring(0, size.Length - units[i].Length), out value))
                {
                    // The exponent runs from 3 for GB down to 0 for B. "1.5GB" gives 1.5 * 1024^3
                    // = 1610612736, and "20KB" gives 20480.
                    return (long)(value * Math.Pow(1024, units.Length - 1 - i));
                }
            }
            long bytes;
            // Without a unit only a whole number parses, so "2048" gives 2048 and anything else
            // gives 0.
            long.TryParse(size, out bytes);
            return bytes;
        }

        /// <summary>
        /// 请求token: uid_时间戳_md5(uid+时间戳+登录token)
        /// </summary>
        public static string GetToken(string uid, string timestamp, string token)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(uid + timestamp + token));
            // MD5 yields 16 bytes, written as 32 lowercase hex characters after the uid and the
            // timestamp.
            return string.Format("{0}_{1}_{2}", uid, timestamp, Convert.ToHexString(hash).ToLower());
        }

        /// <summary>
        /// 昵称输入 去掉换行并截到长度上限
        /// </summary>
        public static string CheckInputNameString(string input, int limit)
        {
            input = input.Replace("\n", string.Empty).Replace("\r", string.Empty);
            // A limit of zero or less turns off truncation. For example, "ab\ncd" with limit 3
            // becomes "abcd" and then "abc".
            if (limit > 0 && input.Length > limit)
            {
                input = input.Substring(0, limit);
            }
            return input;
        }
    }
}
