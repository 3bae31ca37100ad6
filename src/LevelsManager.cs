using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the Level Select screen
/// </summary>
public class LevelsManager : MonoBehaviour
{
	[HideInInspector]
	public Sprite[] LevelSprites;
	[HideInInspector]
	public string[] LevelSpritesNames;

	public Animator CarlAnimator;
	public GameObject Joe;
	public GameObject Carl;
	public GameObject Dinosaur;
	public GameObject Back_0;
	public GameObject Back_1;
	public GameObject Leg1;
	public GameObject Leg2;

	public HorizontalScrollSnap Scrolling;

	/// <summary>
	/// Frame counters for Carl's attack animation. They count frames, not seconds.
	/// </summary>
	private int count = 0;
	private int nextAttackAt = 350;
	private bool _doAlpha = false;

	/// <summary>
	/// Loads the Level sprites and copies their names into the LevelSpritesNames array
	/// This allows us to access the sprites by name 
	/// </summary>
	void Awake ()
	{
		// LevelSpritesNames is kept parallel to LevelSprites, so an index found by name picks the
		// matching sprite. A name missing from the atlas gives IndexOf -1, and the sprite lookup
		// then throws.
		LevelSprites = Resources.LoadAll<Sprite>("LevelSelectAtlas");
		LevelSpritesNames = new string[LevelSprites.Length];

		for(int i = 0; i<LevelSpritesNames.Length; i++)
			LevelSpritesNames[i] = LevelSprites[i].name;
	}
	/// <summary>
	/// Iterates through the level array and passes state data to the ChangeButtonState function
	/// </summary>
	void Start ()
	{
		// Counts visits to this screen, kept across sessions.
		PlayerPrefs.SetInt("nr_of_levels_entry",1+ PlayerPrefs.GetInt("nr_of_levels_entry", 0));

		if(AudioController.IsPlaying("Gameplay_Music"))
			SoundManager.Stop("Gameplay_Music");

		if(!AudioController.IsPlaying("Menu_Music"))
			SoundManager.PlayMusic("Menu_Music");

		if(GameObject.Find("starsCount"))
			GameObject.Find("starsCount").GetComponent<Text>().text = CalculateNumberOfStars();

		if(GameObject.Find("levelPercent"))
			GameObject.Find("levelPercent").GetComponent<Text>().text = CalculateCompletedpercent() + " %";

		if (GameObject.Find ("CompletedPercentSlider")) {
			// The percent string holds only digits, so int.Parse always succeeds here.
			GameObject.Find ("CompletedPercentSlider").GetComponent<Slider> ().value = int.Parse(CalculateCompletedpercent ());
		}

		
		// Each level needs a "Level_i" object in the scene. A missing one gives ChangeButtonState
		// a null button.
		for (int i = 0; i<DataStorage.Instance.persistentObject.Levels.Length;i++)
			ChangeButtonState(GameObject.Find("Level_" + i), DataStorage.Instance.persistentObject.Levels[i].Locked, DataStorage.Instance.persistentObject.Levels[i].StarsCount);	
	}

	void Update ()
	{
		count++;
		if (count >= nextAttackAt)
		{
			count = 0;
			// Random.Range on ints excludes the max, so the next attack comes after 350 to 499
			// frames.
			nextAttackAt = Random.Range (350, 500);
			CarlAnimator.SetTrigger ("Attack");
		}
		
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				BackClick ();
			}

