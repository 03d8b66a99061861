using System;

/// <summary>
/// Saved sign-in state: the day of the last sign-in and how many days were signed in.
/// </summary>
[Serializable]
public class DailyInfo {
    public string lastDay = "";
    public int days;
}

/// <summary>
/// One sign-in a day; the days count towards the skin got by sign-in (getType 2), which is granted
/// once they reach its cost.
/// </summary>
public class DailyManager : SharedInstance<DailyManager> {
    DailyInfo dailyInfo;

    public void LoadData () {
        dailyInfo = Utils.LoadObject<DailyInfo> ("dailydata");
    }

    string Today () {
        return DateTime.Now.ToString ("yyyy-MM-dd");
    }

    public bool HasGot () {
        return dailyInfo.lastDay == Today ();
    }

    public int GetCumulativeDays () {
        return dailyInfo.days;
    }

    /// <summary>
    /// Takes today's sign-in; false when it was already taken.
    /// </summary>
    public bool SignIn () {
        if (HasGot ()) {
            return false;
        }
        dailyInfo.lastDay = Today ();
        dailyInfo.days++;
        Utils.SaveObject ("dailydata", dailyInfo);
        foreach (SkinCfg cfg in SkinManager.Instance.GetCfgs ()) {
            if (cfg.getType == 2 && dailyInfo.days >= cfg.cost && !SkinManager.Instance.hasBought (cfg.colorName)) {
                SkinManager.Instance.Equipped (cfg.colorName);
                SkinManager.Instance.SavaData ();
                Utils.Toast ("恭喜获得" + cfg.itemName + "!");
            }
        }
        return true;
    }
}
