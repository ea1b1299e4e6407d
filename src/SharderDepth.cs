/*
 * Keeps a particle effect drawn just above an NGUI widget. Every frame, in edit mode too, it
 * copies the widget's draw-call render queue plus OverDeth onto each shared material of this
 * object's Renderer.
 */
using UnityEngine;

/*
 *改变特效的渲染层
 *使用方法把这个脚本放在特效的Root节点下,重新生成一个材质球使用,重物粒子使用2100以上的层级会错误
 */
[RequireComponent(typeof(ParticleSystem))]
[ExecuteInEditMode]
public class SharderDepth : MonoBehaviour {
    /// <summary>
    /// 粒子控制器,如果不指定则控制父类转过来的
    /// </summary>
    public UIWidget UIDepth;
    //粒子组件
    private Renderer particle;
    //在UI渲染层级上要叠加的层数
    public int OverDeth = 1;
    void Awake() {
        particle = GetComponent<Renderer>();
    }

    void Update() {
        if (particle != null && UIDepth != null && UIDepth.drawCall != null) {
            foreach (var material in particle.sharedMaterials) {
                // With a draw-call queue of 3000 and OverDeth 1, the materials get 3001. The value
                // is written only when it differs, and it changes the shared material for every
                // renderer that uses it.
                if (material.renderQueue != UIDepth.drawCall.renderQueue + OverDeth) {
                    //粒子处于NGUI的这一层,只需在NGUI渲染顺序多1就可以.
                    material.renderQueue = UIDepth.drawCall.renderQueue + OverDeth;
                }
            }
        }
    }
}
