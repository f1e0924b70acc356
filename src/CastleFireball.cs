using UnityEngine;

/// <summary>
/// Castle fireball hazard; ShowObject wakes it and shows its particles.
/// </summary>
public class CastleFireball : MonoBehaviour
{
	public GameObject particle;
	public void ShowParticle()
	{
		particle.SetActive(true);
	}
}
