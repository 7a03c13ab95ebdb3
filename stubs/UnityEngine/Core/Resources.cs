// Stand-in for Unity's Resources (UnityEngine): assets read from the Resources folder beside the program, cached per path and type.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Video;

namespace UnityEngine
{
    /// Files live in Path.Combine(AppContext.BaseDirectory, "Resources"):
    /// <path>.txt|.json|.bytes|.xml is a TextAsset, <path>.prefab a placeholder prefab (see Prefabs),
    /// <path>.png|.jpg a Texture2D (or Sprite) with those bytes, <path>.mp3 (or another art file AssetBundle knows) a blank
    /// asset of its kind; an art type (Sprite, Texture2D, AudioClip,
    /// VideoClip, Material, Shader) asked for by type is a blank placeholder named after the last path segment.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml" };
        static readonly string[] imageExtensions = { ".png", ".jpg" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (!cache.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = Find(Path.Combine(AppContext.BaseDirectory, "Resources", path), Path.GetFileName(path), type);
                cache[key] = asset;
            }
            return asset;
        }

        static Object Find(string file, string name, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in textExtensions)
                {
                    if (File.Exists(file + ext))
                    {
                        return new TextAsset(File.ReadAllBytes(file + ext)) { name = name };
                    }
                }
            }
            if (File.Exists(file + ".prefab") && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = Prefabs.Build(name, File.ReadAllText(file + ".prefab"));
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(type);
            }
            foreach (string ext in imageExtensions)
            {
                if (File.Exists(file + ext) && (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite)))
                {
                    return Art(type, name, File.ReadAllBytes(file + ext));
                }
            }
            foreach (KeyValuePair<string, Type> kind in AssetBundle.artKinds)
            {
                if (File.Exists(file + kind.Key) && type.IsAssignableFrom(kind.Value))
                {
                    return Art(kind.Value, name, null);
                }
            }
            return Art(type, name, null);
        }

        /// A blank (or image-backed) asset of an art type, null for other types.
        internal static Object Art(Type type, string name, byte[] image)
        {
            Object art = null;
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite) || (image is not null && type == typeof(Object)))
            {
                var tex = new Texture2D(1, 1) { name = name };
                if (image is not null)
                {
                    tex.LoadImage(image);
                }
                art = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
            }
            else if (type == typeof(AudioClip))
            {
                art = new AudioClip();
            }
            else if (type == typeof(VideoClip))
            {
                art = new VideoClip();
            }
            else if (type == typeof(Material))
            {
                art = new Material(new Shader { name = "UI/Default" });
            }
            else if (type == typeof(Shader))
            {
                art = new Shader();
            }
            if (art is not null)
            {
                art.name = name;
            }
            return art;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        internal static void Clear() => cache.Clear();
    }
}
