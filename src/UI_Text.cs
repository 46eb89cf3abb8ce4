using UnityEngine;

/// <summary>
/// The dialogue line shown in the bottom text frame.
/// </summary>
public class UI_Text : MonoBehaviour
{
	public UILabel label;
	// 会話の最後の行を表示済みか
	public bool text_completed;
	public string text_gimmic = string.Empty;
}
