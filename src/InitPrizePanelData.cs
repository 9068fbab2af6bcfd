/*
 * Runs the prize collection panel. Opening it reads per-prize counts from PrizeManager, writes "x"
 * count labels and bonus markers, switches GameManager to ViewMenu and previews the first prize.
 * Selecting a prize renders ViewCamera once into a render texture shown by DrawText. Vertical
 * mouse drags scroll PrizeViewCamera and the panel between two limits. FixedUpdate tilts every
 * prize item toward smoothed accelerometer data. Closing restores Playing mode.
 */
using UnityEngine;

public class InitPrizePanelData : MonoBehaviour {
	
	public static InitPrizePanelData instance;	
	public ItemPanelCollection itemPanelCollection;
	/// <summary>
	/// Grid of prize items indexed [row][column]; code reads 10 rows of 4, so the inspector arrays
	/// need at least that many entries.
	/// </summary>
	public ItemPrize[] itemPrizes;	
	PrizeRootTypeList prizeTypeList;	
	PrizeManager prizeManager;	
	public Camera PrizeViewCamera;
	public Vector3 cameraStartPosition;
	public Camera ViewCamera;
	public Vector3 startViewCameraPos;
	public UIDrawTexture DrawText;
	RenderTexture RT;
	public IdentPrizeInPanel SelectedPrize;
	private  GameObject selectedPrize;
	GameObject viewTextBackground;
	public GameObject ViewText;
	public GameObject SellButton;

	/// <summary>
	/// deltaX and deltaZ come from screen width minus target width: 1280 against 960 gives 3.2 and
	/// 9.6.
	/// </summary>
	private float deltaX;
	private float deltaZ;
	/// <summary>
	/// deltaZ clamped at zero, so only screens wider than the target lower the upper scroll limit.
	/// </summary>
	private float deltaZ1;
	private float maxCameraZpos = 124.0f;
	private float maxControllerYpos = 400.0f;

	/// <summary>
	/// Window length of the accelerometer moving average.
	/// </summary>
	private int sizeFilter = 15;
	private Vector3 filterSum = Vector3.zero;
	private Vector3[] filters;
	private int posFilter;
	/// <summary>
	/// Number of filled filter slots, growing to sizeFilter, so early averages divide by the real
	/// sample count.
	/// </summary>
	private int qSamples;
	private int update_counter;
	private Vector3 previous_accel = Vector3.zero;
	private Quaternion to_rot = Quaternion.identity;
	
	private int prize_row_count = 10;
	private int prize_col_count = 4;



	/// <summary>
	/// Counts dragged frames; every fifth one samples scroll speed.
	/// </summary>
	private int tick = 0;
	private Vector3 startClick;
	private Vector3 tempCameraPos;
	private Vector3 tempControllerPos;

	private Vector3 tempForSpeedPos;
	private float speedMove;
	private float tempSpeedMove;


	private bool press = false;

	/// <summary>
	/// Shows the collection's counts and markers and selects row 0, column 0 each time the panel
	/// opens, so the first prize is always the one previewed.
	/// </summary>
	void OnEnable () {
	    Init();

		if (GameManager.instance) {
			GameManager.instance.gameMode = GameManager.GameMode.ViewMenu;
		}

		IdentSelectedPrize (0, 0, itemPrizes [0].data [0].transform);

		// Set here because Unity runs OnEnable before Start, and Start needs these offsets on the
		// first open.
		float width = UIManager.instance.TargetResolution.x;
		Vector2 size = new Vector2 (Screen.width, Screen.height);
		deltaX = (size.x - width) * 0.01f;
		deltaZ = (size.x - width) * 0.03f;

		deltaZ1 = deltaZ;
		if (deltaZ1 < 0) {
			deltaZ1 = 0;
		}

		if (PrizeViewCamera) {
			// Each open restarts scrolling at the top. On the first open this is the inspector
			// value, which Start then rescales.
			if (PrizeViewCamera.transform.localPosition != cameraStartPosition) {
				PrizeViewCamera.transform.localPosition = cameraStartPosition;
			}
		}

		transform.localPosition = Vector3.zero;
	}


	void Awake () {
		instance = this;
		prizeManager = FindObjectOfType (typeof(PrizeManager)) as PrizeManager;			
		if (prizeManager == null) {
			Debug.LogError ("PrizeManager is not found!");
		}
	}

