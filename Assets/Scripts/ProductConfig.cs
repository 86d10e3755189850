/*
 * Holds static settings for a reset screen and decides whether a level change needs a reset. The
 * decision compares WiiPerf's largest free block, for argument 1 and then 2, against fixed byte
 * limits, and it only runs outside the editor. Reset texture names are two neighbouring entries
 * from a fixed list, picked at random on every read.
 */
using System;
using UnityEngine;

/// <summary>
/// An empty class with no members.
/// </summary>
public class ProductConfigExt
{
	
}

public class ProductConfig
{
	private const uint MEM1_RESET_LIMIT = 2 * 1024 * 1024; // In bytes (2 MB)
	private const uint MEM2_RESET_LIMIT = 3 * 1024 * 1024; // In bytes (3 MB)

	// Reset Module
	private static int 			mResetFadeTime = 0;
	private static Vector2 		mResetTextureSize = new Vector2();
	/// <summary>
	/// A shared two-slot buffer. Every read of pResetTextureNames returns this same array and
	/// overwrites its earlier contents.
	/// </summary>
	private static string[] 	mTexturesUsed = new string[2];
	
	public static int pResetFadeTime
	{
		get { return mResetFadeTime; }
	}
	
	public static Vector2 pResetTextureSize
	{
		get { return mResetTextureSize; }
	}
	
	public static Vector2 pResetTexturePosition
	{
		get 
		{
			// The top-left corner that centres the texture. On a 640x480 screen, a 200x100 texture
			// sits at (220, 190).
			return new Vector2(Screen.width/2 - mResetTextureSize.x/2, Screen.height/2 - mResetTextureSize.y/2);
		}
	}
	
	public static string[] pResetTextureNames
	{
		get { return GetResetTextures(); }
	}
	
	public static bool DoesLevelChangeRequireReset(string inCurrentLevel, string inNextLevel)
	{
		bool requireReset = false;

		if (Application.isEditor == false)
		{
			uint freeMem1 = WiiPerf.GetLargestFreeBlock(1u);
			// Block 2 is only checked when block 1 has enough room. Either one falling below its
			// limit requires a reset.
			if (freeMem1 < MEM1_RESET_LIMIT)
				requireReset = true;
			else
			{
				uint freeMem2 = WiiPerf.GetLargestFreeBlock(2u);
				if (freeMem2 < MEM2_RESET_LIMIT)
					requireReset = true;
			}
		}
		
		return requireReset;
	}
	
	public static int GetAdditiveLevelCount(string inLevel)
	{
		// Reports zero for every level name.
		return 0;
	}
	
	private static string[] GetResetTextures ()
	{
		string[] textures = new string[]{"images/PunkBounce003.tpl",
						"images/PunkBounce004.tpl",
						"images/PunkBounce005.tpl",
						"images/PunkBounce009.tpl",
						"images/PunkBounce010.tpl"};
		// The int overload of Range excludes the upper bound, so this picks 0 to 4. The second
		// name is the next entry, wrapping from the last to the first, so 4 gives 0.
		int texture1 = UnityEngine.Random.Range(0, textures.Length);
		int texture2 = texture1 + 1;
		if (texture2 >= textures.Length)
		{
			texture2 = 0;
		}
		mTexturesUsed[0] = textures[texture1];
		mTexturesUsed[1] = textures[texture2];
		
		return mTexturesUsed;
	}
}
