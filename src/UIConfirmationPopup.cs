/*
 * Draws the popup's current data on each GUI pass and closes through the base class, passing the
 * confirm action for OK or no action for Cancel.
 */
using System;
using UnityEngine;

/// <summary>
/// A title and message with OK, or OK and Cancel.
/// </summary>
public class UIConfirmationPopup : UIPopup<UIConfirmationPopup.ConfirmationPopupData>
{
	public class ConfirmationPopupData
	{
		public string m_title;
		public string m_message;
		public Action m_onConfirm;
		public bool m_oneButton = false;

		public ConfirmationPopupData(string title, string message, Action onConfirm = null)
		{
			m_title = title;
			m_message = message;
			m_onConfirm = onConfirm;
		}

		public void SetOneButton()
		{
			m_oneButton = true;
		}
	}

	void OnGUI()
	{
		// One local read keeps the pass on a single data object; with no data nothing is drawn.
		ConfirmationPopupData data = m_data;
		if (data == null)
			return;

		GUILayout.Label(Text(data.m_title));
		GUILayout.Label(Text(data.m_message));
		// Cancel is drawn only in two-button mode and only when OK was not pressed this pass.
		if (GUILayout.Button(ZalnoviaCore.Localise("BUTTON_OK")))
			Close(data.m_onConfirm);
		else if (!data.m_oneButton && GUILayout.Button(ZalnoviaCore.Localise("BUTTON_CANCEL")))
			Close(null);
	}
}
