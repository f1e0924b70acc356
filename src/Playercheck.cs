/*
 * Runs per-frame checks around the player. Static flags set elsewhere drive two timed routines:
 * CheckJump ends the jump window once the player falls, and UpBlock bumps a block up and back
 * down. Each frame it also sets Checkhaveenamy from two line casts. It keeps a pool of five
 * jump-smoke objects and restores two sprites' start positions after an ad.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class Playercheck : MonoBehaviour

{ public GameObject ax;
	public static Playercheck instance;
	public GameObject showsmokejump;
	public GameObject sprite1,sprite2;
	private Vector2 lasttransformsprite1,lasttransformsprite2;
	private List<GameObject> smoke=new List<GameObject>();
	private int smokeposition;
	public bool Checkhaveenamy;
	public Transform checkenamy,checkenamy1, Checkhavetile;
	public static bool checkjump;
	private float timecheckjump;
	public GameObject block;
	public static bool checkupblock;
	public float checktdmin,checktdmax,speed;
	// Use this for initialization
	
	void Awake()
	{
		instance=this;
	

	}
	public void BackMainTransformOnClicADS()
	{
		// Puts both sprites back to the local positions captured in Start.
		sprite1.transform.localPosition=lasttransformsprite1;
		sprite2.transform.localPosition=lasttransformsprite2;
	}

	void Start () 
	
	{
		lasttransformsprite1=sprite1.transform.localPosition;
		lasttransformsprite2=sprite2.transform.localPosition;
		checkjump=false;
		checkupblock=false;
		smokeposition=0;
		for(int i=0;i<5;i++)
		{
			smoke.Add(Instantiate(showsmokejump) as GameObject);
		}
		
	}
	public void GetSmoke(Transform trf)
	{
		// Round-robin pool: with five objects, after slot 4 is used the index wraps to 0, reusing
		// the oldest smoke. The smoke is placed 0.4 below trf, at this object's z.
		smoke[smokeposition].SetActive(true);
		smoke[smokeposition].transform.position=new Vector3 (trf.transform.position.x,trf.transform.position.y-0.4f,transform.position.z);
		smokeposition++;
		if(smokeposition==smoke.Count)
		{
			smokeposition=0;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(checkjump==true)
		{	
			CheckJump();
		}
		if(checkupblock==true)
		{
			UpBlock();
		}
		// The mask 1<<layer selects only that one layer. If the enemy cast hits nothing, the flag
		// is reused for a cast toward Checkhavetile on the "tile" layer.
		Checkhaveenamy=Physics2D.Linecast(checkenamy1.transform.position, checkenamy.position,1<<LayerMask.NameToLayer("enamy"));
		if(Checkhaveenamy==false)
		{
			Checkhaveenamy=Physics2D.Linecast(transform.position,Checkhavetile.transform.position,1<<LayerMask.NameToLayer("tile"));
		}
	}
	public void CheckJump()
	{
		timecheckjump+=Time.deltaTime;
		// For the first 0.2 s nothing is judged, so the jump can start rising. After that, falling
		// faster than 0.5 down, or jumping already disallowed, ends the check and resets the
		// timer.
		if(timecheckjump>=0.2f)
		{
			if(PlayerMoving.instance.rb2d.velocity.y<-0.5f)
			{
				checkjump=false;
				PlayerMoving.instance._alowjump=false;
				if(PlayerMoving.instance.rb2d.velocity.y<-1f)
				{
				}
				timecheckjump=0;
			}
			if(PlayerMoving.instance._alowjump==false)
			{
				timecheckjump=0f;
				checkjump=false;
				PlayerMoving.instance._alowjump=false;
			}
		}


	}
	/// <summary>
	/// The caller must set checktdmin, checktdmax and a positive speed before raising checkupblock,
	/// because reaching the bottom zeroes both bounds.
	/// </summary>
	public void UpBlock()
	{
		block.transform.Translate(0,speed*Time.deltaTime,0);	
		if(block.transform.position.y>=checktdmax)
		{
			// Taking the absolute value and then negating it makes speed downward, whatever its
			// sign was before.
			speed=Mathf.Abs(speed);
			speed=-speed;
		}
		if(block.transform.position.y<=checktdmin)
		{

			if(block.gameObject.tag=="itemnam")
			{
				// The item appears 0.25 above the block's resting position.
				ItemManager.Instance.Getitemnam(new Vector3 (block.transform.position.x, block.transform.position.y+0.25f,block.transform.position.z));
			}
			
			if(block.gameObject.tag=="getneverdie")
			{
				ItemManager.Instance.GetitemNeverdie(new Vector3 (block.transform.position.x, block.transform.position.y+0.25f,block.transform.position.z));
			}
			

			block.transform.position=new Vector3(block.transform.position.x,checktdmin,block.transform.position.z);
			PlayerMoving.instance.alowblok=true;
			PlayerMoving.instance.killenamy.SetActive(false);
			// Speed is made positive again, ready for the next upward bump.
			speed=Mathf.Abs(speed);
			checktdmin=0;
			checktdmax=0;
			checkupblock=false;
		}
	}
}
