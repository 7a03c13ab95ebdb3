/*
 * Holds small component types, and only LuaBehaviour has logic. At Start it runs the Lua script
 * named after its GameObject, but only if ResourceLoadManager's "TextAsset" table lists that
 * script.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 圆形图片
/// </summary>
public class CircleImage : Image
{
}

/// <summary>
/// Lua驱动的组件基类 开始时运行所在ab包中与物体同名的lua
/// </summary>
public class LuaBehaviour : MonoBehaviour
{
    void Start()
    {
        string lua = gameObject.name + ".lua";
        System.Collections.Generic.Dictionary<string, string> names;
        // Nothing runs when the table or the entry is missing. For example, an object named
        // "HomeItem" needs the entry "HomeItem.lua".
        if (Core.Singleton<ApplicationManager.ResourceLoadManager>.getSingleton().AssetbundleDic.TryGetValue("TextAsset", out names) && names.ContainsKey(lua))
        {
            Core.Singleton<ApplicationManager.LuaManager>.getSingleton().RequireLua(names[lua], lua);
        }
    }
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
