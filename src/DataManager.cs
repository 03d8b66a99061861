using UnityEngine;

public class DataManager : SharedInstance<DataManager> {
	public GameData gameData;
	/// <summary>
	/// Holds one GameData object, loading it under the key "GameData" only when none is held yet,
	/// and saves it under the same key.
	/// </summary>
	public void LoadData() {
		if(gameData == null) {
			gameData = Utils.LoadObject<GameData>("GameData");
		}
	}

	public GameData GetGameData() {
		return gameData;
	}

	public void SaveData(bool force = false) {
		Utils.SaveObject("GameData", gameData);
	}
}
