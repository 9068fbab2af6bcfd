/*
 * Tracks the player's level, coin balance and level progress, keeping all three as text in UI
 * labels and parsing them back whenever a value is needed. The score label holds "current/target".
 * SetScoreCoinsUp adds to the current value and, once it reaches the target, LevelUp raises the
 * level label, computes the next target from currentLevelMaxCoins and redraws the progress bar.
 * SetScoreLoadData fills the labels and currentLevelMaxCoins before play, and GetScoreData returns
 * the same strings for saving.
 */
using UnityEngine;
using System;

public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;
	public UILabel CoinsCount;
	public UILabel Level;
	public UILabel Score;
	public UIDrawTexture ScoreTexture;
    public float MaxScaleScoreTexture;
	/// <summary>
	/// Target of the current level, shared by SetScoreCoinsUp, LevelUp and SetScoreTexture; both
	/// Calculate methods measure from it, so it must hold the current target when they run.
	/// </summary>
	private int currentLevelMaxCoins = 0;
	private int oldLevelMaxCoins = 0;
    private int targetStartScore = 100;
	private InfoViewManager infoViewManager;
	private int nGiantCount = 0;
	
	void Awake() {
		instance = this;
		infoViewManager = FindObjectOfType(typeof(InfoViewManager)) as InfoViewManager;
		if (infoViewManager == null) {
			Debug.LogError("InfoViewManager is not found!");
		}
	}
	
	void Start () {
        Invoke("InitLevelBar", 1f);//fix a bug with setting proper bar value for first level
	}

    void InitLevelBar()
    {
        string score = Score.UI_Data.Text;
        string currentScore = score.Substring(0, score.IndexOf("/"));
        string targetScore = score.Substring(score.IndexOf("/") + 1, score.Length - score.IndexOf("/") - 1);

        SetScoreTexture(Convert.ToInt32(Level.UI_Data.Text), Convert.ToInt32(currentScore), Convert.ToInt32(targetScore)); //setting bar value
    }

	/// <summary>
	/// Increments the level label and returns the new level, or 0 when the label is unassigned;
	/// from level 3 on, every call shows the rate prompt until PlayerPrefs "RateUsDone" is "true".
	/// </summary>
	private int SetLevel() {
		int tmpLevel = 0;
		
		if (Level) {
			int count = Convert.ToInt32(Level.UI_Data.Text);
			count++;
			tmpLevel = count;
			
			if (tmpLevel >= 3 && PlayerPrefs.GetString("RateUsDone") != "true") {
				RateUS.Instance.RateUSEnable();
			}
			
			Level.UI_Data.Text = count.ToString();
		} else {
			Debug.LogError("Level Label is not assigned!");
		}
		
		return tmpLevel;
	}
	
	/// <summary>
	/// Sets the score coins up.
	/// </summary>
	/// <param name='_count'>
	/// _count.
	/// </param>
	public void SetScoreCoinsUp(int _count) {
		if (Score) {
			string score = Score.UI_Data.Text;
			string currentScore = score.Substring(0, score.IndexOf("/"));
			string targetScore = score.Substring(score.IndexOf("/") + 1, score.Length - score.IndexOf("/") - 1);
			int currSc = Convert.ToInt32(currentScore);
			if (_count > 3) {
				Debug.Log("&&&&&& COINS : <" + currSc + "> {" + (currSc + _count) + "}");
			}
			currSc += _count;

            SetScoreTexture(Convert.ToInt32(Level.UI_Data.Text), currSc, currentLevelMaxCoins);
			Score.UI_Data.Text = currSc.ToString() + "/" + currentLevelMaxCoins.ToString();
			// The score is cumulative and never reset, so the surplus carries over; one call
			// raises at most one level, even if the total also passes the next target.
			if (currSc >= currentLevelMaxCoins) {
				nGiantCount = 0;
				LevelUp(currSc, currentLevelMaxCoins);
				infoViewManager.ViewLevelUp();
			}
		} else {
			Debug.LogError("Score Label is not assigned!");
		}
	}

    public void SetCoinsCount() {
		if (CoinsCount) {
			int count = Convert.ToInt32(CoinsCount.UI_Data.Text);
			count++;
			CoinsCount.UI_Data.Text = count.ToString();
		} else {
			Debug.LogError("CoinsCount Label is not assigned!");
		}
	}
	
	public void SetPartyCoinsCount(int _count) {
		if (CoinsCount) {
			int count = Convert.ToInt32(CoinsCount.UI_Data.Text);
			count += _count;
			CoinsCount.UI_Data.Text = count.ToString();
		} else {
			Debug.LogError("CoinsCount Label is not assigned!");
		}
	}
	
	public int GetCoinsCount() {
		return Convert.ToInt32(CoinsCount.UI_Data.Text);
	}
	
	public int GetLevelMaxCoinsCount() {
		return currentLevelMaxCoins;
	}
	
	/// <summary>
	/// Sets the score load data.
	/// </summary>
	/// <param name='scoreData'>
	/// Score data.
	/// </param>
	public void SetScoreLoadData(ScoreData scoreData) {
		// With no saved data a game starts at level 1 and "0/100", with 100 coins when AdManager
		// reports IsPaid.Yes and 30 otherwise.
		if (scoreData == null) {
			Level.UI_Data.Text = "1";
			if (AdManager.instance.isPaid == AdManager.IsPaid.Yes) {			
				CoinsCount.UI_Data.Text = "100";
			} else {
				CoinsCount.UI_Data.Text = "30";
			}
			Score.UI_Data.Text = "0/100";
		} else {
			Level.UI_Data.Text = scoreData.Level;
			CoinsCount.UI_Data.Text = scoreData.CoinsCount;
			Score.UI_Data.Text = scoreData.Score;
			// A saved score without a slash makes IndexOf return -1, so Substring throws; the
			// catch then appends a target from CalculateLevelCoins, based on whatever
			// currentLevelMaxCoins holds now.
			try {
				string score = Score.UI_Data.Text;
				string currentScore = score.Substring(0, score.IndexOf("/"));
			} catch {
				int tmp = CalculateLevelCoins(Convert.ToInt32(Level.UI_Data.Text));
				Score.UI_Data.Text = Score.UI_Data.Text + "/" + tmp.ToString();
			}
		}
		
		string score1 = Score.UI_Data.Text;
		string currentScore1 = score1.Substring(0, score1.IndexOf("/"));
		string targetScore = score1.Substring(score1.IndexOf("/") + 1, score1.Length - score1.IndexOf("/") - 1);
		int currSc = Convert.ToInt32(currentScore1);
		currentLevelMaxCoins = Convert.ToInt32(targetScore);
		SetScoreTexture(Convert.ToInt32(Level.UI_Data.Text), currSc, currentLevelMaxCoins);
	}
	
	public ScoreData GetScoreData() {
		ScoreData scoreData = new ScoreData();
		scoreData.Level = Level.UI_Data.Text;
		scoreData.CoinsCount = CoinsCount.UI_Data.Text;
		scoreData.Score  = Score.UI_Data.Text;
		return scoreData;
	}
	
	/// <summary>
	/// Bar width is 0.9 times the share of this level already earned, times UIManager's scale; at
	/// level 2 with target 203 the previous target is 203 - 100 - 3 = 100, so 150 coins gives 0.9 *
	/// 50/103, about 0.44.
	/// </summary>
	private void SetScoreTexture(int level, int coins, int levelCoins) {
		Vector3 _scale = ScoreTexture.transform.localScale;
		oldLevelMaxCoins = CalculateOldMaxCoinsCount(level);
		float localScore = coins - oldLevelMaxCoins;
		float localMaxScore = levelCoins - oldLevelMaxCoins;
        _scale.x = 0.9f * localScore / localMaxScore * UIManager.instance.GetScale();
		ScoreTexture.transform.localScale = _scale;
		Debug.Log("--- SetScoreTexture (" + oldLevelMaxCoins + ") [" + _scale.x + "]");
	}
	
	private void LevelUp(int count, int currentLevelCoins) {
		// Computed before SetLevel increments the label, so it uses the current level plus one;
		// from target 100 at level 1 this gives 100 + 100 + 3 = 203.
		int tmpLevelMaxCoins = CalculateLevelCoins(Convert.ToInt32(Level.UI_Data.Text) + 1);
		int tmpLevel = SetLevel();
		// Levels divisible by 10 skip this; other multiples of 5 (5, 15, 25) call AppReview.
		if ((tmpLevel % 10) == 0) {
		} else if ((tmpLevel % 5) == 0 && AdManager.instance) {
			AdManager.instance.AppReview();
		}
		
		Score.UI_Data.Text = count.ToString() + "/" + tmpLevelMaxCoins.ToString();
		currentLevelMaxCoins = tmpLevelMaxCoins;
		SetScoreTexture(tmpLevel, count, tmpLevelMaxCoins);
		if (SoundManager.instance) {
			SoundManager.SoundType soundType = SoundManager.SoundType.Sound_Levelup;
			SoundManager.instance.PlayPointSound(soundType, transform.position);
		}
	}

	/// <summary>
	/// Returns currentLevelMaxCoins + 100 + 3 * (level - 1), adding no step below level 2; from a
	/// new game the targets run 100, 203, 309, 418.
	/// </summary>
	private int CalculateLevelCoins(int level) {
		int count = 0;
		int step = 3;
		int sum = 0;
		int corrprc = 100;
		for (int i=1; i<level; i++) {
			sum += step;
		}
        count = currentLevelMaxCoins + corrprc + sum;
        return count;
	}

	/// <summary>
	/// Subtracts the same gap from currentLevelMaxCoins to get the previous target, for example 309
	/// - 100 - 6 = 203 at level 3.
	/// </summary>
	private int CalculateOldMaxCoinsCount(int level) {
		int count = 0;
		int step = 3;
		int sum = 0;
        int corrprc = 100;
		for (int i=1; i<level; i++) {
			sum += step;
		}
        count = currentLevelMaxCoins - corrprc - sum;
		return count;
	}


	/// <summary>
	/// Below a target of 310, which from a new game means levels 1 to 3, returns true when
	/// Random.Range(0, 3) gives 1 (one chance in three), at most four times per level.
	/// </summary>
	public bool isBasicLevel() {
		if (currentLevelMaxCoins >= 310) {
			return false;
		} else {
			int isBasic = UnityEngine.Random.Range(0, 3);
			if (isBasic == 1 && nGiantCount < 4) {
				nGiantCount++;
				return true;
			} else {
				return false;
			}
		}
	}
}
