#region System
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
#endregion

#region Common
using Custom.Tools;
using Common.Utils;
using Common.Data;
using Common.Event;
using Common;
using Common.Global;
using Common.Manager;
using Common.Define;
using Common.Sound;
using Common.Jsons;
#endregion

#region ApplicationManager
using ApplicationManager.Data;
#endregion
namespace ApplicationManager
{
    public partial class ApplicationManager
    {

        #region Fields

        #region Courses to download
        private List<string> Courses_ToDown = new List<string>();
        #endregion

        #region Courses downloads
        private Dictionary<string, TextureDownload> _Course_Mobile_Cover_Downloads = new Dictionary<string, TextureDownload>();
        private Dictionary<string, TextureDownload> _Course_Old_Face = new Dictionary<string, TextureDownload>();
        #endregion

        #endregion
        //GetData
        #region CourseData

        public void GetHomeBosterBanner(List<string> lists)
        {
            Courses_ToDown = lists;

            if (Courses_ToDown == null)
                return;
            if (Courses_ToDown.Count == 0)
                return;

            for (int i = 0; i < Courses_ToDown.Count; i++)
            {
                string path =IOUtils.STREAM_COURSECACHE_PATH + Courses_ToDown[i];
                if (File.Exists(path))
                    continue;

                DownloadTextureWithPath(Courses_ToDown[i], (r) =>
                {
                    var SaveSuccess = IOUtils.WriteFileWithTexture(path, r);

                    Global.Dispatcher.Send("Dispatcher_On_Course_Cover", SaveSuccess);

                });
            }
        }
        #endregion

        #region Private function


        public void DownloadTextureWithPath(string url, Action<Texture2D> callback)
        {
            if (!_Course_Mobile_Cover_Downloads.ContainsKey(url))
                _Course_Mobile_Cover_Downloads[url] = new TextureDownload();

            TextureDownload tmpTexture = _Course_Mobile_Cover_Downloads[url];

            tmpTexture.DownloadFromUrl(url, () =>
            {
                callback(tmpTexture.TEXTURE);
            });
        }


        #endregion
    }
}
