// Stands in for the Android platform SDK behind SdkApi: the activity of com.unity3d.player.UnityPlayer,
// reached through AndroidJavaClass / AndroidJavaObject. There is no store and no code server here:
// buyItem always answers unpaid (buyItemResult "0") and an exchange code is always refused
// (toExchangeResult {"succ":0,"goods":""}). Answers go, by method name, to the GameObject named
// "MainEvent", as the platform's UnitySendMessage does. Only a test's own call may set
// AndroidJavaObject.testOnlyPayNextPurchase to make the next buyItem answer paid.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Stand-in only, for tests: set by a test's own call, the next buyItem answers paid ("1"),
        /// then it is false again. Nothing in the game, the start program or the stand-ins sets it.
        /// </summary>
        public static bool testOnlyPayNextPurchase;

        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "toExchangeCode")
            {
                // No server to check the code against: every code is refused, with no goods.
                UnitySendMessage("MainEvent", "toExchangeResult", "{\"succ\":0,\"goods\":\"\"}");
            }
            // guideLog, fightLog, toBug, moreGame, aboutus, onExit, getGameVersion, getGameClear:
            // nothing to do without the platform.
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result = null;
            if (methodName == "testSdk")
            {
                result = "Android platform stand-in";
            }
            else if (methodName == "getPasteText")
            {
                // No clipboard.
                result = string.Empty;
            }
            return result == null ? default(ReturnType) : (ReturnType)result;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (methodName == "buyItem")
            {
                string status = "0";
                if (testOnlyPayNextPurchase)
                {
                    testOnlyPayNextPurchase = false;
                    status = "1";
                }
                UnitySendMessage("MainEvent", "buyItemResult", status);
            }
            // buyHandle, getSwitchInfo: nothing to do without the platform.
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogWarning("UnitySendMessage: object " + objectName + " not found");
                return;
            }
            target.transform.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // UnityPlayer.currentActivity is the one static field the game reads.
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject();
            }
            return default(FieldType);
        }
    }
}
