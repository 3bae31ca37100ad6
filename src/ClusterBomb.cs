/*
 * A bomb that, when destroyed by an enemy hit or by its lifetime running out, deals area damage
 * through a pooled Painsplosion and scatters sub-bullets. At Start it registers both sub-bullet
 * prefabs with the pool. IsSuperAwesome selects which of the two types every spawned piece uses.
 * Each piece is given this bomb's pool after it is activated.
 */
using UnityEngine;

public class ClusterBomb : Bullet {

    [Range(3, 7)]
    public int ClusterAmount = 4;
    public float ClusterForce = 500f;
    public bool IsSuperAwesome = true;

    public Cluster SuperAwesomeCluster;
    public ClusterMini MiniCluster;

    private void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
        base.Start();
        // Integer division: ClusterAmount 4 gives 1 and 3 pool entries, 7 gives 1 and 3, and 3
        // gives 0 and 0.
        ObjectPool.InsertPool(SuperAwesomeCluster, ClusterAmount/4);
        ObjectPool.InsertPool(MiniCluster, ClusterAmount/4 * 3);
    }

    // Update is called once per frame
    void Update () {
        base.Update();
    }

    protected override void CreateSubBullets(ObjectPooler objPooler)
    {
        base.CreateSubBullets(objPooler);
    }

    protected override void HitEnemy(Collision2D c)
    {
        // Any enemy body hit goes straight to destruction, so the base debuff is not applied.
        DestroyBullet();
    }

    void SpawnClusters()
    {
        // Runs ClusterAmount + 1 times, and every piece is of the same type.
        for (int i = 0; i <= ClusterAmount; i++)
        {
            System.Type type = IsSuperAwesome ? SuperAwesomeCluster.GetType() : MiniCluster.GetType();
            GameObject piece = ObjectPool.GetPooledObject(type);
            piece.transform.position = transform.position;
            piece.SetActive(true); 
            // The pool is assigned after SetActive, so the piece's OnEnable runs before this
            // assignment.
            piece.GetComponent<Bullet>().ObjectPool = ObjectPool;
            piece.GetComponent<Rigidbody2D>().AddForce(SpitOutDirections(i) * ClusterForce);

        }
    }


    /// <summary>
    /// Indices 0 to 3 aim into the four diagonal quadrants, e.g. index 0 with (≈1, ≈1) gives about
    /// (0.71, 0.71). From index 4 on, y stays 0, so those pieces move horizontally, and index 7
    /// uses the default range.
    /// </summary>
    Vector2 SpitOutDirections(int index)
    {
        float randomX;
        float randomY = 0f;
        switch (index)
        {
            case 0:
                randomX = Random.Range(0.8f, 1.2f);
                randomY = Random.Range(0.8f, 1.2f);
                break;
            case 1:
                randomX = Random.Range(0.8f, 1.2f);
                randomY = Random.Range(-0.8f, -1.2f);
                break;
            case 2:
                randomX = Random.Range(-0.8f, -1.2f);
                randomY = Random.Range(-0.8f, -1.2f);
                break;
            case 3:
                randomX = Random.Range(-0.8f, -1.2f);
                randomY = Random.Range(0.8f, 1.2f);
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


        Vector2 randomVector = new Vector2(randomX, randomY);
        randomVector.Normalize();
        return randomVector;
    }

    protected override void DestroyBullet()
    {
        // The explosion takes the last computed FinalDamage, then the pieces spawn, then the base
        // poof plays and the bomb is deactivated.
        GameObject boom = ObjPool.GetPooledObject(typeof(Painsplosion));
        boom.GetComponent<Painsplosion>().Damage = FinalDamage;
        boom.transform.position = transform.position;
        boom.SetActive(true);
        SpawnClusters();
        base.DestroyBullet();
    }
}
