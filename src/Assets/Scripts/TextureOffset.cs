/*
 * Scrolls the material's main texture horizontally as game time passes.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
		// Offset grows by 0.1 UV units per second.
		float offset = Time.time * 0.1F;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset,0));
	}
}
