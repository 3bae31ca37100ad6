/*
 * Plays the story slideshow in one of two modes. Normally, each Next press hides the previous
 * Page_n and shows the next, and after page 7 the story leaves. When the static AfterLastLevel is
 * set, it shows the ending pages and then opens the level select. Next is disabled during every
 * transition and re-enabled by a delayed Invoke, and the skip button fades in after 5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoryBoardScript : MonoBehaviour
{

	private float _generalAnimDuration = 1f;
	private const int LAST_PAGE = 7;

	public Button NextButton;
	public Button ActualButton;
	public Button SkipButton;
	public Button ActualSkipButton;
	public Animator LastAnimator;

    public static bool AfterLastLevel = false;

	private int _currentPage;
    public static bool FromTitlescene;


    void Start()
    {
		if(!AudioController.IsPlaying("Storyboard_Music"))
		{
			SoundManager.PlayMusic("Storyboard_Music");
		}
		Invoke("ShowSkipButton",5.0f);
		_currentPage = 0;
        ActualButton.onClick.AddListener(GoToNextSlide);
        ActualSkipButton.onClick.AddListener(GoToShop);
        MakeButtonInteractibleFalse();
        if (AfterLastLevel)
        {
            SkipButton.gameObject.SetActive(false);
            ActualSkipButton.interactable = false;
            Invoke("ShowLastPage", _generalAnimDuration);
        }
        else
        {
            Invoke("ShowNextPage", _generalAnimDuration);
        }
    }

	void ShowSkipButton()
	{
		_timer = 0;
		_initValue = 0;
		_targetValue = 1;
		_lerp = true;
	}
	/// <summary>
	/// Fades the skip button in over 0.5 s because the time is doubled; at 0.2 s alpha is 0.4.
	/// Within 0.05 of the target it snaps and stops.
	/// </summary>
	void Update()
	{
		if (_lerp)
		{
			_timer += Time.deltaTime;
			float alpha = Mathf.Lerp(_initValue,_targetValue, _timer * 2);
			SkipButton.gameObject.GetComponent<Image>().color = new Color(255,255,255,alpha);
			
			if(System.Math.Abs(alpha - _targetValue) <= 0.05f)
			{
				alpha = _targetValue;
				SkipButton.gameObject.GetComponent<Image>().color = new Color(255,255,255,alpha);
				_lerp = false;
				_timer =0;
			}
		}
	}

    void ShowLastPage()
    {
        MyTools.ChangeState(LastAnimator, "CurrentState", 1);
        Invoke("MakeButtonInteractibleTrue", _generalAnimDuration);
    }

    /// <summary>
    /// Page 1 hides nothing, and page 8 ends the story after 1 s. Pages 5 and 7 appear after 2 s,
    /// with Next back at 3.7 s; other pages appear after 1 s, with Next back at 2.2 s.
    /// </summary>
    private void ShowNextPage() {
        _currentPage++;
        if (_currentPage - 1 > 0) {
            HideLastPage();
        }
        if (_currentPage == 8) {
            Invoke("GoToShop", _generalAnimDuration);
			return;
        }
        if (_currentPage == 5 || _currentPage == 7)
        {
            Invoke("ShowCurrentPage", _generalAnimDuration * 2);
            Invoke("MakeButtonInteractibleTrue", _generalAnimDuration * 3.7f);
        }
        else
        {
            Invoke("ShowCurrentPage", _generalAnimDuration);
            Invoke("MakeButtonInteractibleTrue", _generalAnimDuration * 2.2f);
        }
    }

    /// <summary>
    /// TitlesceneManager sets FromTitlescene before loading this scene, so a replay returns to the
    /// title and clears the flag. Otherwise the story runs into the first game and records that it
    /// was seen.
    /// </summary>
    private void GoToShop()
    {
        SoundManager.PlaySoundFx("General_Select");
		if (FromTitlescene)
		{
			TransitionManager.LoadLevel("TitleScene");
			FromTitlescene = false;
		}
		else
		{
			TransitionManager.LoadLevel("MainGame");

			PlayerPrefs.SetInt("storyboard_seen",1);
		}

    }

    private void GoToCredits() {
        TransitionManager.LoadLevel("CreditsScene");
    }

    private void GoToNextWorld() {
        LevelsManagerV2.CurrentPack = 1;
        TransitionManager.LoadLevel("LevelsScene_v2");
    }

    private void ShowCurrentPage() {
        MyTools.ChangeState(GameObject.Find("Page_" + _currentPage).GetComponent<Animator>(), "CurrentState", 1);
    }

    private void HideLastPage() {
        MyTools.ChangeState(GameObject.Find("Page_" + (_currentPage - 1)).GetComponent<Animator>(), "CurrentState", 2);
    }

    IEnumerator ShowActualLastPage()
    {
        yield return new WaitForSeconds(_generalAnimDuration);
        MyTools.ChangeState(GameObject.Find("Final_Page_1").GetComponent<Animator>(), "CurrentState", 1);
        yield return new WaitForSeconds(_generalAnimDuration);
        MyTools.ChangeState(GameObject.Find("ToBeContinued").GetComponent<Animator>(), "CurrentState", 1);
    }

    /// <summary>
    /// In end mode, the first press swaps LastAnimator for Final_Page_1 and ToBeContinued, shown 1
    /// s apart. The second press hides them, clears the static flag and opens level pack 1.
    /// </summary>
    private void GoToNextSlide()
    {
        SoundManager.PlaySoundFx("General_Select");
        MakeButtonInteractibleFalse();
        if (AfterLastLevel)
        {
            if (_endGamePage == 0)
            {
                MyTools.ChangeState(LastAnimator, "CurrentState", 2);
                StartCoroutine(ShowActualLastPage());
                Invoke("MakeButtonInteractibleTrue", _generalAnimDuration * 2.2f);
                _endGamePage++;
            }
            else
            {
                MyTools.ChangeState(GameObject.Find("Final_Page_1").GetComponent<Animator>(), "CurrentState", 2);
                MyTools.ChangeState(GameObject.Find("ToBeContinued").GetComponent<Animator>(), "CurrentState", 2);
                Invoke("GoToNextWorld", _generalAnimDuration);
                AfterLastLevel = false;
            }
        }
        else
        {
            ShowNextPage();
        }
    }

    void MakeButtonInteractibleTrue() {
        NextButton.interactable = true;
        ActualButton.interactable = true;
    }

    void MakeButtonInteractibleFalse() {
        NextButton.interactable = false;
        ActualButton.interactable = false;
    }
	

	private int _endGamePage;
	private bool _lerp;

	
	private float _initValue;
	private float _targetValue;
	private float _timer;
}
