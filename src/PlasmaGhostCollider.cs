/*
 * A trigger that deals a fixed Damage to each enemy body or weak spot it touches, at most once per
 * object until it is disabled, when the immunity list is cleared. Weak spots get ApplyDamageToHead
 * and bodies get ApplyDamage.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaGhostCollider : MonoBehaviour
{

    [HideInInspector]
    public int Damage = 20;
    private List<GameObject> ImmuneMonsters;
    public EventHub.SimpleTransmitter OnSolidify;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        FlushImmunityList();
    }

    void Awake()
    {
        ImmuneMonsters = new List<GameObject>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "EnemyWeakspot")
        {
            // Each object is damaged once; further entries do nothing until the list is flushed.
            if (ImmuneMonsters.Contains(coll.gameObject))
            {
                return;
            }
            ImmuneMonsters.Add(coll.gameObject);
            // The damage does not fall off with the number of enemies struck.
            coll.gameObject.SendMessage("ApplyDamageToHead", Damage);
            
            return;
        }

        if (coll.gameObject.tag == "Enemy")
        {
            if (ImmuneMonsters.Contains(coll.gameObject))
            {
                return;
            }
            ImmuneMonsters.Add(coll.gameObject);
            coll.gameObject.SendMessage("ApplyDamage", Damage);
            
            return;
        }
    }

    private void FlushImmunityList()
    {
        ImmuneMonsters.Clear();
    }
}
