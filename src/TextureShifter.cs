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
        // speed runs on with the time since the level loaded: smooth, the offset moves on by shift
        // every dt seconds; not smooth, it steps by shift once every dt seconds.
        float speed = Time.timeSinceLevelLoad;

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
