/*
 * Categories of counted data, with fixed integer values 0 to 3.
 */
using UnityEngine;

public enum DataType
{
	//ログイン
	日別ログインカウント = 0,
	//ステージ
	ステージ別クリアカウント = 1,
	ステージ別プレイカウント=2,
	武器所持ユーザーカウント = 3,
}
