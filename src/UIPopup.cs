using System;
using UnityEngine;

/// <summary>
/// A popup shown while it holds its data. Text that starts with "~" is already localised; other text
/// is a key. A button runs its action and closes the popup.
/// </summary>
public class UIPopup<TData> : MonoBehaviour where TData : class
{
	protected TData m_data;

	public void Open(TData data)
	{
		m_data = data;
	}

	protected void Close(Action action)
	{
		m_data = null;
		if (action != null)
			action();
	}

	protected static string Text(string text)
	{
		return text.StartsWith("~") ? text.Substring(1) : ZalnoviaCore.Localise(text);
	}
}
