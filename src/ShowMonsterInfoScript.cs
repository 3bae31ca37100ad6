/*
 * Shows a monster's card on its own screen. The monster id is the part of the object's name after
 * '_', and the lock state comes from the Levels entry at UnlocksAtLevel. An unlocked monster shows
 * its sprite and stats; a locked one shows the sprite named with "_lock" appended and
 * question-mark placeholders. Escape returns to TitleScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMonsterInfoScript : MonoBehaviour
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
    public int UnlocksAtLevel;
    // Use this for initialization
    void Start()
    {
        // Example: an object named "Monster_3" with UnlocksAtLevel 5 shows Monsters[3], locked
        // when Levels[5].Locked is true; a name without '_' throws here.
        ActivatePanel(int.Parse(gameObject.name.Split('_')[1]), DataStorage.Instance.persistentObject.Levels[UnlocksAtLevel].Locked);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoToHome();
        }
    }


    public void ActivatePanel(int monsterID, bool locked = false)
    {
        if (!locked)
        {
            MonsterSprite(DataStorage.Instance.persistentObject.Monsters[monsterID].SpriteName);
            Health = DataStorage.Instance.persistentObject.Monsters[monsterID].Health;
            Speed = DataStorage.Instance.persistentObject.Monsters[monsterID].Speed;
            Attack = DataStorage.Instance.persistentObject.Monsters[monsterID].Attack;
            MonsterDescription = DataStorage.Instance.persistentObject.Monsters[monsterID].Description;
        }
        else
        {
            // A sprite named X is swapped for the resource X_lock.
            MonsterSprite(DataStorage.Instance.persistentObject.Monsters[monsterID].SpriteName + "_lock");
            Health = "Health - ????";
            Speed = "Speed - ????";
            Attack = "Attack - ????";
            MonsterDescription = "??????????";
        }

    }

    public void GoToHome()
    {
        TransitionManager.LoadLevel("TitleScene");
    }
}
