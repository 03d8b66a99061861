namespace SDK.Scripts.Plat
{
    public interface IGamePlat
    {
        void RegisterListing(string objectName);

        void Init(SDKPlatCfg cfg);

        void Login(bool isGuest);

        void SwitchAccount();

        void Pay(string payInfo);

        string DoAction(platActionID id, string str = "");

        void OnCallBack(string msg);
    }

    /// <summary>
    /// What a call to the platform is for; passed along with it and answered as the message's
    /// methodName.
    /// </summary>
    public enum PlatcallBackType
    {
        login = 1,
        switchAccount = 2,
        pay = 3,
        action = 4,
    }

    public enum platcallbackResult
    {
        faild = 0,
        success = 1,
    }
}
