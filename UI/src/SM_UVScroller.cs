/*
 * Scrolls the main texture of one material slot each frame by adding speed times frame time to a
 * running offset.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour
{
    public int targetMaterialSlot;
    public float speedX;
    public float speedY = 0.5f;
    private float timeWentX;
    private float timeWentY;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // At speedY 0.5 the Y offset grows by 0.5 per second, and the running totals are never
        // wrapped.
        timeWentY += Time.deltaTime * speedY;
		timeWentX += Time.deltaTime * speedX;
        gameObject.GetComponent <Renderer>().materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
    }
}
