/*
 * Exposes fixed feature switches as static methods, most returning a constant. Only the variant
 * string depends on state: InitABType runs lazily on first use, sets abType and isInit, and later
 * calls reuse the cached value.
 */
using UnityEngine;

public class ABTest : MonoBehaviour {

    // Types

    private enum ABType {
        Type_A = 0,
        Type_B = 1
    }

    // Static Public Methods

    public static void InitABType() {
        // Reads a stored variant if one exists, else asks the platform, but the assignment that
        // follows sets Type_A in every case, so GetCurrABTypeStr returns "A".
        if (PlayerPrefs.HasKey(ABTest_CurrType)) {
            abType = (ABType)PlayerPrefs.GetInt(ABTest_CurrType);
        } else {
            abType = Platform.GetIsTypeA() ? ABType.Type_A : ABType.Type_B;
        }
        abType = ABType.Type_A;
        isInit = true;
    }

    public static bool IsEndlessEnable() {
        return false;
    }

    /// <summary>
    /// Triggers the lazy initialisation but returns true whatever variant was chosen; the next two
    /// switches follow the same pattern.
    /// </summary>
    public static bool IsReadNewStoryData() {
        if (!isInit) InitABType();
        return true;
    }

    public static bool IsUseNewStoryLogic() {
        if (!isInit) InitABType();
        return true;
    }

    public static bool IsUseNewPlatformPath() {
        if (!isInit) InitABType();
        return true;
    }

    public static string GetCurrABTypeStr() {
        if (!isInit) InitABType();
        return abType == ABType.Type_A ? "A" : "B";
    }

    public static bool IsNewDropEffect() {
        return true;
    }

    public static bool IsPlatformChangeColor() {
        return false;
    }

    public static bool IsNewDeadEffect() {
        return true;
    }

    public static bool IsTapToRestart() {
        return false;
    }

    public static bool IsShowStave() {
        return false;
    }

    public static bool IsShowComboUI() {
        return false;
    }

    public static bool IsBornSpeedUpProp() {
        return false;
    }
    
    public static bool IsBgCylinderChangeColor() {
        return false;
    }

    public static bool IsFixedLevel() {
        return false;
    }

    public static bool IsArtTestScene() {
        return false;
    }

    public static bool IsNewPathPlatform() {
        return true;
    }

    // Private Fields

    private const string ABTest_CurrType = "ABTest_CurrType";

    private static ABType abType = ABType.Type_A;

    /// <summary>
    /// Stays false until InitABType has run; the accessors check it so the PlayerPrefs read happens
    /// only once per session.
    /// </summary>
    private static bool isInit;
}
