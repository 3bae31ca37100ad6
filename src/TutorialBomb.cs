/*
 * Draggable tutorial bomb: pressing it raises OnBoomTutorial, dragging moves it under the cursor,
 * and releasing it spawns the Boom prefab at its spot, destroys itself and raises
 * OnBoomTutorialReleased.
 */
using UnityEngine;

public class TutorialBomb : MonoBehaviour
{
    public GameObject Boom;
    public static event EventHub.SimpleTransmitter OnBoomTutorial;
    public static event EventHub.SimpleTransmitter OnBoomTutorialReleased;

    void Start()
    {

    }

    void Awake()
    {
        // Clears both static events, so any handlers added before this Awake are dropped.
        OnBoomTutorial = null;
        OnBoomTutorialReleased = null;
    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        if (OnBoomTutorial != null)
            OnBoomTutorial();
    }

    void OnMouseDrag()
    {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0f, 0f, 10f);
    }

    void OnMouseUp()
    {
        var boom = Instantiate(Boom, transform.position, Quaternion.identity) as GameObject;
        Destroy(gameObject);

        if (OnBoomTutorialReleased != null)
            OnBoomTutorialReleased();

    }

}
