/*
 * Implementers redraw a mask cutout from a float range and expose Range.
 */
using UnityEngine;

// ※ フェードを行うクラスに継承。

public interface IFade
{
    void UpdateMaskCutout(float range);
    float Range { get; }
}
