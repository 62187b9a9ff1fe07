using UnityEngine;

/// <summary>
/// Values are fixed by number, not by order: au is 5 and none is 4.
/// </summary>
public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, au = 5, none = 4 }; // an enum, to capture the values a bit more readable / typesafe
