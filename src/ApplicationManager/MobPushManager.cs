/*
 * Unity component that wraps a MobPush component on the same GameObject and fetches its
 * registration id. Init stores the instance in the static _instance and starts a fetch.
 * GetRegistrationId answers from the cached id when one exists and a callback is given. Otherwise
 * it sets MobPush's onRegIdCallback, requests the id, and normalizes the raw reply before caching
 * it. Release destroys the GameObject and clears the static and component references.
 */
namespace ApplicationManager
{
    using com.mob.mobpush;
    using System;
    using Tool;
    using UnityEngine;

    public class MobPushManager : MonoBehaviour
    {
        public static MobPushManager _instance;
        private MobPush push;
        private string registrationId;

        public MobPushManager() { }

        public MobPush mobPush
        {
            get
            {
                // Looked up lazily, so access works even when Init has not run.
                if (this.push == null)
                {
                    this.push = base.GetComponent<MobPush>();
                }
                return this.push;
            }
        }

        public void Init()
        {
            _instance = this;
            this.push = base.GetComponent<MobPush>();
            this.GetRegistrationId(null);
        }

        public void Release()
        {
            UnityEngine.Object.Destroy(base.gameObject);
            _instance = null;
            this.push = null;
        }

        public void GetRegistrationId(Action<string> callback)
        {
            if (this.mobPush != null)
            {
                // With a cached id and no callback, execution falls through and asks MobPush
                // again, which refreshes the cache.
                if (!string.IsNullOrEmpty(this.registrationId))
                {
                    if (callback == null)
                    {
                    }
                    else
                    {
                        callback(this.registrationId);
                        return;
                    }
                }
                Debug.Log("mobpush registrate");
                // Each request replaces onRegIdCallback, so only the callback of the latest
                // request is invoked.
                this.mobPush.onRegIdCallback = delegate(string id)
                {
                    Debug.Log("MobPush Get RegID ==" + id);
                    this.registrationId = id;
                    if (this.registrationId == "{}")
                    {
                        this.registrationId = "unknown";
                    }
                    else
                    {
                        try
                        {
                            // Takes the text between the first and second colon and strips quotes
                            // and braces, so {"id":"123"} gives 123. A reply without a colon
                            // throws on the index and falls back to "unknown".
                            this.registrationId = this.registrationId.Split(new char[] { ':' })[1].Replace("\"", string.Empty).Replace("}", string.Empty);
                        }
                        catch (Exception exception)
                        {
                            LogHelper.Log("UpdateUserDeviceInfo has error " + exception, new string[0]);
                            this.registrationId = "unknown";
                        }
                    }
                    if (callback == null)
                    {
                    }
                    else
                    {
                        callback(this.registrationId);
                    }
                };
                this.mobPush.getRegistrationId();
            }
            else
            {
                Debug.Log("mobpush is null");
            }
        }
    }
}
