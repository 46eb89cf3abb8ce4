using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one sprite of the list on this object's SpriteRenderer.
/// </summary>
public class SpriteController : MonoBehaviour
{
	public List<Sprite> sprite;

	public void ChangeNum(int num)
	{
		GetComponent<SpriteRenderer>().sprite = sprite[num];
	}
}
