using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs.
/// </summary>
public class SaveManager {

	/// <summary>
	/// Returns null when nothing was saved yet.
	/// </summary>
	public ScoreData Load() {
		if (PlayerPrefs.GetString("Score") == string.Empty) {
			return null;
		}
		ScoreData scoreData = new ScoreData();
		scoreData.Level = PlayerPrefs.GetString("Level");
		scoreData.CoinsCount = PlayerPrefs.GetString("CoinsCount");
		scoreData.Score = PlayerPrefs.GetString("Score");
		return scoreData;
	}

	public void Save(ScoreData scoreData) {
		PlayerPrefs.SetString("Level", scoreData.Level);
		PlayerPrefs.SetString("CoinsCount", scoreData.CoinsCount);
		PlayerPrefs.SetString("Score", scoreData.Score);
		Debug.Log("Progress saved: level " + scoreData.Level + ", coins " + scoreData.CoinsCount + ", score " + scoreData.Score);
	}
}
