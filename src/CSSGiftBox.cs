/*
 * Gift box that spawns one item chosen by weighted chance from _items and attaches a trail effect
 * to it. It then moves that item left on a sine path with random speed, wavelength, phase and
 * center height. The box sits just past the right scene edge. It removes itself when the item
 * passes world x -5, or when the game is in challenge mode.
 */
using UnityEngine;

public class CSSGiftBox : CSSpecialObj
{
	[System.Serializable]
	public class CBoxItem
	{
		public float probability;
		public CSceneItem item;
	}

	Uni2DSprite _box;
    [SerializeField]
    private CBoxItem[] _items;
	public GameObject trailEffect;
	public float velocityMin = 1;
	public float velocityMax = 10;
	public float centerYMin=-3f;
	public float centerYMax=3f;
	public float wavelengthMin = 0.1f;
	public float wavelengthMax = 2;
	public float lifeOffsetMax = 5;

	private float centerY;
	private float lifeOffset;
	private float velocity = 1;
	private float wavelength;
	private	float heightRange;

    private CSceneItem _item;

    // Use this for initialization
    void Start()
    {
        float x = sceneRight + 0.5f;
        velocity = Random.Range(velocityMin, velocityMax);
        wavelength = Random.Range(wavelengthMin, wavelengthMax);
		centerY = Random.Range (centerYMin, centerYMax);
		lifeOffset = Random.Range (0, lifeOffsetMax);
		// The wave amplitude leaves 0.6 units of margin after the center offset. With
		// orthographicSize 5 and centerY 1.5, heightRange is 2.9, so y spans -1.4 to 4.4.
		heightRange = Camera.main.orthographicSize - 0.6f - Mathf.Abs(centerY);
        transform.localPosition = new Vector3(x, 0, transform.localPosition.z);
        CreateItem();
    }

    /// <summary>
    /// Weighted pick: a random value in [0, total] is matched to the first entry whose running
    /// total exceeds it. With weights 1 and 3 and a draw of 2.5, the totals are 1 then 4, giving
    /// index 1. A draw equal to the total matches nothing and keeps index 0. _items must not be
    /// empty.
    /// </summary>
    private void CreateItem()
    {
        float totalP=0;
        foreach (CBoxItem box in _items)
        {
            totalP += box.probability;
        }

        float randomP = Random.Range(0, totalP);
        Debug.Log(randomP);
        int index = 0;
        float runningTotal = 0;
        for (int i = 0; i < _items.Length; i++)
        {
            runningTotal += _items[i].probability;
            if (randomP < runningTotal)
            {
                index = i;
                break;
            }
        }

        _item = Instantiate(_items[index].item) as CSceneItem;

        _item.transform.parent = transform;
        _item.transform.localPosition = new Vector3(0, 0, -1);
        _item.triggerEvent = CSceneObjManage.instance.SceneItemTiggerEvent;

		GameObject trail=Instantiate(trailEffect) as GameObject;
		trail.transform.parent=_item.transform;
		trail.transform.localPosition=Vector3.zero;

    }

    // Update is called once per frame
    void Update()
    {

        if (CGameManage.instance != null)
        {
            // There is no return after BaseDestroyThis, so the rest of this frame still runs.
            if (CGameManage.instance.isChalenge)
            {
                BaseDestroyThis();
            }

            if (CGameManage.instance.isPause)
            {
                return;
            }
        }

        if (_item != null)
        {
            float x = _item.transform.localPosition.x - velocity * Time.deltaTime;
            // The child item moves, not the box, so the x check below uses the item's world
            // position.
            _item.transform.localPosition = new Vector3(x, Mathf.Sin(x / wavelength + lifeOffset) * heightRange + centerY, _item.transform.localPosition.z);


            if (_item.transform.position.x < -5)
            {
                BaseDestroyThis();
            }
        }
    }
}
