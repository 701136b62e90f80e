/*
 * Restyles shared materials, sprites and effects to match the current level. Each
 * "Messenger_StartGame" triggers ChangeScene_Simple, which maps the saved level onto one of five
 * palettes. It copies colors from template materials in the arrays into the live materials, swaps
 * sprite names after a one-second delay, and points the ball and speed-up effect at the same
 * index. ChangeScene_Glow and ChangeScene follow the same level-to-index pattern for other
 * material sets. ChangeScene uses six slots, not five. Writing to a shared Material changes every
 * renderer that uses it.
 */
using UnityEngine;
using System.Collections;

public class ColorController : MonoBehaviour
{
    /// <summary>
    /// When set, ChangeScene_Glow applies the palette texture and then overwrites it with the
    /// texture of testNormalPlatformMaterial.
    /// </summary>
    public bool isTest;
    public Material testNormalPlatformMaterial;
    public Material testBgMaterial;
    public Material testFailPlatformMaterial;
  
    
    public TrailChangeColor tcc;
    public SceneColorController scc;

    public Material musicBallTrailMat;
    /// <summary>
    /// The musicBall, cylinder, bg, note, desc, shock and key arrays are read at index (level - 1)
    /// % 6 in ChangeScene, so each needs six entries.
    /// </summary>
    public Color[] musicBallTrailColors;

    public Material musicBallMat;
    public Color[] musicBallColors;
    public Color[] musicBallDefaultColors;
    public Color[] musicBallHighLightColors;
    public Color[] musicBallLightColors;
    public Color[] musicBallRimColors;
    public float[] musicRimPowers;

    public Material cylinderMat;
    public Color[] cylinderColors;
    public Color[] cylinderDefaultColors;
    public Color[] cylinderHighLightColors;
    public Color[] cylinderLightColors;
    public Color[] cylinderRimColors;
    public float[] cylinderRimPowers;

    public Material bgMat;
    public Color[] bgMainColors;
    public float[] bglights;

    public Material musicBeNote;
    public Texture[] musicBeNoteMainTextures;

    public Material musicBoxPlatform;
    public Color[] musicBoxPlatformColors;
    public Color[] musicBoxPlatformDefaultColors;
    public Color[] musicBoxPlatformHighLightColors;
    public Color[] musicBoxPlatformLightColors;
    public Color[] musicBoxPlatformRimColors;
    public float[] musicBoxPlatformRimPowers;
    public Vector4[] musicBoxPlatformLightDir;

    //主界面音符背景
    public Color[] musicDescColors;
    public UISprite musicDescSprite;
    public UITexture musicDescTexture;

    //小球抖动特效
    public BallParticle bp;
    public GameObject[] speed01objs;
    public GameObject[] speed02objs;

    //小球轨迹特效
    public Material platformBeShockMat;
    public Color[] platformBeShockMatColor;

    public Material keyChangeColorMat;
    public Color[] keyChangeColors;
    public int currLevelz;
    
    //发光球轨迹特效
    public TrailRenderer glowBallTrail;
    /// <summary>
    /// Glow, rabbit, particle and platform template arrays are read at index (level - 1) % 5, so
    /// each needs five entries.
    /// </summary>
    public Material[] glowBallTrailMats;
    public TrailChangeColor glowBallTCC;

    //发光兔子
    public Material rabbitMat;
    public Material[] rabbitMats;

    //下水道爆发特效
    public ParticleSystem ps;
    public Color[] psColors;

    //发光bg
    public Renderer glowBgRenderer;
    public Material glowBgMaterial;
    public Material[] glowBgMats;

    //发光平台
    public Material normalPlatformMat;
    public Material[] normalPlatformMats;

    //发光危险平台
    public Material failPlatformMat;
    public Material[] failPlatformMats;

    //简单模式
    public Renderer simpleBgRenderer;
    /// <summary>
    /// simpleBgMats, triggerMatss, spriteNameArr, ballMatArr and speedup01Arr share the same
    /// five-slot index from ChangeScene_Simple.
    /// </summary>
    public Material[] simpleBgMats;
    public Material triggerMat;
    public Material[] triggerMatss;
    /// <summary>
    /// Every sprite in this array receives the same sprite name for the chosen palette.
    /// </summary>
    public UISprite[] animaSpriteArr;
    public string[] spriteNameArr;
    public Material ballMat;
    public Material[] ballMatArr;
    public Ball ball;
    public GameObject[] speedup01Arr;
    /// <summary>
    /// Subscribing in Awake means the listener exists before GameController.Start broadcasts the
    /// first game start.
    /// </summary>
    private void Awake() {
        Messenger.AddListener("Messenger_StartGame", ChangeScene_Simple);  
    }

    private void ChangeScene_Simple() {
        int currLevel = PlayerPrefsManger.CURRLEVEL;     
        // Example: level 7 gives (7 - 1) % 5 = 1, the second palette. Level 6 wraps back to 0, and
        // the default level 1 gives 0.
        int index = (currLevel - 1) % 5;
        simpleBgRenderer.material = simpleBgMats[index];
        // Only the gradient colors are copied into triggerMat. Objects already using triggerMat
        // pick up the new palette without a material swap.
        triggerMat.SetColor("_TopColor", triggerMatss[index].GetColor("_TopColor"));
        triggerMat.SetColor("_BottomColor", triggerMatss[index].GetColor("_BottomColor"));

        // Cancels a sprite swap still waiting from an earlier start, so only the latest palette
        // index is applied.
        StopAllCoroutines();
        StartCoroutine("ChangeAnimaBgCor", index);

        ballMat.SetColor("_TopColor", ballMatArr[index].GetColor("_TopColor"));
        ballMat.SetColor("_BottomColor", ballMatArr[index].GetColor("_BottomColor"));
        ball.SetDropEffectIndex(index);
        // Replaces just the first speed-up effect of the ball particle controller with this
        // palette's object.
        bp.speedUp01Effects[0] = speedup01Arr[index];
    }

