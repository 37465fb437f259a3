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
        // Smooth, the offset moves on by shift every dt seconds since the level loaded; not smooth,
        // it steps by shift once every dt seconds.
        float elapsed = Time.timeSinceLevelLoad;

        Vector2 currentShift = Vector2.zero;
        Vector2 currentScale = materialToShift.mainTextureScale;

        if (smooth)
        {
            currentShift = shift * (elapsed / dt);
        }
        else
        {
            int smoothIterations = Mathf.FloorToInt(elapsed / dt);
            currentShift = shift * smoothIterations;
        }

        // An axis is offset only when its texture scale is positive.
        materialToShift.mainTextureOffset = new Vector2(currentScale.x > 0 ? SBSMath.Frac(currentShift.x) : 0, currentScale.y > 0 ? SBSMath.Frac(currentShift.y) : 0);

    }
}
