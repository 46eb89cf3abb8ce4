/*
 * Implementers respond to a tap through their single TapEvent method.
 */
using UnityEngine;

public interface IGimmicObj
{
    void TapEvent();
}
