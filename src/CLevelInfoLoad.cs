using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CLevelInfoLoad : MonoBehaviour {
    public Dictionary<string, CDLevelChunk> _chunkAssemble;
    Dictionary<string, byte[]> _levelsbyte;
    string logMsg = string.Empty;

    public CDLevelData _LevelData;//关卡数据

    //本地文件时会产生bug,下载目录与执行目录不一样的问题
    AssetBundle _levelAsstbundl;

    void Awake()
    {
        _chunkAssemble = new Dictionary<string, CDLevelChunk>();
        _levelsbyte = new Dictionary<string, byte[]>();
        
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLevelInfo());
    }
    
    IEnumerator LoadLevelInfo()
    {
        string prefix = string.Empty; // "file://"前缀在2017.1版本unity中不可用，改为使用string.empty
        string platform = "ANDROID";

#if UNITY_EDITOR
        prefix = string.Empty;
#elif UNITY_IOS
        platform = "IOS";
#elif UNITY_ANDROID
       platform = "ANDROID";
#endif
        string path = prefix + Application.persistentDataPath + "/levelInfo_" + platform + ".unity3d";
        System.IO.FileInfo levelFile = new System.IO.FileInfo(path);
        Debug.Log("persistentDataPath load level:" + path);
        if (!levelFile.Exists)
        {
            logMsg += path + "\n";
            path = prefix + Application.streamingAssetsPath + "/levelInfo_" + platform + ".unity3d";
            Debug.Log("streamingAssetsPath load level:" + path);
        }
        logMsg += path + "\n";
        WWW www = new WWW(path);
        yield return www;
        _levelAsstbundl = www.assetBundle;
        _levelsbyte.Add("levelInfo", ((TextAsset)_levelAsstbundl.Load("levelInfo")).bytes);
    }

    void Update()
    {
        if (_levelAsstbundl != null)
        {
            ParseLevelInfo();
            for (int i = 0; i < _LevelData.hoorayChunksName.Count; i++)
            {
                string chunckname = _LevelData.hoorayChunksName[i];
                _levelsbyte.Add(chunckname, ((TextAsset)_levelAsstbundl.Load("ck_" + chunckname)).bytes);
            }
            for (int i = 0; i < _LevelData.nodes.Count; i++)
            {
                CDLevelNode node = _LevelData.nodes[i];
                for (int j = 0; j < node.chunksName.Count; j++)
                {
                    string chunckname = node.chunksName[j];
                    if (!_levelsbyte.ContainsKey(chunckname)) // 检查该chunkname是否已经加载
                    {
                        _levelsbyte.Add(chunckname, ((TextAsset)_levelAsstbundl.Load("ck_" + chunckname)).bytes);
                    }
                }
            }
            ParseLevelInfoChunks();
            _levelAsstbundl.Unload(true);
        }
    }

    /// <summary>
    /// 加载关卡数据，包含所有关卡
    /// </summary>
    void ParseLevelInfo()
    {
        logMsg += "start run : ParseLevelInfo\n";
        DateTime start = DateTime.Now;
        _LevelData = CPlugTool.GetObjectByBytes<CDLevelData>(_levelsbyte["levelInfo"]);
        DateTime end = DateTime.Now;
        logMsg += "end run : ParseLevelInfo ( " + (end - start).TotalSeconds + " \n";

    }
    void ParseLevelInfoChunks()
    {
        logMsg += "start run : ParseLevelInfoChunks\n";
        DateTime start = DateTime.Now;

        DateTime end = DateTime.Now;
        logMsg += "end run : ParseLevelInfoChunks ( " + (end - start).TotalSeconds + " \n";

        _LevelData.hoorayChunks = new List<CDLevelChunk>();
        for (int i = 0; i < _LevelData.hoorayChunksName.Count; i++)
        {
            string chunckname = _LevelData.hoorayChunksName[i];
            if (!_chunkAssemble.ContainsKey(chunckname))
            {
                _chunkAssemble.Add(chunckname, CPlugTool.GetObjectByBytes<CDLevelChunk>(_levelsbyte[chunckname]));
            }
            _LevelData.hoorayChunks.Add(_chunkAssemble[_LevelData.hoorayChunksName[i]]);
        }
        for (int i = 0; i < _LevelData.nodes.Count; i++)
        {
            CDLevelNode node = _LevelData.nodes[i];
            List<CDLevelChunk> chunks = new List<CDLevelChunk>();
            for (int j = 0; j < node.chunksName.Count; j++)
            {
                string chunckname = node.chunksName[j];
                if (!_chunkAssemble.ContainsKey(chunckname))
                {
                    _chunkAssemble.Add(chunckname, CPlugTool.GetObjectByBytes<CDLevelChunk>(_levelsbyte[chunckname]));
                }
                chunks.Add(_chunkAssemble[chunckname]);

            }
            _LevelData.nodes[i].chunks = chunks;
        }
        DateTime end1 = DateTime.Now;
        logMsg += "end run : aaa ( " + (end1 - end).TotalSeconds + " \n";




    }
}
