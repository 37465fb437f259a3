using UnityEngine;
using SBS.Math;

public class TextureShifter : MonoBehaviour
{
    public int materialIndex;

    protected Material materialToShift;
    public bool smooth = true;
    public float dt = 1;
    public Vector2 shift = new Vector2(1,0);

    void Start()
    {
        // Renderer.materials returns per-renderer copies, so the shift leaves the shared material
        // alone; materialIndex must be in range.
        materialToShift = gameObject.renderer.materials[materialIndex];
    }

    void Update()
    {
        // speed is fixed at 100, so currentShift is the same every frame: shift (1,0) with dt 1
        // gives (100,0), and with dt 3 gives 33.33 when smooth or 33 otherwise.
        float speed = 100;

        Vector2 currentShift = Vector2.zero;
        Vector2 currentOffset = materialToShift.mainTextureScale;

        if (smooth)
        {
            currentShift = shift * (speed / dt);
        }
        else
        {
            int smoothIterations = Mathf.FloorToInt(speed / dt);
            currentShift = shift * smoothIterations;
        }

        // currentOffset holds the texture scale; an axis is offset only when its scale is
        // positive.
        materialToShift.mainTextureOffset = new Vector2(currentOffset.x > 0 ? SBSMath.Frac(currentShift.x) : 0, currentOffset.y > 0 ? SBSMath.Frac(currentShift.y) : 0);

    }
}
