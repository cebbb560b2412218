/*
 * Keeps one active panel at a time through a static current reference and a static history stack.
 * Showing a panel hides the current one and pushes it onto the stack when recording; backOldPanel
 * pops the latest entry and shows it again without recording.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIPanel : MonoBehaviour
{
	public static List<CUIPanel> oldPanels = new List<CUIPanel>();

	public EPanel panelType;

	public static CUIPanel currentPanel;

	public static bool backOldPanel()
	{
		if (CUIPanel.oldPanels.Count == 0)
		{
			return false;
		}
		CUIPanel oldPanel = CUIPanel.oldPanels[CUIPanel.oldPanels.Count - 1];
		oldPanel.ShowPanel(false);
		// Removal comes after ShowPanel, which with isRecord false pushes nothing, so the last
		// entry is still the reshown panel.
		CUIPanel.oldPanels.RemoveAt(CUIPanel.oldPanels.Count - 1);
		return true;
	}

	public void ShowPanel(bool isRecord = true)
	{
		if (CUIPanel.currentPanel != null)
		{
			CUIPanel.currentPanel.HidPanel(isRecord);
		}
		CUIPanel.currentPanel = this;
		this.disposeEnable();
	}

	public void HidPanel(bool isRecord = true)
	{
		if (isRecord)
		{
			CUIPanel.oldPanels.Add(this);
		}
		CUIPanel.currentPanel = null;
		this.disposeDisable();
	}

	public void HidPanelToOld()
	{
		CUIPanel.backOldPanel();
	}

	protected virtual void disposeEnable()
	{
		base.gameObject.SetActive(true);
	}

	protected virtual void disposeDisable()
	{
		base.gameObject.SetActive(false);
	}
}
