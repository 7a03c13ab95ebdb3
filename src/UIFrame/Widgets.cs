using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 圆形图片
/// </summary>
public class CircleImage : Image
{
}

/// <summary>
/// Lua驱动的组件基类
/// </summary>
public class LuaBehaviour : MonoBehaviour
{
}

namespace Logic
{
    /// <summary>
    /// 组图标图片
    /// </summary>
    public class SpritesImage : Image
    {
    }
}

namespace Tool
{
    /// <summary>
    /// 应用内购买服务
    /// </summary>
    public class IAPServer : MonoBehaviour
    {
    }
}
