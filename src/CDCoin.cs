/*
 * Serializable pairing of a coin kind with a count.
 */
using System;

[Serializable]
public class CDCoin
{
	public int number;

	public ECoin type;

	public CDCoin()
	{
	}

	public CDCoin(ECoin _type, int _num)
	{
		this.number = _num;
		this.type = _type;
	}
}
