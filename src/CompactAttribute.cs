/*
 * Marks a field for a custom inspector drawer, carrying an x/y offset.
 */
using UnityEngine;

public class CompactAttribute : PropertyAttribute
{
	Vector2 m_vOffset = Vector2.zero;
	
	public CompactAttribute(float xOffset = 0, float yOffset = 0)
	{
		m_vOffset.x = xOffset;
		m_vOffset.y = yOffset;
	}
	
	public Vector2 Offset { get { return m_vOffset; } }
}
