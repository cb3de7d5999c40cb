/*
 * Watches the player's FPSRigidBodyWalker every frame and shows the prompt text while the player
 * is airborne with a fallingDistance of at least 15. Pressing Space then zeroes fall damage and
 * raises Rigidbody drag to 3. On landing, drag returns to 0 at once, and the kurzwarten coroutine
 * restores the saved multiplier and clears fallingDistance one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Fallschirm : MonoBehaviour {
	
	public Transform player;
	float fallValue_temp;
	FPSRigidBodyWalker comp;
	bool fallschirmOffen;
	public Text text;

	void Start()
	{
		comp=player.GetComponent<FPSRigidBodyWalker>();
	}

	void Update ()
	{
		Debug.Log(comp.fallingDistance);

		if(!comp.grounded && comp.fallingDistance>=15f && fallschirmOffen==false)
		{
			text.enabled=true;
			if(Input.GetKeyDown(KeyCode.Space))
			{
				text.enabled=false;
				// The original multiplier is kept here so that kurzwarten can put it back after
				// landing.
				fallValue_temp=comp.fallDamageMultiplier;
				comp.fallDamageMultiplier=0f;
				player.GetComponent<Rigidbody>().drag=3;
				fallschirmOffen=true;
			}
		}
		else if(comp.grounded && fallschirmOffen==true)
		{
			text.enabled=false;
			StartCoroutine(kurzwarten());
			player.GetComponent<Rigidbody>().drag=0;
			fallschirmOffen=false;
		}

		if(comp.grounded)
		{
			text.enabled=false;
		}

	}

	IEnumerator kurzwarten()
	{
		yield return new WaitForSeconds(1);
		comp.fallDamageMultiplier=fallValue_temp;
		comp.fallingDistance=0;
	}







}
