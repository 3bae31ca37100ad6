/*
 * A bullet that bursts into smaller pooled projectiles. After being enabled it stays unarmed for
 * ArmTime seconds, and trigger contact with an enemy body does nothing until then. Once armed, an
 * enemy body contact sends FinalDamage, spawns the pieces and removes the bullet. Any other
 * destroy, including lifetime expiry, also spawns the pieces.
 */
using UnityEngine;

public class Cluster : Bullet {

    [Range(3, 7)]
    public int ClusterAmount = 4;
    public float ClusterForce = 500f;
    public float ArmTime = 0.5f;

    private float _armTimer;
    private bool _isArmed;
    public Bullet MiniCluster;

	void OnEnable ()
	{
	    base.OnEnable();
	    _isArmed = false;
	    _armTimer = ArmTime;
	}

    // Use this for initialization
    void Start()
    {
        base.Start();
       
    }
	
	// Update is called once per frame
	void Update () {
        base.Update();

        // Counts down each frame; _isArmed turns true on the first frame the timer reaches zero.
        _armTimer -= Time.deltaTime;
        if (_armTimer > 0)
	    {
	        return;
	    }

	    _isArmed = true;
	}

    protected override void CollidedEnemy(Collider2D c)
    {
        if (!_isArmed)
        {
            return;
        }

        // FinalDamage was computed by OnTriggerEnter2D just before this handler ran.
        c.gameObject.SendMessage("ApplyDamage", FinalDamage);
        SpawnClusters();
        // Calls the base directly, skipping the override below, so the pieces are spawned once.
        base.DestroyBullet();
    }

    void SpawnClusters()
    {
        // The loop runs ClusterAmount + 1 times: 4 gives five pieces, indices 0 to 4.
        for (int i = 0; i <= ClusterAmount; i++)
        {
            // Pieces are drawn from the pool by the runtime type of the MiniCluster prefab.
            System.Type type = MiniCluster.GetType();
            GameObject piece = ObjectPool.GetPooledObject(type);
            piece.transform.position = transform.position;
            piece.SetActive(true);
            piece.GetComponent<Rigidbody2D>().AddForce(SpitOutDirections(i)*ClusterForce);
            
        }
    }


    /// <summary>
    /// Every direction has y = 1 before normalizing, so all pieces fly upward with a spread. Index
    /// 0 goes almost straight up, and index 3 with x ≈ 1 gives about (0.71, 0.71). Index 7, reached
    /// when ClusterAmount is 7, uses the default range.
    /// </summary>
    Vector2 SpitOutDirections(int index)
    {
        float randomX = 0f;
        switch (index)
        {
            case 0:
                 randomX = Random.Range(-0.1f, 0.1f);
                break;
            case 1:
                randomX = Random.Range(1.6f, 2f);
                break;
            case 2:
                randomX = Random.Range(-2f, -1.6f);
                break;
            case 3:
                randomX = Random.Range(0.9f, 1.1f);
                break;
            case 4:
                randomX = Random.Range(-1.1f, -0.9f);
                break;
            case 5:
                randomX = Random.Range(0.5f, 0.7f);
                break;
            case 6:
                randomX = Random.Range(-0.7f, -0.5f);
                break;
            default:
                randomX = Random.Range(-1f, 1f);
                break;

        }


        Vector2 randomVector = new Vector2(randomX, 1f);
        randomVector.Normalize();
        return randomVector;
    }

    protected override void DestroyBullet()
    {
        // Clusters are spawned on every destroy, including when the lifetime runs out. An enemy
        // hit spawns them itself and skips this.
        SpawnClusters();
        base.DestroyBullet();
    }

}
