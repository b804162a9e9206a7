using UnityEngine;

public class StarScript : MonoBehaviour
{

    float offsetX;
    float offsetY;
    MeshRenderer meshRender;
    // Start is called before the first frame update
    void Start()
    {
        offsetX = 0f;
        offsetY = 0f;
        meshRender = this.gameObject.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Horizontal drift is constant; the vertical scroll follows the shared fall speed.
        offsetX += Time.deltaTime * 0.1f;
        offsetY += Time.deltaTime * 0.5f * SkyManager.GlobalVariables.currentSpeed;
        // The Y offset is negated so the texture moves in the opposite direction to the growing
        // offset.
        meshRender.material.SetTextureOffset("_MainTex", new Vector2(offsetX, -offsetY));
    }
}
