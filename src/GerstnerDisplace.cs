/*
 * Declares GerstnerDisplace as a memberless Displace that runs in edit mode and requires
 * WaterBase.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class GerstnerDisplace : Displace {}
