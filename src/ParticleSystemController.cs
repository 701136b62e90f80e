/*
 * Spawns pooled particle effects from "Pool_Particle" and returns each to the pool after a fixed
 * delay through a coroutine. The goal effect is parented under a given transform, while shock
 * effects are placed at the ball's world position. Shock effects are skipped when the theme
 * disables drop effects. The count variant also needs a count of at least 3, and it picks the
 * texture shown on the shared boingMat.
 */
using UnityEngine;
using System.Collections;

public class ParticleSystemController : MSingleton<ParticleSystemController>
{
    public Material boingMat;
    public Texture[] motivateTipTexture;

    protected override void Awake()
    {
        base.Awake();
    }

    #region == 通关特效效果 ==
    public void ShowGoalEffect(Transform parent) {

        //星形特效
        Transform effect = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_GoalEffect, "Pool_Particle");
        effect.SetParent(parent, false);
        effect.localPosition = Vector3.zero;
        // Vector3.left * 90 gives Euler angles (-90, 0, 0), a -90 degree turn about the X axis.
        effect.localRotation = Quaternion.Euler(Vector3.left * 90f);

        StartCoroutine("DespawnGoalEffect", effect);
    }

    IEnumerator DespawnGoalEffect(Transform effect) {
        yield return new WaitForSeconds(1.5f);
        PoolManager.Pools["Pool_Particle"].Despawn(effect, true);
    }
    #endregion

    //step 2    boing特效
    #region ==Boing效果==
    public void ShowShockEffect() {
        if (!ThemeManager.Instance.IsShowDropEffect){
            return;
        }

        Transform effect = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_ShockEffect, "Pool_Particle");
        effect.localRotation = Quaternion.identity;

        // Placed in world space at the ball without being parented, so the effect stays where the
        // bounce happened.
        effect.position = Ball.Instance.transform.position;
        
        StartCoroutine("DespawnShockEffect", effect);
    }
    public void ShowShockEffect(int count) {
        // Counts below 3 show nothing. Example: a count of 2 returns here.
        if (!ThemeManager.Instance.IsShowDropEffect || count < 3) {
            return;
        }

        Transform effect = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_ShockEffect, "Pool_Particle");
        effect.localRotation = Quaternion.identity;

        effect.position = Ball.Instance.transform.position;
        // The texture index is capped at 10, so motivateTipTexture needs 11 entries; a count of 12
        // uses index 10. boingMat is shared, so the new texture also shows on shock effects that
        // are still alive.
        boingMat.SetTexture("_MainTex", motivateTipTexture[Mathf.Min(count, 10)]);

        StartCoroutine("DespawnShockEffect", effect);
    }

    IEnumerator DespawnShockEffect(Transform effect) {
        // Shock effects live 3 seconds, compared with 1.5 for the goal effect.
        yield return new WaitForSeconds(3f);
        PoolManager.Pools["Pool_Particle"].Despawn(effect, true);
    }
    #endregion
}
