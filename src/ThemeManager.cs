using System.Collections.Generic;

/// <summary>
/// A colour theme, as hex strings: the water, the two alternating layer colours and the chest's
/// colours.
/// </summary>
[System.Serializable]
public class ThemeItem {
    public List<string> waterColorArr;
    public List<string> targetColorArr;
    public List<string> chestColorArr;
}

[System.Serializable]
public class ThemeList {
    public List<ThemeItem> infoList;
}

public class ThemeManager : SharedInstance<ThemeManager> {
    ThemeList themeList;
    ThemeItem theme;

    public void LoadData () {
        themeList = Utils.LoadCfg<ThemeList> ("cfg/ThemeCfg");
        theme = themeList.infoList[0];
    }

    public void RandomTheme () {
        theme = themeList.infoList[Utils.RandomNum (0, themeList.infoList.Count)];
    }

    public ThemeItem GetTheme () {
        return theme;
    }
}
