/*
 * Serializable float pair holding a lower and upper bound. Create is a static shortcut for the
 * constructor, and the properties read and write the public fields directly.
 */
using UnityEngine;

[System.Serializable]
public class MinMaxRange
{
	public float m_fMinimumValue;
	public float m_fMaximumValue;
	
	public MinMaxRange(float fMin, float fMax)
	{
		m_fMinimumValue = fMin;
		m_fMaximumValue = fMax;
	}
	
	public static MinMaxRange Create(float fMin, float fMax)
	{
		return new MinMaxRange(fMin, fMax);
	}
	
	public float MinValue { get { return m_fMinimumValue; } set { m_fMinimumValue = value; } }
	public float MaxValue { get { return m_fMaximumValue; } set { m_fMaximumValue = value; } }
}
