/*
 * Gives xLua's generated code one typed Push extension for each enum or struct it names, and each
 * one forwards to PushAny. Each method name is the type's full name with the dots removed, so
 * Tool.Loggers.LOG_LEVEL gives PushToolLoggersLOG_LEVEL.
 */
using System;

namespace XLua
{
    /// <summary>The typed Push methods that xLua generates into ObjectTranslator for the wrapped enums and
    /// the structs the bridges pass; here they box the value as any other object.</summary>
    public static class WrapPusher
    {
        /// <summary>
        /// WechatShareScene is nested in WechatManager, so the declaring class appears in the
        /// method name as well.
        /// </summary>
        public static void PushApplicationManagerWechatManagerWechatShareScene(this ObjectTranslator translator, IntPtr L, ApplicationManager.WechatManager.WechatShareScene value)
        {
            translator.PushAny(L, value);
        }

        /// <summary>
        /// PlayerErrorCode is nested in AVProMediaPlayerBase, so that class name sits between Core
        /// and the enum name.
        /// </summary>
        public static void PushCoreAVProMediaPlayerBasePlayerErrorCode(this ObjectTranslator translator, IntPtr L, Core.AVProMediaPlayerBase.PlayerErrorCode value)
        {
            translator.PushAny(L, value);
        }

        public static void PushCoreAssetLoadType(this ObjectTranslator translator, IntPtr L, Core.AssetLoadType value)
        {
            translator.PushAny(L, value);
        }

        public static void PushCoreAssetState(this ObjectTranslator translator, IntPtr L, Core.AssetState value)
        {
            translator.PushAny(L, value);
        }

        public static void PushCoreAssetType(this ObjectTranslator translator, IntPtr L, Core.AssetType value)
        {
            translator.PushAny(L, value);
        }

        public static void PushLitJsonJsonIgnoreWhen(this ObjectTranslator translator, IntPtr L, LitJson.JsonIgnoreWhen value)
        {
            translator.PushAny(L, value);
        }

        public static void PushLitJsonJsonToken(this ObjectTranslator translator, IntPtr L, LitJson.JsonToken value)
        {
            translator.PushAny(L, value);
        }

        public static void PushLitJsonJsonType(this ObjectTranslator translator, IntPtr L, LitJson.JsonType value)
        {
            translator.PushAny(L, value);
        }

        public static void PushLogicWebViewState(this ObjectTranslator translator, IntPtr L, Logic.WebViewState value)
        {
            translator.PushAny(L, value);
        }

        public static void PushToolDeviceHelperADDRESSFAM(this ObjectTranslator translator, IntPtr L, Tool.DeviceHelper.ADDRESSFAM value)
        {
            translator.PushAny(L, value);
        }

        public static void PushToolLoggersLOG_LEVEL(this ObjectTranslator translator, IntPtr L, Tool.Loggers.LOG_LEVEL value)
        {
            translator.PushAny(L, value);
        }

        public static void PushToolLoggersTARGET_BUILD(this ObjectTranslator translator, IntPtr L, Tool.Loggers.TARGET_BUILD value)
        {
            translator.PushAny(L, value);
        }

        public static void PushToolLoggersTIME_TYPE(this ObjectTranslator translator, IntPtr L, Tool.Loggers.TIME_TYPE value)
        {
            translator.PushAny(L, value);
        }

        public static void PushToolQiniuWrapperBucket(this ObjectTranslator translator, IntPtr L, Tool.QiniuWrapper.Bucket value)
        {
            translator.PushAny(L, value);
        }

        /// <summary>
        /// Boxing copies the struct, so Lua holds its own Quaternion, and changing it there leaves
        /// the caller's value as it was.
        /// </summary>
        public static void PushUnityEngineQuaternion(this ObjectTranslator translator, IntPtr L, UnityEngine.Quaternion value)
        {
            translator.PushAny(L, value);
        }

        /// <summary>
        /// The same holds for Vector3: Lua receives a boxed copy, not the caller's variable.
        /// </summary>
        public static void PushUnityEngineVector3(this ObjectTranslator translator, IntPtr L, UnityEngine.Vector3 value)
        {
            translator.PushAny(L, value);
        }
    }
}
