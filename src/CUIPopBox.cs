using UnityEngine;

/// <summary>
/// Base of the popup boxes (CIPSelectBuddies, CIPTutorial, CIPopupUnlock), shown and hidden with
/// SetActive.
/// </summary>
public class CUIPopBox : MonoBehaviour
{
}
