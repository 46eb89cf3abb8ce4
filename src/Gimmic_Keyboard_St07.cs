/*
 * Keyboard gimmick with two answer sets. TextCheck tests the trimmed input against answer_textA
 * and then answer_textB, firing clearA or clearB on the first exact match. If nothing matches, it
 * fires faild and puts init_text back on the label.
 */
using UnityEngine;



using UnityEngine.Events;

public class Gimmic_Keyboard_St07 : MonoBehaviour {

	public UILabel input_label;

	private string input_text;

	public string init_text;

	public string[] answer_textA;
	public string[] answer_textB;

	[SerializeField]
	private UnityEvent clearA;
	[SerializeField]
	private UnityEvent clearB;

	[SerializeField]
	private UnityEvent faild;

	/// <summary>
	/// 入力エリアの初期化
	/// </summary>
	public void InitInput() {

		// Only the label is cleared here; input_text keeps its last value until TextInput is
		// called again.
		input_label.text = string.Empty;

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

		for (int i = 0; i < this.answer_textA.Length; ++i) {

			//正解の場合Ａ
			if (input_text == answer_textA[i] && clearA != null) {

				clearA.Invoke();

				return;

			}

		}
		// This loop runs only when no A answer matched, so text listed in both arrays triggers
		// clearA.
		for (int i = 0; i < this.answer_textB.Length; ++i) {
			//正解の場合Ｂ
			if (input_text == answer_textB[i] && clearB != null) {

				clearB.Invoke();

				return;

			}
		}

		//不正解の場合
		if (faild != null) {

			faild.Invoke();

			input_label.text = init_text;

		}

	}
}
