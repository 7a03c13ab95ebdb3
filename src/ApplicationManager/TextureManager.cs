/*
 * Resolves a sprite by name through ResourceLoadManager, which tries asset bundles first and then
 * Resources. It logs the name and returns null when neither source yields a sprite.
 */
namespace ApplicationManager
{
    using Core;
    using System.Runtime.CompilerServices;
    using Tool;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TextureManager : Singleton<TextureManager>
    {
        public Sprite GetSpriteFromAssestBundle(string name)
        {
            Sprite sprite = Singleton<ResourceLoadManager>.getSingleton().LoadSprite(name);
            if (sprite != null)
            {
                return sprite;
            }
            LogHelper.Log("GetSpriteFromAssestBundle return is null name ={0}", new string[] { name });
            return null;
        }
    }
}
