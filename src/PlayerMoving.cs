using UnityEngine;

/// <summary>
/// The player's body and the flags Playercheck sets on it.
/// </summary>
public class PlayerMoving : MonoBehaviour
{
	public static PlayerMoving instance;
	public Rigidbody2D rb2d;
	public bool _alowjump,alowblok;
	public GameObject killenamy;
	void Awake()
	{
		instance=this;
		rb2d=GetComponent<Rigidbody2D>();
	}
	/// <summary>
	/// Revives the player after the rewarded ad: active again, at rest, allowed to jump.
	/// </summary>
	public void PlayOnWatchADS()
	{
		gameObject.SetActive(true);
		rb2d.velocity=new Vector2(0,0);
		_alowjump=true;
	}
}
