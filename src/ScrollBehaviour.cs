/*
 * Scrolls a texture by adding uvAnimationRate × deltaTime to an offset each LateUpdate; the offset
 * keeps growing while the renderer is disabled and is applied only while it is enabled.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour {

    
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    public int materialIndex = 0;
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);

        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }


}
