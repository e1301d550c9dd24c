// Stand-in for the billing service: the products are a table a run fills, and setup fails while it
// is empty. It takes no payment: every purchase answers unpaid (PurchaseHasFailed).
using System;
using System.Collections.Generic;

public class ZalnoviaStore : ZalnoviaSingleton<ZalnoviaStore>
{
	public class Product
	{
		public string m_sProductIdentifier;
		public int m_nQuantity;

		public Product(string sProductIdentifier, int nQuantity)
		{
			m_sProductIdentifier = sProductIdentifier;
			m_nQuantity = nQuantity;
		}
	}

	public event Action StoreSetup;
	public event Action StoreSetupFailed;
	public event Action<string> PurchaseStart;
	public event Action<string, bool> PurchaseComplete;
	public event Action PurchaseHasFailed;
	public event Action PurchaseIsCancelled;

	public Dictionary<string, Product> m_products = new Dictionary<string, Product>();

	public bool IsStoreSetup { get; private set; }

	public void RequestProductList()
	{
		IsStoreSetup = m_products.Count > 0;
		Action answer = IsStoreSetup ? StoreSetup : StoreSetupFailed;
		if (answer != null)
			answer();
	}

	public Dictionary<string, Product> GetProductList()
	{
		return m_products;
	}

	public void PurchaseProduct(string sProductIdentifier)
	{
		if (PurchaseStart != null)
			PurchaseStart(sProductIdentifier);
		if (PurchaseHasFailed != null)
			PurchaseHasFailed();
	}
}
