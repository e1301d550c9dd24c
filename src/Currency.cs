using UnityEngine;

/// <summary>
/// Balances by currency type, kept with ZalnoviaPlayerPrefs under the type's name.
/// </summary>
public class Currency : MonoBehaviour
{
	public class Amount
	{
		public readonly string m_type;
		readonly int m_quantity;

		public Amount(string type, int quantity)
		{
			m_type = type;
			m_quantity = quantity;
		}

		public int Quantity
		{
			get { return m_quantity; }
		}
	}

	public int GetBalance(string type)
	{
		return ZalnoviaPlayerPrefs.GetInt(type, 0, true);
	}

	public bool CanAfford(Amount amount)
	{
		return GetBalance(amount.m_type) >= amount.Quantity;
	}

	public void RemoveFromBalance(Amount amount, string category, string item, bool isFree, bool saveNow)
	{
		ZalnoviaPlayerPrefs.SetInt(amount.m_type, GetBalance(amount.m_type) - amount.Quantity, true);
	}

	/// <summary>
	/// Starts the store purchase of the product. The store answers through its purchase events.
	/// </summary>
	public void StartPurchase(string productId)
	{
		ZalnoviaStore.Get.PurchaseProduct(productId);
	}
}
