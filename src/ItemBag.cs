/*
 * Each call to OnBag toggles the item bag: opening plays the item tweens forward, and closing
 * plays them in reverse. The bag icon's collider is off during each toggle and comes back 0.1
 * seconds later, so a tap in between is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBag : MonoBehaviour 
{
	public GameObject bagbase;
	public UI2DSprite bagicon;

	public BoxCollider2D bagiconcol;

	public List<TweenPosition> items = new List<TweenPosition>();

	bool bagopen = false;

	public void OnBag()
	{
		Debug.Log ("w");
		bagopen = !bagopen;

		bagiconcol.enabled = false;

		if (bagopen)
		{
			bagicon.enabled = false;

			bagbase.SetActive (true);

			for (int i = 0; i < items.Count; i++)
			{
				items [i].PlayForward ();
			}

			StartCoroutine (IBagMoveAfter ());
		} 
		else 
		{
			bagicon.enabled = true;

			for (int i = 0; i < items.Count; i++)
			{
				items [i].PlayReverse ();
			}

			StartCoroutine (IItemReverse ());
		}
	}

	IEnumerator IBagMoveAfter()
	{
		yield return new WaitForSeconds (0.1f);
		bagiconcol.enabled = true;
	}

	IEnumerator IItemReverse()
	{
		yield return new WaitForSeconds (0.1f);
		// The base is deactivated only after the wait, which lets the reverse tweens play first.
		bagbase.SetActive (false);
		bagiconcol.enabled = true;
	}
}
