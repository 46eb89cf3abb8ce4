/*
 * Holds a list of character objects set in the inspector; no behavior.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICharacters : MonoBehaviour
{
    public List<GameObject> charas;
}