	void Start()
	{

		// k is screen aspect over target aspect: 1280x720 against 960x640 gives 1.778/1.5 ≈ 1.185.
		float k = Screen.width * UIManager.instance.TargetResolution.y / (Screen.height * UIManager.instance.TargetResolution.x);
		cameraStartPosition = new Vector3 (cameraStartPosition.x * k + deltaX, cameraStartPosition.y, cameraStartPosition.z - deltaZ);
		PrizeViewCamera.transform.localPosition = cameraStartPosition;

		float plusPosZ = 0.0f;
		if (plusPosZ < 0) {
			plusPosZ = 0;
		}

		// Spreads item x positions by k once, matching the rescaled camera.
		for (int ii = 0; ii < prize_row_count; ii++) {
			for (int jj = 0; jj < prize_col_count; jj++) {
				IdentPrizeInPanel Item = itemPrizes [ii].data [jj];
				Item.transform.localPosition = new Vector3 (Item.transform.localPosition.x * k, Item.transform.localPosition.y, Item.transform.localPosition.z + plusPosZ);
			}
		}
	}
	
	void OnDisable () {

		if (GameManager.instance) {
			GameManager.instance.gameMode = GameManager.GameMode.Playing;
		}

		if (ViewCamera) {
			ViewCamera.transform.localPosition = startViewCameraPos;
		}

		// Leaves every bonus marker hidden so Init starts from a clean state on the next open.
		DisableBonus ();
	}

	/// <summary>
	/// Hides all six bonus markers in each of the ten rows; the switch maps index j to the fields
	/// Bonus1 to Bonus6.
	/// </summary>
	void DisableBonus()
	{
		for (int i = 0; i < prize_row_count; i++) {				
			for (int j = 0; j < 6; j++) {
				switch (j) {
				case 0:						
					itemPanelCollection.itemPanel [i].Bonus1.transform.gameObject.SetActive (false);
					break;
				case 1:					
					itemPanelCollection.itemPanel [i].Bonus2.transform.gameObject.SetActive (false);
					break;
				case 2:					
					itemPanelCollection.itemPanel [i].Bonus3.transform.gameObject.SetActive (false);
					break;
				case 3:					
					itemPanelCollection.itemPanel [i].Bonus4.transform.gameObject.SetActive (false);
					break;
				case 4:					
					itemPanelCollection.itemPanel [i].Bonus5.transform.gameObject.SetActive (false);
					break;
				case 5:					
					itemPanelCollection.itemPanel [i].Bonus6.transform.gameObject.SetActive (false);
					break;
				}
			}
		}
	}
	
	public void Init()
	{
		DisableBonus ();

	    // Refreshes the cached collection on every open, so counts reflect PrizeManager's current
	    // state.
	    prizeTypeList = prizeManager.GetPrizeCollection();
		
		int colIndex;
		int maxCol;
		
	    for(int j=0; j < prize_row_count; j++)
		{       
			// maxCol starts at six, the number of markers, and each count not above it replaces
			// it. It ends as the smaller of six and the row's lowest count: counts 3, 1, 4, 2
			// leave 1, so only Bonus1 shows.
			maxCol = 6;
            for (int i = 0; i < prize_col_count; i++)
            {
                switch (i)
                {
                    case 0:
                        {

							itemPanelCollection.itemPanel[j].Subtype1.UI_Data.Text = "x" + prizeTypeList.SubTypeList[j].SubType1List;
							colIndex = prizeTypeList.SubTypeList[j].SubType1List;
							if(colIndex <= maxCol)
							{
								maxCol = colIndex;
							}
                        }
                        break;
                    case 1:
                        {

							itemPanelCollection.itemPanel[j].Subtype2.UI_Data.Text = "x" + prizeTypeList.SubTypeList[j].SubType2List;
							colIndex = prizeTypeList.SubTypeList[j].SubType2List;
							if(colIndex <= maxCol)
							{
								maxCol = colIndex;
							}
                        }
                        break;
                    case 2:
                        {

							itemPanelCollection.itemPanel[j].Subtype3.UI_Data.Text = "x" + prizeTypeList.SubTypeList[j].SubType3List;
							colIndex = prizeTypeList.SubTypeList[j].SubType3List;
							if(colIndex <= maxCol)
							{
								maxCol = colIndex;
							}
                        }
                        break;
                    case 3:
                        {

							itemPanelCollection.itemPanel[j].Subtype4.UI_Data.Text = "x" + prizeTypeList.SubTypeList[j].SubType4List;
							colIndex = prizeTypeList.SubTypeList[j].SubType4List;
							if(colIndex <= maxCol)
							{
								maxCol = colIndex;
							}
                        }
                        break;
                }//end of switch
            } //end of for (int i = 0; i < prize_col_count; i++)

			// A zero count anywhere in the row shows no markers.
			if (maxCol > 0) 
			{
				for(int i=0; i < maxCol; i++)
				{
					switch (i)
					{
					case 0:						
						itemPanelCollection.itemPanel[j].Bonus1.transform.gameObject.SetActive(true);
						break;
					case 1:					
						itemPanelCollection.itemPanel[j].Bonus2.transform.gameObject.SetActive(true);
						break;
					case 2:					
						itemPanelCollection.itemPanel[j].Bonus3.transform.gameObject.SetActive(true);
						break;
					case 3:					
						itemPanelCollection.itemPanel[j].Bonus4.transform.gameObject.SetActive(true);
						break;
					case 4:					
						itemPanelCollection.itemPanel[j].Bonus5.transform.gameObject.SetActive(true);
						break;
					case 5:					
						itemPanelCollection.itemPanel[j].Bonus6.transform.gameObject.SetActive(true);
						break;
					}
				}
			}
	    }// end of For
	}

