using UnityEngine;

public class MinMaxAttribute : PropertyAttribute
{
	// Don't modify these params unless you know what you are doing. These are set by the attribute.
	private int m_nMinimum;
	private int m_nMaximum;
	
	// Modify the following at your own behest.
	[Range(0, int.MaxValue)]
	private int m_nDecimalPoints;
	
	public MinMaxAttribute(float fMin = 0, float fMax = 0, int nDecimalPoints = 0) 
	{
		// Fractional bounds are truncated toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		m_nMinimum = (int)fMin;
		m_nMaximum = (int)fMax;
		m_nDecimalPoints = nDecimalPoints;
	}
	
	public int Min
	{
		get { return m_nMinimum; }
	}
	
	public int Max
	{
		get { return m_nMaximum; }
	}
	
	public int DecimalPoints
	{
		get { return m_nDecimalPoints; }
	}
}