    private void ChangeAnimaBg(int index) {
        for (int i = 0; i < animaSpriteArr.Length; i++) {
            animaSpriteArr[i].spriteName = spriteNameArr[index];
        }
    }

    private void ChangeScene_Glow() {
        int currLevel = PlayerPrefsManger.CURRLEVEL;     //1 2 3 4 5
        int index = (currLevel - 1) % 5;

        //发光平台轨迹
        glowBallTrail.materials[0].SetColor("_TintColor", glowBallTrailMats[index].GetColor("_TintColor"));
        glowBallTCC.oriColor = glowBallTrailMats[index].GetColor("_TintColor");

        //发光兔子
        rabbitMat.SetColor("_Color", rabbitMats[index].GetColor("_Color"));
        rabbitMat.SetColor("_DefaultColor", rabbitMats[index].GetColor("_DefaultColor"));
        rabbitMat.SetColor("_HighLightColor", rabbitMats[index].GetColor("_HighLightColor"));
        rabbitMat.SetFloat("_PowValue", rabbitMats[index].GetFloat("_PowValue"));
        rabbitMat.SetColor("_LightColor", rabbitMats[index].GetColor("_LightColor"));
        rabbitMat.SetVector("_LightDir", rabbitMats[index].GetVector("_LightDir"));
        rabbitMat.SetColor("_RimColor",  rabbitMats[index].GetColor("_RimColor"));
        rabbitMat.SetFloat("_RimPower", rabbitMats[index].GetFloat("_RimPower"));

        //发光兔子的爆发特效
        ps.startColor = psColors[index];

        //发光平台
        normalPlatformMat.SetTexture("_MainTex", normalPlatformMats[index].GetTexture("_MainTex"));
        // Applied after the palette texture so the test texture wins whenever isTest is set.
        if (isTest) {
            normalPlatformMat.SetTexture("_MainTex", testNormalPlatformMaterial.GetTexture("_MainTex"));
        }

        //发光悲剧平台
        failPlatformMat.SetColor("_Color", failPlatformMats[index].GetColor("_Color"));
        failPlatformMat.SetColor("_DefaultColor", failPlatformMats[index].GetColor("_DefaultColor"));
        failPlatformMat.SetColor("_HighLightColor", failPlatformMats[index].GetColor("_HighLightColor"));
        failPlatformMat.SetFloat("_PowValue", failPlatformMats[index].GetFloat("_PowValue"));
        failPlatformMat.SetColor("_LightColor", failPlatformMats[index].GetColor("_LightColor"));
        failPlatformMat.SetVector("_LightDir", failPlatformMats[index].GetVector("_LightDir"));
        failPlatformMat.SetColor("_RimColor", failPlatformMats[index].GetColor("_RimColor"));
        failPlatformMat.SetFloat("_RimPower", failPlatformMats[index].GetFloat("_RimPower"));
    }

    private void ChangeScene() {
        int currLevel = PlayerPrefsManger.CURRLEVEL;     //1 2 3 4 5
        // Six slots here: level 7 gives index 0, and level 6 gives 5.
        int index = (currLevel - 1) % 6;

        //小球轨迹
        tcc.oriColor = musicBallTrailColors[index];
        musicBallTrailMat.SetColor("_TintColor", musicBallTrailColors[index]);

        //小球
        musicBallMat.SetColor("_Color", musicBallColors[index]);
        musicBallMat.SetColor("_DefaultColor", musicBallDefaultColors[index]);
        musicBallMat.SetColor("_HighLightColor", musicBallHighLightColors[index]);
        musicBallMat.SetColor("_LightColor", musicBallLightColors[index]);
        musicBallMat.SetColor("_RimColor", musicBallRimColors[index]);
        musicBallMat.SetFloat("_RimPower", musicRimPowers[index]);

        //地板
        scc.SetNewCylinderColor(cylinderRimColors[index]);

        cylinderMat.SetColor("_Color", cylinderColors[index]);
        cylinderMat.SetColor("_DefaultColor", cylinderDefaultColors[index]);
        cylinderMat.SetColor("_HighLightColor", cylinderHighLightColors[index]);
        cylinderMat.SetColor("_LightColor", cylinderLightColors[index]);
        cylinderMat.SetColor("_RimColor", cylinderRimColors[index]);
        cylinderMat.SetFloat("_RimPower", cylinderRimPowers[index]);
       

        //关卡场景装饰音符
        musicBeNote.SetTexture("_MainTex", musicBeNoteMainTextures[index]);
     

        //主界面介绍不同音乐时的背景颜色
        musicDescTexture.color = musicDescColors[index];


        //平台小球蹦出去的特效颜色
        platformBeShockMat.SetColor("_Color", platformBeShockMatColor[index]);

        //key变色机关
        keyChangeColorMat.SetColor("_MainColor", keyChangeColors[index]);
    }

    private IEnumerator ChangeAnimaBgCor(int index) {
        // The one-second wait runs before the sprite names change.
        yield return new WaitForSeconds(1f);
        ChangeAnimaBg(index);
    }
}
