/*
 * Keeps one persistent UI root that loads window prefabs by name, caches one instance per name and
 * tracks which windows are showing. GetInstance creates the root and keeps it across scene loads,
 * and Awake gives it a Canvas and a child camera. A show goes through LoadForm and the allForms
 * cache into shownForms, with Display or Redisplay. A close only hides the form and leaves it in
 * allForms, while a destroy also clears allForms, so the next show instantiates the prefab again.
 */
using System.Collections.Generic;
using ApplicationManager;
using Tool;
using UnityEngine;

/// <summary>
/// UI窗体管理 加载、显示、隐藏、销毁窗体
/// 窗体预设由ResourceLoadManager加载(先ab包,后路径表Jsons/GameObjectPathJson)
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager instance;

    public Camera mainCamera;

    private Canvas canvas;
    //加载过的窗体
    private Dictionary<string, BaseUIForm> allForms = new Dictionary<string, BaseUIForm>();
    //正在显示的窗体
    private Dictionary<string, BaseUIForm> shownForms = new Dictionary<string, BaseUIForm>();

    public static UIManager GetInstance()
    {
        if (instance == null)
        {
            GameObject root = new GameObject("UIRoot");
            DontDestroyOnLoad(root);
            instance = root.AddComponent<UIManager>();
        }
        return instance;
    }

    private void Awake()
    {
        canvas = gameObject.AddComponent<Canvas>();
        // As a child of the root the camera also survives scene loads, but the canvas uses it only
        // after SetCanvasModel assigns it.
        mainCamera = new GameObject("UICamera").AddComponent<Camera>();
        mainCamera.transform.SetParent(transform, false);
    }

    #region 窗体操作
    public void ShowUIForms(string uiFormName)
    {
        ShowAndGetUIForm(uiFormName);
    }

    /// <summary>
    /// 显示窗体并返回 已显示的窗体重新显示
    /// </summary>
    public BaseUIForm ShowAndGetUIForm(string uiFormName)
    {
        BaseUIForm form = LoadForm(uiFormName);
        if (form == null)
        {
            return null;
        }
        form.transform.SetAsLastSibling();
        // A form that is already shown gets Redisplay instead of a second Display, and it moves on
        // top both times. For example, showing HomePage twice calls Display and then Redisplay.
        if (shownForms.ContainsKey(uiFormName))
        {
            form.Redisplay();
        }
        else
        {
            shownForms[uiFormName] = form;
            form.Display();
        }
        return form;
    }

    /// <summary>
    /// 关闭窗体
    /// </summary>
    public void CloseOrReturnUIForms(string uiFormName)
    {
        BaseUIForm form;
        if (shownForms.TryGetValue(uiFormName, out form))
        {
            shownForms.Remove(uiFormName);
            if (form != null)
            {
                form.Hiding();
            }
        }
    }

    /// <summary>
    /// 关闭并销毁窗体
    /// </summary>
    public void CloseAndDestroyUIForms(string uiFormName)
    {
        CloseOrReturnUIForms(uiFormName);
        BaseUIForm form;
        if (allForms.TryGetValue(uiFormName, out form))
        {
            allForms.Remove(uiFormName);
            if (form != null)
            {
                Destroy(form.gameObject);
            }
        }
    }

    /// <summary>
    /// 关闭所有显示的窗体
    /// </summary>
    public void ResetForms()
    {
        // The keys are copied first because CloseOrReturnUIForms removes entries, and removing
        // them while enumerating shownForms directly would break the loop.
        foreach (string uiFormName in new List<string>(shownForms.Keys))
        {
            CloseOrReturnUIForms(uiFormName);
        }
    }

    /// <summary>
    /// ab包释放时 移除ab包中加载的窗体
    /// </summary>
    public void RemoveAssesetbundleForm(string uiFormName)
    {
        CloseAndDestroyUIForms(uiFormName);
    }

    public void SetCanvasModel(RenderMode mode)
    {
        canvas.renderMode = mode;
        canvas.worldCamera = mainCamera;
    }
    #endregion

    private BaseUIForm LoadForm(string uiFormName)
    {
        BaseUIForm form;
        // The null test also catches a cached form whose object was destroyed, because Unity
        // compares a destroyed object equal to null. Such a name is then loaded again.
        if (allForms.TryGetValue(uiFormName, out form) && form != null)
        {
            return form;
        }
        GameObject prefab = ResourceLoadManager.getSingleton().LoadGameObject(uiFormName);
        if (prefab == null)
        {
            LogHelper.LogError("UIManager: 窗体{0}不存在", uiFormName);
            return null;
        }
        GameObject go = Instantiate(prefab, transform, false);
        // The instance starts inactive, so it stays hidden until Display or Redisplay activates
        // it.
        go.SetActive(false);
        form = go.GetComponent<BaseUIForm>();
        allForms[uiFormName] = form;
        return form;
    }
}
