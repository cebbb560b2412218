/*
 * Base scene item that passes trigger hits to the assigned triggerEvent handler while isValid is
 * set.
 */
using UnityEngine;

public class CSceneItem : MonoBehaviour
{

    [SerializeField]
    private SceneItemType _itemType;
    public TriggerEvent triggerEvent;
    public AudioClip sound;
    public GameObject effect;
    public ESceneItemEffectType effectType;

    [HideInInspector]
    public bool isValid = true;
    public bool isLessen = true;

    public delegate void TriggerEvent(CSceneItem item, Collider other);

    public SceneItemType itemType
    {
        get { return _itemType; }
        set { _itemType = value; }
    }

    protected float sceneRight
    {
        get
        {
            return (float)Screen.width * (Camera.main.orthographicSize / Screen.height) * 2;
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!isValid)
        {
            return;
        }

        if (triggerEvent != null)
        {
            triggerEvent(this, other);
        }

		// The handler may clear isValid; when it does and isLessen is set, the item is hidden at
		// once. CSSFlyDog turns isLessen off so that its item stays visible.
		if (!isValid && isLessen)
		{
			gameObject.SetActive(false);
		}
    }
}
