using System;

[Serializable]
public class CUpgradeItemData
{
	public string effectmsg;

	private float[] _effects;

	/// <summary>
	/// Parsed once from effectmsg, e.g. "1.5/2/3" gives {1.5, 2, 3}, then cached; later edits to
	/// effectmsg are not reflected.
	/// </summary>
	public float[] effects
	{
		get
		{
			if (this._effects == null)
			{
				string[] parts = this.effectmsg.Split(new char[]
				{
					'/'
				});
				this._effects = new float[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					// Parsed with the invariant culture ("1.5" on every device); throws on an empty or
					// malformed part.
					this._effects[i] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			return this._effects;
		}
	}
}
