/*
 * Spawns short-lived copies of random prefabs at this object's position and moves and spins each
 * one until its own lifetime runs out. CreateObject adds entries to _objList. Update advances them
 * and destroys the ones that have expired. OnDestroy removes whatever is left, so copies do not
 * outlive the spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class CJetObject : MonoBehaviour
{
    public GameObject[] objects;
    public Vector3 translate;
    public Vector3 rotation;
    public float duration;

    /// <summary>
    /// Pairs a spawned copy with its remaining lifetime in seconds.
    /// </summary>
    private class CJetSubObject
    {
        public GameObject obj;
        public float duration;
    }

    private List<CJetSubObject> _objList;

    private void Awake()
    {
        // Created in Awake, so CreateObject works even when it is called before Start.
        _objList = new List<CJetSubObject>();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void CreateObject()
    {
        // While the spawner is inactive, calls do nothing.
        if (gameObject.activeSelf)
        {
            GameObject obj = Instantiate(objects[Random.Range(0, objects.Length)]) as GameObject;
            obj.SetActive(true);
            obj.transform.position = transform.position;

            CJetSubObject subObject = new CJetSubObject();
            subObject.obj = obj;
            subObject.duration = duration;
            _objList.Add(subObject);
        }
    }

    void OnDestroy()
    {
        for (int i= 0; i< _objList.Count; i++)
        {
            GameObject.Destroy(_objList[i].obj);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = _objList.Count - 1; i >= 0; i--)
        {
            Transform t = _objList[i].obj.transform;
            // Both translate and rotation are rates per second.
            t.localPosition += translate*Time.deltaTime;
            t.Rotate(rotation * Time.deltaTime);
            _objList[i].duration -= Time.deltaTime;

            if (_objList[i].duration <= 0)
            {
                Destroy(_objList[i].obj);
                _objList.RemoveAt(i);
            }
        }
    }
}
