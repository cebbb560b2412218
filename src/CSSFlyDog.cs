/*
 * Flying obstacle with two phases. First, for a random preparation time, a warning icon at the
 * right scene edge tracks the role's height while the dog is kept 10 units to its right. Then the
 * icon switches to clip 1 and a sound plays, and the dog flies left on a sine wave around the
 * icon's height. When its local x reaches -10, the icon is destroyed and the object removes itself
 * through BaseDestroyThis.
 */
using UnityEngine;

public class CSSFlyDog : CSSpecialObj {

    public Uni2DSprite warningIconTemplate;
    private Uni2DSprite warningIcon;

    private float _prepareTime = 0;//计时
    private float _prepareTotalTime = 0;//阅读时间
    private float _followVelocity = 0;
    public float velocity = 1;
    public float range = 1;
    public float shakeVelocity = 1;

    public float followVelocityMax = 1;
    public float followVelocityMin = 1.5f;

    public float prepareTimeMin = 1;
    public float prepareTimeMax = 2;

    // Use this for initialization
    void Start()
    {
        _prepareTime = 0;
        _prepareTotalTime = Random.Range(prepareTimeMin, prepareTimeMax);
        _followVelocity = Random.Range(followVelocityMin, followVelocityMax);

        CSceneItem item = GetComponent<CSceneItem>();

        if (item != null)
        {
            item.isLessen = false;
            item.triggerEvent = CSceneObjManage.instance.SceneItemTiggerEvent;
        }

        Vector3 startPos = new Vector3(sceneRight, role.transform.position.y, -0.1f);

        warningIcon = Instantiate(warningIconTemplate) as Uni2DSprite;
        warningIcon.transform.parent = transform.parent;
        warningIcon.transform.localPosition = startPos;

        transform.localPosition = startPos;
        warningIcon.transform.localPosition = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (CGameManage.instance.isPause)
        {
            return;
        }

        if (_prepareTime < _prepareTotalTime)
        {
            _prepareTime += Time.deltaTime;
            float followDis = warningIcon.transform.position.y - role.transform.position.y;
            // Moves a fixed step toward the role rather than in proportion to the gap: up if the
            // icon is below the role, down otherwise. As a result it settles within one step of
            // the role's y.
            followDis = Time.deltaTime * _followVelocity * (followDis < 0 ? 1 : -1);
            warningIcon.transform.Translate(0, followDis, 0);
            transform.position = warningIcon.transform.position + new Vector3(10, 0, 0);
        }
        else
        {
            // The clip check makes the switch to clip 1 and the sound happen once, on the first
            // frame of the attack phase.
            if (warningIcon.spriteAnimation.CurrentClipIndex != 1)
            {
                warningIcon.spriteAnimation.Play(1);
                audio.Play();
            }

            float x = transform.localPosition.x - velocity * Time.deltaTime;
            // y is sin(x times shakeVelocity) times range, added to the icon's world y. With range
            // 1 the dog swings up to one unit above or below the icon.
            transform.localPosition = new Vector3(x, Mathf.Sin(x * shakeVelocity) * range + warningIcon.transform.position.y, transform.localPosition.z);

			// Hides the icon once the dog has flown past it.
			if (transform.position.x < warningIcon.transform.position.x) {
				warningIcon.renderer.enabled=false;
			}

            if (transform.localPosition.x <= -10)
            {
                if (warningIcon != null)
                {
                    Destroy(warningIcon.gameObject);
                    warningIcon = null;
                }
                BaseDestroyThis();
            }
        }
    }
}
