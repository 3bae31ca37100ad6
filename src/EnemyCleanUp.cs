using UnityEngine;

public class EnemyCleanUp : MonoBehaviour
{

    // Use this for initialization
    private void Start ()
    {}
	
	// Update is called once per frame
	private void Update ()
    {}

    /// <summary>
    /// Only objects tagged "Enemy" are removed. SendMessage needs a Deactivate receiver on the
    /// object.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag != "Enemy")
        {
            return;
        }
        coll.gameObject.SendMessage("Deactivate");
    }
}
