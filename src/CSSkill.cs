/*
 * Base for timed skill components. Subclasses set _duration and count it down in OnUpdate, while
 * Update turns on a CEBlink on the same object during the last second. DestrotyThis calls the hide
 * delegate, runs the subclass cleanup, spawns a disappear effect and removes only this component.
 */
using UnityEngine;

public class CSSkill : MonoBehaviour
{

    public GameObject effectdisappearTmp;
    protected float _duration = 0;
    protected EEffectType effectType;
    protected hidEffect deHidEffect;
	CEBlink blink;

    public void setHidDelegate(EEffectType type,hidEffect de)
    {
		effectType=type;
		deHidEffect=de;
    }
    public void SetDuration(float time)
    {
        _duration = time;
    }

    public void DestrotyThis()
    {
        if (deHidEffect != null)
        {
            deHidEffect(effectType);
        }
        destrotyCallBack();

        if (effectdisappearTmp != null)
        {
            GameObject effect = Instantiate(effectdisappearTmp) as GameObject;
            effect.transform.position = transform.position;
        }

        // Destroys the component, not the GameObject it sits on.
        Destroy(this);
    }

    void Update()
    {
		// CEBlink is looked up lazily. In the frame it is found, the toggle waits until the next
		// frame; if there is no CEBlink, the lookup repeats every frame.
		if (blink == null) {
			blink =GetComponent<CEBlink>();
				}
		else {
        if (_duration <= 1		 && !blink. enabled) {
			blink.enabled=true;
	
				}
		 if (_duration > 1 && blink.enabled)
		{
			blink.enabled=false;
		}
		}

        OnUpdate();
    }

    protected virtual void OnUpdate()
    {

    }

    protected virtual void destrotyCallBack()
    {
		if (blink != null) {
			blink.enabled=false;
				}
    }
}
