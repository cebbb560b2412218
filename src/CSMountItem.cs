using UnityEngine;

/// <summary>
/// Spawns the mount pickup for this item's type. If that mount's level is above zero, it uses
/// randMountGO. Otherwise it uses the plain mountGO, with its "Sprite_bear" renderers re-textured
/// for the type. The spawned child then takes over this item's type and trigger handler.
/// </summary>
public class CSMountItem : CSceneItem {

    public GameObject mountGO;
    public GameObject randMountGO;
    public Texture[] textures;

	void Start () {

        GameObject go;

        // The index is the offset of this item's type from SIT_Mount_Banana. Example: the type two
        // entries after it gives index 2, which selects both the level and the texture.
        int mountIndex = itemType - SceneItemType.SIT_Mount_Banana;
        if (CGameManage.instance.mountLevel[mountIndex] > 0)
        {
            go = Instantiate(randMountGO) as GameObject;
        }
        else
        {
            go = Instantiate(mountGO) as GameObject;

            // 换图
            MeshRenderer[] mrs = go.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer mr in mrs) {
                if (mr.name == "Sprite_bear") {
                    mr.material.mainTexture = textures[mountIndex];
                }
            }
        }


        // Parenting, then zeroing local position and unit scale, puts the child exactly on this
        // item.
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        CSceneItem item = go.GetComponent<CSceneItem>();
        item.itemType = itemType;
        // Sharing the handler means touching the child reports through this item's trigger event.
        item.triggerEvent = triggerEvent;
    }
}
