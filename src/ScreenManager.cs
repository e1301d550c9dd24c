using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	public UIConfirmationPopup m_confirmationPopup;
	public UINotEnoughPopup m_notEnoughPopupPremium;

	/// <summary>
	/// Opens the popup under the key, "ConfirmationPopup" or "NotenoughPopupPremium", with its data.
	/// </summary>
	public void OpenPopup(string key, object data)
	{
		if (key == "ConfirmationPopup")
			m_confirmationPopup.Open((UIConfirmationPopup.ConfirmationPopupData)data);
		else if (key == "NotenoughPopupPremium")
			m_notEnoughPopupPremium.Open((UINotEnoughPopup.NotEnoughPopupData)data);
	}
}
