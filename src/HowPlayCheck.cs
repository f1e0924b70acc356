using UnityEngine;

/// <summary>
/// Tutorial trigger: its GameObject name selects the panel, and it destroys itself on the first
/// Player contact.
/// </summary>
public class HowPlayCheck : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.CompareTag("Player"))
		{	
			HowPlay.instance.StartCoroutine(HowPlay.instance.DelayHowPlay(gameObject.name));
			Destroy(gameObject);
		}
	}
}
