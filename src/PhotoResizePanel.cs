/*
 * Crop panel for a user's photo. Display registers InputPhoto for the import notification and
 * caches the panel's RectTransform, so it must run before a photo arrives. InputPhoto shows the
 * texture scaled so its shorter side just fills the square ResizeRect, and computes the allowed
 * zoom range. Update zooms in fixed steps on a two-finger pinch and leaves one-finger dragging to
 * the ScrollRect. Submit maps the square under ResizeRect back to texture pixels and copies them,
 * then resamples the result to 256×256. It sets that as the avatar and uploads it, closing the
 * panel whether the upload succeeds or fails.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using ApplicationManager;
using Tool;

public class PhotoResizePanel : BaseUIForm
{
    public RawImage Photo;
    public RectTransform ResizeRect;
    private RectTransform ScreenRect;
    public Vector2 SizeDelta;
    public ScrollRect scrollRect;

    public Button SubmitBtn;
    public Button CancelBtn;

    //最大缩放的比例
    private float minScaleSize;
    /// <summary>
    /// Placeholder upper bound; InputPhoto replaces it for each photo.
    /// </summary>
    private float MaxScaleSize = 5;
    //截取图片的尺寸
    private int resizeValue;
    private Vector2 oldPosition1 = new Vector2(0, 0);
    private Vector2 oldPosition2 = new Vector2(0, 0);
    /// <summary>
    /// Each pinch frame changes the scale by this fixed amount, however far the fingers moved.
    /// </summary>
    private float scaleSpeed = 0.02f;
    /// <summary>
    /// Current multiplier applied to SizeDelta; Submit divides by it to convert screen units back
    /// to texture pixels.
    /// </summary>
    float curScaleValue = 1;

    public override void Display()
    {
        Notification.getSingleton().AddObserver(GameConstant.USER_INPORT_PHOTO_TO_RESIZE_PANEL, InputPhoto);
        base.Display(); 
        scrollRect.enabled = true;
        ScreenRect = GetComponent<RectTransform>();
    }

    public override void Hiding()
    {
        base.Hiding();
        Notification.getSingleton().RemoveObserver(GameConstant.USER_INPORT_PHOTO_TO_RESIZE_PANEL, InputPhoto);
    }

    /// <summary>
    /// 传入图片
    /// </summary>
    /// <param name="o"></param>
    public void InputPhoto(object o)
    {
        // The notification payload must be a Texture2D, or this cast throws.
        Texture2D t = (Texture2D)o;
        if (SubmitBtn)
        {
            SubmitBtn.onClick.RemoveAllListeners();
            SubmitBtn.onClick.AddListener(Submit);
        }
        if (CancelBtn)
        {
            CancelBtn.onClick.RemoveAllListeners();
            CancelBtn.onClick.AddListener(Cancel);
        }

        Photo.texture = t;
        // SizeDelta keeps the photo's native pixel size as the base that every later scale
        // multiplies.
        SizeDelta = Photo.rectTransform.sizeDelta = new Vector2(t.width, t.height);
        SetPhotoScaleSize(1);
        //求出适合填满ResizeRect 的最小比例
        float width = t.width;
        float height = t.height;
        resizeValue = (int)ResizeRect.rect.width;
        // Example: ResizeRect 600 wide and a 1200×800 photo give 600/800 = 0.75, making the
        // shorter side exactly cover the crop square.
        minScaleSize = resizeValue / Mathf.Min(width, height);
        // Takes the smaller of screenShort/photoShort and screenLong/photoLong, but never below
        // minScaleSize. Example: on a 1080×1920 panel, a 1200×800 photo gives min(1.35, 1.6) =
        // 1.35.
        MaxScaleSize = Mathf.Max(minScaleSize, Mathf.Min(Mathf.Min(ScreenRect.rect.width, ScreenRect.rect.height) / Mathf.Min(width, height), Mathf.Max(ScreenRect.rect.height,ScreenRect.rect.width)/Mathf.Max(height,width)));
        LogHelper.Log("curScaleValue" + curScaleValue);
        SetPhotoScaleSize(minScaleSize);
        gameObject.SetActive(true);
    }

    private void SetPhotoScaleSize(float scaleSize)
    {
        Photo.rectTransform.sizeDelta = SizeDelta * scaleSize;
        curScaleValue = scaleSize;
    }

    void Update()
    {
        //如果大于1个手指触屏
        if (Input.touchCount > 1)
        {
            scrollRect.enabled = false;
            // Zoom is only evaluated when at least one of the two fingers moved this frame.
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                var tempPosition1 = Input.GetTouch(0).position;
                var tempPosition2 = Input.GetTouch(1).position;
                //如果是放大状态
                if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
                {
                    //放大图片的尺寸
                    if(MaxScaleSize > curScaleValue)
                    {
                        curScaleValue += scaleSpeed;
                        SetPhotoScaleSize(curScaleValue);
                        LogHelper.Log("big=" + Photo.rectTransform.sizeDelta);
                    }
                    else
                    {
                        SetPhotoScaleSize(MaxScaleSize);
                    }
                }
                else
                {
                    //缩小图片的尺寸
                    if(minScaleSize < curScaleValue)
                    {
                        curScaleValue -= scaleSpeed;
                        SetPhotoScaleSize(curScaleValue);
                        LogHelper.Log("small=" + Photo.rectTransform.sizeDelta);
                    }
                    else
                    {
                        SetPhotoScaleSize(minScaleSize);
                    }
                }
                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;
            }
        }
        else
            scrollRect.enabled = true;
    }

    /// <summary>
    /// 判断用户是否进行的放大操作
    /// </summary>
    /// <param name="oP1"></param>
    /// <param name="oP2"></param>
    /// <param name="nP1"></param>
    /// <param name="nP2"></param>
    /// <returns></returns>
    private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置，与本次触摸两点的位置计算出用户的手势
        var leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        // Compares the finger spread of the previous frame with the current one; an equal spread
        // counts as shrinking.
        var leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {
            //放大手势
            return true;
        }
        else
        {
            //缩小手势
            return false;
        }
    }


    private void Submit()
    {
        LogHelper.Log("resizeValue" + resizeValue);

        // Side of the crop square in texture pixels. Example: 600 / 0.75 = 800.
        var newResizeValue = (int)(resizeValue / curScaleValue);
        LogHelper.Log("curScaleValue" + curScaleValue);
        LogHelper.Log("newResizeValue:" + newResizeValue);
        LogHelper.Log("minScaleSize;" + minScaleSize);
        // Offset from the photo's bottom-left corner to the crop square's corner, in displayed
        // units, with both centered and the photo shifted by anchoredPosition. Example: 900×600
        // shown, 600 crop, no shift gives (150, 0), and dividing by 0.75 gives (200, 0).
        var pos = new Vector2((Photo.rectTransform.sizeDelta.x - resizeValue) / 2 - Photo.rectTransform.anchoredPosition.x,
            (Photo.rectTransform.sizeDelta.y - resizeValue) / 2 - Photo.rectTransform.anchoredPosition.y);
        LogHelper.Log("pos == " + pos);
        var newPos = pos / curScaleValue;
        LogHelper.Log("newPos" + newPos);
        
        Texture2D temp = (Texture2D)Photo.texture;
        // GetPixels needs a readable texture and a block lying inside it. In the example, (200, 0,
        // 800, 800) fits a 1200×800 image.
        Color[] buffer = temp.GetPixels((int)(newPos.x), (int)(newPos.y), newResizeValue, newResizeValue);
        LogHelper.Log(string.Format("{0},{1},{2},{3}",(int) (newPos.x), (int)(newPos.y), newResizeValue, newResizeValue));
        Texture2D result = new Texture2D(newResizeValue, newResizeValue, TextureFormat.RGBA32, false);
        result.SetPixels(0, 0, newResizeValue, newResizeValue, buffer);
        result.Apply();
        Texture2D cropped = result;
        result = ScaleTexture(cropped, 256, 256);
        // The full-size crop is only an intermediate and is destroyed once the 256×256 copy
        // exists.
        Destroy(cropped);
        MessageManager.getSingleton().ShowMessageWindow(1,  string.Empty, "正在上传图片");
        gameObject.SetActive(false);
        // The avatar is set locally before the upload, so it stays even if the upload fails.
        LoginUserManager.getSingleton().User.SetAvatar(result);
        HttpWrapper.getSingleton().UploadTexture(result, (msg) =>
        {
            LogHelper.Log("UpdatedUserIcon" + msg.result.ToJson());
            // Stores the response's "avatar" value as the image URL, then broadcasts the new
            // texture with USER_HEADIMG_CHANGED.
            LoginUserManager.getSingleton().User.SetImgUrl(msg.result["avatar"].ToString());
            Notification.getSingleton().Post(GameConstant.USER_HEADIMG_CHANGED, result);
            MessageManager.getSingleton().CloseMessageWindow();
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.PhotoResizePanel);
        },
        (err) =>
        {
            LogHelper.Log("UpdateUserIcon error: " + err);
            MessageManager.getSingleton().CloseMessageWindow();
            MessageManager.getSingleton().ShowMessageWindow(2,string.Empty, "上传失败,请稍后再试", 3f);
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.PhotoResizePanel);
        });
    }

    /// <summary>
    /// 把图片拉伸到一定尺寸
    /// </summary>
    /// <param name="source"></param>
    /// <param name="targetWidth"></param>
    /// <param name="targetHeight"></param>
    /// <returns></returns>
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        float incX = (1.0f / targetWidth);
        float incY = (1.0f / targetHeight);

        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                // Samples at j/width and i/height, so for 256 pixels the last sample lies at
                // 255/256 of the source, not at its edge.
                Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        result.Apply();
        return result;
    }

    private void Cancel()
    {
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.PhotoResizePanel);
    }
}
