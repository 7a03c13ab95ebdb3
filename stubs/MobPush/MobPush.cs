// Stand-in for MobPush's Unity component (com.mob.mobpush): the push registration id, answered on a later frame.
using UnityEngine;

namespace com.mob.mobpush
{
    public class MobPush : MonoBehaviour
    {
        public delegate void GetRegistrationIdHandle(string regId);

        public GetRegistrationIdHandle onRegIdCallback;

        private bool asked;

        public void getRegistrationId()
        {
            asked = true;
        }

        private void Update()
        {
            if (asked)
            {
                asked = false;
                // One id per device, in the SDK's answer form {"regId":"…"}.
                onRegIdCallback?.Invoke("{\"regId\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}");
            }
        }
    }
}
