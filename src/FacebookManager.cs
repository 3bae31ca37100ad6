/*
 * Declares a component with no members, importing the Facebook SDK and MiniJSON namespaces.
 */
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;

public class FacebookManager : MonoBehaviour 
{
    
    
    
}
