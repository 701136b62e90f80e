/*
 * Picks Resources paths for the platform prefabs a level is built from: one getter per difficulty
 * tier, special variants, cylinders, and the first and last platforms. Each getter fills a static
 * cache of prefab names the first time it needs them, by loading a folder through GetName. It then
 * joins the folder prefix to a randomly chosen name. When ABTest.IsArtTestScene() is true, most
 * getters skip the caches and return fixed temporary prefab paths instead. GetAllPath fills every
 * cache it uses at once and flattens them into one array of full paths.
 */
using UnityEngine;

public class PlatformPath
{
	/// <summary>
	/// Prefab names, without their folder, found in the legacy tier folders under
	/// ConstantVar.ResourcePath_Platform. Null means the folder has not been loaded yet.
	/// </summary>
	private static string[] easyName = null;
	private static string[] normalName = null;
	private static string[] hardName = null;
	private static string[] veryHardName = null;
	/// <summary>
	/// Full path of the first prefab in the zCylinder folder, cached by the parameterless
	/// GetCylinderPath. firstPlatformPath and lastPlatformPath do the same for zStart and zSuccess.
	/// </summary>
	private static string cylinderPath;
	private static string firstPlatformPath = null;
	private static string lastPlatformPath = null;
	/// <summary>
	/// Names in the *_special tier folders, read by the Get...SpecialPath methods and by
	/// GetAllPath.
	/// </summary>
	private static string[] startSpecialName = null;
	private static string[] easySpecialName = null;
	private static string[] normalSpecialName = null;
	private static string[] hardSpecialName = null;
	private static string[] veryHardSpecialName = null;

	/// <summary>
	/// Names in the first group of new-style folders, where the last folder number is the tier from
	/// 1 to 4. Used alone up to level 2, and together with the second group after that.
	/// </summary>
	private static string[] newStartName = null;
	private static string[] newEasyName = null;
	private static string[] newNormalName = null;
	private static string[] newHardName = null;
	private static string[] newVeryHardName = null;

	/// <summary>
	/// Names in the second new-style group, with the same tier numbering. Drawn from only once
	/// PlayerPrefsManger.CURRLEVEL is above 2.
	/// </summary>
	private static string[] newStartName1 = null;
	private static string[] newEasyName1 = null;
	private static string[] newNormalName1 = null;
	private static string[] newHardName1 = null;
	private static string[] newVeryHardName1 = null;


	private static string[] startName = null;

	public static string GetStartPath ()
	{
		// In the art test scene the caches are not touched, and the result is the temporary
		// platform or start prefab that GetTempPlatformPath picks at random.
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		// The legacy list is filled before the branch below, so the 1begin folder is loaded on the
		// first call whatever ABTest.IsNewPathPlatform() returns.
		if (startName == null) {
			startName = GetName (ConstantVar.ResourcePath_Platform + "1begin/");
		}
		if (ABTest.IsNewPathPlatform()) {
			if(newStartName==null){
				newStartName = GetName ("Platforms/Platform_AsHJ_Neon_190202/1/1/");
			}
			if (newStartName1 == null) {
				newStartName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/1/");
			}
			// Up to level 2 only the first group is used. Both group lists are still loaded above,
			// so later levels find them ready.
			if(PlayerPrefsManger.CURRLEVEL <= 2)
			{
				return ("Platforms/Platform_AsHJ_Neon_190202/1/1/" + newStartName [Random.Range (0, newStartName.Length)]);
			}
			else
			{
				// One index runs over both groups combined, so every prefab has the same chance
				// whichever group it is in. Example: with 3 names in group one and 2 in group two,
				// Random.Range(0, 5) yields 0 to 4. Values 0 to 2 pick newStartName[0..2], and 3
				// or 4 pick newStartName1[0] or [1] after subtracting 3.
				int random = Random.Range(0,newStartName.Length+newStartName1.Length);
				if(random<newStartName.Length)
				{
					return ("Platforms/Platform_AsHJ_Neon_190202/1/1/" + newStartName [random]);
				}
				else
				{
					return ("Platforms/Platform_AsHJ_Neon_190202/2/1/" + newStartName1 [random-newStartName.Length]);
				}
			}
		} else {
			// Integer Random.Range excludes its upper bound, so the index stays inside the array.
			// If the folder held no prefabs, Random.Range(0, 0) returns 0 and indexing the empty
			// array throws.
			return ConstantVar.ResourcePath_Platform + "1begin/" + startName [Random.Range (0, startName.Length)];
		}
	}