	/// <summary>
	/// Ring-buffer moving average. It negates x, subtracts the slot being overwritten (zero until
	/// filled) from the running sum, and stores the new sample. Three samples in, it returns their
	/// sum divided by 3.
	/// </summary>
	Vector3 MovAverage(Vector3 sample)
	{
		sample.Set(-sample.x,sample.y,sample.z);
		// qSamples is 0 only before the first call, so the buffer is allocated once.
		if (qSamples == 0) 
			filters = new Vector3[sizeFilter];

		filterSum = filterSum+sample-filters[posFilter];
		filters[posFilter++]=sample;

		if (posFilter>qSamples) qSamples=posFilter;
		posFilter = posFilter % sizeFilter;
		return filterSum/qSamples;
	}
	
	void FixedUpdate()
	{
		update_counter = update_counter+1;
		// The counter is reset to 0 and always reaches 1 after the increment, so this branch runs
		// every fixed step.
		if (update_counter >= 1)
		{
			update_counter = 0;
			// Takes the negated smoothed gravity direction and turns it −90° about X into the
			// panel's frame. FromToRotation gives the tilt from up. x is reduced by 0.8 and w set
			// to 1 before use as the target.
			Vector3 curr_accel_normal = -MovAverage(Input.acceleration.normalized);
			
			curr_accel_normal = Quaternion.Euler(-90,0,0)*(curr_accel_normal);
			
			Quaternion normal_vect = Quaternion.FromToRotation(Vector3.up, curr_accel_normal);
			to_rot = new Quaternion(normal_vect.x - 0.8f, normal_vect.y, normal_vect.z, 1);
		}

		for(int i=0;i<prize_row_count;i++)
			for(int j=0;j<prize_col_count;j++)
		{	
				IdentPrizeInPanel prize = itemPrizes[i].data[j];
				if(prize != null)
				{
					// With a 0.02 s fixed step, t is 4; Quaternion.Slerp clamps t to 1, so items
					// take the target rotation at once.
					itemPrizes[i].data[j].transform.rotation = Quaternion.Slerp(itemPrizes[i].data[j].transform.rotation, to_rot, 200 * Time.deltaTime);
				}
		}

		previous_accel = Input.acceleration.normalized;
	}	
	
	/// <summary>
	/// Row index comes from type and column from subType (0–3). Any other subType leaves the
	/// previous background selected and shows it again with a zero count.
	/// </summary>
	public void IdentSelectedPrize(int type, int subType,  Transform trPrize)
	{
		int countPrize = 0;
		PrizeRootTypeList prizeTypeList = PrizeManager.instance.GetPrizeCollection();

		// Hides the earlier selection's background before picking the new one.
		if (viewTextBackground) {
			viewTextBackground.SetActive (false);
		}

		switch (subType) {		
		case 0:
			viewTextBackground = itemPanelCollection.itemPanel[type].BackgrountSubtypeText1.transform.gameObject;
			countPrize = prizeTypeList.SubTypeList[type].SubType1List;
			break;
		case 1:
			viewTextBackground = itemPanelCollection.itemPanel[type].BackgrountSubtypeText2.transform.gameObject;
			countPrize = prizeTypeList.SubTypeList[type].SubType2List;
			break;
		case 2:
			viewTextBackground = itemPanelCollection.itemPanel[type].BackgrountSubtypeText3.transform.gameObject;
			countPrize = prizeTypeList.SubTypeList[type].SubType3List;
			break;
		case 3:
			viewTextBackground = itemPanelCollection.itemPanel[type].BackgrountSubtypeText4.transform.gameObject;
			countPrize = prizeTypeList.SubTypeList[type].SubType4List;
			break;
		}

		viewTextBackground.SetActive (true);
		viewTextBackground.transform.localRotation = Quaternion.identity;

		if (ViewText && ViewText.GetComponent<IdentTextLabel>()) {
			ViewText.GetComponent<IdentTextLabel>().SetText(type);
		}
		// Selling is offered only for prizes the player holds, and SellPrize receives the row and
		// column to act on.
		if (SellButton) {
			if (countPrize > 0) {
                Debug.Log("== item [" + type + "][" + subType + "] = 1");
				SellButton.SetActive (true);
				if (SellButton.GetComponent<SellPrize> ()) {
					SellButton.GetComponent<SellPrize> ().Type = type;
					SellButton.GetComponent<SellPrize> ().SubType = subType;
				}
			} else {
				SellButton.SetActive (false);
			}
		}
		if (ViewCamera) {
			if (trPrize != null) {			
				float k = Screen.width * UIManager.instance.TargetResolution.y / (Screen.height * UIManager.instance.TargetResolution.x);
				// Centres ViewCamera on the prize and pulls z back by 4(k−1): k = 1.185 moves it
				// 0.74.
				ViewCamera.transform.localPosition = new Vector3 (trPrize.localPosition.x, ViewCamera.transform.localPosition.y, trPrize.localPosition.z - 4.0f*(k-1.0f));
			}
			SetPrizeScreen ();
		}
	}
	
