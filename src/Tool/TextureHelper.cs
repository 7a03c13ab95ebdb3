/*
 * Static helpers that get Texture2D images from a shared cache, a download, a file on disk, a byte
 * array or Resources, and turn them into sprites, PNG or JPG bytes and files. GetTexturePro looks
 * the url up in CacheManager first; on a miss it downloads to a path under
 * StringConstant.TextureDirPath, decodes the bytes and caches the result by url. The download
 * path, LoadByIO and GetTextureFrombyteData all decode through LoadImage, which can also compress
 * the texture. HexToColor and ColorToHex convert between colors and hex strings.
 */
using ApplicationManager;
using Core;
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Tool
{
    public class TextureHelper
    {
        /// <summary>
        /// Same as GetTexturePro with no save path, so the file name is derived from the url.
        /// </summary>
        public static void GetTexture(string url, float width, float height, Action<Texture2D> Callback, Action<string> ErrorCallback = null, bool compress = true)
        {
            GetTexturePro(url, string.Empty, width, height, Callback, ErrorCallback, compress);
		}

		public static Texture2D GetTextureFromResource(string path)
		{
			return Resources.Load<Texture2D>(path);
		}

		/// <summary>
		/// Gets the texture for url. A cache hit calls Callback at once; otherwise DownloadManager
		/// fetches the file and the callbacks run from its completion handler. An empty url with no
		/// savepath logs an error, calls ErrorCallback and stops.
		/// </summary>
		public static void GetTexturePro(string url, string savepath, float width, float height, Action<Texture2D> Callback, Action<string> ErrorCallback, bool compress = true)
        {
            Texture2D tex2 = Singleton<CacheManager>.getSingleton().GetCacheofObject("Texture", url) as Texture2D;
            if (tex2 != null)
            {
                if (Callback != null)
                {
                    Callback(tex2);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(savepath) || savepath == string.Empty)
                {
                    if (string.IsNullOrEmpty(url))
                    {
                        LogHelper.LogError("GetTexturePro url is empty", new string[0]);
                        if (ErrorCallback != null)
                        {
                            ErrorCallback("url is null");
                        }
                        return;
                    }
                    if (!FileHelper.CheckDirExist(StringConstant.TextureDirPath))
                    {
                        FileHelper.CreateDirectory(StringConstant.TextureDirPath);
                    }
                    if (StringConstant.IsDevelopmentEnvironment)
                    {
                        // Both branches name the file by the url string's hash code, so within one
                        // process the same url gives the same path.
                        savepath = StringConstant.TextureDirPath + "/" + url.GetHashCode();
                    }
                    else
                    {
                        savepath = StringConstant.TextureDirPath + "/" + url.GetHashCode();
                    }
                }
                // Download failures are passed straight to ErrorCallback.
                Singleton<DownloadManager>.getSingleton().DownloadAndGetFile(url, savepath, null, delegate (byte[] data)
                {
                    // LoadImage resizes the texture to the image's own size, so width and height
                    // only set the starting size; these bytes are decoded with compression off.
                    tex2 = new Texture2D((int)width, (int)height);
                    tex2 = LoadImage(tex2, data, false);
                    // Cached under the url, so the next request for that url is answered from the
                    // cache without downloading.
                    Singleton<CacheManager>.getSingleton().AddCacheofObject("Texture", url, tex2);
                    if (tex2 != null)
                    {
                        if (Callback != null)
                        {
                            Callback(tex2);
                        }
                    }
                    else
                    {
                        if (ErrorCallback != null)
                        {
                            ErrorCallback("Got Texture is Null");
                        }
                    }
                }, ErrorCallback, 30f, 3);
            }
        }

		public static byte[] GetTexturePNGData(Texture2D tex2)
		{
			return tex2.EncodeToPNG();
		}


		public static byte[] GetTextureJPGData(Texture2D tex2)
		{
			return tex2.EncodeToJPG();
		}

		/// <summary>
		/// Swaps the graphic's material for one of the same name under Resources/Materials; if none
		/// loads, the current material stays. SetAllDirty makes the UI rebuild with the new one.
		/// </summary>
		public static void ReloadMetrial(MaskableGraphic graphic)
        {
            if ((graphic != null) && (graphic.material != null))
            {
                Material material;
                LogHelper.Log("ReloadMetrial name = {0}", new string[] { graphic.material.name });
                if ((material = Resources.Load("Materials/" + graphic.material.name) as Material) != null)
                {
                    graphic.material = material;
                    graphic.SetAllDirty();
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it; a missing file logs an error and
        /// returns null.
        /// </summary>
        public static Texture2D LoadByIO(string path, float width, float height, bool compress = true)
        {
            if (FileHelper.isFileExists(path))
            {
                FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                stream.Seek(0L, SeekOrigin.Begin);
                byte[] data = new byte[stream.Length];
                stream.Read(data, 0, (int)stream.Length);
                stream.Close();
                stream.Dispose();
                stream = null;
                Resources.UnloadUnusedAssets();
                Texture2D texture = new Texture2D((int)width, (int)height);
                texture = LoadImage(texture, data, compress);
                data = null;
                return texture;
            }
            LogHelper.LogError("TextureHelper() get texture is null at{0} ", new string[] { path });
            return null;
        }

        /// <summary>
        /// Encodes as JPG and writes the bytes, replacing any existing file at filePath.
        /// </summary>
        public static void SaveJPGTexture(Texture2D tex, string filePath)
        {
            byte[] bytes = tex.EncodeToJPG();
            File.WriteAllBytes(filePath, bytes);
        }

        public static void SavePNGTexture(Texture2D tex, string filePath)
        {
            byte[] bytes = tex.EncodeToPNG();
            File.WriteAllBytes(filePath, bytes);
        }

        /// <summary>
        /// Returns the same object typed as its base class Texture; nothing is copied.
        /// </summary>
        public static Texture Trans2DToTexture(Texture2D tex2D)
        {
            return tex2D;
        }

        /// <summary>
        /// Builds a sprite covering the whole texture with a centred pivot, or returns null when
        /// LoadByIO finds no file.
        /// </summary>
        public static Sprite LoadSpriteByIO(string path, float width, float height)
        {
            Texture2D textureByIO = LoadByIO(path, width, height, true);
            if (textureByIO != null)
            {
                Sprite sprite = Sprite.Create(textureByIO, new Rect(0f, 0f, textureByIO.width, textureByIO.height), new Vector2(0.5f, 0.5f));
                textureByIO = null;
                return sprite;
            }
            return null;
        }

        public static Sprite TransTextureToSprite(Texture2D tex)
        {
            return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Decodes byte data into a new texture; returns null when the bytes cannot be decoded.
        /// </summary>
        public static Texture2D GetTextureFrombyteData(byte[] data, float width, float height, bool compress = true)
        {
            Texture2D texture = new Texture2D((int)width, (int)height);
            return LoadImage(texture, data, compress);
        }

        /// <summary>
        /// Reads two hex digits each for red, green, blue and optional alpha starting at index 0,
        /// so a leading '#' or fewer than six characters makes it throw. Missing alpha means
        /// opaque. E.g. "FF8000" gives r 1, g 128/255 ≈ 0.502, b 0, a 1.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            byte red = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte green = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte blue = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            byte alpha = (hex.Length > 6) ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : byte.Parse("FF", NumberStyles.HexNumber);
            float r = red / 255f;
            float g = green / 255f;
            float b = blue / 255f;
            float a = alpha / 255f;
            return new Color(r, g, b, a);
        }

        /// <summary>
        /// Always writes eight upper-case digits in RRGGBBAA order, which HexToColor reads back.
        /// E.g. Color(1, 0.5, 0, 1) gives 255, 128, 0, 255, so "FF8000FF".
        /// </summary>
        public static string ColorToHex(Color color)
        {
            int red = Mathf.RoundToInt(color.r * 255f);
            int green = Mathf.RoundToInt(color.g * 255f);
            int blue = Mathf.RoundToInt(color.b * 255f);
            int alpha = Mathf.RoundToInt(color.a * 255f);
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", new object[] { red, green, blue, alpha });
        }

        /// <summary>
        /// Decodes image bytes into tex and returns it, or logs and returns null if decoding fails.
        /// When compressed is true, Compress(true) compresses at high quality and Apply uploads the
        /// result.
        /// </summary>
        public static Texture2D LoadImage(Texture2D tex, byte[] bytes, bool compressed = true)
        {
            if (!tex.LoadImage(bytes))
            {
                LogHelper.LogError("LoadImage failed", new string[0]);
                return null;
            }
            if (compressed)
            {
                tex.Compress(true);
                tex.Apply();
            }
            return tex;
        }
    }
}
