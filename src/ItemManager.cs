/*
 * Keeps an inventory of slots built from item_box, each with an item sprite, a selection marker, a
 * collider and a box_state entry holding the item name or "none". InitItem must run first because
 * it creates the parallel lists that the other methods index. Items fill the first empty slot, and
 * removing one leaves a gap. ChangeItemState sets item_state to name plus "_use", name plus "_up"
 * or empty, and highlights at most one slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour {

	public ItemSetting item_setting;

	public List<UISprite> item_sprite { get; set; }
	public string item_state;
	private List<GameObject> item_select { get; set; }
	public List<GameObject> item_box = new List<GameObject>();
	public List<string> box_state { get; set; }

	/// <summary>
	/// Slot chosen by the last ChangeItemState, or -1 when none is selected.
	/// </summary>
	private int pre_item_state = -1;

	/// <summary>
	/// Each box needs children named Item and ItemSelect and a Collider2D; slots start empty,
	/// hidden and untappable.
	/// </summary>
	public void InitItem() {
		item_sprite = new List<UISprite> ();
		item_select = new List<GameObject> ();
		box_state = new List<string> ();
		for (int i = 0; i < item_box.Count; i++) {
			UISprite itemSprite = item_box[i].transform.Find ("Item").GetComponent<UISprite>();
			GameObject itemSelect = item_box[i].transform.Find ("ItemSelect").gameObject;
			item_sprite.Add (itemSprite);
			item_select.Add (itemSelect);
			box_state.Add ("none");
			item_sprite [i].enabled = false;
			item_select [i].SetActive (false);
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

	/// <summary>
	/// A slot counts as free when its sprite is disabled, and item_name also serves as the sprite
	/// name. When every slot is full it only logs.
	/// </summary>
	public void ItemEnable(string item_name, bool use = true) {
		for (int i = 0; i < item_sprite.Count; i++) {
			if (!item_sprite [i].enabled) {
				box_state[i] = item_name;
				item_sprite [i].spriteName = item_name;
				item_sprite [i].enabled = true;
				item_box[i].GetComponent<Collider2D>().enabled = true;
				if(use)
					ChangeItemState(i, "use");
				return;
			}
		}

		Debug.Log ("その番号のアイテムはデータに存在しません");
	}

	/// <summary>
	/// Clears the selection while box_state still holds the name, then empties only the first
	/// matching slot without shifting the others.
	/// </summary>
	public void ItemDisable(string item_name) {		
		for (int i = 0; i < box_state.Count; i++) {
			if (box_state [i] == item_name) {
				ChangeItemState (i, "none");
				box_state [i] = "none";
				item_sprite [i].enabled = false;
				item_box [i].GetComponent<Collider2D> ().enabled = false;
				return;
			}
		}

		Debug.Log ("その番号のアイテムはボックスに存在しません");
	}

	/// <summary>
	/// box_num must be a valid index even for "none", because box_state[box_num] is logged first.
	/// With no state given, repeated taps on a slot holding key give key_use, then key_up, then
	/// empty, then key_use again.
	/// </summary>
	public void ChangeItemState(int box_num, string state = "") {
		Debug.Log (box_state [box_num]);
		for (int i = 0; i < item_select.Count; i++) {
			item_select [i].SetActive (false);
		}

		if (state == "none") {
			item_state = string.Empty;
			pre_item_state = -1;
		} else if (state == "use") {
			item_state = box_state [box_num] + "_use";
			item_select [box_num].SetActive (true);
			pre_item_state = box_num;
		} else if (state == "up") {
			item_state = box_state [box_num] + "_up";
			item_select [box_num].SetActive (true);
			pre_item_state = box_num;
		} else {
			if (pre_item_state != box_num) {
				item_state = box_state [box_num] + "_use";
				item_select [box_num].SetActive (true);
				pre_item_state = box_num;
			} else {
				if (pre_item_state == box_num && item_state == box_state [box_num] + "_up") {
					item_state = string.Empty;
					pre_item_state = -1;
				} else if (pre_item_state == box_num) {
					item_state = box_state [box_num] + "_up";
					item_select [box_num].SetActive (true);
					pre_item_state = box_num;
				}
			}
		}
	}

	/// <summary>
	/// Empties every slot and the selection; the lists must already exist from InitItem.
	/// </summary>
	public void ItemAllReset() {
		item_state = string.Empty;
		pre_item_state = -1;
		for (int i = 0; i < item_select.Count; i++) {
			item_select [i].SetActive (false);
		}
		for (int i = 0; i < box_state.Count; i++) {
			box_state [i] = "none";
			item_sprite [i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

}
