using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vehicles on sale. Each one's unlocked flag is kept with ZalnoviaPlayerPrefs.
/// </summary>
public class Dealer : MonoBehaviour
{
	public class Item
	{
		public int m_id;
		public string m_name;

		public Item(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public bool IsUnlocked
		{
			get { return ZalnoviaPlayerPrefs.GetInt(m_name + "Unlocked", 0, true) == 1; }
			set { ZalnoviaPlayerPrefs.SetInt(m_name + "Unlocked", value ? 1 : 0, true); }
		}
	}

	public List<Item> m_items = new List<Item>();

	public List<Item> Items
	{
		get { return m_items; }
	}

	/// <summary>
	/// Null when no item has the id.
	/// </summary>
	public Item GetItemById(int id)
	{
		return m_items.Find(item => item.m_id == id);
	}
}
