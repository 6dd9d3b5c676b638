/*
 * Two pickup components. PickupHudId caches its Image for a HUD slot. PickupItem takes an index
 * from GameManager.StartGame and uses it as its id, its name and its texture, then places itself
 * at a random point inside the manager's bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PickupHudId : MonoBehaviour
{
    public Image CurrentImage;
    public PickupID CurrentPickupId;

    private void Awake()
    {
        CurrentImage = GetComponent<Image>();
    }
}

public class PickupItem : MonoBehaviour
{
    public PickupID CurrentPickupId;

    public MeshRenderer MeshRendererInstance;

    public void Init(int i)
    {
        CurrentPickupId = (PickupID) i;
        name = $"Pickup_{i}";
        // System.Random.Next excludes its upper value, so bounds (0,10) give whole coordinates 0
        // to 9. An equal pair returns that value.
        var x = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.XBounds.x,
            FSGSingleton<GameManager>.Instance.XBounds.y);
        var y = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.yBounds.x,
            FSGSingleton<GameManager>.Instance.yBounds.y);
        var z = FSGSingleton<GameManager>.Instance.RandomInstance.Next(FSGSingleton<GameManager>.Instance.ZBounds.x,
            FSGSingleton<GameManager>.Instance.ZBounds.y);
        transform.position = new Vector3(x, y, z);
        MeshRendererInstance.material = new Material(MeshRendererInstance.material)
        {
            mainTexture = FSGSingleton<GameManager>.Instance.PickupItems3DTextures[i]
        };
    }
}
