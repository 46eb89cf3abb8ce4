using UnityEngine;

/// <summary>
/// Stage-clear panel; its buttons call BtnManager.BtnNext/BtnSelect/BtnTitle/BtnRetry.
/// </summary>
public class UI_Clear : MonoBehaviour
{
	public GameObject obj;
}
