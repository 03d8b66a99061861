/// <summary>
/// Serializable save record of best score, coins and level, starting at level 1.
/// </summary>
[System.Serializable]
public class GameData {
    [UnityEngine.SerializeField]
    public int highestScore;
    [UnityEngine.SerializeField]
    public int coin;
    [UnityEngine.SerializeField]
    public int Level = 1;
    public int coinValue = 1;
}
