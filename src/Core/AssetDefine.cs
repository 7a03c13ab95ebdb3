namespace Core
{
    /// <summary>
    /// 资源加载方式
    /// </summary>
    public enum AssetLoadType
    {
        AsyncResource,
        AssetBundle,
        StreamingAsset,
        Local,
        SynResource,
        Other,
        None
    }

    /// <summary>
    /// 资源状态
    /// </summary>
    public enum AssetState
    {
        None,
        Ready,
        DownLoad,
        Load,
        Error,
        Finish
    }

    /// <summary>
    /// 资源类型
    /// </summary>
    public enum AssetType
    {
        None
    }

    /// <summary>
    /// 线程池节点 热更桥接参数
    /// </summary>
    public class ThreadPoolNode
    {
    }

    public class ResourceManager
    {
        /// <summary>
        /// ab包节点 热更桥接参数
        /// </summary>
        public class AssetBundleNode
        {
        }
    }
}
