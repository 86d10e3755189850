/*
 * Wraps a Unity AssetBundle so that loads return null, and name returns an empty string, when no
 * bundle is held. Instances come from CreateReference, and only the three-argument overload
 * records the file and index that Unload needs to release the bundle through WiiDVDFile.
 */
using System;
using UnityEngine;

public class RsBundle
{
	private AssetBundle mAssetBundle;
	private string mBundleFile;
	/// <summary>
	/// -1 means no index was given, which blocks Unload.
	/// </summary>
	private int mBundleIndex = -1;

	public string name
	{
		get
		{
			return ( mAssetBundle != null ) ? ( mAssetBundle.name ) : ( "" );
		}
	}

	public UnityEngine.Object mainAsset
	{
		get
		{
			return ( mAssetBundle != null ) ? ( mAssetBundle.mainAsset ) : ( null );
		}
	}

	public UnityEngine.Object Load(string name)
	{
		return ( mAssetBundle != null ) ? ( mAssetBundle.Load(name) ) : ( null );
	}

	public UnityEngine.Object Load(string name, Type type)
	{
		return ( mAssetBundle != null ) ? ( mAssetBundle.Load(name, type) ) : ( null );
	}
	
	public UnityEngine.Object[] LoadAll(Type type)
	{
		return ( mAssetBundle != null ) ? ( mAssetBundle.LoadAll(type) ) : ( null );
	}

	public UnityEngine.Object[] LoadAll()
	{
		return ( mAssetBundle != null ) ? ( mAssetBundle.LoadAll() ) : ( null );
	}

	public void Unload()
	{
		this.Unload(false);
	}

	public void Unload(bool unloadAllLoadedObjects)
	{
		// A bundle made by the one-argument CreateReference has a null file and index -1, so
		// Unload does nothing for it.
		if (mAssetBundle && mBundleFile != null && mBundleIndex != -1)
		{
			WiiDVDFile.UnloadAssetBundle(mBundleFile, mBundleIndex);

			// Clearing the reference makes later loads return null and a second Unload do nothing.
			mAssetBundle = null;
		}
	}
	
	public static RsBundle CreateReference(AssetBundle inBundle)
	{
		RsBundle newBundle = new RsBundle();
	
		newBundle.mAssetBundle = inBundle;
		return newBundle;
	}

	public static RsBundle CreateReference(AssetBundle inBundle, string inBundleFile, int inBundleIndex)
	{
		RsBundle newBundle = new RsBundle();

		newBundle.mAssetBundle = inBundle;
		newBundle.mBundleFile = inBundleFile;
		newBundle.mBundleIndex = inBundleIndex;

		return newBundle;
	}
}
