/// <summary>
/// The progress as the score labels show it: level, coins in stock and "current/target" score.
/// </summary>
[System.Serializable]
public class ScoreData {
	public string Level;
	public string CoinsCount;
	public string Score;
}
