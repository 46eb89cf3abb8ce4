/*
 * Toggles three independent shelf doors: top, left and right. Each tap shows or hides that door's
 * open-state object and plays the drawer sound, and LoftShelfInit closes all three.
 */
using UnityEngine;

public class LoftShelf : MonoBehaviour
{
	public GameObject shelftopopen;
	public GameObject shelfleftopen;
	public GameObject shelfrightopen;

	/// <summary>
	/// Each flag mirrors whether the matching open object is shown, so one tap flips both together
	/// and the next tap reverses them.
	/// </summary>
	private bool istop;
	private bool isleft;
	private bool isright;

	/// <summary>
	/// 棚初期化
	/// </summary>
	public void LoftShelfInit()
	{
		// The flags are reset along with the objects, so the first tap after init always opens a
		// shelf.
		istop = false;
		shelftopopen.SetActive(false);

		isleft = false;
		shelfleftopen.SetActive(false);

		isright = false;
		shelfrightopen.SetActive(false);
	}

	/// <summary>
	/// 上棚開閉
	/// </summary>
	public void OnTopShelf()
	{
		if(!istop)
		{
			AudioController.Play("drawer");
			istop = true;
			shelftopopen.SetActive(true);
		}
		else
		{
			AudioController.Play("drawer");
			istop = false;
			shelftopopen.SetActive(false);
		}
	}

	/// <summary>
	/// 左棚開閉
	/// </summary>
	public void OnLeftShelf()
	{
		if (!isleft)
		{
			AudioController.Play("drawer");
			isleft = true;
			shelfleftopen.SetActive(true);
		}
		else
		{
			AudioController.Play("drawer");
			isleft = false;
			shelfleftopen.SetActive(false);
		}
	}

	/// <summary>
	/// 右棚開閉
	/// </summary>
	public void OnRightShelf()
	{
		if (!isright)
		{
			AudioController.Play("drawer");
			isright = true;
			shelfrightopen.SetActive(true);
		}
		else
		{
			AudioController.Play("drawer");
			isright = false;
			shelfrightopen.SetActive(false);
		}
	}
}
