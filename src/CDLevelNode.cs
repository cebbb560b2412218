/*
 * One level node: tuning values stored as XML attributes, plus a chunk pool that the lookups below
 * draw from at random. Only chunksName is serialized, and chunks is XML-ignored. So chunks must be
 * set before any lookup runs, or the foreach throws on null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class CDLevelNode
{
    [XmlAttribute]
    public int nodeIndex;

    [XmlIgnore]
    public List<CDLevelChunk> chunks;

    public List<string> chunksName;
    [XmlAttribute]
    public int extractCount;
    [XmlAttribute]
    public float velocityAddition;

    public float velocityMax;
    [XmlAttribute]
    public float hoorayProbability=1.0f;// 出欢迎界面的概率
    [XmlAttribute]
    [HideInInspector]
    public float extractObjectRatio = 0.5f;
    [XmlAttribute]
    public float extractCoinRatio = 0.5f;

    [XmlAttribute]
    public ENodeType type;

	/// <summary>
	/// Picks uniformly among Challenge chunks other than self, compared by reference. For example,
	/// with pool [A Challenge, B of another type, C Challenge] and self A, it returns C. If no
	/// other Challenge chunk exists, it returns self, so this method does not return null. self
	/// must be non-null because of the log line.
	/// </summary>
	public CDLevelChunk GetOtherChallengeChunk(CDLevelChunk self)
	{
		List<CDLevelChunk> challenges = new List<CDLevelChunk>();
		foreach (CDLevelChunk chunk in chunks)
		{
			if (chunk.type == EChunkType.Challenge&&chunk!=self)
			{
				challenges.Add(chunk);
			}
		}

		Debug.Log (self.name+"->"+challenges.Count+"->"+chunks.Count);
		if (challenges.Count == 0)
		{
			return self;
		}

        // Random.Range with int arguments excludes the max, so every index from 0 to Count-1 is
        // equally likely.
        return challenges[Random.Range(0, challenges.Count)];
	}

    public CDLevelChunk GetRandomChunk(EChunkType type)
    {
        List<CDLevelChunk> candidates = new List<CDLevelChunk>();
        foreach (CDLevelChunk chunk in chunks)
        {
            if (chunk.type == type)
            {
                candidates.Add(chunk);
            }
        }

        if (candidates.Count == 0)
        {
            // Unlike GetOtherChallengeChunk, no match gives null here, so callers must check.
            return null;
        }

        return candidates[Random.Range(0, candidates.Count)];
    }

    /// <summary>
    /// Inverse filter: picks uniformly among chunks whose type differs from the given one. It
    /// returns null when the pool is empty or every chunk has that type.
    /// </summary>
    public CDLevelChunk GetNoTypeRandomChunk(EChunkType type)
    {
        List<CDLevelChunk> candidates = new List<CDLevelChunk>();
        foreach (CDLevelChunk chunk in chunks)
        {
            if (chunk.type != type)
            {
                candidates.Add(chunk);
            }
        }

        if (candidates.Count == 0)
        {
            return null;
        }

        return candidates[Random.Range(0, candidates.Count)];
    }
}
