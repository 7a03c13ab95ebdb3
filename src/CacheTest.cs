/*
 * A test behaviour that, on start, posts the login-out notification, logs a formatted policy-style
 * string and builds a UniWebViewMessage from a literal URL; pressing Space calls
 * DeviceHelper.CleanUnusedAssets.
 */
using UnityEngine;
using Core;
using ApplicationManager;
using Tool;
using Qiniu;

public class CacheTest : MonoBehaviour
{
	public GameObject btn;

	void Start ()
	{
		Singleton<Notification>.getSingleton ().Post (GameConstant.APP_CONTROL_LOGIN_OUT, null);

		// The arguments are literal text rather than values read from a policy object, so the
		// logged string contains those names verbatim; deadline and insertOnly are written without
		// quotes.
		var result = Singleton<StringBuilderManager>.getSingleton ().AppendStringsFormat (
			"\"scope\":\"{0}\",\"deadline\":{1},\"insertOnly\":0,\"persistentOps\":\"{2}\",\"persistentNotifyUrl\":\"{3}\",\"persistentPipeline\":\"{4}\"", 
			"putPolicy.Scope", 
			"putPolicy.DeleteAfterDays", 
			"putPolicy.PersistentOps", 
			"putPolicy.PersistentNotifyUrl", 
			"putPolicy.PersistentPipeline");
		Debug.Log (result);

		var message = new UniWebViewMessage("uniwebview://telletia??close==0&&wechatshare==TestUser%E5%B7%B2%E5%9D%9A%E6%8C%81%E5%AD%A6%E4%B9%A0%E5%A4%A7%E8%AF%AD%E6%96%87%E7%B3%BB%E7%BB%9F%E8%AF%BE1%E5%A4%A9%EF%BC%8C%E6%9D%A5%E7%9C%8B%E4%B8%8B%E5%AE%9D%E8%B4%9D%E7%9A%84%E5%AD%A6%E4%B9%A0%E6%88%90%E6%9E%9C_undefined_webpage_0_%E8%A1%A8%E8%BE%BE21%E7%A7%92%EF%BC%8C%E4%BA%92%E5%8A%A8101%E6%AC%A1%EF%BC%8C%E8%B5%B6%E5%BF%AB%E5%B8%A6%E5%AE%9D%E8%B4%9D%E4%B8%80%E8%B5%B7%E5%AD%A6%E4%B9%A0%E5%90%A7%EF%BC%81_https://share.example/shareicon.png");
	}

	void click()
	{
		Debug.Log ("Onclick");
		GameObject.Destroy (btn);
		btn = null;
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			Debug.Log ("CleanUnusedAssets");
			DeviceHelper.CleanUnusedAssets ();
		}
	}
}
