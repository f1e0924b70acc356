/*
 * Wakes level objects as a trigger area sweeps over them. The object's tag chooses which
 * behaviour, Animator or Rigidbody2D setup to switch on when it enters the trigger. The startup
 * coroutine reshapes the trigger box twice. The instance is stored in Start, not Awake.
 */
using UnityEngine;
using System.Collections;
public class ShowObject : MonoBehaviour
{
	public static ShowObject instance;
	// Use this for initialization
	void Start ()
	{
		instance=this;
		StartCoroutine(ShowBoxCollider2D());
		
	}
	public IEnumerator ShowBoxCollider2D ()
	{
		// The collider is switched off and back on, so objects already overlapping it get a fresh
		// OnTriggerEnter2D. Its box is then set twice. First it spans x from -6.93 to 10.07
		// (offset 1.57, half-width 8.5). Then it spans about 1.21 to 10.10 (offset 5.65,
		// half-width 4.445). The right edge stays about the same while the left part is dropped.
		yield return new WaitForSeconds(1f);
		GetComponent<BoxCollider2D>().enabled=false;
		yield return new WaitForSeconds(1f);
		GetComponent<BoxCollider2D>().enabled=true;
		GetComponent<BoxCollider2D>().offset=new Vector2(1.57f,-1.5f);
		GetComponent<BoxCollider2D>().size=new Vector2(17f,10f);
		yield return new WaitForSeconds(0.5f);
		GetComponent<BoxCollider2D>().offset=new Vector2(5.65f,-1.5f);
		GetComponent<BoxCollider2D>().size=new Vector2 (8.89f,10f);

	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		switch (collision.gameObject.tag )
		{
			case "saudo":
			collision.GetComponent<BugsEnamy>().enabled=true;
			// The enemy types that fall get a Rigidbody2D added if they lack one, with rotation
			// frozen so they stay upright.
			if(collision.gameObject.GetComponent<Rigidbody2D>()==null)
			{
				collision.gameObject.AddComponent<Rigidbody2D>();

			}
			collision.GetComponent<Rigidbody2D>().freezeRotation=true;			
			break;
			case "snail":
			collision.GetComponent<SnailEnamy>().enabled=true;
			collision.GetComponent<Animator>().enabled=true;
			if(collision.gameObject.GetComponent<Rigidbody2D>()==null)
			{
				collision.gameObject.AddComponent<Rigidbody2D>();
			}
			// Snails fall with double gravity.
			collision.GetComponent<Rigidbody2D>().gravityScale=2;
			collision.GetComponent<Rigidbody2D>().freezeRotation=true;
			break;
			case "frog":
			collision.GetComponent<FlogEnamy>().enabled=true;
			collision.GetComponent<Animator>().enabled=true;
			if(collision.gameObject.GetComponent<Rigidbody2D>()==null)
			{
				collision.gameObject.AddComponent<Rigidbody2D>();
			}
			collision.GetComponent<Rigidbody2D>().freezeRotation=true;
			break;
			case "fish":
			// Fish only have their behaviour enabled: no Animator and no Rigidbody2D setup.
			collision.GetComponent<Fish>().enabled=true;
			break;
			
			case "crab":
			collision.GetComponent<Crab>().enabled=true;
			if(collision.gameObject.GetComponent<Rigidbody2D>()==null)
			{
				collision.gameObject.AddComponent<Rigidbody2D>();
			}
			collision.GetComponent<Rigidbody2D>().freezeRotation=true;
			
			break;
			case "octopus":
			collision.GetComponent<Octopus>().enabled=true;
			if(collision.gameObject.GetComponent<Rigidbody2D>()==null)
			{
				collision.gameObject.AddComponent<Rigidbody2D>();
			}
			collision.GetComponent<Rigidbody2D>().freezeRotation=true;
			// Octopuses fall slowly, at 0.4 gravity.
			collision.GetComponent<Rigidbody2D>().gravityScale=0.4f;
			break;
			case "bird":
			collision.GetComponent<Animator>().enabled=true;
			// Bird-tagged objects may carry a Dragon or a Bird component. Whichever is present is
			// enabled. A Bird also has isdie cleared.
			if(collision.gameObject.GetComponent<Dragon>())
			{
				collision.gameObject.GetComponent<Dragon>().enabled=true;
			}
			if(collision.gameObject.GetComponent<Bird>())
			{
				collision.gameObject.GetComponent<Bird>().enabled =true;
				collision.gameObject.GetComponent<Bird>().isdie=false;
			}
			
			break;
			default:
			break;
		}
		if(collision.gameObject.tag=="coin" ||collision.gameObject.tag=="itemblock")
		{
			// A component's name is its GameObject's name. So every coin or item block except the
			// one named itemblocktanghinh has its Animator stopped, but only when it has an
			// ItemBlock whose haveitem is false.
			if(collision.gameObject.GetComponent<Animator>().name!="itemblocktanghinh")
			{
				if(collision.GetComponent<ItemBlock>())
				{
					if(collision.GetComponent<ItemBlock>().haveitem)
					{}
					else
					{
						collision.GetComponent<Animator>().enabled=false;
					}
					
				}
			}
			
			
		}
		switch (collision.gameObject.tag)
		{
		case "cactus":
			
			// For cactus, the collider sits on a child, so the Cactus behaviour is enabled on the
			// parent.
			collision.gameObject.transform.parent.gameObject.GetComponent<Cactus>().enabled=true;	
			collision.gameObject.GetComponent<Animator>().enabled=true;
			break;
		case "ptatformledown":
			if(collision.gameObject.GetComponent<ScrollbarObject>())
			{
				collision.gameObject.GetComponent<ScrollbarObject>().enabled=true;
			}
			break;
		case "ptatformledownup":
			if(collision.gameObject.GetComponent<Updown>())
			{
				collision.gameObject.GetComponent<Updown>().enabled=true;
			}
			break;
		case "ptatformleftright":
			collision.gameObject.GetComponent<ScrollbarObject>().enabled=true;
			break;
		case "chong":
			if(collision.gameObject.GetComponent<CastleFireball>())
			{
				collision.gameObject.GetComponent<CastleFireball>().enabled=true;
				// Enabling the fireball also starts its particle effect.
				collision.gameObject.GetComponent<CastleFireball>().ShowParticle();
			}
			break;
		case "cannon":
			if(collision.gameObject.GetComponent<Cannon>())
			{
				collision.gameObject.GetComponent<Cannon>().enabled=true;
			}
			break;
			
		}
		

	}
	void OnTriggerExit2D(Collider2D collision)
	{
		switch (collision.gameObject.tag )
		{
			
		}
		
		
	}
} 
