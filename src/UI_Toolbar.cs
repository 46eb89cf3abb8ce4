using UnityEngine;

/// <summary>
/// Toolbars: top (location name), bottom (text frame), action, and the move arrows.
/// </summary>
public class UI_Toolbar : MonoBehaviour
{
	[System.Serializable]
	public class TopBar
	{
		public GameObject obj;
		public UILabel location_label;
	}

	[System.Serializable]
	public class BottomBar
	{
		public GameObject obj;
		public GameObject text_frame;
	}

	[System.Serializable]
	public class ActionBar
	{
		public GameObject obj;
	}

	[System.Serializable]
	public class MoveBar
	{
		public GameObject obj;
		public GameObject left;
		public GameObject right;
		public GameObject center;
	}

	public TopBar top = new TopBar();
	public BottomBar bottom = new BottomBar();
	public ActionBar action = new ActionBar();
	public MoveBar move = new MoveBar();

	public void Init()
	{
		bottom.text_frame.SetActive(false);
	}

	public void ChangeLocationLabel(string name)
	{
		top.location_label.text = name;
	}

	/// <summary>
	/// Shows only the arrows GameManager.LocationMove can take from this screen.
	/// </summary>
	public void ChangeBtnMove(int screen)
	{
		move.left.SetActive((screen >= 1 && screen <= 5) || screen == 8);
		move.right.SetActive((screen >= 0 && screen <= 4) || screen == 7);
		move.center.SetActive(screen >= 0 && screen <= 7);
	}
}