	/// <summary>
	/// Shows the preview at a quarter of screen size, 320x180 on a 1280x720 screen.
	/// </summary>
	void SetPrizeScreen()
	{
		if (DrawText != null) {
			ViewCamera.enabled = true;
			DrawText.UI_Data.Image = GetTexture ();	
			DrawText.UI_Data.ManualSize = new Vector2 (Screen.width / 4, Screen.height / 4);
		}
	}

	Texture GetTexture()
	{
		// Each preview makes a new full-screen render texture and destroys the one before it.
		if (RT != null) {
			Destroy (RT);
		}
		RT = new RenderTexture (Screen.width, Screen.height, 24);						
		// Renders one frame, then detaches and disables the camera, so the preview is a still
		// image until the next selection.
		ViewCamera.targetTexture = RT;
		ViewCamera.Render ();
		
		ViewCamera.targetTexture = null;
		ViewCamera.enabled = false;
		return RT;
	}
	
	void Update()
	{
		// Drag offsets are applied to positions stored at press time, so each frame sets an
		// absolute position rather than accumulating.
		if (Input.GetMouseButtonDown (0)) {
			startClick = Input.mousePosition;
			tempCameraPos = PrizeViewCamera.transform.localPosition;
			tempControllerPos = transform.localPosition;
		}

		if (Input.GetMouseButtonUp (0)) {
			press = false;
		}
		
		if (Input.GetMouseButton (0)) {
			if (PrizeViewCamera) {

				if(!press)
				{
					press = true;
				}

				Vector3 calcCameraPos = tempCameraPos;
				Vector3 calcControllerPos = tempControllerPos;
				Vector3 currentClick = Input.mousePosition;
				float deltaMove = currentClick.y - startClick.y;


				Vector3 posPrizeViewCamera = PrizeViewCamera.transform.localPosition;
				tempSpeedMove = posPrizeViewCamera.z - tempForSpeedPos.z;
				// Each pixel of drag moves the camera 0.05 in z and the panel 0.05×400/112 ≈ 0.179
				// in y: 100 px gives 5 and 17.9.
				if (deltaMove > 0) {

					if(posPrizeViewCamera.z < maxCameraZpos - deltaZ1)
					{
						// Allow
						calcCameraPos.z = calcCameraPos.z + deltaMove * 0.05f;
						calcControllerPos.y = calcControllerPos.y + deltaMove * 0.05f * maxControllerYpos / 112.0f;
					}
					else
					{
						// Lock
						calcCameraPos.z = maxCameraZpos - deltaZ1;
						calcControllerPos.y = maxControllerYpos;
					}
				} else {
					
					// Dragging down stops at the rescaled start position, where the panel returns
					// to y 0.
					if(posPrizeViewCamera.z > cameraStartPosition.z)
					{
						calcCameraPos.z = calcCameraPos.z + deltaMove * 0.05f;
						calcControllerPos.y = calcControllerPos.y + deltaMove * 0.05f * maxControllerYpos / 112.0f;
					}
					else
					{
						// Lock
						calcCameraPos.z = cameraStartPosition.z;
						calcControllerPos.y = 0.0f;
					}
				}
				Debug.Log("^^^^^^ (camPos) = "+posPrizeViewCamera.z+", "+cameraStartPosition.z);
				Debug.Log("^^^^^^ pos = "+calcCameraPos.z+" ,  "+calcControllerPos.y);
				transform.localPosition = calcControllerPos;

				PrizeViewCamera.transform.localPosition = calcCameraPos;

				tick++;

				// speedMove is ten times the camera's z change over the last five dragged frames.
				if(tick % 5 == 0)
				{
					tick = 0;
					tempForSpeedPos = PrizeViewCamera.transform.localPosition;
					speedMove = Mathf.Abs(tempSpeedMove) * 10.0f;
				}
			}
		}

		// After release, speedMove decays by one unit per second.
		if (!press && speedMove > 0.0f) {
			speedMove -= Time.deltaTime;
		}
	}
}
