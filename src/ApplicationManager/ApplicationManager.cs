/*
 * Downloads each course cover texture named in a list into the local texture directory, skipping
 * files already on disk. After each download it saves the texture as PNG and posts a notification
 * saying whether the file now exists.
 */
#region System
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Tool;
#endregion

#region Common
#endregion

#region ApplicationManager
#endregion
namespace ApplicationManager
{
    public partial class ApplicationManager
    {

        #region Fields

        #region Courses to download
        private List<string> Courses_ToDown = new List<string>();
        #endregion

        #endregion
        //GetData
        #region CourseData

        public void GetHomeBosterBanner(List<string> lists)
        {
            // The field is overwritten before the null and empty checks, so it holds the latest
            // list even when nothing is downloaded.
            Courses_ToDown = lists;

            if (Courses_ToDown == null)
                return;
            if (Courses_ToDown.Count == 0)
                return;

            for (int i = 0; i < Courses_ToDown.Count; i++)
            {
                // An entry with subfolders, such as "a/b.png", gives TextureDirPath/a/b.png. The
                // callback then creates TextureDirPath/a before saving.
                string path =StringConstant.TextureDirPath + "/" + Courses_ToDown[i];
                if (File.Exists(path))
                    continue;

                DownloadTextureWithPath(Courses_ToDown[i], (r) =>
                {
                    FileHelper.CreateDic(path.Remove(path.LastIndexOf("/")));
                    TextureHelper.SavePNGTexture(r, path);
                    var SaveSuccess = File.Exists(path);

                    // This is posted once per fetched texture, not once per list, so listeners can
                    // receive several results from one call.
                    Notification.getSingleton().Post("Dispatcher_On_Course_Cover".GetHashCode(), SaveSuccess);

                });
            }
        }
        #endregion

        #region Private function


        public void DownloadTextureWithPath(string url, Action<Texture2D> callback)
        {
            TextureHelper.GetTexture(url, 0, 0, callback);
        }


        #endregion
    }
}
