// Stand-in for Unity's AssetBundle (UnityEngine): a zip archive whose entries are assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine.Video;

namespace UnityEngine
{
    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; }
    }

    /// Entries: X.txt/.json/.bytes is the TextAsset X (so X.lua.txt is "X.lua"), X.prefab a placeholder prefab
    /// (GameObject X), X.png/.jpg the Texture2D X (a Sprite when asked for one), .wav/.mp3/.ogg an AudioClip,
    /// .mp4 a VideoClip, .mat a Material. Assets are found by name or entry path, ignoring case.
    public sealed class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        internal static readonly Dictionary<string, Type> artKinds = new Dictionary<string, Type>
        {
            [".wav"] = typeof(AudioClip), [".mp3"] = typeof(AudioClip), [".ogg"] = typeof(AudioClip),
            [".mp4"] = typeof(VideoClip), [".mat"] = typeof(Material),
        };

        readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return LoadFromMemory(File.ReadAllBytes(path));
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var bundle = new AssetBundle();
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name.Length > 0))
                    {
                        using (var s = e.Open())
                        {
                            var m = new MemoryStream();
                            s.CopyTo(m);
                            bundle.entries.Add(new KeyValuePair<string, byte[]>(e.FullName, m.ToArray()));
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            loaded.Add(bundle);
            return bundle;
        }

        /// <summary>
        /// Loads at once and returns a request already done, where Unity loads in the background.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary), isDone = true };

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in loaded.ToArray())
            {
                b.Unload(unloadAllObjects);
            }
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type)
        {
            foreach (var entry in entries)
            {
                if (string.Equals(AssetName(entry.Key), name, StringComparison.OrdinalIgnoreCase) || string.Equals(entry.Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    Object asset = Asset(entry, type);
                    if (asset is not null)
                    {
                        return asset;
                    }
                }
            }
            return null;
        }

        /// An image entry gives its Texture2D and its Sprite, as a texture imported as a sprite does.
        public Object[] LoadAllAssets() => entries.SelectMany(e => new[] { Asset(e, typeof(Object)), Asset(e, typeof(Sprite)) }).Where(a => a is not null).ToArray();

        /// <summary>
        /// Done at once, unlike Unity, which loads the assets over later frames.
        /// </summary>
        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest { allAssets = LoadAllAssets(), isDone = true };

        /// Destroys the bundle (and, with true, the assets loaded from it).
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in assets.Values)
                {
                    Player.DestroyNow(asset);
                }
            }
            loaded.Remove(this);
            destroyed = true;
        }

        static string AssetName(string entry)
        {
            string file = Path.GetFileName(entry);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            return ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".prefab" || ext == ".png" || ext == ".jpg" || artKinds.ContainsKey(ext)
                ? Path.GetFileNameWithoutExtension(file) : file;
        }

        /// The entry as an asset of the asked type (cached), or null if it is not one.
        Object Asset(KeyValuePair<string, byte[]> entry, Type type)
        {
            string ext = Path.GetExtension(entry.Key).ToLowerInvariant(), name = AssetName(entry.Key);
            if (type == typeof(Sprite) && (ext == ".png" || ext == ".jpg"))
            {
                var tex = (Texture2D)Asset(entry, typeof(Texture2D));
                return Cached(entry.Key + "|sprite", () => Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)));
            }
            Object asset = Cached(entry.Key, () =>
            {
                switch (ext)
                {
                    case ".txt":
                    case ".json":
                    case ".bytes":
                        return new TextAsset(entry.Value) { name = name };
                    case ".prefab":
                        return Prefabs.Build(name, Encoding.UTF8.GetString(entry.Value));
                    case ".png":
                    case ".jpg":
                        return Resources.Art(typeof(Texture2D), name, entry.Value);
                    default:
                        return artKinds.TryGetValue(ext, out Type kind) ? Resources.Art(kind, name, null) : null;
                }
            });
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return asset is not null && type.IsInstanceOfType(asset) ? asset : null;
        }

        Object Cached(string key, Func<Object> make)
        {
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = make();
                assets[key] = asset;
            }
            return asset;
        }
    }
}
