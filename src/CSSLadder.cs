/*
 * Ladder attack. The object drops in from above to a rest spot near the right scene edge. It then
 * steps through the CLadderNode rows given to InitLadder, about one row every 1.8 seconds. In each
 * row, monkeys in enabled slots play clip 0 with an effect and throw on clip 1, and a frame event
 * spawns a frisbee scene item that slides left. After the last row the object tweens back up and
 * destroys itself, destroying the frisbees it spawned. InitLadder must run before the drop-in
 * tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSSLadder : CSSpecialObj
{
    public Uni2DSprite frisbeeTemplate;
    public float frisbeeVelocity;
    public Uni2DSprite monkeyTemplate;
    public Transform[] nodes;
	public AudioClip throwSound;
	public AudioClip monkeyalertSound;

    private List<Uni2DSprite> monkeys = new List<Uni2DSprite>();
    private List<CSceneItem> frisbees;
    private float _deltime = 0;
    private bool _isFly = false;
	public GameObject effectMonkey;
	private CLadderNode[] _ladderNodes;

    private int _currentIndex = 0;

	private TweenPosition _tweenShow;

    // Use this for initialization
    void Start()
    {
        _deltime = 0;
        // Same right edge as sceneRight: twice the half height times the aspect ratio. With
        // orthographicSize 5 at 1920x1080, x is about 17.8, and the rest spot is 1 unit left of
        // that.
        float x = (float)Screen.width * (Camera.main.orthographicSize / Screen.height) * 2;
        Vector3 restPos = new Vector3(x -1f, transform.localPosition.y, 0);
        // Starts 7.11 units above the rest spot so that the tween slides it down into place.
        transform.localPosition = restPos + new Vector3(0,7.11f,0);

		_tweenShow=gameObject.AddComponent<TweenPosition>();
		_tweenShow.to=restPos;
		_tweenShow.from=transform.localPosition;
		_tweenShow.eventReceiver=gameObject;
		// NGUI calls this method by name on eventReceiver when the tween ends; StartAttack begins
		// row 0.
		_tweenShow.callWhenFinished="StartAttack";
		_tweenShow.Play(true);
		_tweenShow.duration=0.7f;
    }

    // Update is called once per frame
    void Update()
    {
        if (CGameManage.instance.isPause)
        {
            return;
        }

		// While the drop-in or the return tween runs, nothing else advances, including the
		// frisbees.
		if (_tweenShow.enabled) {
				return;
				}

        // At 1.5 seconds into a row, the enabled monkeys switch to clip 1, and _isFly stops this
        // from repeating each frame. Only slots 0 to 5 are read, so isEnabels needs at least six
        // entries.
        if (_deltime > 1.5f && !_isFly)
        {
            _isFly = true;
            for (int i = 0; i < 6; i++)
            {
                if (_ladderNodes[_currentIndex].isEnabels[i])
                {
                    monkeys[i].spriteAnimation.Play(1);
                }
            }
        }

        _deltime += Time.deltaTime;

        if (frisbees != null)
        {
            for (int i = frisbees.Count - 1; i >= 0; i--)
            {
                CSceneItem item = frisbees[i];
                if (item != null)
                {
                    // Frisbees stop moving past world x -10 but stay in the list until OnDestroy.
                    if (item.transform.position.x > -10)
                    {
                        item.transform.localPosition += new Vector3(-frisbeeVelocity * Time.deltaTime, 0, 0);
                    }
                }
            }
        }

        // Moves to the next row at 1.8 seconds. After the last row, _currentIndex keeps growing
        // each frame and no ReadyAttack resets the timer. Back therefore runs once _deltime
        // reaches 3.6, after which the running tween stops further updates.
        if (_deltime >= 1.8f)
        {
            _currentIndex++;

            if (_currentIndex >= _ladderNodes.Length)
            {
				if(_deltime>=3.6f)
				{
                Back();}
            }
            else
            {
                ReadyAttack(_currentIndex);
            }
        }
    }

    public void Back()
    {
		// Plays the tween in reverse, back above the screen. Changing the callback makes the end
		// of the tween remove the object instead of starting an attack.
		_tweenShow.Play(false);
		_tweenShow.callWhenFinished="BaseDestroyThis";
    }

    void OnDestroy()
    {
        if (frisbees != null)
        {
            for (int i = frisbees.Count - 1; i >= 0; i--)
            {
                CSceneItem item = frisbees[i];
                if (item != null)
                {
                    Destroy(item.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Stores the rows and creates six monkeys at nodes 0 to 5, so nodes needs at least six
    /// entries. Returns an estimated duration of 1.6 plus 2 seconds per row; for example, 3 rows
    /// give 7.6.
    /// </summary>
    public float InitLadder(CLadderNode[] nodes)
    {
        _ladderNodes = nodes;
        for (int i = 0; i < 6; i++)
        {
            CreateMonkey(i);
        }

		return 1.6f + 2 * _ladderNodes.Length;
    }

	private void StartAttack(){
			ReadyAttack(0);
	}

    private void ReadyAttack(int index)
    {
        _currentIndex = index;
        _deltime = 0;

		// Row 0 starts its timer at -0.7, so its throw comes 2.2 seconds after the row starts
		// instead of 1.5.
		if (index == 0) {
						_deltime -= 0.7f;
				}

        _isFly = false;

        for (int i = 0; i < _ladderNodes[_currentIndex].isEnabels.Length; i++)
        {
            if (_ladderNodes[_currentIndex].isEnabels[i])
            {
                // Clip 0 is shown together with a child named effect, which animationEvent later
                // finds by that name and destroys; disabled slots play clip 2.
                monkeys[i].spriteAnimation.Play(0);
				GameObject effect=Instantiate(effectMonkey) as GameObject;
				effect.transform.parent=monkeys[i].transform;
				effect.transform.localPosition=new Vector3(0.4f,-0.1f,0);
				effect.name="effect";

            }
            else
            {
                monkeys[i].spriteAnimation.Play(2);
            }
        }

		CMusicManage.PlayOneShot (monkeyalertSound);
    }

    public void CreateMonkey(int index)
    {
        Uni2DSprite monkey = Instantiate(monkeyTemplate) as Uni2DSprite;
        monkey.spriteAnimation.onAnimationFrameEvent = animationEvent;
        monkey.spriteAnimation.onAnimationEndEvent = animationEndEvent;
        monkey.transform.parent = transform;
        monkey.transform.position = nodes[index].position;
        monkeys.Add(monkey);
    }

    /// <summary>
    /// After the throw clip ends, the monkey goes back to clip 2.
    /// </summary>
    void animationEndEvent(Uni2DAnimationEvent a_rAnimationEvent)
    {
        if (a_rAnimationEvent.clipIndex == 1)
        {
            a_rAnimationEvent.spriteAnimation.Play(2);
        }
    }

    /// <summary>
    /// Each frame event spawns a frisbee at the animated sprite's position. It also adds the
    /// frisbee to the list used for movement and cleanup, and removes the effect child created in
    /// ReadyAttack.
    /// </summary>
    void animationEvent(Uni2DAnimationFrameEvent a_rAnimationFrameEvent)
    {
        if (frisbees == null)
        {
            frisbees = new List<CSceneItem>();
        }

        Uni2DSprite frisbee = Instantiate(frisbeeTemplate) as Uni2DSprite;

        frisbee.spriteAnimation.onAnimationFrameEvent = animationEvent;
        frisbee.transform.parent = transform.parent;
        frisbee.transform.position = a_rAnimationFrameEvent.spriteAnimation.Sprite.transform.position;

       CSceneItem item= frisbee.transform.GetComponent<CSceneItem>();

        frisbees.Add(	item);
		
        // Gives the frisbee the manager's trigger handler so that its hits are handled like those
        // of other scene items.
        item.triggerEvent = CSceneObjManage.instance.SceneItemTiggerEvent;
		
		CMusicManage.PlayOneShot (throwSound);
		Destroy(a_rAnimationFrameEvent.spriteAnimation.Sprite.transform.FindChild("effect").gameObject);


    }

}
