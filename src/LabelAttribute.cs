/*
 * Marker attribute with no data, for a custom property drawer.
 */
using UnityEngine;

public class LabelAttribute : PropertyAttribute
{
	public LabelAttribute() : base() {}
}
