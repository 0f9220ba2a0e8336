// Stand-in for the Tapjoy SDK (TapjoyUnity): connects at once; a placement's content is ready in the frame
// after it is requested (the SDK answers asynchronously) and is completed when shown (printed, like the
// engine's other screens); the offerwall's currency balance is 0.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        static int balance;
        public static bool IsConnected { get; private set; }
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string, int> OnSpendCurrencyResponse;

        public static void Connect() { Connect(null); }
        public static void Connect(string sdkKey) { IsConnected = true; OnConnectSuccess?.Invoke(); }
        public static void GetCurrencyBalance() { OnGetCurrencyBalanceResponse?.Invoke("Gems", balance); }
        public static void SpendCurrency(int amount) { balance -= amount; OnSpendCurrencyResponse?.Invoke("Gems", balance); }
    }

    public class TJActionRequest { }

    public class TJPlacement
    {
        bool ready;
        public string name { get; private set; }
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnVideoComplete;
        public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement { name = name }; }
        public void RequestContent() { UnityEngine.Engine.later.Add(() => { ready = true; OnContentReady?.Invoke(this); }); }
        public bool IsContentReady() { return ready; }
        public void ShowContent() { ready = false; UnityEngine.Engine.output.WriteLine("[Tapjoy: " + name + "]"); OnVideoComplete?.Invoke(this); }
    }

    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}
