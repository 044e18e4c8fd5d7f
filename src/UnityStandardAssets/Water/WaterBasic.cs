/*
 * Scrolls a water material's waves in both edit and play mode by writing a time-based offset to
 * its shared material every frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {

        void Update()
        {
            Renderer r = GetComponent<Renderer>();
            if (!r)
                return;
            // Because sharedMaterial is edited, every renderer using this material moves together,
            // and in edit mode the change is written to the material asset.
            Material mat = r.sharedMaterial;
            if (!mat)
                return;

            Vector4 waveSpeed = mat.GetVector("WaveSpeed");
            float waveScale = mat.GetFloat("_WaveScale");

            // Time is divided by 20, scaled by _WaveScale and multiplied per component by
            // WaveSpeed. Mathf.Repeat then wraps each result into 0–1, so a raw offset of 2.3
            // becomes 0.3 and the value stays small as time grows.
            float t = (Time.time / 20.0f);

            Vector4 offset4 = waveSpeed * (t * waveScale);
            Vector4 offsetClamped = new Vector4(Mathf.Repeat(offset4.x, 1.0f), Mathf.Repeat(offset4.y, 1.0f), Mathf.Repeat(offset4.z, 1.0f), Mathf.Repeat(offset4.w, 1.0f));
            mat.SetVector("_WaveOffset", offsetClamped);
        }
    }
}
