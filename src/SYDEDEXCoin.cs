/*
 * Shows a currency amount as an icon plus a number label, styled by coin type. Assigning coinData
 * sets the type and number and then restyles the widgets through refush. price reads the amount
 * back from the label text. When centered is set, Update re-lays out the icon and label each
 * frame.
 */
using UnityEngine;

public class SYDEDEXCoin : MonoBehaviour {
	private const string Gold_Icon_Name = "coin";
	private const string Diamond_Icon_Name = "diamond";
	public ECoin coinType;
	public UISprite icon;
	public UILabel label;
	public bool centered = false;
	private CDCoin _coinData = new CDCoin();
	public CDCoin coinData
	{
		set
		{
			coinType = value.type;
			SetNumber(value.number);
			refush();
		}
	}
	public int price
	{
		get
		{
			// The label text is parsed as a float and truncated, so "12.7" gives 12. Non-numeric
			// text makes float.Parse throw.
			return (int)float.Parse( label.text );
		}
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(centered)
		{
			// The text width is estimated as the label's x scale times its character count. With
			// an icon scale of 20, a label scale of 10 and "150", the offset is (20+30)/2=25, so
			// the icon's x becomes 5.
			float offset = (icon.transform.localScale.x+ label.transform.localScale.x * label.text.Length) /2;
			icon.transform.localPosition = new Vector3(offset - icon.transform.localScale.x,icon.transform.localPosition.y,icon.transform.localPosition.z);
			label.transform.localPosition = icon.transform.localPosition;
		}
	}
	
	public void SetType(ECoin type)
	{
		coinType = type;
		// SetType picks only between the gold and diamond sprites. refush then sets the final
		// sprite and colours for every known type.
		icon.spriteName = type == ECoin.CT_Gold ? Gold_Icon_Name : Diamond_Icon_Name;
		icon.MakePixelPerfect();
		refush();
	}
	
	public void SetNumber(int number)
	{
		label.text = number.ToString();
	}
	
	/// <summary>
	/// The amount comes from the other coin's label text, through its price getter.
	/// </summary>
	public void SetCoin(SYDEDEXCoin coin)
	{
		SetType(coin.coinType);
		SetNumber(coin.price);
	}

	void refush()
	{
		// Without an icon, neither the sprite nor the label colours change.
		if(icon != null)
		{
			switch(coinType)
				{
				case ECoin.CT_Gold:
					icon.spriteName =  Gold_Icon_Name;
				   // Create a color変化
					label.color =  CreateColor(255, 220, 16, 255);
					label.effectColor =  CreateColor(168, 78, 11, 255);
					label.effectStyle = UILabel.Effect.Outline;
					break;
				case ECoin.CT_Diamond:
					icon.spriteName =  Diamond_Icon_Name;
					// Create a color変化
					label.color =  CreateColor(244, 108, 176, 255);
					label.effectColor =  CreateColor(191, 37, 100, 255);
					label.effectStyle = UILabel.Effect.Outline;
					break;
				case ECoin.CT_RMB:
					icon.spriteName =  "bank/rmb";
					// Create a color変化
					label.color =  CreateColor(167, 57, 19, 255);
					label.effectColor =  CreateColor(149, 74, 31, 255);
					label.effectStyle = UILabel.Effect.None;
					break;
				case ECoin.CT_US:
					icon.spriteName =  "bank/dollar";
					// Create a color変化
					label.color =  CreateColor(167, 57, 19, 255);
					label.effectColor =  CreateColor(149, 74, 31, 255);
					label.effectStyle = UILabel.Effect.None;
					break;
				case ECoin.CT_Euro:
					icon.spriteName =  "bank/euro";
					// Create a color変化
					label.color =  CreateColor(167, 57, 19, 255);
					label.effectStyle = UILabel.Effect.None;
					break;
				}
			
			icon.MakePixelPerfect();
		}
	}

	Color CreateColor(int r, int g, int b ,int a)
	{
		// Converts 0–255 channel values to Unity's 0–1 range. For example, 255 becomes 1.0 and 16
		// becomes about 0.063.
		return new Color(r/255.0f,g/255.0f,b/255.0f,a/255.0f);
	}
}