			// _doAlpha records which screen's fades were last started, so each set of fades starts
			// once per screen change instead of every frame. It starts false, so screen 0 fades in
			// on the first frame.
			if (Scrolling.CurrentScreen() == 0 && !_doAlpha) {
				iTween.FadeTo (Back_0, 1f, 0.3f);
				Joe.FadeOnlySprites (1f, 0.3f);
				iTween.FadeTo (Carl, 1f, 0.3f);
				Leg1.transform.position = new Vector3 (Leg1.transform.position.x, Leg1.transform.position.y, 0);
				Leg2.transform.position = new Vector3 (Leg2.transform.position.x, Leg2.transform.position.y, 0);
				iTween.FadeTo (Back_1, 0f, 0.3f);
				iTween.FadeTo (Dinosaur, 0f, 0.3f);
				_doAlpha = true;
			}
			if (Scrolling.CurrentScreen() == 1 && _doAlpha) {
				iTween.FadeTo (Back_1, 1f, 0.3f);
				iTween.FadeTo (Dinosaur, 1f, 0.3f);
				iTween.FadeTo (Back_0, 0f, 0.3f);
				Joe.FadeOnlySprites (0f, 0.3f);
				iTween.FadeTo (Carl, 0f, 0.3f);
				Leg1.transform.position = new Vector3 (Leg1.transform.position.x, Leg1.transform.position.y, -15);
				Leg2.transform.position = new Vector3 (Leg2.transform.position.x, Leg2.transform.position.y, -15);
				_doAlpha = false;
			}
		
	}

	/// <summary>
	/// sets the level value to current level
	/// plays a wobble animation
	/// loads the Storyboard scene for the first level if it was not seen yet
	/// loads the Shop scene otherwise
	/// </summary>
	/// <param name="currentButton">Current button.</param>
	public void LevelClick(GameObject currentButton)
	{
		SoundManager.PlaySoundFx("General_Select");

		// All buttons are disabled so no second level can be picked while the delayed scene load
		// is pending.
		for (int i = 0; i<PersistentObject._levelCount;i++)
		{
			GameObject.Find("Level_" + i).GetComponent<Button>().interactable = false;
		}
		iTween.RotateAdd(currentButton, iTween.Hash("z",5, "looptype", iTween.LoopType.pingPong, "speed", 40f,"easetype",iTween.EaseType.linear));

		// Button names must be "Level_<index>". The index selects the entry in Levels.
		int selected = int.Parse(currentButton.name.Split('_')[1]);

		// A locked level leaves CurrentLevel unchanged, yet a scene below still loads.
		if(!DataStorage.Instance.persistentObject.Levels[selected].Locked)
			DataStorage.Instance.persistentObject.CurrentLevel = selected;

		// The storyboard shows only for the first level while "storyboard_seen" is 0. This class
		// never sets that key.
		if(selected == 0 && PlayerPrefs.GetInt("storyboard_seen", 0) == 0)
		{
			// The 0.375 s delay lets the sound and wobble play before the scene changes.
			Invoke("Storyboard", 0.375f);
		}
		else
		{
			Invoke("Transition", 0.375f);
		}
	}

	private void Storyboard()
	{
		TransitionManager.LoadLevel("StoryBoardScene");
	}
	private void Transition()
	{
		TransitionManager.LoadLevel("ShopScene");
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
		if (locked == true)
		{
			for(int i = 1; i<=3; i++)
			{
				MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = false;
			}
				
			// Number sprites are one-based: Level_0 uses "grey_1".
			button.GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames, "back_grey")];
			MyTools.FindChildObject(button, "Number").GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames,"grey_" + (int.Parse(button.name.Split('_')[1]) + 1))];
		} 
		else
		{
			for(int i = 1; i<=3; i++)
			{
				if(i <= nrOfStars)
				{
					MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = true;
				}
				else
				{
					MyTools.FindChildObject(button, "Star_" + i).GetComponent<Image>().enabled = false;
				}
			}

			button.GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames, "back_purple")];
			button.GetComponent<RectTransform>().sizeDelta = new Vector2(130, 130);

			// The last reached level replaces the purple back set above with the wider monster
			// back and hides its number.
			if(int.Parse(button.name.Split('_')[1]) == DataStorage.Instance.persistentObject.LastLevel )
			{
					button.GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames, "monster_back")];
					MyTools.FindChildObject(button, "Number").GetComponent<Image>().enabled = false;
					button.GetComponent<RectTransform>().sizeDelta = new Vector2(140,130);
			}
			else
			{
					MyTools.FindChildObject(button, "Number").GetComponent<Image>().sprite = LevelSprites[System.Array.IndexOf(LevelSpritesNames,"purple_" + (int.Parse(button.name.Split('_')[1]) + 1))];
			}	
		}

	}
	
	/// <summary>
	/// Calculates the compleated percent of completed levels based on the stars of each unlocked level.
	/// Every level but the last one: 3 + number of stars
	/// The last level: 4 + 4 for each star
	/// </summary>
	/// <returns>The compleated percent.</returns>
	private string CalculateCompletedpercent()
	{
		// A non-last level with 2 stars adds 5, and the last level with 3 stars adds 16. Unlocked
		// levels with 0 stars add nothing. Levels must not be empty, or last becomes -1.
		int result = 0;
		for (int i = 0; i < DataStorage.Instance.persistentObject.Levels.Length - 1; i++)
		{
			if(!DataStorage.Instance.persistentObject.Levels[i].Locked && DataStorage.Instance.persistentObject.Levels[i].StarsCount > 0)
			{
				result += 3 + DataStorage.Instance.persistentObject.Levels[i].StarsCount;
			}
		}

		int last = DataStorage.Instance.persistentObject.Levels.Length - 1;
		if(!DataStorage.Instance.persistentObject.Levels[last].Locked && DataStorage.Instance.persistentObject.Levels[last].StarsCount > 0)
		{
			result += 4 + 4 * DataStorage.Instance.persistentObject.Levels[last].StarsCount;
		}

		return result.ToString();
	}

	private string CalculateNumberOfStars()
	{
		int result = 0;
		int maxNrStars = 0;
		for (int i = 0; i < DataStorage.Instance.persistentObject.Levels.Length; i++)
			{
				result += DataStorage.Instance.persistentObject.Levels[i].StarsCount;
				maxNrStars +=3;
			}
		// Each level can hold 3 stars, so 10 levels with 17 stars give "17/30".
		return result + "/" + maxNrStars;
	}

	/// <summary>
	/// Plays a Select sound, loads the Title Screen
	/// </summary>
	public void BackClick()
	{
		SoundManager.PlaySoundFx("General_Select");
		TransitionManager.LoadLevel("TitleScene");
	}
}
