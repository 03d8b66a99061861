namespace SDK.Scripts.Plat
{
    /// <summary>
    /// A platform of the kit; BaseGamePlat and its Android, iOS and Windows kinds.
    /// </summary>
    public interface IGamePlat
    {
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
