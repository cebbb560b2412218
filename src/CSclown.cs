using UnityEngine;

/// <summary>
/// Runs a clown obstacle that walks across the scene. It may flee once when the role comes near, or
/// flee with fire when struck by a hazard item. It slides off when hit by the role. In Start it
/// wraps the base trigger event with its own handler, which resets the flee state and starts the
/// hit slide before passing the event on.
/// </summary>
public class CSClown : CSceneItem {

    /// <summary>
    /// Each clown type uses two clips: clownType*2 for walking and clownType*2+1 for being hit.
    /// </summary>
    private const        int    animationCount = 2;

    public float         triggerFleeDis;
    public float         triggerFleeOdds;
    private Uni2DSprite  _sprite;
    public float         moveVelocity;
    public int           clownType;
    public GameObject    fleeGOTmp;
    public ParticleEmitter fireEffect;


    public bool          isForward = true;

    private TriggerEvent _parentTriggerEvent;
    private GameObject   _fleeGO;


    private bool         _isChecked;
    private float        tumbleVelocity;
    /// <summary>
    /// Starting at 4 keeps the post-hit slide off until a hit resets this to 0.
    /// </summary>
    private float tumbleTime = 4.0f;
	
    void Start ()
    {
        isForward = Random.Range(0, 2) == 0;

        // The speed is negated and scaled by 0.5 to 1.5. Example: 2 becomes a value between -1 and
        // -3.
        moveVelocity = moveVelocity * -Random.Range(0.5f, 1.5f);
        if (isForward) {
            // Translate works in local space, so this 180-degree turn reverses the walking
            // direction on screen.
            transform.Rotate(0, 180, 0);
            gameObject.name += "__forward";
        }
        fireEffect.enabled = false;
        _sprite = GetComponent<Uni2DSprite>();

        // The base handler is saved and replaced, so OnTriggerEvent runs first and then forwards
        // to it.
        _parentTriggerEvent  = triggerEvent;
        triggerEvent   = OnTriggerEvent;

        // Spawns at the scene's right edge, at a height of -2.7 ± 0.2.
        transform.position = new Vector3(
            sceneRight,
            -2.7f + Random.Range(-0.2f, 0.2f),
            transform.position.z);

        _sprite.spriteAnimation.Play(clownType * animationCount);
    }

    void Update()
    {
        if (isValid) {
            transform.Translate(moveVelocity * Time.deltaTime, 0, 0);
            if (!_isChecked) {

                // tumbleVelocity stays 0 until the role hits the clown, so this adds nothing
                // before that.
                transform.localPosition += new Vector3(Time.deltaTime * tumbleVelocity, 0, 0);

                if (Vector3.Distance(CSceneObjManage.instance.mRole.transform.position, transform.position) < triggerFleeDis) {
                    if (Random.Range(0.0f, 1.0f) < triggerFleeOdds) {
                        Flee(false);
                    }
                    // The flee chance is rolled only once, on first coming within range, whatever
                    // the roll gives.
                    _isChecked = true;
                }
            }
        }else if(tumbleTime < 0.3f){
            tumbleTime += Time.deltaTime;
            transform.localPosition += new Vector3(Time.deltaTime * tumbleVelocity, 0, 0);
        }
    }

    private void Flee(bool isFire)
    {
        // Fleeing happens at most once while a flee object exists. A hit destroys that object,
        // which allows it again.
        if (_fleeGO == null) {
            renderer.enabled = false;
            _fleeGO = Instantiate(fleeGOTmp) as GameObject;
            _fleeGO.transform.parent = transform;
            _fleeGO.transform.localPosition = new Vector3(0, 0, 0);
            _fleeGO.transform.localRotation = Quaternion.identity;
            // Fleeing is 1.5 times faster than walking.
            moveVelocity = 1.5f * moveVelocity;
            // The clown turns around when the sign of moveVelocity matches the side the role is
            // on.
            if ((CSceneObjManage.instance.mRole.transform.position.x - transform.position.x > 0 && moveVelocity > 0)
            ||  (CSceneObjManage.instance.mRole.transform.position.x - transform.position.x < 0 && moveVelocity < 0)) {
                transform.Rotate(0, 180, 0);
            }

            fireEffect.enabled = isFire;

            CChangeClothin cc = _fleeGO.GetComponent<CChangeClothin>();
            if (cc == null) {
                cc = _fleeGO.AddComponent<CChangeClothin>();
            }

            // The flee object gets the other costume: type 0 uses 1, and type 1 uses 0.
            cc.SetClothin(1 - clownType);
        }
    }

    private void OnTriggerEvent(CSceneItem item, Collider other)
    {
        // A hit ends any flight: the clown's own renderer comes back and the flee object is
        // removed.
        if (_fleeGO != null) {
            renderer.enabled = true;
            Destroy(_fleeGO);
            _fleeGO = null;
        }

        CSRole role = other.GetComponent<CSRole>();
        if (role != null) {
            tumbleTime = 0.0f;
            tumbleVelocity = role.GetVelocity() * 1.8f;
            Debug.Log("tumbleVelocity:" + tumbleVelocity);
        }

        _sprite.spriteAnimation.Play(clownType * animationCount + 1);

        if (_parentTriggerEvent != null) {
            _parentTriggerEvent(item, other);
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        CSceneItem item = other.GetComponent<CSceneItem>();
        if (item != null) {
            // Only fire borders, flying dogs, flames and frisbees set the clown fleeing with fire.
            // Other items are ignored.
            if (item.itemType == SceneItemType.SIT_FireCircle_Border ||
                item.itemType == SceneItemType.SIT_FlyDog           ||
                item.itemType == SceneItemType.SIT_Flaming ||
                item.itemType == SceneItemType.SIT_Frisbee) {
                    Flee(true);
            }
        }
        else {
            CSRole role = other.GetComponent<CSRole>();
            if (role != null) {
                // Only the role reaches the base trigger handling, and through it the wrapped
                // OnTriggerEvent.
                base.OnTriggerEnter(other);
            }
        }
    }

}
