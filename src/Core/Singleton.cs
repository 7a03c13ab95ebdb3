namespace Core
{
    /// <summary>
    /// 单例基类 全局唯一
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        /// <summary>
        /// 获取单例
        /// </summary>
        public static T getSingleton()
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }

        /// <summary>
        /// 销毁单例 下次获取时重新创建
        /// </summary>
        public virtual void Destroy()
        {
            instance = null;
        }
    }
}
