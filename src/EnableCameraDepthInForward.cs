using UnityEngine;


    /// <summary>
    /// This script adds depth map support to the camera.
    /// You will be able to read depth map values in frag shader by calling SAMPLE_DEPTH_TEXTURE
    /// </summary>
    [RequireComponent (typeof (Camera))]
    public class EnableCameraDepthInForward : MonoBehaviour
    {
        void Start()
        {
            Set();
        }

        /// <summary>
        /// Asks for depth only when the camera has no depth mode at all, so a mode that is already
        /// set, such as depth with normals, is kept.
        /// </summary>
        void Set()
        {
            if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
            {
                GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
            }
        }
    }
