/*
 * Drives a level-select screen split into packs. Awake loads a sprite atlas and records each
 * sprite's name so ChangeButtonState can find sprites by name. Start counts visits in PlayerPrefs,
 * styles every Level_i button from the stored lock and star data, and shows the star total.
 * NextPack and PreviousPack, called from buttons or the Q and E keys, fade the pack graphics, swap
 * the title after a delay and store a start and target x for every scroll rect. Update then slides
 * them all with one shared timer. The static CurrentPack carries the last chosen pack into the
 * next load of this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsManagerV2 : MonoBehaviour 
{
	[HideInInspector]
	public Sprite[] LevelSprites;
	[HideInInspector]
	public string[] LevelSpritesNames;

	public GameObject[] ScrollRects;
	public GameObject[] Unlockables;
	public GameObject[] Graphics;

	public Image PackTitle;
	public Sprite[] Titles;

	/// <summary>
	/// Index of the pack on screen, from 0 up to _maxLevelPack.
	/// </summary>
	private int _currentLevelPack = 0;
	private int _maxLevelPack;

	private float _canvasDimension;
	private float _canvasPosition;

	/// <summary>
	/// For each scroll rect, x holds where the slide starts and y holds where it ends; this is not
	/// a position.
	/// </summary>
	private Vector2[] _scrollPositions;

	private bool _lerpToLeft = false;
	private bool _lerpToRight = false;

	private float _timer; 

	/// <summary>
	/// Being static, it outlives this component. Start reads it to go back to the second pack.
	/// </summary>
	public static int CurrentPack = 0;


	void Awake ()
	{
		LevelSprites = Resources.LoadAll<Sprite>("NewLevelSelectAtlas");
		LevelSpritesNames = new string[LevelSprites.Length];

		for(int i = 0; i<LevelSpritesNames.Length; i++)
			LevelSpritesNames[i] = LevelSprites[i].name;
	}
	/// <summary>
	/// Iterates through the level array and passes state data to the ChangeButtonState function
	/// </summary>
	void Start ()
	{
		// Starts at 1, so only the first pack's graphic stays visible.
		for (int i = 1; i < Graphics.Length; ++i)
			iTween.FadeTo (Graphics [i], 0f, 0.05f);

		PlayerPrefs.SetInt("nr_of_levels_entry",1+ PlayerPrefs.GetInt("nr_of_levels_entry", 0));

		// Buttons are found by the name Level_i. ChangeButtonState parses the number after the
		// underscore back out of that name.
		for (int i = 0; i < PersistentObject._levelCount; i++)
			ChangeButtonState(GameObject.Find("Level_" + i), DataStorage.Instance.persistentObject.Levels[i].Locked, DataStorage.Instance.persistentObject.Levels[i].StarsCount);
		
		_maxLevelPack = ScrollRects.Length - 1;
		// The canvas width is how far one pack change moves every scroll rect.
		_canvasDimension = GameObject.Find ("Canvas").GetComponent<RectTransform> ().sizeDelta.x;
		_canvasPosition = GameObject.Find ("Canvas").GetComponent<RectTransform> ().anchoredPosition.x;

		_scrollPositions = new Vector2[ScrollRects.Length];

		//Calculate Stars
		if(GameObject.Find("starsCount"))
			GameObject.Find("starsCount").GetComponent<Text>().text = CalculateNumberOfStars();

		if(CurrentPack == 1)
			Invoke("NextPack", 0.2f);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			HomeButton();
		}

		if (Input.GetKeyDown (KeyCode.Q))
		{
			PreviousPack();
		}

		if (Input.GetKeyDown (KeyCode.E))
		{
			NextPack();
		}

		if (_lerpToLeft)
		{
			// Multiplying by 3 makes the slide take about a third of a second. Mathf.Lerp clamps t
			// at 1, so a large timer stops at the target.
			_timer += Time.deltaTime * 3;
			
			for(int i = 0; i<ScrollRects.Length;i++)
				ScrollRects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Lerp(_scrollPositions[i].x, _scrollPositions[i].y, _timer), 0f);
			
			// Only the first rect is checked. All rects share the same timer, so they arrive
			// together.
			if(System.Math.Abs(ScrollRects[0].GetComponent<RectTransform>().anchoredPosition.x - _scrollPositions[0].y) <= 0.5f)
			{
				_lerpToLeft = false;
				_timer = 0;
			}
		}
		if (_lerpToRight)
		{
			_timer += Time.deltaTime * 3;
			
			for(int i = 0; i<ScrollRects.Length;i++)
				ScrollRects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Lerp(_scrollPositions[i].x, _scrollPositions[i].y, _timer), 0f);

			if(System.Math.Abs(ScrollRects[0].GetComponent<RectTransform>().anchoredPosition.x - _scrollPositions[0].y) <= 0.5f)
			{
				_lerpToRight = false;
				_timer = 0;
			}
		}
	}

	public void HomeButton()
	{
		TransitionManager.LoadLevel("TitleScene");
	}

	public void NextPack()
	{
		CurrentPack = 1;
		// At the last pack nothing moves, but CurrentPack is still set.
		if (_currentLevelPack < _maxLevelPack)
		{
			iTween.FadeTo(Graphics[_currentLevelPack], 0f, 0.3f);
			PackTitle.gameObject.GetComponent<Animator> ().SetTrigger ("PlayAnim");
			_currentLevelPack++;
			Invoke ("ChangeTitlePack", 0.25f);
			iTween.FadeTo(Graphics[_currentLevelPack], 1f, 0.3f);

			// If a slide is still running, the new target is built from its target rather than
			// from the current mid-way position. Quick presses therefore land exactly on page
			// boundaries.
			Vector2[] running = (_lerpToLeft || _lerpToRight) ? _scrollPositions : null;
			_scrollPositions = new Vector2[ScrollRects.Length];

			for (int i = 0; i < ScrollRects.Length; i++)
			{
				_scrollPositions [i].x = ScrollRects [i].GetComponent<RectTransform> ().anchoredPosition.x;
				// The target is one canvas width to the left of where the rect rests, or of the running
				// slide's target. With a canvas 1080 wide, x 0 becomes -1080.
				_scrollPositions[i].y = (running != null ? running[i].y : ScrollRects[i].GetComponent<RectTransform>().anchoredPosition.x) - _canvasDimension;
			}

			_timer = 0;
			_lerpToRight = false;
			_lerpToLeft = true;
		}
	}

	public void PreviousPack()
	{
		CurrentPack = 0;
		if (_currentLevelPack > 0)
		{
			iTween.FadeTo(Graphics[_currentLevelPack], 0f, 0.3f);

			PackTitle.gameObject.GetComponent<Animator> ().SetTrigger ("PlayAnim");
			_currentLevelPack--;
			Invoke ("ChangeTitlePack", 0.25f);
			iTween.FadeTo (Graphics [_currentLevelPack], 1f, 0.3f);
			
			Vector2[] running = (_lerpToLeft || _lerpToRight) ? _scrollPositions : null;
			_scrollPositions = new Vector2[ScrollRects.Length];

			for (int i = 0; i < ScrollRects.Length; i++)
			{
				_scrollPositions [i].x = ScrollRects [i].GetComponent<RectTransform> ().anchoredPosition.x;
				// Mirrors NextPack: the target is one canvas width to the right.
				_scrollPositions [i].y = (running != null ? running [i].y : ScrollRects [i].GetComponent<RectTransform> ().anchoredPosition.x) + _canvasDimension;
			}

			_timer = 0;
			_lerpToLeft = false;
			_lerpToRight = true;
		}
	}

	private void ChangeTitlePack()
	{
		// Runs 0.25 s after the index changed, so it shows the title of the new pack.
		PackTitle.sprite = Titles [_currentLevelPack];
	}
	
	/// <summary>
	/// Changes the button state.
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="locked">If set to <c>true</c> button locked.</param>
	/// <param name="nrOfStars">Nr of stars.</param>
	private void ChangeButtonState(GameObject button, bool locked,int nrOfStars)
	{
		button.GetComponent<Button>().interactable = !locked;
		int currentLevel = int.Parse(button.name.Split('_')[1]);
		
		// Unlockables is indexed by level number, and its null entries are skipped.
		if (Unlockables [currentLevel] != null)
			SetUnlockedState (Unlockables [currentLevel], locked);
		
		//Set Number
		MyTools.FindChildObject(button, "Number").GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames,"number_" + (currentLevel + 1))];

		//Set stars
		if(locked)
		{
			for(int i = 1; i<=3; i++)
				MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = false;
		}
		else
		{
			for(int i = 1; i<=3; i++)
			{
				if(i <= nrOfStars)
					MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = true;
				else
					MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = false;
			}
			
			MyTools.FindChildObject(button, "Lock").GetComponent<Image>().enabled = false;
		}

		// Marks the last level of each pack. With a pack size of 10, index 9 gives (9+1)%10 == 0
		// and the sprite monster_back_1.
		if((currentLevel + 1) % PersistentObject._levelPackSize == 0)
		{
			MyTools.FindChildObject(button, "BackImage").GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames, "monster_back_" + ((currentLevel + 1) / PersistentObject._levelPackSize))];
			MyTools.FindChildObject(button, "Number").GetComponent<Image>().enabled = false;
		}
	}

	void SetUnlockedState(GameObject go, bool locked)
	{
		// Children named piatra turn half-transparent black when locked; any other child turns
		// solid black. Both return to white when unlocked.
		for(int i =0; i < go.transform.childCount; i++)
		{
			Color lockedPiatraColor = new Color(0,0,0,0.5f);
			Color unlockedColor = new Color(1f,1f,1f,1f);
			if(go.transform.GetChild (i).gameObject.name == "piatra")
				go.transform.GetChild (i).GetComponent<Image>().color = locked ? lockedPiatraColor : unlockedColor;
			else
				go.transform.GetChild (i).GetComponent<Image>().color = locked ? Color.black : unlockedColor;
		}
	}

	private string CalculateNumberOfStars()
	{
		int result = 0;
		int maxNrStars = 0;
		// Each level counts for three possible stars, so 12 levels give a total of 36.
		for (int i = 0; i < PersistentObject._levelCount; i++)
		{
			result += DataStorage.Instance.persistentObject.Levels[i].StarsCount;
			maxNrStars +=3;
		}
		return result + "/" + maxNrStars;
	}
}
