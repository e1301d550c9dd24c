/*
 * Draws the shortage message with the missing quantity and closes with the confirm action or the
 * close action, depending on the button pressed.
 */
using System;
using UnityEngine;

/// <summary>
/// Tells how much currency is missing and offers to buy it.
/// </summary>
public class UINotEnoughPopup : UIPopup<UINotEnoughPopup.NotEnoughPopupData>
{
	public class NotEnoughPopupData
	{
		public string m_message;
		public int m_quantity;
		public Action m_onConfirm;
		public Action m_onClose;
		/// <summary>
		/// Holds a key, not text: it is drawn through Text like the message, and defaults to the OK
		/// key.
		/// </summary>
		public string m_confirmationText = "BUTTON_OK";

		public NotEnoughPopupData(string message, string title, int quantity, int price, string productId, Action onConfirm, Action onClose)
		{
			m_message = message;
			m_quantity = quantity;
			m_onConfirm = onConfirm;
			m_onClose = onClose;
		}

		public void SetConfirmationText(string key)
		{
			m_confirmationText = key;
		}
	}

	void OnGUI()
	{
		NotEnoughPopupData data = m_data;
		if (data == null)
			return;

		// The quantity follows the message after a space; the tests expect "You need more Premium:
		// 180" for a shortfall of 180.
		GUILayout.Label(Text(data.m_message) + " " + data.m_quantity);
		if (GUILayout.Button(Text(data.m_confirmationText)))
			Close(data.m_onConfirm);
		else if (GUILayout.Button(ZalnoviaCore.Localise("BUTTON_CLOSE")))
			Close(data.m_onClose);
	}
}
