/*
 * Drives the player ball's reaction to platforms. Trigger contacts decide between bounce, super
 * break, death, win and speed-up, while Update tracks the lowest height reached and calls
 * PassPlatform once it drops below the current platform. A streak counter rises on each pass and
 * resets on most contacts, and a streak of 15 turns the next contact into a break-through.
 * Messenger events start and revive a round, and most effects go through other singletons and the
 * particle pool. An optional pass-football mode swaps global gravity and drag, and an optional
 * spin follows a win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class Ball : MSingleton<Ball>
{
    /// <summary>
    /// Acceleration ends when accPassCount exceeds this, which happens on the sixth platform passed
    /// while accelerated.
    /// </summary>
    private const int maxPassCount = 5;

    public float startSize;

    // Super Break
    public GameObject successEffect;
    public Material faceMat;
    public Texture faceUp;
    public Texture faceDown;
    
    public GameObject ballEntity;

    public GameObject deadPS;

    public float startDrag = 1.5f;
    public float endDrag = 0.5f;


    /// <summary>
    /// Counts platforms passed since the last contact. Once it reaches superContinuousCount (15),
    /// the next Normal or Fail contact breaks through instead of bouncing or dying.
    /// </summary>
    private int continuousCount;
    // Super Break
    private int superContinuousCount = 15;

    // Speed up color
    private float yOffset;
    private float oriYoffset;
    /// <summary>
    /// yOffset is added to the lowest height before it is compared with the platform. At -5 a pass
    /// registers while the ball is still up to 5 units above it, so passes are counted earlier
    /// during acceleration.
    /// </summary>
    private float speedUpYoffset = -5;

    private Animation mAnima;
    private BallPhysics ballPhysics;
    private Transform mTrans;
    private bool setUpvelocity;

    private Vector3 rotateAroundAxis = new Vector3(0, 30, -2.3f);

    //success
    private bool isSuccess;

    // pass
    public float passDrag;
    public Vector3 passVelocity;
    public float dropGravity;
    public float dropDrag;
    public bool isPassFootball;


    public float dropEffectOffsetY;
    public float dropEffectPosZ;
    public Vector3 dropEffectEuler;

    private float rotateSpeed;
    private bool isRotateStart;
    public bool IsRotateStart
    {
        get
        {
            return isRotateStart;
        }
        set
        {
            isRotateStart = value;
        }
    }

    public Transform rotateCircle;

    private float lastCollisionTime = -1;
    private bool isCheckPassPlatform = true;

    private Vector3 successSpeed;

    /// <summary>
    /// True when a trigger arrives with the same Time.time as the previous one, meaning the same
    /// frame.
    /// </summary>
    private bool isSameFrame;

    private bool isSuperBreakInSameFrame;

    private Collider mCollider;

    private bool isAcc;

    public bool IsAcc
    {
        get
        {
            return isAcc;
        }
    }

    private int accPassCount =0;

    private bool isBeRed;

    /// <summary>
    /// Lowest y seen this round; Update only ever lowers it, and start and revive reset it to
    /// 99999. Pass detection therefore uses the deepest point reached, and a bounce back up does
    /// not undo it.
    /// </summary>
    private float ballLowestPosY = 99999f;

    /// <summary>
    /// Main camera culling masks, applied when the spin ends and when it starts respectively.
    /// </summary>
    private int cullingMaskNotRotate = 2871;
    private int cullingMaskRotate = 3895;

    /// <summary>
    /// Seconds for one full turn of rotateCircle, so a spin of totalCircle turns lasts
    /// timePreCircle * totalCircle.
    /// </summary>
    private float timePreCircle = 0.6f;

    #region UnityEvent

    void Awake()
    {
        base.Awake();
        mCollider = collider;
        ballPhysics = GetComponent<BallPhysics>();
        mTrans = transform;
        // Round start and revive arrive only as Messenger events, and each resets position,
        // physics and effect state.
        Messenger.AddListener("Messenger_StartGame", GameStart);
        Messenger.AddListener("Messenger_Revive", Revive);

    }

    /// <summary>
    /// Adds, for every contiguous subarray, the sum of its distinct values, and logs each value
    /// counted. For {1,2,1} the subarrays give 1, 3, 3, 2, 3 and 1, totalling 13. indexList skips
    /// repeats and is cleared per subarray, so cost grows roughly with the fourth power of the
    /// length.
    /// </summary>
    private int SumDistinctValuesOfSubarrays(int[] arr)
    {

        int totalCount = 0;

        List<int> indexList = new List<int>();

        for (int i = 0; i < arr.Length; i++)
        {
            for (int j = i; j < arr.Length; j++)
            {
                int count = 0;
                for (int k = i; k <= j; k++)
                {
                    if (indexList.Contains(arr[k]))
                    {
                        continue;
                    }
                    Debug.Log(arr[k]);
                    count += arr[k];
                    indexList.Add(arr[k]);
                }
                totalCount += count;
                indexList.Clear();
            }
        }

        return totalCount;
    }


    void OnTriggerEnter(Collider other)
    {
        PlatformManager.Instance.CheckBeforeTrigger(other.transform.position);
        //success     
        //多个球同时掉落 当成功的时候

        if (isSuccess)
        {
            // After a win, every later contact just replays the landing effects and bounces. It
            // returns before the active-round check and the streak reset.
            PlatformManager.Instance.HitPlatform(true);
            
            Messenger.Broadcast("Messenger_BallHitCollider");
            PlayDropPS(other.transform);
            BallScale.Instance.PlayScaleAnima();
            PlatformManager.Instance.PlatformPlayAnimation();
            PlayRipple(other.transform);
            ballPhysics.SetVelocity();
            StartRotate(false);
            isRotateStart = true;

            SoundController.Instance.PlayEffect(SoundsType.Drop_Leaf);
            
            return;
        }

        // Outside an active round, only the win bounce above reacts.
        if (!GameController.IsGameActive)
        {
            return;
        }
        //hit on the same frame
        if (Time.time == lastCollisionTime)
        {
            // After a super break in this frame, the other triggers are dropped. isSameFrame also
            // keeps PlayDropPS from spawning a second effect.
            isSameFrame = true;
            if (isSuperBreakInSameFrame)
            {
                return;
            }
        }
        else
        {
            isSameFrame = false;
            isSuperBreakInSameFrame = false;
        }
        lastCollisionTime = Time.time;
        
        //event
        //如果之前是下落状态(pass 状态) 则 立即停止
        StartPass();

        if (other.gameObject.CompareTag("Normal"))
        {
            Messenger.Broadcast("Messenger_BallHitCollider");

            // Normal contacts show the motivation tip only from a streak of 2, while Fail and
            // Success contacts show it from 1.
            if (continuousCount > 1)
            {
                Messenger.Broadcast<int>("Messenger_ShowMotivateTip", continuousCount);
            }

            if (continuousCount >= superContinuousCount)
            {
                // Breaks through instead of bouncing. The streak is reset here, the return skips
                // the shared reset at the end, and isSuperBreakInSameFrame drops any further
                // trigger this frame.
                PlatformManager.Instance.HitPlatform(true);

                ParticleSystemController.Instance.ShowShockEffect(continuousCount);
                
                
                Messenger.Broadcast<int, bool>("Messenger_PassPlatform_Shock", continuousCount, true);
                Messenger.Broadcast("Messenger_BallHitCollider");
                ballPhysics.SetVelocity();
                ResetContinuousCount();
                PlayDropPS(other.transform);
                
                SoundController.Instance.PlayEffect(SoundsType.Break_Crush);
                if (faceUp != null)
                {
                    faceMat.SetTexture("_MainTex", faceUp);
                }
                BallScale.Instance.PlayScaleAnima();
                Messenger.Broadcast("Messenger_BallHitPlatform");
                Platform.Vibrate(50);
                isSuperBreakInSameFrame = true;
                return;
            }

            // In pass-football mode the follower NPC is sent back before the bounce.
            if (isPassFootball)
            {
                FollowBallNpc.Instance.MoveToOriginal();
            }
            ballPhysics.SetVelocity();
            PlayDropPS(other.transform);

            SoundController.Instance.PlayEffect(SoundsType.Drop_Leaf);
            

            BallScale.Instance.PlayScaleAnima();
            Messenger.Broadcast("Messenger_BallHitPlatform");
            PlatformManager.Instance.PlatformPlayAnimation();

            PlayRipple(other.transform);

            isCheckPassPlatform = false;
            Invoke("SetCheckPassPlatform", 0.35f);

            PlatformManager.Instance.HitPlatform(true);
        }
        else if (other.gameObject.CompareTag("Fail"))
        {
            Messenger.Broadcast("Messenger_BallHitCollider");

            if (continuousCount > 0)
            {
                Messenger.Broadcast<int>("Messenger_ShowMotivateTip", continuousCount);
            }
            
            // A long enough streak also saves the ball on a Fail platform, running the same
            // break-through path so the round continues.
            if (continuousCount >= superContinuousCount)
            {
                PlatformManager.Instance.HitPlatform(true);

                ParticleSystemController.Instance.ShowShockEffect(continuousCount);
                
                Messenger.Broadcast<int, bool>("Messenger_PassPlatform_Shock", continuousCount, true);
                Messenger.Broadcast("Messenger_BallHitCollider");
                ballPhysics.SetVelocity();
                ResetContinuousCount();
                PlayDropPS(other.transform);

                SoundController.Instance.PlayEffect(SoundsType.Break_Crush);
                if (faceUp != null)
                {
                    faceMat.SetTexture("_MainTex", faceUp);
                }
                BallScale.Instance.PlayScaleAnima();
                Messenger.Broadcast("Messenger_BallHitPlatform");
                Platform.Vibrate(50);
                isSuperBreakInSameFrame = true;
                return;
            }

            // Otherwise the round is lost: physics stops, the fail event goes out and the visible
            // ball is hidden before the death and landing effects play.
            ballPhysics.SetKinematic(true);
            //game over event
            Messenger.Broadcast("Messenger_GameFail");
            NGUITools.SetActive(ballEntity, false);
            PlayDeadPS();
            PlayDropPS(other.transform);
            SoundController.Instance.PlayEffect(SoundsType.Dead);

            PlayRipple(other.transform);

            // A Fail object may carry a PianoKey, and its effect plays only when one is attached.
            PianoKey key = other.gameObject.GetComponent<PianoKey>();
            if(key != null)
            {
                key.PlayEffect();
            }

            //FLurry
            if (GameController.CurrGameType == GameType.Story
                && PlayerPrefsManger.CURRLEVEL < 100)
            {
                // Failures are recorded only for story levels below 100.
                FlurryManager.RecordFlurry(FlurryManager.Event_Level.Level_Fail, PlayerPrefsManger.CURRLEVEL.ToString());
            }

            //ball over the platform
            isCheckPassPlatform = false;
            Invoke("SetCheckPassPlatform", 0.35f);

            TipMask.Instance.SetMaskPos(other.gameObject);
        }
        else if (other.gameObject.CompareTag("Success"))
        {
            // Setting isSuccess routes every later contact to the win bounce at the top of this
            // method.
            PlatformManager.Instance.HitPlatform(true);

            if (continuousCount > 0)
            {
                Messenger.Broadcast<int>("Messenger_ShowMotivateTip", continuousCount);
            }
            
            Messenger.Broadcast("Messenger_BallHitCollider");
            isSuccess = true;
            //success event
            Messenger.Broadcast("Messenger_GameSuccess");
            SoundController.Instance.PlayEffect(SoundsType.Drop_Leaf);
            SoundController.Instance.PlayEffect(SoundsType.Win);
            PlayDropPS(other.transform);
            BallScale.Instance.PlayScaleAnima();
            
            PlatformManager.Instance.PlatformPlayAnimation();

            PlayRipple(other.transform);
            ballPhysics.SetVelocity();

            // With false, StartRotateUpdate sets zero turns, so when spins are enabled this only
            // waits 0.8 s before restoring the cameras.
            StartRotate(false);
            isRotateStart = true;
        }
        else if (other.gameObject.CompareTag("AccProp"))
        {
            // Speed-up prop: with the collider off the ball triggers nothing more. Passes then
            // come only from the height check until the sixth accelerated pass re-enables it.
            isAcc = true;
            mCollider.enabled = false;
            accPassCount = 0;
            isBeRed = false;
            yOffset = speedUpYoffset;
        }
        
        // Every branch that does not return reaches this line, so Success, AccProp, ordinary
        // bounces, deaths and untagged colliders all clear the streak.
        ResetContinuousCount();

        // Super Break
        if (faceUp != null)
        {
            faceMat.SetTexture("_MainTex", faceUp);
        }
    }

    /// <summary>
    /// Runs on the first pass of each acceleration, because picking up the prop clears isBeRed.
    /// </summary>
    private void BallBeRed()
    {
        isBeRed = true;
        BallParticle.Instance.ShowAllParticle();
        BallTrail.Instance.BeRed();
        BallSelect.Instance.BeRed();
    }

    private void SetCheckPassPlatform()
    {
        isCheckPassPlatform = true;
    }
    
    #endregion

    void Update()
    {
        // Runs before the active check so that a spin keeps turning when no round is active.
        RotateUpdate();
        
        if (!GameController.IsGameActive)
        {
            return;
        }

        if(mTrans.position.y<ballLowestPosY)
        {
            ballLowestPosY = mTrans.position.y;
        }
        CheckBallPos();
        if (!isPassFootball && !isPlayRotate)
        {
            // Drag eases from startDrag to endDrag with level progress. With the defaults 1.5 and
            // 0.5, a progress of 0.4 gives 1.1, and Lerp clamps progress to 0..1.
            ballPhysics.Rigid.drag = Mathf.Lerp(startDrag, endDrag, PlatformManager.Instance.GetProcess);
        }
    }

    private void CheckBallPos()
    {
        // With the platform at y 10 and yOffset 0, the lowest height must drop below 10. With the
        // speed-up offset -5, a lowest height of 14.9 already counts, since 14.9 - 5 = 9.9.
        if (ballLowestPosY + yOffset < PlatformManager.GetCurrPlatformPos().y)
        {
            PassPlatform();
        }
    }

    public void PassPlatform()
    {
        PlatformManager.Instance.HitPlatform(false);
        
        StartDrop();

        // Both messages carry the streak before this pass is added, so the first pass of a streak
        // broadcasts 0.
        Messenger.Broadcast<int>("Messenger_PassPlatform", continuousCount);
        Messenger.Broadcast<int>("Messenger_ShowContinueTip", continuousCount);

        SoundController.Instance.PlayEffect(SoundsType.Break_Break);

        AddContinuousCount();

        //Super break
        if (faceDown != null)
        {
            faceMat.SetTexture("_MainTex", faceDown);
        }

        // The sixth accelerated pass (6 > 5) ends acceleration, re-enables the collider and
        // restores yOffset.
        if (isAcc)
        {
            accPassCount++;
            if (accPassCount > maxPassCount)
            {
                accPassCount = 0;
                isAcc = false;
                mCollider.enabled = true;
                yOffset = oriYoffset;
            }
            if (!isBeRed)
            {
                BallBeRed();
            }
        }
    }

    private void LateUpdate()
    {
        if (setUpvelocity && !isPassFootball)
        {
            ballPhysics.SetVelocity();
            setUpvelocity = false;
        }
    }

    

    private void Revive()
    {
        // Clearing the lowest-height record makes pass detection start again from the ball's new
        // position.
        ballLowestPosY = 99999f;
        isSuccess = false;
        NGUITools.SetActive(ballEntity, true);
        ballPhysics.SetKinematic(false);
        NGUITools.SetActive(successEffect, false);
        // The ball is lifted 30 units from where it died, or a net 19.5 in pass-football mode. The
        // camera jumps to a fixed height above its start.
        mTrans.localPosition += Vector3.up * 30;
        if (isPassFootball)
        {
            mTrans.localPosition -= Vector3.up * 10.5f;
            StartDrop();
        }
        StopDeadPS();
        BallScale.Instance.StopPlay();

        Camera.main.transform.position = new Vector3(0, 21.97198f, -50) + Vector3.up * 20;
    }

    private void GameStart()
    {
        //试用修复可能球一直在非物理运动的BUG
        ballLowestPosY = 99999f;

        StopRotate();
        isSuccess = false;
        NGUITools.SetActive(ballEntity, true);
        ballPhysics.SetKinematic(false);

        BallScale.Instance.StopPlay();

        NGUITools.SetActive(successEffect, false);
        // Each round starts the ball at a fixed local position, slightly further back in
        // pass-football mode, and clears its rotation.
        mTrans.localPosition = new Vector3(0, 20, -9.4f);
        if (isPassFootball)
        {
            mTrans.localPosition = new Vector3(0, 20, -9f);
            StartDrop();
        }
        
        mTrans.localRotation = Quaternion.identity;
        Camera.main.transform.position = new Vector3(0, 21.97198f, -50) + Vector3.up * 20;
        StopDeadPS();

        if (isPassFootball)
        {
            FollowBallNpc.Instance.MoveToOriginal();
        }

        if (GameController.CurrGameType == GameType.Endless)
        {
            isRotateStart = false;
        }
    }

    private void ResetContinuousCount()
    {
        continuousCount = 0;
    }

    private void AddContinuousCount()
    {
        continuousCount += 1;
    }

    private void PlayRipple(Transform collision)
    {
        // Skipped when the current theme turns platform effects off.
        if (!ThemeManager.Instance.IsShowPlatformEffect)
        {
            return;
        }
        Transform trans = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_PlatformEffect, "Pool_Particle");
        trans.position = collision.transform.position;
        trans.rotation = Quaternion.Euler(Vector3.zero);

        // The pooled effect returns to Pool_Particle 0.4 s later.
        StartCoroutine("DespawnPlatformEffect", trans);
    }

    private IEnumerator DespawnPlatformEffect(Transform trans)
    {
        yield return new WaitForSeconds(0.4f);
        PoolManager.Pools["Pool_Particle"].Despawn(trans);
    }

    private IEnumerator DoScaleAnimation()
    {
        float timer = 0;
        mTrans.localScale = new Vector3(0.85f, 0.55f, 0.85f);
        while (timer < 0.2f)
        {
            timer += Time.deltaTime;
        }
        yield return null;
    }

    private int dropEffectIndex;

    /// <summary>
    /// Selects which entry of ConstantVar.ResourcePath_Particle_DropEffectArr PlayDropPS spawns, so
    /// it must be a valid index into that array.
    /// </summary>
    public void SetDropEffectIndex(int index)
    {
        dropEffectIndex = index;
    }

    private float lastPlayDropPSTime;

    private void PlayDropPS(Transform other)
    {
        // At most one landing effect plays per 0.1 s, so a second trigger in the same frame
        // already returns here.
        if (Mathf.Abs(Time.time - lastPlayDropPSTime) < 0.1f)
        {
            return;
        }
        lastPlayDropPSTime = Time.time;

        if (isSameFrame)
        {
            return;
        }

        Transform dropEffectTrans = null;

        dropEffectTrans = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_DropEffectArr[dropEffectIndex], "Pool_Particle");
        dropEffectTrans.localRotation = Quaternion.Euler(Vector3.right * -90);
        // Four themes use fixed heights above the platform and z -11. Any other theme takes its
        // offset, z and rotation from the inspector fields.
        if (ThemeManager.Instance.themeType == ThemeType.Horse01)
        {
            dropEffectTrans.position = new Vector3(0, other.transform.position.y + 1.6f, -11);
        }
        else if (ThemeManager.Instance.themeType == ThemeType.Glow02)
        {
            dropEffectTrans.position = new Vector3(0, other.transform.position.y + 2f, - 11);
        }
        else if (ThemeManager.Instance.themeType == ThemeType.BasketBall01)
        {
            dropEffectTrans.position = new Vector3(0, other.transform.position.y + 0.8f, -11);
            dropEffectTrans.localRotation = Quaternion.identity;
        }
        else if (ThemeManager.Instance.themeType == ThemeType.BasketBall02)
        {
            dropEffectTrans.position = new Vector3(0, other.transform.position.y + 1.3f, -11);
            dropEffectTrans.localRotation = Quaternion.identity;
        }

        else
        {
            dropEffectTrans.position = new Vector3(0, other.transform.position.y + dropEffectOffsetY, dropEffectPosZ);
            dropEffectTrans.localRotation = Quaternion.Euler(dropEffectEuler);
        }
        // Parenting to the platform makes the effect move with it. Toggling it off and on re-runs
        // its enable logic even when a reused pooled object was still active.
        dropEffectTrans.parent = other.transform;
        PlatformManager.Instance.SpawnDropEffect(dropEffectTrans);
        NGUITools.SetActive(dropEffectTrans.gameObject, false);
        NGUITools.SetActive(dropEffectTrans.gameObject, true);
    }

    private void PlayDeadPS()
    {
        BallDead.Instance.ShowDeadPS();
    }

    private void StopDeadPS()
    {
        BallDead.Instance.HideDeadPS();
    }

    #region Drop

    private void StartDrop()
    {
        if (!isPassFootball)
        {
            return;
        }
        // Physics.gravity is global, so this affects every rigidbody in the scene, not only the
        // ball.
        Physics.gravity = Vector3.up * dropGravity;
        ballPhysics.Rigid.drag = dropDrag;
    }

    #endregion

    #region Pass

    private void StartPass()
    {
        if (!isPassFootball)
        {
            return;
        }
        // Gravity stays at zero and drag at passDrag until StartDrop sets dropGravity again.
        Physics.gravity = Vector3.zero;

        ballPhysics.Rigid.drag = passDrag;
    }

    private void Pass(Vector3 speed)
    {
        if (!isPassFootball)
        {
            return;
        }
        ballPhysics.SetVelocity(speed);
        // An upward launch cancels any pending StartDrop invoke.
        if (speed.y > 0)
        {
            CancelInvoke("StartDrop");
        }
    }

    private void PassByDestroy()
    {
        if (!isPassFootball)
        {
            return;
        }
        // When passVelocity points upward, Pass cancels any earlier StartDrop, leaving only the
        // one scheduled 0.68 s from now.
        StartPass();
        Pass(passVelocity);
        FollowBallNpc.Instance.MoveToOriginal();
        Invoke("StartDrop", 0.68f);
    }

    #endregion

    private Transform deadPSEffectTrans;
    public Camera ballCamera;
    public Camera mainCamera;

    private bool isPlayRotate;

    private bool isRotateOffOn;


    private void StartRotate(bool isStart = false)
    {
        // Every spin method returns at once unless isRotateOffOn is true.
        if (!isRotateOffOn)
        {
            return;
        }

        StartRotateUpdate(isStart);
        NGUITools.SetActive(ballCamera.gameObject, false);
        // Hides the ball camera and gives the main camera cullingMaskRotate for the spin.
        // StopRotate and the end of RotateUpdate undo both.
        mainCamera.cullingMask = cullingMaskRotate;
    }

    private void StopRotate()
    {
        if (!isRotateOffOn)
        {
            return;
        }

        StopRotateUpdate();
        rotateCircle.localEulerAngles = Vector3.zero;
        isPlayRotate = false;
        BallLightPoint.Instance.StopRotate();
        NGUITools.SetActive(ballCamera.gameObject, true);
        mainCamera.cullingMask = cullingMaskNotRotate;
    }

    private float totalCircle;
    private bool isRotateBall;
    private float rotateTimer;

    private bool isWaitForOver;

    private void StartRotateUpdate(bool isStart)
    {
        if (!isRotateOffOn)
        {
            return;
        }

        // With true, two turns start at once. With false, there are zero turns after a 0.8 s wait,
        // so RotateUpdate ends the spin on its first check after the wait.
        totalCircle = isStart ? 2 : 0;
        isRotateBall = true;
        rotateTimer = 0;
        isPlayRotate = true;
        BallLightPoint.Instance.StartRotate();
        isWaitForOver = !isStart;
    }
    
    private void StopRotateUpdate()
    {
        if (!isRotateOffOn)
        {
            return;
        }

        isRotateBall = false;
    }


    private void RotateUpdate()
    {
        if (!isRotateOffOn)
        {
            return;
        }

        if (isRotateBall)
        {
            rotateTimer += Time.deltaTime;
            // The wait uses the first 0.8 s and then resets the timer, so the turns are timed from
            // zero.
            if (isWaitForOver)
            {
                if (rotateTimer > 0.8f)
                {
                    isWaitForOver = false;
                    rotateTimer = 0;
                }
                return;
            }

            if (rotateTimer < timePreCircle * totalCircle)
            {
                // The angle is the fraction through the current turn. At 0.6 s per turn, a timer
                // of 0.9 gives 0.3 / 0.6 * 360 = 180 degrees, and two turns finish at 1.2 s.
                rotateCircle.localEulerAngles = (rotateTimer % timePreCircle) / timePreCircle * 360 * Vector3.up;
            }
            else
            {
                // At the end of the spin the circle is reset and the cameras are restored, as
                // StopRotate does.
                rotateCircle.localEulerAngles = Vector3.zero;
                isRotateBall = false;
                isPlayRotate = false;
                BallLightPoint.Instance.StopRotate();
                NGUITools.SetActive(ballCamera.gameObject, true);
                mainCamera.cullingMask = cullingMaskNotRotate;
            }

        }
    }
}
