/*
 * Fills a monster info panel from the DataStorage monster record at monsterID, dims the
 * background, freezes game time and plays the panel's entry state. The OK button reverses this and
 * destroys the panel 0.75 s later. The write-only properties look up their child by name on every
 * assignment, so those named children must exist under this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterInfoScript : MonoBehaviour
{
    #region Properties
    public string MonsterDescription
    {
        set { MyTools.FindChildObject(gameObject, "DescriptionText").GetComponent<Text>().text = value; }
    }
    public string Health
    {
        set { MyTools.FindChildObject(gameObject, "HealthText").GetComponent<Text>().text = value; }
    }
    public string Speed
    {
        set { MyTools.FindChildObject(gameObject, "SpeedText").GetComponent<Text>().text = value; }
    }
    public string Attack
    {
        set { MyTools.FindChildObject(gameObject, "AttackText").GetComponent<Text>().text = value; }

    }
    public void MonsterSprite(string value) { MyTools.FindChildObject(gameObject, "MonsterImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(value); }

    #endregion
    private Animator _animator;
    
    public void ActivatePanel(int monsterID)
    {

        // monsterID must be a valid index into Monsters, and the same index is used for every
        // field below.
        MonsterSprite(DataStorage.Instance.persistentObject.Monsters[monsterID].SpriteName);
        MyAnalytics.CustomTrack(new object[3]{"AlientInfo", "AlienInfoPanelShown", 1});
        Health = DataStorage.Instance.persistentObject.Monsters[monsterID].Health;
        Speed = DataStorage.Instance.persistentObject.Monsters[monsterID].Speed;
        Attack = DataStorage.Instance.persistentObject.Monsters[monsterID].Attack;
        MonsterDescription = DataStorage.Instance.persistentObject.Monsters[monsterID].Description;
        GameObject.Find("BlackBack").GetComponent<Animator>().SetBool("Darkness", true);
        GameObject.Find("_GameGUIManager").GetComponent<MainGameGUIManager>().FreezeTime(true);
        
        MyTools.FindChildObject(gameObject, "OkButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            DeactivatePanel();
        });

        _animator = GetComponent<Animator>();
        MyTools.ChangeState(_animator, "CurrentState", 1);
    }
    public void DeactivatePanel()
    {
        // The animator is fetched again here, so closing also works on a panel whose ActivatePanel
        // was never called.
        _animator = GetComponent<Animator>();
        MyTools.ChangeState(_animator, "CurrentState", 2);
        
        GameObject.Find("BlackBack").GetComponent<Animator>().SetBool("Darkness", false);
        GameObject.Find("_GameGUIManager").GetComponent<MainGameGUIManager>().FreezeTime(false);
        // Turning off raycasts lets clicks pass through the panel while its exit state plays
        // during the 0.75 s before DeletePanel.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        Invoke("DeletePanel", 0.75f);
        
    }
    private void DeletePanel()
    {
        Destroy(gameObject);
    }

}
