using UnityEngine;

/// <summary>
/// A message box: a text and up to buttons.Length buttons. Each button (a UILabel among its
/// children shows its name) sends OnClickButton here through a UIButtonMessage; a press hides the
/// box and calls back with the button's index (0 = the first). Any other object wired to
/// OnClickButton, such as a close button, hides it with index -1.
/// </summary>
public class CUIMessageBox : MonoBehaviour
{
    public delegate void OnButtonClick(int btnIndex);

    public UILabel labelMsg;
    public GameObject[] buttons;

    private OnButtonClick _callBack;

    void Awake()
    {
        foreach (GameObject button in buttons)
        {
            UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
            if (msg == null)
            {
                msg = button.AddComponent<UIButtonMessage>();
            }
            msg.target = gameObject;
            msg.functionName = "OnClickButton";
        }
    }

    /// <summary>
    /// Button names are localization keys or already localized texts.
    /// </summary>
    public void ShowBox(string msg, OnButtonClick callBack, params string[] btnNames)
    {
        gameObject.SetActive(true);
        labelMsg.text = msg;
        _callBack = callBack;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(i < btnNames.Length);
            if (i < btnNames.Length)
            {
                buttons[i].GetComponentInChildren<UILabel>().text = Localization.instance.Get(btnNames[i]);
            }
        }
    }

    void OnClickButton(GameObject button)
    {
        OnButtonClick callBack = _callBack;
        _callBack = null;
        gameObject.SetActive(false);
        if (callBack != null)
        {
            callBack(System.Array.IndexOf(buttons, button));
        }
    }
}
