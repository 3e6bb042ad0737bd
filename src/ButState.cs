/*
 * Adds no behaviour of its own and inherits SwitchButState's sprite-swapping IsClick property
 * unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButState : SwitchButState { }
