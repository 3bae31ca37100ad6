using UnityEngine;

/// <summary>
/// All trigger handling here is empty, so this component has no effect.
/// </summary>
public class BulletCleanUpScript : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {}

    // Update is called once per frame
    private void Update()
    {}

    private void OnTriggerEnter2D(Collider2D coll)
    {}
}
