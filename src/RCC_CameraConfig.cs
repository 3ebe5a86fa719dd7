using UnityEngine;

/// <summary>
/// Configurates cameras and vehicles automatically form pivots.
/// </summary>
[AddComponentMenu("Sample Studio/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

    private Bounds combinedBounds;
    /// <summary>
    /// Is camera auto configured?
    /// </summary>
    public bool automatic = true;
    /// <summary>
    /// Distance of the camera.
    /// </summary>
    public float distance = 10f;
    /// <summary>
    /// Height of the camera.
    /// </summary>
    public float height = 5f;

    void Awake() {

        if (automatic) {

            // World-space renderer bounds are axis-aligned, so a rotated vehicle would measure
            // larger. Rotation is zeroed while measuring and restored afterwards.
            Quaternion temp = this.transform.rotation;
            this.transform.rotation = Quaternion.identity;
            // A largest half-size of 2.5 gives distance 3 and height 1.25.
            distance = MaxBoundsExtent(this.transform) * 1.2f;
            height = MaxBoundsExtent(this.transform) * .5f;
            if (height < 1f)
                height = 1f;
            this.transform.rotation = temp;

        }

    }

    public void SetCameraSettings() {

        RCC_Camera RCCCam = FindObjectOfType<RCC_Camera>();

        // Without a scene camera nothing changes.
        if (!RCCCam)
            return;

        RCCCam.TPSDistance = distance;
        RCCCam.TPSHeight = height;

    }

    /// <summary>
    /// Gets the max bounds extent of the GameObject.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static float MaxBoundsExtent(Transform obj) {

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();

        Bounds bounds = new Bounds();
        bool hasBounds = false;

        foreach (Renderer render in renderers) {

            if (hasBounds) {
                bounds.Encapsulate(render.bounds);
            } else {
                // Seeding from the first renderer keeps the empty default box at the origin out of
                // the result. With no renderers the extent stays 0.
                bounds = render.bounds;
                hasBounds = true;
            }

        }

        return Mathf.Max(bounds.extents.x, bounds.extents.y, bounds.extents.z);

    }

}
