/*
 * Holds game-wide static settings and helpers: timing and price constants, the current level and
 * city, and functions that pick the food, drinks and ingredients offered in the city being played.
 * current_level and current_city are shared static state that the food, drink and goal helpers
 * read, and nextDay advances current_level before loading the next scene. Saved progress such as
 * gems, coins, stars, unlocked cities and rating flags goes through ES2 tags built from
 * sceneObjectFile, a tag name and the selected profile suffix. The rating and panel helpers
 * instantiate prefabs from Resources and attach them under a panel found in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlistCS;

public class GamePublic : MonoBehaviour {

	public static string iosAppToken  = "YOUR_IOS_APP_TOKEN" ;
	public static string iosAppSecret  = "YOUR_IOS_APP_SECRET" ;
	public static int character_waiting_time = 10;
	
	public static int character_waiting_timeFood = 5;
	
	public static int character_angry1_time = 15;
	public static int character_angry2_time = 17;
	public static int character_readmenu_time = 5;
	public static int character_eating_time = 4;
	public static int character_happyly_time = 3;
	/// <summary>
	/// Read by getFood, getDrink and getGoalInlevel, and advanced by nextDay, which sends level 5
	/// to the Washing scene instead of GamePlay.
	/// </summary>
	public static int current_level = 0;//current level of game play,washing
	/// <summary>
	/// Chooses which food, drink and ingredient lists the helpers return; every value of 4 or more
	/// shares the largest lists, and values below 1 fall to each helper's final else branch.
	/// </summary>
	public static int current_city = 1;
	public static float itemBuy_time = 1.5f;
	public static int time_bonus_food = 3;
	public static int time_buy_slow = 4;
	public static int time_buy_fast = 0;
	public static float time_add_newPerson = 20;//time add person angry
	public static string sceneObjectFile = "sceneObjectsFile.txt";

	public static float totalWashDistance = 100;
	public static string removeAdsID = "com.renmetro.ramen.removeads2";
	public static bool shareBonus = false;
	public static bool isProVersion =  true;
	public enum GameState {GameRunning,GamePause,GameOver}
	public static GameState currentState;
	public static string[] productIdentifiers = new string[]{"com.renmetro.ramen.removeads","com.renmetro.5gems","com.renmetro.20gems","com.renmetro.40gems","com.renmetro.100gems","com.renmetro.500coins","com.renmetro.2000coins","com.renmetro.4000coins","com.renmetro.25000coins","com.renmetro.10000coins","com.renmetro.ramen.pack1","com.renmetro.ramen.pack2"};
	public static string[] localNotify = new string[]{"Are you capable enough to make it delicious and serve it fast? Try Sandwich Maker now!", "It is quite a rush day! Where is our No.1 employee today?","Earn more money and upgrade your kitchen to the latest! Play Sandwich Maker"};
	public static int price_Salad = 12;
	public static int price_Buns = 10;
	public static int price_Drinks = 2;
	public static int price_Soup = 7;
	public static string gameurl = "https://apps.example/app/sandwich-maker-free";
	public static int NUMBER_CITY = 4;
	public static int TYPE_BONUS_COINS = 0;
	public static int TYPE_BONUS_TIME = 1;
	
	public static int TYPE_ADD_TIME = 1;//type of add time save
	public static string dateTimeSr = "15/02/2015";
	/// <summary>
	/// Builds a new list on each call, so a caller can change the result without affecting later
	/// calls.
	/// </summary>
	public static List<string> foodItem(){
		List<string> items = new List<string>();
		items.Add("Meat");
		items.Add("Meat1");
		items.Add("Lectuce");
		items.Add("Cheese");
		items.Add("Tomato");
		items.Add("Cucumber");
		items.Add("Buns");
		return items;
	}
	/// <summary>
	/// Returns at once once the isRating tag is saved as true; otherwise it parses the saved
	/// Ratting plist text and shows the rating menu on some game overs.
	/// </summary>
	public static void showCustomRate(int indexGameover)
	{
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRating")){
			if(ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=isRating")){
				return;
			}
		}
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=Ratting")){
			Dictionary<string,object> ratting = (Dictionary<string,object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile+"?tag=Ratting"));
			Debug.Log("indexGameOver:"+indexGameover+" == "+ratting["rateCounter"].ToString());
			// The menu shows when indexGameover is a multiple of rateCounter and CanRate_ is
			// exactly "YES"; with rateCounter 3, game overs 3, 6 and 9 show it.
			if(indexGameover % int.Parse(ratting["rateCounter"].ToString()) ==0 && ratting["CanRate_"].ToString()=="YES")
			{
				showRate();
			}
		}
	}
	public static void showRate()
	{
		// The clone is attached under whichever object GameObject.Find returns for "Panel", then
		// scaled to 0.9 and placed at local position (1,1,1).
		GameObject rate = (GameObject) Instantiate(Resources.Load("Prefab/RatingMenu"), Vector3.one, Quaternion.identity);
		GameObject panel = GameObject.Find("Panel");
		rate.transform.parent = panel.transform;
		rate.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		rate.transform.localPosition = Vector3.one;
		rate.SetActive(true);
	}
	/// <summary>
	/// Returns an ArrayList holding a single List&lt;string&gt; of six ingredients; "Buns" is not
	/// among them.
	/// </summary>
	public static ArrayList bakeryFomula()
	{
		
		ArrayList fomula = new ArrayList();
		List<string> f1 = new List<string>();
		f1.Add("Meat");
		f1.Add("Lectuce");
		f1.Add("Cheese");
		f1.Add("Meat1");
		f1.Add("Cucumber");
		f1.Add("Tomato");
		fomula.Add(f1);
		
		
		return fomula;
	}
	public static GameObject getFood()
	{
		string nameFood = getFoodInLevel(current_level);
		// The clone is renamed to the bare prefab name, so it no longer carries the "(Clone)"
		// suffix Unity appends.
		GameObject food = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefab/"+nameFood), Vector3.zero,Quaternion.identity);
		food.name = nameFood;
		return food;
	}
	public static GameObject getDrink()
	{
		string[] nameFood = getDrinkInLevel(current_level);
		// The integer range is twice the list length, so about half the draws return null: in city
		// 1 the three drinks give 0 to 5, and 3, 4 and 5 produce no drink.
		int randomNumber = Random.Range(0,nameFood.Length*2);
		if(randomNumber> nameFood.Length -1){
			return null;
		}
		return (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefab/"+nameFood[randomNumber]), Vector3.zero,Quaternion.identity);
	}
	public static void requestProductKit()
	{
	}
	//================Use for get foodItem================//
	public static int getDeptOfFoodTag(string tag){
		// Stays -1 for any tag without a case, such as "Buns" or "Bakery3"; Meat and Meat1 share
		// depth 102.
		int depth = -1;
		switch(tag){
		case "Bakery1": depth =101; break;
		case "Bakery2": depth =110; break;
		case "Meat": depth =102; break;
		case "Meat1": depth =102; break;
		case "Lectuce": depth =103; break;
		case "Cheese": depth =107; break;
		case "Tomato": depth =105; break;
		case "Cucumber": depth =106; break;

		}

		return depth;
	}
	
	public static int getGoalInlevel(){
		Debug.Log ("current_level:"+current_level);
		if(current_level==0){
			return 20;
		}
		// Level 1 needs 80, level 3 needs 120; only level 0 uses the flat 20.
		return 60 +(20*current_level);
	}
	
	public static string getFoodInLevel(int level){
		// The integer upper bound is exclusive, so amount is 0, 1 or 2 and pakage is always set.
		// Each category has a one-in-three chance before an item is drawn within it, so in city 1
		// each of the four bakery items comes up one time in twelve and each soup one time in six.
		int amount = Random.Range (0, 3);
		string[] pakage = null;
		switch (amount) {
		case 0: pakage = getBunsInLevel (level);
			break;
		case 1:pakage = getSoupInLevel (level); 
			break;
		case 2:pakage = getSaladInLevel (level); 
			break;
		}
		return pakage [Random.Range (0, pakage.Length)];
	}
	//return list of item in each city
	public static List<string> activeDrinkInLevel()
	{
		// Cities 1 to 3 add one drink each (3, 4, then 5 items); city 4 and above repeat the city
		// 3 list, and a city below 1 gets an empty list.
		if(current_city ==1)
		{
			List<string> array = new List<string>();
			array.Add("Coffe");
			array.Add("Bottle");
			array.Add("Cocacola");
			return array;
		}
		else if(current_city ==2)
		{
			List<string> array = new List<string>();
			array.Add("Coffe");
			array.Add("Bottle");
			array.Add("Cocacola");
			array.Add("Milk");
			return array;
		}
		else if(current_city ==3)
		{
			List<string> array = new List<string>();
			array.Add("Coffe");
			array.Add("Bottle");
			array.Add("Cocacola");
			array.Add("Milk");
			array.Add("Fruit");
			return array;
		}
		
		else if(current_city >=4)
		{
			List<string> array = new List<string>();
			array.Add("Coffe");
			array.Add("Bottle");
			array.Add("Cocacola");
			array.Add("Milk");
			array.Add("Fruit");
			return array;
		}
		else 
			return new List<string>();
	}
	public static List<string> activeFoodInlevel()
	{
		// Grows by one ingredient per city, from 4 items in city 1 to 7 in city 4 and above.
		if(current_city ==1)
		{
			List<string> array = new List<string>();
			array.Add("Meat");
			array.Add("Lectuce");
			array.Add("Cheese");
			array.Add("Buns");
			return array;
		}
		else if(current_city ==2)
		{
			List<string> array = new List<string>();
			array.Add("Meat");
			array.Add("Lectuce");
			array.Add("Cheese");
			array.Add("Buns");
			array.Add("Meat1");
			return array;
		}
		else if(current_city ==3)
		{
			List<string> array = new List<string>();
			array.Add("Meat");
			array.Add("Lectuce");
			array.Add("Cheese");
			array.Add("Buns");
			array.Add("Meat1");
			array.Add("Tomato");
			return array;
		}
		
		else if(current_city >=4)
		{
			List<string> array = new List<string>();
			array.Add("Meat");
			array.Add("Lectuce");
			array.Add("Cheese");
			array.Add("Buns");
			array.Add("Meat1");
			array.Add("Tomato");
			array.Add("Cucumber");
			return array;
		}
		else 
			return new List<string>();
	}
	public static string[] getBunsInLevel(int level){
		string[] packet;
		if(current_city ==1)
		{
			packet = new string[]{"Bakery1","Bakery2","Bakery3","Bakery4"};
			return packet;
		}
		else if(current_city ==2)
		{
			packet = new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5"};
			return packet;
		}
		else if(current_city ==3)
		{
			// City 3 offers eight bakery items, leaving out Bakery8, which appears only from city
			// 4.
			packet = new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5","Bakery6","Bakery7","Bakery9"};
			return packet;
		}
		else if(current_city >=4)
		{
			packet = new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5","Bakery6","Bakery7","Bakery8","Bakery9"};
			return packet;
		}
		else{
			// A current_city below 1 gets just the first two bakery items.
			packet = new string[]{"Bakery1","Bakery2"};
			
			return packet;
		}
	}
	public static string[] getSaladInLevel(int level){
		string[] packet;
		if(current_city ==1)
		{
			packet = new string[]{"Salad1","Salad2","Salad3"};
			return packet;
		}
		else if(current_city ==2)
		{
			packet = new string[]{"Salad1","Salad2","Salad3"};
			return packet;
		}
		else if(current_city ==3)
		{
			packet = new string[]{"Salad1","Salad2","Salad3","Salad4"};
			return packet;
		}
		else if(current_city >=4)
		{
			packet = new string[]{"Salad1","Salad2","Salad3","Salad4","Salad5","Salad6"};
			return packet;
		}
		else{
			// A current_city below 1 gets five salads, more than cities 1 to 3.
			packet = new string[]{"Salad1","Salad2","Salad3","Salad4","Salad5"};
			return packet;
		}
	}
	public static string[] getSoupInLevel(int level){
		
		// The same two soups are offered in every city.
		return new string[]{"Batnho-smallsoup","Batnho-bigsoup"};
	}
	public static string[] getDrinkInLevel(int level){
		string[] packet;
		if(current_city ==1)
		{
			packet = new string[]{"Coffe","Bottle","Cocacola"};
			return packet;
		}
		else if(current_city ==2)
		{
			packet = new string[]{"Coffe","Bottle","Cocacola","Milk"};
			return packet;
		}
		else if(current_city ==3)
		{
			// The drink lists used for spawning are separate from activeDrinkInLevel: from city 3
			// they hold Fruit but not Milk.
			packet = new string[]{"Coffe","Bottle","Cocacola","Fruit"};
			return packet;
		}
		else if(current_city >=4)
		{
			packet = new string[]{"Coffe","Bottle","Cocacola","Fruit"};
			return packet;
		}
		else{
			packet = new string[]{};
			return packet;
		}
	}
	/// <summary>
	/// Appended to save tags as a profile suffix; while it is null, string concatenation treats it
	/// as empty, so the tags carry no suffix.
	/// </summary>
	public static string selectProfile;
	public static int coinSr;
	public static int gemSr;
	public static bool isOpenGame;
	public static bool isRemoveAds;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//=====================================//
	public static void nextDay(){
		// Levels 0 to 8 advance by one and reload a scene: moving from 4 to 5 loads Washing,
		// moving from 8 to 9 loads GamePlay. At level 9 or higher current_level is left unchanged
		// and WorldScene loads.
		if(current_level<9){

			current_level+=1;
			
			if(current_level != 5){
				Application.LoadLevel("GamePlay");
			}else{
				Application.LoadLevel("Washing");
			}
			return;
		}
		Application.LoadLevel ("WorldScene");
	}
	public static string convertTimeToHumanReading(float timeLeft) {
		// For example, 125 seconds gives "02:05" and 59.6 seconds "00:59": the seconds are
		// truncated, as the minutes are.
		string strMinute = Mathf.Floor (timeLeft / 60).ToString ("00");
		string strSeconds = Mathf.Floor (timeLeft % 60).ToString ("00") ;
		
		return strMinute + ":" + strSeconds;
	}
	public static long getGems()
	{
		long value = 0;
		// The tag is the gem tag plus the selected profile, for example "totalGem2" when
		// selectProfile is "2".
		if(ES2.Exists(sceneObjectFile +"?tag=totalGem"+selectProfile)){
			value = ES2.Load<long>(sceneObjectFile +"?tag=totalGem"+selectProfile);
		}
		return value;
	}
	public static long getCoins()
	{
		long value = 0;
		if(ES2.Exists(sceneObjectFile +"?tag=totalMoney"+selectProfile)){
			value = ES2.Load<long>(sceneObjectFile +"?tag=totalMoney"+selectProfile);
		}
		return value;
	}
	public static long getGemsByProfile(int profile)
	{
		string namePro = string.Empty;
		
		// Profile 0 maps to an empty suffix, matching tags saved while selectProfile is empty;
		// profile 2 reads "totalGem2".
		if(profile==0){
			namePro = string.Empty;
		}else{
			namePro = profile+"";
		}
		long value = 0;
		if(ES2.Exists(sceneObjectFile +"?tag=totalGem"+namePro)){
			value = ES2.Load<long>(sceneObjectFile +"?tag=totalGem"+namePro);
		}
		return value;
	}
	public static long getCoinsByProfile(int profile)
	{
		string namePro = string.Empty;
		
		if(profile==0){
			namePro = string.Empty;
		}else{
			namePro = profile+"";
		}
		long value = 0;
		if(ES2.Exists(sceneObjectFile +"?tag=totalMoney"+namePro)){
			value = ES2.Load<long>(sceneObjectFile +"?tag=totalMoney"+namePro);
		}
		return value;
	}

	public static long getStarsByProfile(int profile)
	{
		string namePro = string.Empty;
		
		if(profile==0){
			namePro = string.Empty;
		}else{
			namePro = profile+"";
		}
		long starTemp = 0;
		// Sums the profile's totalStar0 to totalStar39 tags, so profile 2 reads "totalStar02" to
		// "totalStar392", and missing tags count as zero.
		for(int i = 0; i<40;i++){
			if(ES2.Exists(sceneObjectFile +"?tag=totalStar"+i+namePro)){
				starTemp += ES2.Load<int>(sceneObjectFile +"?tag=totalStar"+i+namePro);
			}
		}

		return starTemp;
	}


	//================Use for Gem,Coin panel ===================//
	public static void openGemPanel()
	{
		GameObject gemPanel = (GameObject) Instantiate(Resources.Load("Prefab/GemPanel"), Vector3.zero, Quaternion.identity);
		
		// Expects the path UI Root/Camera/Panel to exist; the panel is reset to unit scale at the
		// parent's origin.
		GameObject parentP = GameObject.Find("UI Root/Camera/Panel");
		gemPanel.transform.parent = parentP.transform;
		gemPanel.SetActive(true);
		gemPanel.transform.localScale = Vector3.one;
		gemPanel.transform.localPosition = Vector3.zero;
	}
	public static bool isActiveCity(string cityID)
	{
		// City "1" always counts as unlocked; any other city needs a saved true under a tag that
		// joins the city ID and the profile, so city "3" for profile "2" reads
		// "lastActiveCity-32".
		if(cityID =="1")
			return true;
		
		if(ES2.Exists(sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+selectProfile)){
			bool isActive = ES2.Load<bool>(sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+selectProfile);
			return isActive;
		}
		return false;
	}
	
	public static void updateCityActive(string cityID)
	{
		// Writes only true, so nothing here locks a city again.
		ES2.Save<bool>(true,sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+selectProfile);
	}
	
	public static void showRandomFullScreenAds()
	{
	}
	
	
	public static void localNotifyMessage()
	{
	}
	
	//return random message string
	public static string getRandomMessage(){
		// The integer upper bound is exclusive, so any of the three messages can be returned.
		return localNotify[Random.Range(0,localNotify.Length)];
	}
	public static void shareFB(){
	}
}
