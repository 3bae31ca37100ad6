/// <summary>
/// Pooled hit effect; it switches itself off when its LifeTime runs out.
/// </summary>
public class BoomerangHit : Explosion 
{
}
