// Stand-in for Unity's Android bridge (AndroidJavaClass/Object): the device (id, info, provider, phone number) and its carrier SMS billing, which answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Android
    {
        /// <summary>The device's settings: a stable id, its info and provider, and its phone number (none by default).</summary>
        public static string deviceId = "device-0001", deviceInfo = "stand-in phone, Android 4.0", provider = "stand-in carrier", phoneNumber;
        /// <summary>The object that the game's SMS billing answers (UnitySendMessage's target).</summary>
        public static string billingReceiver = "CPay";
        /// <summary>The carrier's answer to a billing request (alias, receiver method): "false|alias,reason" here.</summary>
        public static Func<string, string> billing = alias => "false|" + alias + ",unpaid";
        internal static readonly List<Action> answers = new List<Action>();

        internal static void Answer(string receiver, string method, string alias)
        {
            string msg = billing(alias);
            answers.Add(() => { GameObject go = GameObject.Find(receiver); if (go != null) go.SendMessage(method, msg); });
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Dispose() { }

        public T Call<T>(string method, params object[] args)
        {
            object r = null;
            switch (method)
            {
                case "GetDeviceID": r = Android.deviceId; break;
                case "getDeviceInfo": r = Android.deviceInfo; break;
                case "getProvidersName": r = Android.provider; break;
                case "PayEgame": Android.Answer(Android.billingReceiver, (string)args[3], (string)args[0]); r = string.Empty; break;
            }
            return (T)r;
        }
        public void CallStatic(string method, params object[] args)
        {
            if (method == "PayTest") Android.Answer((string)args[2], (string)args[3], (string)args[0]);
        }
        public T CallStatic<T>(string method, params object[] args) { return method == "getNativePhoneNumber" ? (T)(object)Android.phoneNumber : default(T); }
        public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(field); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
