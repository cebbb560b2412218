/*
 * Shows one background group at a time out of bgGroups and scrolls its CBGLayer children with the
 * run distance. SwitchBG picks a random next group and shows the join layer. UpdateBG moves that
 * join layer left by each distance step and, once it reaches x 0 with a different group chosen,
 * swaps the active group and its music. Update keeps every layer's minimum width equal to the
 * camera's visible width.
 */
using UnityEngine;

public class CSceneBackground : MonoBehaviour {

    // 单利访问
    private static CSceneBackground _instance;
    public static CSceneBackground instance
    {
        get { return _instance; }
    }

    //include five layer
    // 背景资源组。背景资源生成时的目录地址
    public GameObject[] bgGroups;
    public AudioClip[] bgMusic;//伴随背景的背景音乐
    public int defaultIndex;


    private CBGLayer[] _layers;
    public CBGJoinLayer _joinLayer;//一种场景的资源切换到另一种场景的资源时衔接层

    #region 板块函数

    private float switchDistance;//背景改变转换图的距离
    private int _index;//当前背景索引
    private int _indexBuffer;//下一个关卡的索引，若与当前背景索引不同则直接进行背景切换

    private float _width = 20;

    public void ShowBGGroup(int index)
    {
        if (index < 0)
            return;

        // _index is -1 before the first call, so there is nothing to hide then; _layers is fetched
        // again from the newly shown group.
        if(_index>=0)
        bgGroups[_index].SetActive(false);


        _index = index;
        bgGroups[index].SetActive(true);
        _layers = bgGroups[_index].GetComponentsInChildren<CBGLayer>();
    }

    public void BackGroudMusic(int index = -1)//关卡音量音效播放
    {
        // -1 stands for the group currently shown.
        if (index == -1)
            index = _index;
        CMusicManage.instance.PlayMusic(bgMusic[index], 0.5f);
    }

    public void Init()
    {
        ShowBGGroup(_index);

        _joinLayer.gameObject.SetActive(false);
    }
    
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
        // Marks no group as shown, so the first ShowBGGroup skips deactivation.
        _index = -1;

        ShowBGGroup(defaultIndex);

        Init();
    }

    void Update()
    {
        // Orthographic size is half the visible height, so width = screen aspect × 2 × size; for
        // example, size 5 at 1920×1080 gives about 17.8 world units. Layers are updated only when
        // this value changes.
        float width = Screen.width * (Camera.main.orthographicSize / Screen.height * 2);
        if (width != _width)
        {
            _width = width;
            foreach (CBGLayer layer in _layers)
            {
                layer.layerMinWidth = _width;
            }

        }
    }

    /// <summary>
    /// 通过当前移动距离来更改背景的位置参数实际位置参数。START
    /// 调整图形切换点，生成随机的背景结合层
    /// </summary>
    public void UpdateBG(float distance)
    {
        foreach (CBGLayer layer in _layers)
        {
            layer.UpdateBG(distance);
        }

        //结合背景移动，可能会出现背景替换
        if (_joinLayer.gameObject.activeSelf)
        {
            // After the swap, _index equals _indexBuffer, so the swap happens once per join.
            if (_indexBuffer != _index)//当下一个背景不同的情况下会出现背景替换
            {
                if (_joinLayer.transform.position.x <= 0)
                {
                    ShowBGGroup(_indexBuffer);
                    BackGroudMusic(_indexBuffer);
                }


            }

            _joinLayer.transform.Translate(-distance, 0, 0);//根据滚动查准
        }
    }
    /// <summary>
    /// 通过关卡节点长度是否超出背景，而执行相应事件
    /// </summary>
    public void SwitchBG(float joinWidth)
    {
        // The integer upper bound is exclusive. The pick can equal the current group, in which
        // case UpdateBG scrolls the join without swapping.
        _indexBuffer = UnityEngine.Random.Range(0, bgGroups.Length);
        _joinLayer.ShowJoin(joinWidth);
    }
    #endregion
}
