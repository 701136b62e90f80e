/*
 * Returns note transforms to the "Pool_Note" pool, either all at once or one at a time after 15
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//旋转音符|没有使用
public class RotateMusicNoteController : MSingleton<RotateMusicNoteController>
{
    //bottom platform node
    private List<Transform> noteList = new List<Transform>();

    protected override void Awake()
    {
        base.Awake();
    }

    public float offset = 9f;

    public void ShowNote()
    {
    }

    public void DespawnAllNote() {
        // Stops pending 15-second despawns first, so no queued coroutine despawns a note again
        // after the loop returns it.
        StopAllCoroutines();

        for (int i = 0; i < noteList.Count; i++) {
            PoolManager.Pools["Pool_Note"].Despawn(noteList[i], true);
        }
    }

    IEnumerator DespawnCurrNote(Transform noteTrans)
    {
        yield return new WaitForSeconds(15f);
        PoolManager.Pools["Pool_Note"].Despawn(noteTrans,true);
    }
}
