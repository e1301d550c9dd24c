/// <summary>
/// Pairs a stage name with its distance, given at construction.
/// </summary>
public class StageInfo
{
	public string m_name;
	public int m_distance;

	public StageInfo(string name, int distance)
	{
		m_name = name;
		m_distance = distance;
	}
}
