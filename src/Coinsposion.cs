/*
 * Reuses Explosion's timed self-deactivation without adding any behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coinsposion : Explosion 
{

}
