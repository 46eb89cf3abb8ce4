/*
 * Checks typed text against the accepted answers. TextInput stores the latest text with trailing
 * newlines and half- and full-width spaces trimmed. TextCheck fires clear on the first exact match
 * in answer_text; otherwise it fires faild and empties the label, the stored text and the input
 * field.
 */
using UnityEngine;



using UnityEngine.Events;

public class Gimmic_Keyboard : MonoBehaviour {

	public UILabel input_label;

	private string input_text;

	public string init_text;

	public string[] answer_text;

	[SerializeField]
	private UnityEvent clear;

	[SerializeField]
	private UnityEvent faild;

	public UIInput input;// 入力エリア

	/// <summary>
	/// 入力エリアの初期化
	/// </summary>
	public void InitInput() {

		input_label.text = string.Empty;

		input_text = string.Empty;

		input.value = string.Empty;

	}

	/// <summary>
	/// 入力エリアにテキストが入った時に呼び出される処理
	/// </summary>
	/// <param name="text">入力テキスト</param>
	public void TextInput(string text) {

		if (text != null) {

			input_text = text.TrimEnd('\n', ' ', '　');

		}
	}

	/// <summary>
	/// 入力解答</summary>
	public void TextCheck() {

		if (input_text != null) {

			input_text = input_text.TrimEnd('\n', ' ', '　');

		}

		// Comparison is exact and case-sensitive. A match only counts while clear is set;
		// otherwise the loop falls through to the failure branch.
		for (int i = 0; i < this.answer_text.Length; ++i) {

			//正解の場合
			if (input_text == answer_text[i] && clear != null) {

				clear.Invoke();

				return;

			}
		}

		//不正解の場合
		if (faild != null) {

			faild.Invoke();

			input_label.text = init_text;

			input_label.text = string.Empty;

			input_text = string.Empty;

			input.value = string.Empty;

		}

	}
}
