namespace Tool
{
    /// <summary>
    /// 字符串扩展
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// 以字符串为路径检查文件是否存在
        /// </summary>
        public static bool CheckFileExist(this string path)
        {
            return FileHelper.CheckFileExist(path);
        }
    }
}
