/*
 * Shows a mount-acquired banner for a limited time and then hides itself. It scrolls its
 * background texture and spawns an effect at the role's position.
 */
using UnityEngine;

public class CEAcquireMount : MonoBehaviour 
{
	public Uni2DSprite mBackground;
	public Uni2DSprite mMount;
	public Uni2DSprite mText;
	public Texture2D[] mMoutLabel;

	public GameObject mEffect;

	private Transform _role;
	private float offsetX;
	[SerializeField]
	private float _showTime;
	void Start () 
	{
	}
	
	void SetAnimationSpeed(Animation anima)
	{
		anima.Rewind();
		foreach(AnimationState state in anima)
		{
			state.speed = 1;
		}
	}

	/// <summary>
	/// The type is used minus one as an index into both the clip 0 frames and mMoutLabel, so the
	/// first type value maps to index 0. The role must be given here because Update reads it when
	/// the time runs out.
	/// </summary>
	public void Show( EMountType type , Transform role ,float showTime=1.5f)
	{
		_role = role;
		gameObject.SetActive(true);
		// Puts the banner on the vertical half opposite the role: a role above y = 0 puts the
		// banner below it.
		transform.position = new Vector3(transform.position.x , Mathf.Abs(transform.position.y) * (role.position.y > 0 ? -1 : 1) , transform.position.z);
		SetAnimationSpeed(mText.animation);
		mMount.SetFrame( mMount.spriteAnimation.GetClipByIndex(0).frames[(int)type - 1] );
		mText.SpriteData.renderMeshMaterial.SetTexture("_MainTex", mMoutLabel[(int)type - 1]);

		mText.animation.Play();
		_showTime = showTime;
	}

	void Update () 
	{
		offsetX += CGameManage.realDelTime * 3;
		// Keeps the offset in (0, 1] so that the texture scroll loops.
		if(offsetX > 1)
			offsetX -= 1;
		mBackground.SpriteData.renderMeshMaterial.SetTextureOffset("_MainTex" , new Vector2( offsetX , 0 ));

		_showTime-=CGameManage.realDelTime;
		if( _showTime <= 0 )
		{
			GameObject effect = Instantiate( mEffect ) as GameObject;
			effect.transform.position = _role.position;
			mText.animation.Stop();
			// Once it is inactive, Update stops, so the effect is spawned only once per Show.
			gameObject.SetActive(false);
		}
	}
}
