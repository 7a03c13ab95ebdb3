/*
 * Lets the user choose a new avatar with the camera or the album, then passes the loaded texture
 * to the photo resize panel. Display wires the three buttons and Hiding removes their listeners.
 * Both pickers end in InputPhoto, which loads the file, closes this panel, opens the resize panel
 * and posts the texture. The album path waits for a notification keyed by the plugin callback id
 * instead of taking a direct callback.
 */
using System.IO;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// 修改头像 拍照或从相册选图后交给裁剪页
    /// </summary>
    public class EditUserIconPanel : BaseUIForm
    {
        public Button BackBtn;
        public Button OpenCameraBtn;
        public Button OpenAlbumBtn;
        public CanvasGroup selfGo;
        public GameObject Mask;
        public Texture2D tex;

        public override void Display()
        {
            base.Display();
            ApplicationHelper.AddBtnListener(BackBtn, Close);
            // The camera and the album both use the directory and file name of the same avatar
            // path. The camera result's first argument is ignored.
            ApplicationHelper.AddBtnListener(OpenCameraBtn, () => PhonePermmissionHelper.CheckAndOpenCamera(Path.GetDirectoryName(StringConstant.UserIconFullPath), Path.GetFileName(StringConstant.UserIconFullPath), (t, path) => InputPhoto(path)));
            ApplicationHelper.AddBtnListener(OpenAlbumBtn, () => PhonePermmissionHelper.CheckAndOpenAlbum(_OpenAlbun));
        }

        public override void Hiding()
        {
            BackBtn.onClick.RemoveAllListeners();
            OpenCameraBtn.onClick.RemoveAllListeners();
            OpenAlbumBtn.onClick.RemoveAllListeners();
            base.Hiding();
        }

        /// <summary>
        /// 打开相册 选中的图片由插件回调
        /// </summary>
        public void _OpenAlbun()
        {
            // The observer removes itself on its first call, so each album request is answered
            // once. PluginWrap.CameraResult posts to the id it parses from the plugin message.
            Singleton<Notification>.getSingleton().AddObserver(PhonePermmissionHelper.OpenCameraCallbackId, (o) =>
            {
                Singleton<Notification>.getSingleton().RemoveObservers(PhonePermmissionHelper.OpenCameraCallbackId);
                InputPhoto((string)o);
            });
            PluginAndroidWrap.CurContext.Call("OpenAlbum", PhonePermmissionHelper.OpenCameraCallbackId, Path.GetDirectoryName(StringConstant.UserIconFullPath), Path.GetFileName(StringConstant.UserIconFullPath));
        }

        /// <summary>
        /// 图片交给裁剪页
        /// </summary>
        private void InputPhoto(string path)
        {
            // An empty path loads nothing and leaves this panel open.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            tex = TextureHelper.LoadByIO(path, 0, 0);
            Close();
            UIManager.GetInstance().ShowUIForms(UIConstant.PhotoResizePanel);
            Singleton<Notification>.getSingleton().Post(GameConstant.USER_INPORT_PHOTO_TO_RESIZE_PANEL, tex);
        }

        private void Close()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditUserIconPanel);
        }
    }
}
