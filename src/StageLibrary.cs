/*
 * Holds the stage list Game fills in order; Stages returns that same list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageLibrary : MonoBehaviour
{
	public List<StageInfo> m_stages = new List<StageInfo>();

	public List<StageInfo> Stages
	{
		get { return m_stages; }
	}
}
