/*
 * In the editor, shows the sprite picked by the 1-based version whenever gizmos are drawn.
 */
using UnityEngine;

public class DecorObject : MonoBehaviour
{
    public Sprite[] images;
    [Range(1,3)] public int version;
    public SpriteRenderer sR;

    private void OnDrawGizmos()
    {
        if (images.Length > 1 && sR != null)
        {
            sR.sprite = images[version - 1];
        }
        
    }

}
