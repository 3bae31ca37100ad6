// Stand-in for Unity UI Extensions' HorizontalScrollSnap: a strip of screens, of which one shows.
using UnityEngine;

public class HorizontalScrollSnap : MonoBehaviour
{
    int _currentScreen;

    public int CurrentScreen() { return _currentScreen; }
}
