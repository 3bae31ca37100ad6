/*
 * Shows in-game UI messages driven by EventHub: a bounty amount appears at the screen point of a
 * collected bounty, and each monster-info event adds a notification button to a row starting at
 * SpawningNotificationsPoint. Tapping a button opens a MonsterInfo panel for the monster id stored
 * in the button's name and plays the button's exit state. The buttons after it slide left to close
 * the gap, and the tapped one is destroyed a second later. Handlers are attached in OnEnable and
 * detached in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MessagesManager : MonoBehaviour
{
    private GameObject _monsterInfo;
    private GameObject _canvas;
    private GameObject _notifButton;
    private GameObject _moneyOnScreen;

    private int _notifButtonsCreated;

    public GameObject SpawningNotificationsPoint;
    public GameObject MonsterInfoNotifiations;

    private List<GameObject> _notifList = new List<GameObject>() { };

    private GameObject _nrOfCoins;

    void Start()
    {
        _moneyOnScreen = Resources.Load("BountyText") as GameObject;
        _monsterInfo = Resources.Load("MonsterInfo") as GameObject;
        _canvas = GameObject.Find("Canvas");
        _notifButton = Resources.Load("MonsterInfoNotif") as GameObject;
        _notifButtonsCreated = 0;
    }
    void OnEnable()
    {
        EventHub.OnMonsterInfo += SpawnMonsterInfoNotification;
        EventHub.OnCollectBounty += SpawnNumberofCoins;
    }
    void OnDisable()
    {
        EventHub.OnMonsterInfo -= SpawnMonsterInfoNotification;
        EventHub.OnCollectBounty -= SpawnNumberofCoins;
    }
    

    public void SpawnNumberofCoins(Vector3 pos, int amount)
    {
        _nrOfCoins = Instantiate(_moneyOnScreen);
        _nrOfCoins.GetComponent<RectTransform>().SetParent(MonsterInfoNotifiations.GetComponent<RectTransform>(), false);
        // pos goes through MyTools.ConvertToUISpace and becomes the anchored position under the
        // notifications parent.
        _nrOfCoins.GetComponent<RectTransform>().anchoredPosition = MyTools.ConvertToUISpace(pos);
        _nrOfCoins.GetComponentInChildren<Text>().text = amount.ToString();

    }

   

    public void SpawnMonsterInfoNotification(int i)
    {
        var button = Instantiate(_notifButton);
        button.GetComponent<RectTransform>().SetParent(MonsterInfoNotifiations.GetComponent<RectTransform>(), false);

        // Each new button is offset by one button width per button still in the row; a tapped
        // button leaves the count as the row closes up.
        button.transform.position = new Vector3(SpawningNotificationsPoint.transform.position.x + (button.GetComponent<RectTransform>().sizeDelta.x * _notifButtonsCreated), 
            SpawningNotificationsPoint.transform.position.y, 
            SpawningNotificationsPoint.transform.position.z);

        MyTools.ChangeState(button.GetComponent<Animator>(), "CurrentState", 1);
        // The id is kept in the name and parsed back in MonsterInfo, so "Info_7" yields 7.
        button.name = "Info_" + i;
        button.GetComponent<Button>().onClick.AddListener(() => MonsterInfo(button));
        _notifList.Add(button);
        _notifButtonsCreated++;
    }

    void MonsterInfo(GameObject g)
    {
        SoundManager.PlaySoundFx("General_Select");
        MyTools.ChangeState(g.GetComponent<Animator>(), "CurrentState", 2);
        // Disabling the button keeps a second tap from opening another panel and lowering the
        // count again.
        g.GetComponent<Button>().interactable = false;
        _notifButtonsCreated--;
        StartCoroutine(DestroyButton(g));
        var panel = Instantiate(_monsterInfo);
        panel.GetComponent<RectTransform>().SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>(), false);
        panel.GetComponent<MonsterInfoScript>().ActivatePanel(int.Parse(g.name.Split('_')[1]));

        int pozInList = 100;
        for (int i = 0; i < _notifList.Count; i++)
        {
            if (_notifList[i].Equals(g))
            {
                pozInList = i;
            }
            // Buttons after the tapped one in the list slide 100 units left over 0.4 s; the tapped
            // button is still in the list here because it is removed only in DestroyButton.
            if (i > pozInList)
            {
                iTween.MoveBy(_notifList[i], iTween.Hash("x", -100f, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack));
            }
        }
    }

    IEnumerator DestroyButton(GameObject g)
    {
        // Until this wait ends, the tapped button stays in _notifList, so a tap on another button
        // during that second still counts it when choosing which buttons slide.
        yield return new WaitForSeconds(1f);
        _notifList.Remove(g);
        Destroy(g);
    }
}
