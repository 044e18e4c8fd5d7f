// Replacement for the minimap asset's item: taking it off the minimap removes this component.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        print("minimap item removed " + gameObject.name);
        Destroy(this);
    }
}
