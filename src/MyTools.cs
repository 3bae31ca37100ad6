using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class MyTools
{
	/// <summary>
	/// Searches the children of parent at any depth, inactive ones too; null when none has the name.
	/// </summary>
	public static GameObject FindChildObject(GameObject parent, string childName)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.name == childName)
				return child.gameObject;
			GameObject found = FindChildObject(child.gameObject, childName);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// True with the given chance in percent: 0 never, 100 always.
	/// </summary>
	public static bool GetChance(int percent)
	{
		return Random.Range(0, 100) < percent;
	}

	/// <summary>
	/// Sets the animator's int parameter, which its state machine follows.
	/// </summary>
	public static void ChangeState(Animator animator, string parameter, int value)
	{
		animator.SetInteger(parameter, value);
	}

	/// <summary>
	/// The position on a screen-sized canvas, from its centre, of a world position seen by the main
	/// camera.
	/// </summary>
	public static Vector2 ConvertToUISpace(Vector3 worldPosition)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(worldPosition);
		return new Vector2(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f);
	}

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// Fades the sprites of the object and its children, leaving its UI graphics as they are.
	/// </summary>
	public static void FadeOnlySprites(this GameObject gameObject, float alpha, float time)
	{
		foreach (SpriteRenderer sprite in gameObject.GetComponentsInChildren<SpriteRenderer>(true))
		{
			iTween.FadeTo(sprite.gameObject, alpha, time);
		}
	}
}
