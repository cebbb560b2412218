/*
 * Handles a collectible that plays a pickup clip when touched and then hides itself.
 */
using UnityEngine;

public class CSItemGold : CSceneItem
{

	void Start () {
        // Turns off the base class isLessen flag for this item.
        isLessen = false;   
	}

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // The base trigger handling runs first; then clip 1 plays.
        base.OnTriggerEnter(other);

        Uni2DSprite ani = GetComponent<Uni2DSprite>();
        ani.spriteAnimation.Play(1);
        ani.spriteAnimation.onAnimationEndEvent = AnimationEndEventHandler;
    }

    void AnimationEndEventHandler(Uni2DAnimationEvent a_rAnimationEvent)
    {
        // The object is deactivated, not destroyed, once the pickup clip finishes.
        gameObject.SetActive(false);
    }

}
