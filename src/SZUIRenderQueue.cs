//脚本挂在需要ugui修改rendercomponent queue的地方
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour
{

		public bool runOnlyOnce;
		public int renderQueue = 3000;

		// Use this for initialization
		void Start ()
		{
				Update();
		
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (this.GetComponent<Renderer>() != null && this.GetComponent<Renderer>().sharedMaterial!=null) {
						
						// Changes the shared material, so every renderer using it changes.
						this.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
				}
				// Disables only in play mode; edit mode keeps reapplying.
				if (runOnlyOnce && Application.isPlaying) {
						this.enabled = false;
				}
	
		}
}
