/*
 * Ad format codes with explicit values; none is defined for 4 or 6.
 */
using UnityEngine;

public enum FiveAdFormat
{
    INTERSTITIAL_LANDSCAPE = 1,
    INTERSTITIAL_PORTRAIT = 2,
    IN_FEED = 3,
    W320_H180 = 5,
    CUSTOM_LAYOUT = 7,
}
