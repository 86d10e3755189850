using UnityEngine;
using System;
using System.Collections.Generic;

/*! \addtogroup ModestGUI
	@{
*/

//! Main class for a user interface.
/*! A user interface manages menu screens. To create a new menu screen, it needs to inherit from this class.
	Each interface can have an array of #UiItem parameters that describes UI elements in them.
	On Awake() time, #Initialize() is called to set up the items.
	The ItemInfo param can be set on the inspector or filled up programmatically by #AddItem().
	Items can also be added afterwards by #AppendItem().

	@see UiTestInterface.cs for a simple example of how to use it.
*/
public class UiInterface : MonoBehaviour
   {
	public enum DPadDirection { TOP, BOTTOM, LEFT, RIGHT }

	static	UiItem			mGlobalMouseOverItem;
	static	UiItem			mNewGlobalMouseOverItem;
	static	int				mGlobalMouseOverFrame;
	
	public	static UiInterface	_GlobalExclusiveInt = null;
	public	static Texture2D	_GlobalExclusiveMaskTexture = null;
	public static float		_MaskTextureAlpha = 0.6f;
	

    public	UiItemInfo []	_ItemInfo;
	public	int				_Width;
	public	int				_Height;
	public	Vector2			_Pos = Vector2.zero;
	public	Texture			_Background;
	public	bool			_StretchBg = false;


	//! Group2 interface width. 
	/*! Group 2 coordinates are independent from the real screen resolution.
		Screens may be different sizes but still report mouse position with #ScreenHorRes and #ScreenVerRes resolution.
		For instance ScreenHorRes could be 800, then no matter what the screen size is, width will be 800.
		Although it will know the aspect ratio, for instance 800x600 is X:Y=1.33333.
		If the screen aspect ratio is not 1.33333, then #OnGUI will render black space to the side.
	*/
	public	float			_ScreenHorRes = 800;
	public	float			_ScreenVerRes = 600;
	
	public	int				_Priority = 10;
	public	bool			_Visible = true;
	public	bool			_Disabled = false;
	public	bool			_NotInteractive = false;

	public	float			_ToolTipTextDelay = 1;
	public	float			_ToolTipSndDelay = 1;

	public	float			_SlideDuration = 0;
	public	Vector2			_SlideOutPos = Vector2.zero;
	public	Vector2			_SlideInPos = Vector2.zero;

	public	AudioClip		_ClickSound;
	public	SnSound			_ClickSnSound = new SnSound(null, new SnSettings());
	public	bool			_ClickSoundForce = false;

	public	Texture2D		_BorderTex;

	protected	Camera		mCamera;
	protected	List<UiItem> mItems = new List<UiItem>();
	protected	UiItemComparer mItemComparer = new UiItemComparer();
	protected	UiItemTabComparer mTabComparer = new UiItemTabComparer();
	protected	List<UiMenu> mMenus = new List<UiMenu>();
	protected	List<UiPopup> mPopups = new List<UiPopup>();
	
	protected	UiMenu		mSelectedMenu = null;
	protected	UiItem		mClickedItem = null;
	protected	UiItem		mMouseOverItem = null;
	protected	UiItem		mMousePrevOverItem = null;

	protected	Rect		mRect = Constant.RectZero;
	protected	Rect		mBkRect = Constant.RectZero;
	
	protected	List<UiItem> mMouseHoverItemList = new List<UiItem>();
	protected	float		mSlideTimer = 0;
	float					mSlideDir;
	protected	UiInterface	mParentInterface = null;


	protected bool mHasGameObject = false;

	protected bool mToolTipTimerDisabled = false;
	float mToolTipTextTimer = -1;
	protected float mToolTipSndTimer = -1;	

	protected AudioClip mToolTipSnd = null;
	protected SnIChannel mToolTipChannel = null;

	protected Matrix4x4 mMatrix = Matrix4x4.identity;

	protected UiSortType mSortType = UiSortType.NONE;

	protected bool mIsItemInFocus = false;
	protected int mActiveControllNum = 0;
	protected bool mMultiMouse = false;
	protected bool[] mDisableControllerNums = new bool[4];
	protected bool mIsError = false;

	public static int mClickProcessedFrame = -999;

	//! Default constructor. Assumes Awake() will be called later.
	public UiInterface(){}
	
	//! Explicit constructor with a background quad.
	public	UiInterface(Texture bkTexture, int priority)
	{
		Initialize(bkTexture, priority);
	}

	public float pSlideTimer { get { return mSlideTimer; } }

	public static UiItem GetGlobalMouseOverItem() { return mGlobalMouseOverItem; }
	public UiSortType pSortType { get { return mSortType; } }
	public bool pIteminFocus { get { return mIsItemInFocus; } }
	public int pActiveController { get { return mActiveControllNum; } set { mActiveControllNum = value; } }
	public bool pMultiMouse { get { return mMultiMouse; } }
	public bool[] pControllerDisable { get { return mDisableControllerNums; } }

	//! MonoBehavior Start
	public virtual void Start(){}

	//! MonoBehavior Awake. Calls Initialize()
	public virtual void Awake()
		{
		Initialize();
		mHasGameObject = true;
		}
	
	//! Reads private variables and initialize various data structure. Calls Initialize(_Background, _Priority)
	public virtual void Initialize()
		{
		Initialize(_Background, _Priority);

		if (_Width > 0)
			SetWidthHeight(_Width, _Height, _StretchBg);

		//iterate item info and add item
		if (_ItemInfo != null)
			{
			foreach (UiItemInfo id in _ItemInfo)
				{
				// Every inspector-defined item is flagged before creation so child items are built
				// from its info.
				id.mHasChild = true;
				AddItem(id);
				}
			}

		if (_SlideDuration > 0)
			SetSliding(_SlideDuration, _SlideOutPos, _SlideInPos);

		}
	
	//! Given background texture and priority, initialize variables
	public void Initialize(Texture bkTexture, int priority)
		{
		// Capacity is only preset while the list is empty, so calling this again never shrinks or
		// resets an existing list.
		if (mItems.Count == 0)
			{
			if (_ItemInfo != null)
				mItems.Capacity = _ItemInfo.Length + 5;
			else
				mItems.Capacity = 10;
			}

		if (mMenus.Count == 0)
			mMenus.Capacity = 10;


		mSelectedMenu = null;


		_Background = bkTexture;
		// With a background, the interface size follows the texture and the background rect is
		// fixed to it; without one, it fills the whole virtual screen.
		if (_Background)
			{
			mRect.width = _Background.width;
			mRect.height = _Background.height;
			mBkRect = mRect;
			}
		else
			{
			mRect.width = _ScreenHorRes;
			mRect.height = _ScreenVerRes;
			}

		_Priority = priority;

		SetPosition(_Pos.x, _Pos.y);
		
		if (_ClickSound != null)
			_ClickSnSound._AudioClip = _ClickSound;
		}

	public void SetPriority(int p)
		{
		_Priority = p; 
		}
		
	public int GetPriority()
		{
		return _Priority; 
		}

	//! A translucent texture rendered, over main interface, but behind submenu
	/*! A global exclusive interface to render translucent texture "over" the background while its submenus is active.
		It allows standard popup 'message box' functionality.
	*/
	public static void SetExclusive(UiInterface iface, Texture2D maskTexture, float alpha)
		{
		_GlobalExclusiveMaskTexture = maskTexture;
		// The mask texture is kept across scene loads because the exclusive state is static and
		// can outlive the scene that set it.
		GameObject.DontDestroyOnLoad(_GlobalExclusiveMaskTexture);
		_GlobalExclusiveInt = iface;
		_MaskTextureAlpha = alpha;
		}
		
	//! Dynamically switch camera
	public void SetCamera(Camera cam)
		{
		mCamera = cam;
		}

	//! Get current camera
	public Camera GetCamera()
		{
		return mCamera;
		}

	//! in a case where there are simple tab-based submenus, this shouuld return the accurate tab status.
	public UiMenu		GetSelectedMenu()
		{
		return mSelectedMenu;
		}
	
	//! Dynamcally changes width and height. Usually need to reset the background texture in order to fit things.
	//! Otherwise there might be weird clipping.
	public void SetWidthHeight(int w, int h, bool stretchbkg)
		{
		if (w > 0) mRect.width = w; else mRect.width = _ScreenHorRes;
		if (h > 0) mRect.height = h; else mRect.height = _ScreenVerRes;

		if (stretchbkg)
			mBkRect = mRect;
		}

	//! Sets interface position.
	/*! This position is relative to the g2 space. 
		Might be a bit confusing, but say your _ScreenHorRes and _ScreenVerRes is 800x600. 
		Then your screen position is properly reported from 0-800.
		Although screen is 1024x768, you can use anything between 0-800.
		Using values outside won't work.
	*/
	public void SetPosition(float px, float py)
		{
		_Pos.x = px;
		_Pos.y = py;
		// The rects always stay at the origin; the real offset lives only in the matrix built by
		// UpdateMatrix.
		mRect.x = 0;
		mBkRect.x = 0;

		mRect.y = 0;
		mBkRect.y = 0;
			
		UpdateMatrix();
		}

	//! Interactive means you can switch focus between different items. Use this as a flag when you want to disable user interctivity.
	public virtual void SetInteractive(bool t)
		{
		_NotInteractive = !t;
		foreach (UiMenu m in mMenus)
			m.SetInteractive(t);
		}

	//! Visibility means UI won't be rendered on screen.
	public virtual void SetVisibility(bool t)
		{
		_Visible = t;
		if (mSelectedMenu != null)
			mSelectedMenu.SetVisibility(t);

		foreach (UiItem item in mItems)
			item.Set3DItemVisibilityRecursive(t,true);
		}


	public string GetName()
	{
		// Class Name
		return this.GetType().ToString();
	}

	//! UI object can be visible without having any user interactivity.
	public void SetDisabled(bool t)
		{
		_Disabled = t;
		foreach (UiMenu m in mMenus)
			m.SetDisabled(t);
		}

	//! Simple convenience alias to SetDisabled(true).
	public void Disable(){SetDisabled(true);}

	//! Simple convenience alias to SetDisabled(false).
	public void Enable(){SetDisabled(false);}

	//! Any item that's currently clicked. This flag is cleared at the end of each update.
	public UiItem	GetClickedItem()
		{
		return mClickedItem;
		}

	public void	SetClickedItem(UiItem item)
		{
		mClickedItem = item;
		}

	//! Any item that's currently under the mouse cursor. This flag is cleared at the end of each update.
	public UiItem GetMouseOverItem()
		{
		return mMouseOverItem;
		}

	public void SetMouseOverItem(UiItem item)
		{
		mMouseOverItem = item;
		}

	public void AddMouseOverItem(UiItem inItem, bool inAdd)
		{
		// The hover list is used only in multi-mouse mode; otherwise the call does nothing.
		if (mMultiMouse == false)
		{
			return;
		}

		if (inAdd == false)
		{
			for (int i = 0; i < mMouseHoverItemList.Count; ++i)
			{
				if (mMouseHoverItemList[i] == inItem)
				{
					// this must be called before removing item
					ProcessHoverExit(inItem);

					mMouseHoverItemList.RemoveAt(i);
					break;
				}
			}
		}
		else
		{
			bool isExist = false;

			for (int i = 0; i < mMouseHoverItemList.Count; ++i)
			{
				// Duplicates are never added, so each item is in the hover list at most once.
				isExist = (inItem == mMouseHoverItemList[i]);

				if (isExist == true)
				{
					break;
				}
			}

			if (isExist == false)
			{
				mMouseHoverItemList.Add(inItem);
			}
		}
		}
			
		
	//! Add a simple UiItem with the spec given in UiItemInfo
	public UiItem AddItem(UiItemInfo id)
		{
		UiItem item = UiItem.CreateItem(id);
		if (item != null)
			AddItem(item);
		return item;
		}

	public int GetNumItems()
		{
		return mItems.Count;
		}

	public virtual void	ClearItems()
		{
		foreach (UiItem item in mItems)
			item.ClearData();
			
		mItems.Clear();
		}

	//!Duplicate an item and return the new one. However, the duplicated item won't be visible unless you InsertItemAt().
	public UiItem DuplicateItem(int i)
		{
		UiItemInfo ii = new UiItemInfo();
		ii.CopyData(mItems[i].mItemInfo);
		UiItem newItem = UiItem.CreateItem(ii);
		newItem.Enable();

		SnSound snd = newItem.mItemInfo._ToolTip._SnSound;
		// Clearing the sound first makes SetToolTipSound build a new sound object instead of
		// sharing the source item's one.
		newItem.mItemInfo._ToolTip._SnSound = null; // this makes it forget previous _SnSound
		newItem.SetToolTipSound(snd._AudioClip, snd._Settings._Pool, snd._Settings._Priority); //we just need aatribute, but still wanted to use functions..

		return newItem;
		}
	
	//! Same as DuplicateItem(int), except that it takes a name as a paramter.
	public UiItem DuplicateItem(string iname)
		{
		// Items declared in _ItemInfo are copied from their original info first; only if no name
		// matches is the live item list searched.
		for (int i = 0; _ItemInfo != null && i<_ItemInfo.Length; i++)
			{
			if (_ItemInfo[i]._Name == iname)
				{
				UiItemInfo ii = new UiItemInfo();
				ii.CopyData(_ItemInfo[i]);
				UiItem newItem = UiItem.CreateItem(ii);
				newItem.Enable();

				SnSound snd = newItem.mItemInfo._ToolTip._SnSound;
				newItem.mItemInfo._ToolTip._SnSound = null; // this makes it forget previous _SnSound
				newItem.SetToolTipSound(snd._AudioClip, snd._Settings._Pool, snd._Settings._Priority); //we just need attribute, but still wanted to use functions..

				return newItem;
				}
			}
		
		int imenu;
		for (imenu = 0; imenu < mItems.Count; imenu++)
			{
			if (mItems[imenu].mItemInfo._Name == iname)
				break;
			}
		if (imenu == mItems.Count)
			return null;
		
		return DuplicateItem(imenu);
		}

	//! Find an item at the specified index.
	public UiItem FindItemAt(int idx)
		{
		return mItems[idx]; 
		}

	public UiItem FindFirstItem()
		{
		if (mItems.Count <= 0)
			return null;

		return mItems[0]; 
		}

	public UiItem FindLastItem()
		{
		if (mItems.Count <= 0)
			return null;

		return mItems[mItems.Count - 1]; 
		}

	public int FindItemIndex(UiItem item)
		{
		return mItems.IndexOf(item);
		}

	//! Appends an item and places it to the end of the list.
	public UiItem AppendItem(UiItem item)
		{
		item.SetInterfaceRecursive(this);
		// Appended and inserted items get a priority computed from their neighbours at the target
		// index, so list order and priority stay consistent without sorting.
		item.mItemInfo._Priority = UiItem.FindNewPriority(mItems, mItems.Count);
		mItems.Add(item);
		return item;
		}

	//! Adds an item and places it to the specified index.
	public virtual UiItem InsertItemAt(UiItem item, int idx)
		{
		// Inserting at the end goes through AppendItem so both paths compute priority the same
		// way.
		if (idx == mItems.Count)
			return AppendItem(item);

		item.SetInterfaceRecursive(this);

		item.mItemInfo._Priority = UiItem.FindNewPriority(mItems, idx);
		mItems.Insert(idx, item);
		return item;
		}

	//! Find an item by name.
	public UiItem FindItem(string iname)
		{
		if (iname == null || iname.Length == 0) 
			return null;
		
		foreach (UiItem item in mItems)
			{
			if (item.GetName() == iname) 
				return	item;

			UiItem childItem = item.FindChildItem(iname);
			if (childItem != null)
				return childItem;
			}

		return null;
		}

	//! Removes an item and delete.
	public virtual bool RemoveItem(UiItem item)
		{
		// The item leaves the hover list first so its hover exit runs while it is still known to
		// this interface.
		AddMouseOverItem(item, false);

		if (item == mMouseOverItem)
			mMouseOverItem = null;

		if (mItems.Remove(item))
			return true;

		return false;
		}

	public void		ReplaceItem(UiItem itemOld, UiItem itemNew)
		{
		itemNew.SetUserData(itemOld.GetUserData());
		mItems[mItems.IndexOf(itemOld)] = itemNew;
		}

	//! Adds an item and places it to the right priority. Avoid using this method if it's possible, as sorting is very slow.
	public virtual UiItem AddItem(UiItem item)
		{
		int	oldPriority;

		item.SetInterfaceRecursive(this);

		oldPriority = -99999;
		// A full sort happens only when the new item's priority is higher than the current last
		// item's; otherwise adding to the end already keeps the order.
		if (mItems.Count>0)
			oldPriority = mItems[mItems.Count - 1].GetPriority();
		mItems.Add(item);
		
		if (item.GetPriority() > oldPriority)
			mItems.Sort(mItemComparer);

		// Set again after sorting so the interface link covers the item's children in their final
		// state.
		item.SetInterfaceRecursive(this);

		return item;
		}

	//! Convenience method to add a movie item in 2D.
	public UiMovie AddMovie(string movieName, Texture bitmap, float px, float py, int priority)
		{
		return (UiMovie)AddItem(new UiMovie(movieName, bitmap, px, py, priority));
		}

	//! Conveninece method to add a button item in 2D
	public UiButton AddButton(Rect brect, int priority)
		{
		return (UiButton)AddItem(new UiButton(brect, priority));
		}

	public UiButton AddButton(Texture itexture, int px, int py, int priority)
		{
		return (UiButton)AddItem(new UiButton(itexture, px, py, priority));
		}

	public UiItem AddButton(GUISkin iskin, int px, int py, int priority)
		{
		return AddItem(new UiButton(iskin, px, py, priority));
		}

	public UiToggleButton AddToggleButton(GUISkin iskin, int px, int py, int priority)
		{
		return (UiToggleButton)AddItem(new UiToggleButton(iskin, px, py, priority));
		}

	//! Conveninece method to add an textured item in 2D
	public UiItem AddItem(Texture itexture, int px, int py, int priority)
		{
				return AddItem(new UiItem(itexture, px, py, priority));
		}

	//! Convenience method to add an colored item in 2D
	public UiItem AddItem(Rect irect, int priority)
		{
		return AddItem(new UiItem(irect, priority));
		}

	//! Convenience method to add an 3D Object in 2D space. 
	public virtual UiItem3D AddItem(Transform obj, int px, int py, int priority)
		{
		return (UiItem3D)AddItem( new UiItem3D(obj, px, py, priority) );
		}

	public UiText AddText(GUISkin iskin, string text, int px, int py, Rect irect, int priority)
		{
		return (UiText)AddItem(new UiText(iskin, text, px, py, irect, priority));
		}

	public UiEditBox AddEditBox(GUISkin iskin, string text, int px, int py, Rect irect, int priority)
		{
		return (UiEditBox)AddItem(new UiEditBox(iskin, text, px, py, irect, priority));
		}
		
	public UiAnim2D AddAnim2D(UiAnimInfo [] anims, float px, float py, int priority)
		{
		return (UiAnim2D)AddItem(new UiAnim2D(anims, px, py, priority));
		}

	public UiItem3D AddItem3D(Transform obj, int priority)
		{
		return (UiItem3D)AddItem(new UiItem3D(obj, priority));
		}

	public UiItem3D AddItem3D(Transform template, int px, int py, float sx, float sy, string iname, int priority)
		{
		UiItem	item = null;
		Transform   obj = null;

		obj = (Transform)Instantiate(template);
		obj.name = iname;
		
		item = AddItem(obj, px, py, priority);
		item.SetScale(sx, sy);
		item.SetName(iname);

		return (UiItem3D)item;
		}
		
	//! Add a submenu to this interface
	public UiMenu AddMenu(UiMenu menu)
		{
		// A menu already linked to this interface is not added twice; the warning flags the repeat
		// call.
		if (menu.mParentInterface == this)
		{
			Debug.LogWarning("Menu " + menu._ParentBtnName + " already added to this interfcae.");
			return menu;
		}

		mMenus.Add(menu);
		return menu;
		}

	public UiPopup AddPopup(UiPopup popup)
		{
		mPopups.Add(popup);
		// Popups start hidden and are opened only when their open item is clicked.
		popup.SetVisibility(false);
		return popup;
		}

	//! Set the attributes for sliding
	public void SetSliding(float duration, Vector2 outPos, Vector2 inPos)
		{
		_SlideOutPos = outPos;
		_SlideInPos = inPos;
		_SlideDuration = duration;
		mSlideTimer = 0;
		mSlideDir = 1;
		}


	//! Show. This is a convenient method that checks whether you have sliding and handles the rest.
	public virtual void Show(bool t)
		{
		if (_SlideDuration > 0)
			{
			if (t)
				{
				SetPosition(_SlideOutPos.x, _SlideOutPos.y);
				SetVisibility(true);
				mSlideTimer = _SlideDuration;
				mSlideDir = 1;
				Disable();

				// The parent stays disabled for the whole time this interface is shown and is
				// enabled again only in SlideOutEnd.
				if (mParentInterface != null)
					mParentInterface.Disable();
				}
			else
				{
				mSlideTimer = _SlideDuration;
				mSlideDir = -1;
				Disable();
				}
			}
		else
			{
			SetVisibility(t);
			}
		}

	//! Callback executed at the end of SlideOut. By default, it just reenables all parent interfaces and set the visibility to be false.
	public virtual void SlideOutEnd()
		{
		if (mParentInterface != null)
			mParentInterface.Enable();
		SetVisibility(false);
		}
	
	//! Callback executed at the end of SlideIn. By default, it just enables the interface, so interactivicy is restored.
	public virtual void SlideInEnd()
		{
		Enable();
		}
	
	//! Get Offset to deal with 2DGUI. Since 2DGUI went one change, 2DGUI can start from anywhere on screen, no longer restricted to (0,0).
	public virtual Vector2 Get2DOffset()
	{
		return new Vector2(mRect.x, mRect.y);
	}

	//! Convert an absolute mouse position to a relative G2 position.
	/*! ex) 800x600 is set to _ScreenHorRes and _ScreenVerRes, then placing mouse at center, 
		when clicked, ScreenToG2(Input.mousePosition) will probably return (400, 350).
	*/	
	public virtual Vector2 ScreenToGUIPoint(Vector2 screenpos)
		{
		Vector3 pos = new Vector3(screenpos.x, screenpos.y, 0);
		pos = GetScreenToGUIMatrix().MultiplyPoint3x4(pos);

		return new Vector2(pos.x, pos.y);
		}

	//! Reverse translation of a mouse position to a absolute position.
	public virtual Vector2 GUIToScreenPoint(Vector2 uipos, bool finalscale)
		{
		Vector3 ipos = new Vector3(uipos.x, uipos.y, 0);

		ipos = GetGUIToScreenMatrix().MultiplyPoint3x4(ipos);

		if (finalscale == false)
			{
			// With finalscale false the screen result is rescaled back into virtual units using
			// per-axis ratios, which ignores the side-bar offset and uses width rather than height
			// scaling on x.
			ipos.x = ipos.x * (_ScreenHorRes/Screen.width);
			ipos.y = ipos.y * (_ScreenVerRes/Screen.height);
			}
			
		
		return new Vector2(ipos.x, ipos.y);
		}


	//! Callback on ScaleTo finishing
	public virtual void EndScaleTo(UiItem item)
		{
		}
	
	//! Callback on MoveTo completion
	public virtual void EndMoveTo(UiItem item)
		{
		}

	//! Callback on EndColorBlendTo completion
	public virtual void EndColorBlendTo(UiItem item)
		{
		}

	//! This can be called by outside to say that the input was processed, thus next UI should not try to redo it.
	//! Useful for clicking since G2 overlap assumes the highest priority graphics always get the input.
	public static void	MarkInputProcessed()
		{
		mClickProcessedFrame = Time.frameCount;
		}
		
	//! Update only children. Sometimes this function gets called by outside UI.
	/*! I noticed I need this to update secondary UI running on 'momentary' mode. This function is called for children but 
		self.
	*/
	public virtual void UpdateChildren()
		{
		UpdateMatrix();
		foreach (UiItem i in mItems)
			i.Update();

		//process menu first
		foreach (UiMenu m in mMenus)
			{
			if (!m._Disabled)
				m.MenuUpdate();
			}

		//process popup only if app is web plugin
		if (!mHasGameObject)
			{
			foreach (UiPopup p in mPopups)
				{
				if (!p._Disabled)
					p.Update();
				}
			}

		//now check clicked item
		if (mClickedItem != null)
			{
			//In current config, most-prioritized item processes the event.
			if (mClickProcessedFrame != Time.frameCount)
				ProcessClicked(mClickedItem);
			}
		else if (Input.GetMouseButton(0) && mMouseOverItem != null)
			ProcessMouseDown(mMouseOverItem);
		}
	
	public virtual void	Update()
		{
		//update while not visible once
		if (!_Visible) 
			return;

		if (mSlideTimer>0)
			{
			float sx = 0;
			float sy = 0;

			//slide
			mSlideTimer -= Time.deltaTime;
			if (mSlideTimer <= 0)
				mSlideTimer = 0;

			// alpha runs from 0 when the slide starts to 1 when the timer hits zero. Example:
			// duration 0.5 with 0.125 left gives 0.75, three quarters of the way to the target.
			float alpha = 1 - (mSlideTimer / _SlideDuration);

			if (mSlideDir == 1)
				{
				sx = (_SlideInPos.x - _SlideOutPos.x) * alpha + _SlideOutPos.x;
				sy = (_SlideInPos.y - _SlideOutPos.y) * alpha + _SlideOutPos.y;
				}
			else
				{
				sx = (_SlideOutPos.x - _SlideInPos.x) * alpha + _SlideInPos.x;
				sy = (_SlideOutPos.y - _SlideInPos.y) * alpha + _SlideInPos.y;
				}

			// Positions are truncated to whole units so the interface snaps to integer virtual
			// pixels while moving.
			SetPosition((int)sx, (int)sy);
			// The end callbacks fire exactly once, on the frame the timer clamps to zero; the
			// clamp above guarantees the equality test is met.
			if (mSlideTimer == 0)
				{
				if (mSlideDir == 1)
					{
					SlideInEnd();
					}
				else
					{
					SlideOutEnd();
					}
				}
			}

		//do not update if disabled
		if (_Disabled)
			return;

		// Both are cleared before the children update, which set them again this frame; anything
		// read after this point reflects the current frame only.
		mClickedItem = null;
		mMouseOverItem = null;

		UpdateChildren();

		// Tooltip timers must run before mMousePrevOverItem is updated below, since ProcessToolTip
		// restarts its timers by comparing the current and previous hover items.
		ProcessToolTip();

		if (mMouseOverItem != mMousePrevOverItem)
			{
			if (mMousePrevOverItem != null)
				ProcessHoverExit(mMousePrevOverItem);
			if (mMouseOverItem != null)
				ProcessHoverEnter(mMouseOverItem);
			mMousePrevOverItem = mMouseOverItem;
			}
		if (mMultiMouse)
		{
			foreach (UiItem item in mMouseHoverItemList)
			{
				ProcessHoverEnter(item);
			}
		}

		//if we are not in the same frame, use last frames values and set new
		if (Time.frameCount != mGlobalMouseOverFrame)
			{
			mGlobalMouseOverFrame = Time.frameCount;
			mGlobalMouseOverItem = mNewGlobalMouseOverItem;
			mNewGlobalMouseOverItem = mMouseOverItem;
			}
		else if (mMouseOverItem != null)
			{
			if (mNewGlobalMouseOverItem == null)
				mNewGlobalMouseOverItem = mMouseOverItem;
			else if (this == mNewGlobalMouseOverItem.mInterface)
			{
				if (mMouseOverItem.mItemInfo._Priority < mNewGlobalMouseOverItem.mItemInfo._Priority)
					mNewGlobalMouseOverItem = mMouseOverItem;
			}
			else
			{
				if (_Priority < mNewGlobalMouseOverItem.mInterface._Priority)
					mNewGlobalMouseOverItem = mMouseOverItem;
			}
			}
		}


	public virtual void UpdateMatrix()
		{
		//TRS
		if (mParentInterface == null)
			{
			// Scale is driven by height only, so the virtual 800x600 space keeps its aspect ratio;
			// the value is then reused as the horizontal offset that centres it. Example: a
			// 1280x720 screen gives scale 1.2, width 960, offset 160.
			float screenscale = Screen.height/_ScreenVerRes;
			Vector3 scale = new Vector3(screenscale, screenscale, 1);
			screenscale = (Screen.width - _ScreenHorRes*screenscale)/2;
			
			// Only x gets the centring offset; y starts at the top because height always fills the
			// screen exactly.
			Vector3 pos = new Vector3(_Pos.x*scale.x+screenscale, _Pos.y*scale.y, 0);
			mMatrix = Matrix4x4.TRS(pos, Quaternion.identity, scale);
			}
		else
			{
			// A child interface is positioned in its parent's virtual space with no scale, so its
			// final transform comes from the parent chain in GetGUIToScreenMatrix.
			Vector3 pos = new Vector3(_Pos.x, _Pos.y, 0);
			mMatrix = Matrix4x4.TRS(pos, Quaternion.identity, Vector3.one);
			}
		}

	//! returns the composite matrix for itself and its parent.
	public Matrix4x4 GetGUIToScreenMatrix()
		{
		if (mParentInterface != null)
			return mParentInterface.GetGUIToScreenMatrix() * mMatrix;

		return mMatrix;
		}
		
	public Matrix4x4 GetScreenToGUIMatrix()
		{
		if (mParentInterface != null)
			return GetGUIToScreenMatrix().inverse;

		return mMatrix.inverse;
		}

	
	public virtual void	OnGUI()
		{
		if (WiiLoadingScreen.pActive)
			return;

		float aspectRatio;
		float sideWidth;
		Rect rect;

		//if typical 800x448, 1024x768, draw 3:4 adjustment lines on the side
		// => Can now draw any AR adjustment texture by simply setting _BorderTex.
		// => For exact 800x448 AR, please use 1024x768 or 1280x720.
		if (_BorderTex != null)
			{
			aspectRatio = (float)Screen.width / (float)Screen.height;
			if (aspectRatio != _ScreenHorRes/_ScreenVerRes)
				{
				// Borders and the exclusive mask are drawn in raw screen pixels, so the GUI matrix
				// is reset before them.
				GUI.matrix = Matrix4x4.identity;

				// Side bar width is the unused horizontal space split in two, matching the
				// centring offset in UpdateMatrix. Example: 1280x720 with 800x600 virtual gives
				// 160.
				sideWidth = (Screen.width - (_ScreenHorRes * Screen.height/_ScreenVerRes)) / 2;
				rect = new Rect(0, 0, sideWidth, Screen.height);
				GUI.DrawTexture(rect, _BorderTex, ScaleMode.StretchToFill, false);
				rect.x = Screen.width - sideWidth;
				GUI.DrawTexture(rect, _BorderTex, ScaleMode.StretchToFill, false);
				}
			}
               
		// draw background exclusive mask.
		if ((_GlobalExclusiveInt != null) && (this == _GlobalExclusiveInt) && (_GlobalExclusiveMaskTexture != null))
			{
			Color backColor = GUI.color;
			Color maskColor = new Color(0, 0, 0, _MaskTextureAlpha);
			GUI.color = maskColor;
			GUI.matrix = Matrix4x4.identity;
			Rect r = new Rect(0,0,Screen.width, Screen.height);
			GUI.DrawTexture(r, _GlobalExclusiveMaskTexture);
			// The previous GUI colour is restored so the mask tint does not reach the interface
			// drawn next.
			GUI.color = backColor;
			}

		GUI.contentColor = Color.white;
		GUI.backgroundColor = Color.white;
		if (_Visible)
		    {
			GUI.matrix = GetGUIToScreenMatrix();
			GUI.depth = _Priority;

			if (_Background != null)
				{
				GUIStyle gs = new GUIStyle();
				gs.normal.background = (Texture2D)_Background;
				gs.active.background = (Texture2D)_Background;
				GUI.Box(mBkRect, "", gs);
				}

			//Menus are rendered separately
			foreach (UiMenu menu in mMenus)
				{
				menu.mRendered = false;
				}

			foreach (UiItem item in mItems)
				{
				foreach (UiMenu menu in mMenus)
					{
					// A prioritised menu is drawn just before the first item whose priority does
					// not exceed its own, so it layers among the items by priority.
					if ((!menu.mRendered) && (menu._UsePriority) && (menu.GetPriority() >= item.GetPriority()))
						{
						menu.MenuOnGUI();
						}
					}

				item.OnGUI();
				}

			// Menus not drawn in the item loop, including those without _UsePriority, are drawn
			// last, on top of every item.
			foreach (UiMenu menu in mMenus)
				{
				if (menu.mRendered)
					continue;
				menu.MenuOnGUI();
				}

			if (!mHasGameObject)
				{
				foreach (UiPopup popup in mPopups)
					{
					popup.OnGUI();
					}
				}


			DrawToolTip();
			}
		}

	public virtual void	SelectMenu(UiMenu menu)
		{
		if (mSelectedMenu == menu)
			return;

		if (mSelectedMenu != null)
			{
			mSelectedMenu.SetVisibility(false);
			if (mSelectedMenu.mTabBtn != null)
				mSelectedMenu.mTabBtn.Enable();
			}

		mSelectedMenu = menu;
		menu.SetVisibility(true);
		if (menu.mTabBtn != null)
			{
			menu.mTabBtn.Disable();
			}
		}
	
	public virtual void	ProcessChanged(UiItem item)
		{
		}

	public virtual void	ProcessMouseDown(UiItem item)
		{
		StopToolTipVO();
		item.SetState(UiItemState.CLICKED, false);
		}

	public virtual void	ProcessHoverExit(UiItem item)
		{
		mIsItemInFocus = false;
		item.SetState(UiItemState.NORMAL, false);
		UiCursorManager.SetDefaultCursor();
		UiCursorManager.SetHoverAutoHide(true);

		StopToolTipVO();
		}

	public virtual void	ProcessHoverEnter(UiItem item)
		{
		mIsItemInFocus = true;
		UiCursorManager.SetHoverAutoHide(false);
		item.SetState(UiItemState.HIGHLIGHT, false);

		if (item.mItemInfo._RollOverCursorName.Length > 0)
			{
			UiCursorManager.SetCursor(item.mItemInfo._RollOverCursorName);
			}
		}

	public virtual void	ProcessClicked(UiItem item)
		{
		item.ProcessClicked();
		item.SetState(UiItemState.HIGHLIGHT, false);

		// An item's own click sound takes precedence; the interface sound plays only for items
		// that belong directly to this interface.
		if (item.GetClickSoundClip() != null)
			{
			item.mItemInfo._ClickSnSound.Play();
			}
		else if (_ClickSnSound._AudioClip != null)
			{
			if (item.mInterface == this)
				_ClickSnSound.Play();
			}
		
		//test popup
		foreach (UiPopup p in mPopups)
			{
			if (p.mOpenItem == item)
				{
				p.Show(true);
				// A click that opens a popup or selects a tab menu stops here and is not passed on
				// to submenus.
				return;
				}

			}

		foreach (UiMenu m in mMenus)
			{
			if ((m.mTabBtn == item))
				{
				SelectMenu(m);
				return;
				}
			if ((m._Visible) && (!m._Disabled))
				m.ProcessClicked(item);
			}
		}

	public virtual void StopToolTipVO()
		{
		string name = GetName();

		// These two screens keep their tooltip voice playing through hover changes and clicks.
		if (name == "UiCharacters" || name == "UiKarts")
			return;

		if ((mToolTipSnd != null) && (mToolTipChannel != null))
			{
			// The channel is stopped only if it still plays this tooltip clip, so a channel reused
			// for another sound is left alone.
			if (mToolTipChannel.pAudioSource.clip == mToolTipSnd)
				mToolTipChannel.Stop();

			mToolTipSnd = null;
			mToolTipChannel = null;
			}
		}
	
	//! get callback on input updating.
	public virtual void	OnSliderChanged(UiSliderBar item, float newVal)
		{
		foreach (UiMenu m in mMenus)
			{
			if (m.mSliderItem == item)
				{
				m.UpdateSliderVal(newVal);
				}
			}
		}

	public virtual void OnMovieEvent(UiItem item, UiMovieEventType eventType)
		{
		}

	public virtual void	OnAnimEnd(UiAnim2D item, int aidx)
		{
		}


	public virtual void OnToolTipSoundPlay(UiItem item)
		{
		mToolTipSnd = item.GetToolTipSoundClip();
		mToolTipChannel = null;
		if (mToolTipSnd != null)
			{
			item.mItemInfo._ToolTip._SnSound._Settings._FollowListener = true;
			mToolTipChannel = item.mItemInfo._ToolTip._SnSound.Play(); 
			// On a failed play the clip reference is cleared so StopToolTipVO does not act on a
			// channel that was never started.
			if (mToolTipChannel == null)
				{
				Debug.LogError("Tooltip sound play failed.");
				mToolTipSnd = null;
				}
			}
		}
	
	public virtual void	OnToolTipTextShow(UiItem item)
		{
		}

	public void	PauseToolTipTimer(bool t)
		{
		mToolTipTimerDisabled = t;
		}

	public virtual void	ProcessToolTip()
		{
		if (mToolTipTextTimer > 0 && !mToolTipTimerDisabled)
			{
			mToolTipTextTimer -= Time.deltaTime;
			// A text timer of exactly zero means the tooltip is showing; DrawToolTip tests for
			// that value, and -1 means idle.
			if (mToolTipTextTimer <0)
				{
				OnToolTipTextShow(mMouseOverItem);
				mToolTipTextTimer = 0;
				}
			}

		if (mToolTipSndTimer > 0 && !mToolTipTimerDisabled)
			{
			mToolTipSndTimer -= Time.deltaTime;
			if (mToolTipSndTimer < 0 && mMouseOverItem != null)
				{                         
				OnToolTipSoundPlay(mMouseOverItem);
				mToolTipSndTimer = -1;
				}
			}

		// Any change of hover target cancels pending tooltips and restarts them for the new item,
		// only when it has text or a sound clip.
		if (mMouseOverItem != mMousePrevOverItem)
			{
			mToolTipTextTimer = -1;
			mToolTipSndTimer = -1;
			if (mMouseOverItem != null)
				{
				if (mMouseOverItem.mItemInfo._ToolTip._Text.Length > 0)
					mToolTipTextTimer = _ToolTipTextDelay;

				if ((mMouseOverItem.mItemInfo._ToolTip._SnSound != null) && (mMouseOverItem.mItemInfo._ToolTip._SnSound._AudioClip != null))
				mToolTipSndTimer = _ToolTipSndDelay;
				}
			}
		}

	public virtual void	DrawToolTip()
		{
		if ((mMouseOverItem != null) && (mToolTipTextTimer == 0))
			{
			GUI.skin = mMouseOverItem.mItemInfo._ToolTip._Skin;
			// Height uses the tooltip width, so the label area is square.
			Rect rect = new Rect(mMouseOverItem.mToolTipPos.x, mMouseOverItem.mToolTipPos.y, mMouseOverItem.mToolTipWidth, mMouseOverItem.mToolTipWidth);
			GUI.Label(rect, mMouseOverItem.mItemInfo._ToolTip._Text);
			}
		}

	protected bool IsSliding()
		{
		return mSlideTimer > 0;
		}

	public void CheckControllerError()
	{
		// Controller lockout runs only outside the editor, and only on a change of state, so
		// interactivity is not toggled every frame.
		if (!Application.isEditor)
		{
			if (WiiManager.pWiiMessage != WiiMessageType.NONE)
			{
				if (mIsError == false)
				{
					SetInteractive(false);
					mIsError = true;
				}
			}
			else
			{
				if (mIsError == true)
				{
					SetInteractive(true);
					mIsError = false;
				}
			}
		}
	}

	}
	
//@}
