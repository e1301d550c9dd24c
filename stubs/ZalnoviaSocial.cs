// Stand-in for the social platform: it logs and records each achievement report.
using System.Collections.Generic;
using UnityEngine;

public class ZalnoviaSocial : ZalnoviaSingleton<ZalnoviaSocial>
{
	public List<string> m_reports = new List<string>();

	public void ReportAchievement(string id, float percent)
	{
		Debug.Log("[ZalnoviaSocial] - Achievement " + id + " " + percent + "%");
		m_reports.Add(id);
	}
}
