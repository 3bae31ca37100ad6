/*
 * A trigger child of the boomerang that deals damage that shrinks with every enemy struck. Each
 * object is damaged at most once until the immunity list is flushed. Flushing happens when it is
 * disabled, and Boomerang also triggers it by message when the throw turns back and when the
 * boomerang is destroyed. Damage and both factors are set by the parent Boomerang.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostCollider : MonoBehaviour {

    [HideInInspector]
    public ObjectPooler ObjPool;
    [HideInInspector]
    public int Damage = 20;
    private List<GameObject> ImmuneMonsters;
    private int _currentDamage;
    public float DiminishingFactor;
    public float MinDamagePercentage;

    private void OnEnable()
    {
        // The running damage restarts from Damage on every enabling.
        _currentDamage = Damage;   
    }

    private void OnDisable()
    {
        FlushImmunityList();
    }

    void Awake () {
        ImmuneMonsters = new List<GameObject>();
    }

    // Use this for initialization
    void Start ()
    {
        // The pool is read from the parent Bullet once, at Start.
        ObjPool = GetComponentInParent<Bullet>().ObjectPool;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "EnemyWeakspot")
        {
            // Each hit object is recorded, so repeated overlaps with the same object deal no more
            // damage.
            if (ImmuneMonsters.Contains(coll.gameObject))
            {
                return;
            }
            ImmuneMonsters.Add(coll.gameObject);
            // The weak-spot branch sends its own message name; the body branch below sends
            // ApplyDamage.
            coll.gameObject.SendMessage("ApplyDamageToShit", _currentDamage);
            // Falloff: each hit lowers the next by Damage*DiminishingFactor, with a floor of
            // Damage*MinDamagePercentage. With 100, 0.25 and 0.4, the hits deal 100, 75, 50, 40,
            // 40.
            _currentDamage -= (int)(Damage * DiminishingFactor);
            _currentDamage = Mathf.Max((int)(Damage * MinDamagePercentage), _currentDamage);
            GameObject hit = ObjPool.GetPooledObject(typeof(BoomerangHit));
            hit.transform.position = transform.position;
            hit.SetActive(true);
            return;
        }

        if (coll.gameObject.tag == "Enemy")
        {
            if (ImmuneMonsters.Contains(coll.gameObject))
            {
                return;
            }
            ImmuneMonsters.Add(coll.gameObject);
            coll.gameObject.SendMessage("ApplyDamage", _currentDamage);
            _currentDamage -= (int)(Damage * DiminishingFactor);
            _currentDamage = Mathf.Max((int)(Damage * MinDamagePercentage), _currentDamage);
            GameObject hit = ObjPool.GetPooledObject(typeof(BoomerangHit));
            hit.transform.position = transform.position;
            hit.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Private, but reachable through SendMessage, which is how Boomerang calls it.
    /// </summary>
    private void FlushImmunityList()
    {
        ImmuneMonsters.Clear();
    }
}