	/// <summary>
	/// Same selection as GetStartPath, using the legacy 2easy folder and the tier-2 folders of each
	/// new-style group. The normal and hard getters below repeat it with tiers 3 and 4.
	/// </summary>
	public static string GetEasyPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (easyName == null) {
			easyName = GetName (ConstantVar.ResourcePath_Platform + "2easy/");
		}
		if (ABTest.IsNewPathPlatform ()) {
			if (newEasyName == null) {
				newEasyName = GetName ("Platforms/Platform_AsHJ_Neon_190202/1/2/");
			}
			if (newEasyName1 == null) {
				newEasyName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/2/");
			}
			if (PlayerPrefsManger.CURRLEVEL <= 2) {
				return ("Platforms/Platform_AsHJ_Neon_190202/1/2/" + newEasyName [Random.Range (0, newEasyName.Length)]);
			} else {
				int random = Random.Range (0, newEasyName.Length + newEasyName1.Length);
				if (random < newEasyName.Length) {
					return ("Platforms/Platform_AsHJ_Neon_190202/1/2/" + newEasyName [random]);
				} else {
					return ("Platforms/Platform_AsHJ_Neon_190202/2/2/" + newEasyName1 [random - newEasyName.Length]);
				}
			}
		} else {
			return ConstantVar.ResourcePath_Platform + "2easy/" + easyName [Random.Range (0, easyName.Length)];
		}
	}

	public static string GetNormalPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (normalName == null) {
			normalName = GetName (ConstantVar.ResourcePath_Platform + "3normal/");
		}
		if (ABTest.IsNewPathPlatform ()) {
			if (newNormalName == null) {
				newNormalName = GetName ("Platforms/Platform_AsHJ_Neon_190202/1/3/");
			}
			if (newNormalName1 == null) {
				newNormalName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/3/");
			}
			if (PlayerPrefsManger.CURRLEVEL <= 2) {
				return ("Platforms/Platform_AsHJ_Neon_190202/1/3/" + newNormalName [Random.Range (0, newNormalName.Length)]);
			} else {
				int random = Random.Range (0, newNormalName.Length + newNormalName1.Length);
				if (random < newNormalName.Length) {
					return ("Platforms/Platform_AsHJ_Neon_190202/1/3/" + newNormalName [random]);
				} else {
					return ("Platforms/Platform_AsHJ_Neon_190202/2/3/" + newNormalName1 [random - newNormalName.Length]);
				}
			}
		} else {
			return ConstantVar.ResourcePath_Platform + "3normal/" + normalName [Random.Range (0, normalName.Length)];
		}
	}

	public static string GetHardPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (hardName == null) {
			hardName = GetName (ConstantVar.ResourcePath_Platform + "4hard/");
		}
		if (ABTest.IsNewPathPlatform ()) {
			if (newHardName == null) {
				newHardName = GetName ("Platforms/Platform_AsHJ_Neon_190202/1/4/");
			}
			if (newHardName1 == null) {
				newHardName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/4/");
			}
			if (PlayerPrefsManger.CURRLEVEL <= 2) {
				return ("Platforms/Platform_AsHJ_Neon_190202/1/4/" + newHardName [Random.Range (0, newHardName.Length)]);
			} else {
				int random = Random.Range (0, newHardName.Length + newHardName1.Length);
				if (random < newHardName.Length) {
					return ("Platforms/Platform_AsHJ_Neon_190202/1/4/" + newHardName [random]);
				} else {
					return ("Platforms/Platform_AsHJ_Neon_190202/2/4/" + newHardName1 [random - newHardName.Length]);
				}
			}
		} else {
			return ConstantVar.ResourcePath_Platform + "4hard/" + hardName [Random.Range (0, hardName.Length)];
		}
	}

	/// <summary>
	/// Unlike the lower tiers, this has no new-style branch: outside the art test scene it picks
	/// from the legacy 5veryhard folder on every call.
	/// </summary>
	public static string GetVeryHardPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (veryHardName == null) {
			veryHardName = GetName (ConstantVar.ResourcePath_Platform + "5veryhard/");
		}
		return ConstantVar.ResourcePath_Platform + "5veryhard/" + veryHardName [Random.Range (0, veryHardName.Length)];
	}

	/// <summary>
	/// Values map by declaration order to positions 0 to 3 of the zCylinder name list, so that
	/// folder needs at least four prefabs for every value to resolve.
	/// </summary>
	public enum CylinderHeightType
	{
		height15,
		height16,
		height17,
		height18
	}

	/// <summary>
	/// Returns the first prefab the zCylinder folder yields and caches the full path. The art test
	/// scene returns a fixed temporary cylinder instead. An empty folder makes the [0] index throw.
	/// </summary>
	public static string GetCylinderPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempCylinderPath();
		}

		if (cylinderPath == null) {
			cylinderPath = ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [0];
		}
		return cylinderPath;
	}

	/// <summary>
	/// Reloads the zCylinder folder on each call instead of using cylinderPath, and makes no art
	/// test scene check. Names are indexed by enum position: height15 takes [0], height16 [1],
	/// height17 [2], and height18 or any other value [3].
	/// </summary>
	public static string GetCylinderPath (CylinderHeightType cylinderHeightType)
	{
		if (cylinderHeightType == CylinderHeightType.height15) {
			return ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [0];
		} else if (cylinderHeightType == CylinderHeightType.height16) {
			return ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [1];
		} else if (cylinderHeightType == CylinderHeightType.height17) {
			return ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [2];
		} else {
			return ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [3];
		}

	}



	/// <summary>
	/// The values are not declared in height order. GetCylinderPathNew matches them by name, so
	/// their order does not change the returned path.
	/// </summary>
	public enum CylinderHeightTypeNew
	{
		height150,
		height175,
		height180,
		height160,
		height170
	}

	/// <summary>
	/// Returns fixed paths without loading anything. height180, and any value not matched above,
	/// falls through to the final return.
	/// </summary>
	public static string GetCylinderPathNew (CylinderHeightTypeNew type)
	{
		if (type == CylinderHeightTypeNew.height150) {
			return "Platforms/FixedHeightCylinders/zhuzi_150";
		} else if (type == CylinderHeightTypeNew.height175) {
			return "Platforms/FixedHeightCylinders/zhuzi_175";
		} else if (type == CylinderHeightTypeNew.height160) {
			return "Platforms/FixedHeightCylinders/zhuzi_160";
		} else if (type == CylinderHeightTypeNew.height170) {
			return "Platforms/FixedHeightCylinders/zhuzi_170";
		}
		return "Platforms/FixedHeightCylinders/zhuzi_180";
	}

	/// <summary>
	/// Start platform path: the first prefab found in zStart, cached after the first call, or the
	/// fixed temporary start prefab in the art test scene.
	/// </summary>
	public static string GetFirstPlatformPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempStartPlatformPath();
		}

		if (firstPlatformPath == null) {
			firstPlatformPath = ConstantVar.ResourcePath_Platform + "zStart/" + GetName (ConstantVar.ResourcePath_Platform + "zStart/") [0];
		}
		return firstPlatformPath;
	}

	/// <summary>
	/// Last platform path, built the same way from zSuccess, with its own temporary prefab in the
	/// art test scene.
	/// </summary>
	public static string GetLastPlatformPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempLastPlatformPath();
		}

		if (lastPlatformPath == null) {
			lastPlatformPath = ConstantVar.ResourcePath_Platform + "zSuccess/" + GetName (ConstantVar.ResourcePath_Platform + "zSuccess/") [0];
		}
		return lastPlatformPath;
	}

	/// <summary>
	/// Loads every GameObject under the given Resources path with Resources.LoadAll and keeps only
	/// their names, in the order returned. Callers rebuild a loadable path by putting the same
	/// folder in front of a name. A folder with no GameObjects gives an empty array rather than
	/// null, so the getters' null checks only mean "not loaded yet".
	/// </summary>
	private static string[] GetName (string path)
	{
		GameObject[] gameObjects = Resources.LoadAll<GameObject> (path);
		string[] goName = new string[gameObjects.Length];
		for (int i = 0; i < gameObjects.Length; i++) {
			goName [i] = gameObjects [i].name;
		}
		return goName;
	}

	/// <summary>
	/// Builds one array of full paths for the platform prefabs in the caches. It first fills every
	/// cache it uses, then copies each name list in a fixed order, and finally appends the first
	/// platform, the last platform and the cylinder paths.
	/// </summary>
	public static string[] GetAllPath ()
	{
		if (startName == null) {
			startName = GetName (ConstantVar.ResourcePath_Platform + "1begin/");
		}
		if (easyName == null) {
			easyName = GetName (ConstantVar.ResourcePath_Platform + "2easy/");
		}
		if (normalName == null) {
			normalName = GetName (ConstantVar.ResourcePath_Platform + "3normal/");
		}
		if (hardName == null) {
			hardName = GetName (ConstantVar.ResourcePath_Platform + "4hard/");
		}
		if (veryHardName == null) {
			veryHardName = GetName (ConstantVar.ResourcePath_Platform + "5veryhard/");
		}
		if (firstPlatformPath == null) {
			firstPlatformPath = ConstantVar.ResourcePath_Platform + "zStart/" + GetName (ConstantVar.ResourcePath_Platform + "zStart/") [0];
		}
		if (lastPlatformPath == null) {
			lastPlatformPath = ConstantVar.ResourcePath_Platform + "zSuccess/" + GetName (ConstantVar.ResourcePath_Platform + "zSuccess/") [0];
		}
		if (startSpecialName == null) {
			startSpecialName = GetName (ConstantVar.ResourcePath_Platform + "1begin_special/");
		}
		if (easySpecialName == null) {
			easySpecialName = GetName (ConstantVar.ResourcePath_Platform + "2easy_special/");
		}
		if (normalSpecialName == null) {
			normalSpecialName = GetName (ConstantVar.ResourcePath_Platform + "3normal_special/");
		}
		if (hardSpecialName == null) {
			hardSpecialName = GetName (ConstantVar.ResourcePath_Platform + "4hard_special/");
		}
		if (veryHardSpecialName == null) {
			veryHardSpecialName = GetName (ConstantVar.ResourcePath_Platform + "5veryhard_special/");
		}

		if (newStartName == null) {
			newStartName = GetName("Platforms/Platform_AsHJ_Neon_190202/1/1/");
		}
		if(newEasyName == null){
			newEasyName = GetName("Platforms/Platform_AsHJ_Neon_190202/1/2/");
		}
		if(newNormalName == null){
			newNormalName = GetName("Platforms/Platform_AsHJ_Neon_190202/1/3/");
		}
		if(newHardName == null){
			newHardName = GetName("Platforms/Platform_AsHJ_Neon_190202/1/4/");
		}

		if (newStartName1 == null) {
			newStartName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/1/");
		}
		if (newEasyName1 == null) {
			newEasyName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/2/");
		}
		if (newNormalName1 == null) {
			newNormalName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/3/");
		}
		if (newHardName1 == null) {
			newHardName1 = GetName ("Platforms/Platform_AsHJ_Neon_190202/2/4/");
		}


		// The size is the sum of all eighteen name lists plus 6 fixed slots: first platform, last
		// platform and up to four cylinders.
		string[] pathList = new string[startName.Length + easyName.Length + normalName.Length + hardName.Length + veryHardName.Length + 6 + 
			startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length
			+newStartName.Length+newEasyName.Length+newNormalName.Length+newHardName.Length
			+newStartName1.Length+newEasyName1.Length+newNormalName1.Length+newHardName1.Length];

		// Each following loop writes at an offset equal to the summed lengths of all lists copied
		// before it. The blocks therefore sit back to back: legacy tiers, special tiers, group one
		// tiers 1 to 4, then group two tiers 1 to 4.
		for (int i = 0; i < startName.Length; i++) {
			pathList [i] = ConstantVar.ResourcePath_Platform + "1begin/" + startName [i];
		}
		for (int i = 0; i < easyName.Length; i++) {
			pathList [startName.Length + i] = ConstantVar.ResourcePath_Platform + "2easy/" + easyName [i];
		}
		for (int i = 0; i < normalName.Length; i++) {
			pathList [easyName.Length + startName.Length + i] = ConstantVar.ResourcePath_Platform + "3normal/" + normalName [i];
		}
		for (int i = 0; i < hardName.Length; i++) {
			pathList [normalName.Length + easyName.Length + startName.Length + i] = ConstantVar.ResourcePath_Platform + "4hard/" + hardName [i];
		}
		for (int i = 0; i < veryHardName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + i] = ConstantVar.ResourcePath_Platform + "5veryhard/" + veryHardName [i];
		}
		for (int i = 0; i < startSpecialName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + i] = ConstantVar.ResourcePath_Platform + "1begin_special/" + startSpecialName [i];
		}
		for (int i = 0; i < easySpecialName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + i] = ConstantVar.ResourcePath_Platform + "2easy_special/" + easySpecialName [i];
		}
		for (int i = 0; i < normalSpecialName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + i] = ConstantVar.ResourcePath_Platform + "3normal_special/" + normalSpecialName [i];
		}
		for (int i = 0; i < hardSpecialName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + i] = ConstantVar.ResourcePath_Platform + "4hard_special/" + hardSpecialName [i];
		}
		for (int i = 0; i < veryHardSpecialName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + i] = ConstantVar.ResourcePath_Platform + "5veryhard_special/" + veryHardSpecialName [i];
		}

		for (int i = 0; i < newStartName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + i] = "Platforms/Platform_AsHJ_Neon_190202/1/1/" + newStartName [i];
		}
		for (int i = 0; i < newEasyName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + i] = "Platforms/Platform_AsHJ_Neon_190202/1/2/" + newEasyName [i];
		}
		for (int i = 0; i < newNormalName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + i] = "Platforms/Platform_AsHJ_Neon_190202/1/3/" + newNormalName [i];
		}
		for (int i = 0; i < newHardName.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + newNormalName.Length + i] = "Platforms/Platform_AsHJ_Neon_190202/1/4/" + newHardName [i];
		}

		for (int i = 0; i < newStartName1.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + newNormalName.Length + newHardName.Length+i] = "Platforms/Platform_AsHJ_Neon_190202/2/1/" + newStartName1 [i];
		}
		for (int i = 0; i < newEasyName1.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + newNormalName.Length + newHardName.Length + newStartName1.Length+i] = "Platforms/Platform_AsHJ_Neon_190202/2/2/" + newEasyName1 [i];
		}
		for (int i = 0; i < newNormalName1.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + newNormalName.Length + newHardName.Length + newStartName1.Length + newEasyName1.Length+i] = "Platforms/Platform_AsHJ_Neon_190202/2/3/" + newNormalName1 [i];
		}
		for (int i = 0; i < newHardName1.Length; i++) {
			pathList [hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length + newStartName.Length + newEasyName.Length + newNormalName.Length + newHardName.Length + newStartName1.Length + newEasyName1.Length + newNormalName1.Length+i] = "Platforms/Platform_AsHJ_Neon_190202/2/4/" + newHardName1 [i];
		}

		// currIndex is the first slot after the copied lists. Example: if all eighteen lists held
		// 2 names, pathList has 42 entries and currIndex is 36. The first and last platforms land
		// at 36 and 37, and the cylinders at 38 to 41.
		int currIndex = hardName.Length + normalName.Length + easyName.Length + startName.Length + veryHardName.Length + startSpecialName.Length + easySpecialName.Length + normalSpecialName.Length + hardSpecialName.Length + veryHardSpecialName.Length
			+newStartName.Length+newEasyName.Length+newNormalName.Length+newHardName.Length
			+newStartName1.Length+newEasyName1.Length+newNormalName1.Length+newHardName1.Length;

		pathList [currIndex] = firstPlatformPath;
		pathList [currIndex + 1] = lastPlatformPath;

		// The first cylinder is written before the size check below, so it is kept in both
		// outcomes.
		pathList [currIndex + 2] = ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [0];

		// With exactly one cylinder prefab, the three unused cylinder slots are cut off by copying
		// all but the last three entries. In the example above this returns 39 paths, ending with
		// the single cylinder at index 38.
		if (GetName (ConstantVar.ResourcePath_Platform + "zCylinder/").Length == 1) {
			string[] pathListNew = new string[pathList.Length - 3];
			for (int i = 0; i < pathListNew.Length; i++) {
				pathListNew [i] = pathList [i];
			}
			return pathListNew;
		}

		// Otherwise the next three zCylinder names fill the last slots, which needs at least four
		// prefabs in that folder.
		pathList [currIndex + 3] = ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [1];
		pathList [currIndex + 4] = ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [2];
		pathList [currIndex + 5] = ConstantVar.ResourcePath_Platform + "zCylinder/" + GetName (ConstantVar.ResourcePath_Platform + "zCylinder/") [3];

		return pathList;
	}

	/// <summary>
	/// Special-tier getters return the temporary prefab in the art test scene. Otherwise they
	/// return a random name from the matching *_special folder, loaded once and cached. They have
	/// no new-style or level-based branch.
	/// </summary>
	public static string GetStartSpecialPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}
		if (startSpecialName == null) {
			startSpecialName = GetName (ConstantVar.ResourcePath_Platform + "1begin_special/");
		}
		return ConstantVar.ResourcePath_Platform + "1begin_special/" + startSpecialName [Random.Range (0, startSpecialName.Length)];
	}

	public static string GetEasySpecialPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (easySpecialName == null) {
			easySpecialName = GetName (ConstantVar.ResourcePath_Platform + "2easy_special/");
		}
		return ConstantVar.ResourcePath_Platform + "2easy_special/" + easySpecialName [Random.Range (0, easySpecialName.Length)];
	}

	public static string GetNormalSpecialPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (normalSpecialName == null) {
			normalSpecialName = GetName (ConstantVar.ResourcePath_Platform + "3normal_special/");
		}
		return ConstantVar.ResourcePath_Platform + "3normal_special/" + normalSpecialName [Random.Range (0, normalSpecialName.Length)];
	}

	public static string GetHardSpecialPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}

		if (hardSpecialName == null) {
			hardSpecialName = GetName (ConstantVar.ResourcePath_Platform + "4hard_special/");
		}
		return ConstantVar.ResourcePath_Platform + "4hard_special/" + hardSpecialName [Random.Range (0, hardSpecialName.Length)];
	}

	public static string GetVeryHardSpecialPath ()
	{
		if(ABTest.IsArtTestScene())
		{
			return GetTempPlatformPath();
		}
		if (veryHardSpecialName == null) {
			veryHardSpecialName = GetName (ConstantVar.ResourcePath_Platform + "5veryhard_special/");
		}
		return ConstantVar.ResourcePath_Platform + "5veryhard_special/" + veryHardSpecialName [Random.Range (0, veryHardSpecialName.Length)];
	}


	/// <summary>
	/// Returns the generic temporary platform one time in three, since Random.Range(0, 3) yields 0,
	/// 1 or 2, and the temporary start platform the other two times.
	/// </summary>
	private static string GetTempPlatformPath()
	{
		if (Random.Range (0, 3) == 0) {
			return "Platforms/TempPlatforms/platformTemp";
		} 
		return GetTempStartPlatformPath();
	}

	private static string GetTempStartPlatformPath()
	{
		return "Platforms/TempPlatforms/startTemp";
	}

	/// <summary>
	/// Fixed cylinder path returned by the parameterless GetCylinderPath in the art test scene.
	/// </summary>
	private static string GetTempCylinderPath()
	{
		return "Platforms/_22Platform_NiHongDeng/zCylinder/niHong03_zhuZi01temp";
	}

	/// <summary>
	/// Public, unlike the other temporary helpers; GetLastPlatformPath returns it in the art test
	/// scene.
	/// </summary>
	public static string GetTempLastPlatformPath()
	{
		return "Platforms/TempPlatforms/lastTemp";
	}
}
