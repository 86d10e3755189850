/*
 * Serves fog and camera values, set in the inspector per theme and track, through a static
 * instance that Awake sets. Both lookups walk the theme entries in order, then that theme's
 * per-track entries. They return the first entry whose theme and track id both match, or null when
 * none does.
 */
using System;
using UnityEngine;

public class FogCameraSettings : MonoBehaviour
{
	#region Member variables
	public FogCameraSetting[]  _FogCameraSetting;
	private static FogCameraSettings mInstance;
	#endregion

	#region Member properties
	public static FogCameraSettings pInstance
	{
		get
		{
			return mInstance;
		}
	}
	#endregion

	#region Structures
	[Serializable]
	public class FogSetting
	{
		public bool		_IsEnabled;
		public float	_FogDensity;
		public Color	_FogColor;
		public Color	_AmbientLight = Color.gray;
	}

	[Serializable]
	public class CameraSetting
	{
		public float 	_Fov;
		public float	_FarClipPlane;
	}

	[Serializable]
	public class FCSettings
	{
		public int		_TrackId;
		public FogSetting		_FogSetting;
		public CameraSetting	_CameraSetting;
	}

	[Serializable]
	public class FogCameraSetting
	{
		public Themes		_Theme;
		/// <summary>
		/// Defaults to three entries; the lookups scan them in order and stop at the first matching
		/// track id.
		/// </summary>
		public FCSettings[]	_Settings = new FCSettings[3];
	}
	#endregion

	#region Member functions
	void Awake()
	{
		// The last instance to wake wins; pInstance stays null until one does.
		mInstance = this;
	}

	public FogSetting GetFogSetting(Themes theme, int trackId)
	{
		foreach(FogCameraSetting setting in _FogCameraSetting)
		{
			if(theme == setting._Theme)
			{
				foreach(FCSettings fcSetting in setting._Settings)
				{
					if(trackId == fcSetting._TrackId)
					{
						return fcSetting._FogSetting;
					}
				}
			}
		}
		return null;
	}

	public CameraSetting GetCameraSetting(Themes theme, int trackId)
	{
		foreach(FogCameraSetting setting in _FogCameraSetting)
		{
			if(theme == setting._Theme)
			{
				foreach(FCSettings fcSetting in setting._Settings)
				{
					if(trackId == fcSetting._TrackId)
					{
						return fcSetting._CameraSetting;
					}
				}
			}
		}
		return null;
	}
	#endregion
}
