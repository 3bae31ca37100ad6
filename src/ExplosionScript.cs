/*
 * Pooled explosion that shows a random BoomEffects sprite on BoomText each time it is enabled. The
 * upper bound of Range is exclusive, so every index is valid.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExplosionScript : Explosion 
{
	public SpriteRenderer BoomText;
	public Sprite[] BoomEffects;

	protected override void OnEnable()
	{
		base.OnEnable();
		if (BoomEffects.Length > 0)
		{
			BoomText.sprite = BoomEffects[UnityEngine.Random.Range(0,BoomEffects.Length)];
		}
	}
	protected override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();

	}
}
