/*
 * Adds nothing and reuses SwitchButState's flag and sprite swapping under another component name.
 */
using UnityEngine.UI;
using UnityEngine;

public class ToggleState : SwitchButState { }
