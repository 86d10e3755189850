using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Ui item.
/// </summary>
public class UiItem
{
    public UiInterface mInterface;
    protected Rect mClipRect = Constant.RectZero;
    protected Rect mOuterRect = Constant.RectZero;
    protected Rect mRect = Constant.RectZero;
    protected Matrix4x4 mMatrix = Matrix4x4.identity;
    protected Matrix4x4 mMatrixFull = Matrix4x4.identity; // combined local to global
    public UiItemInfoC mItemInfo;
    public UiItemType mType;
    protected UiItemState mState;
    protected bool mClip;
    protected float mWidth;
    protected float mHeight;
    protected float mScaleTimer;
    protected float mScaleDuration;
    protected float mPosTimer;
    protected float mPosDuration;
    protected float mColorTimer;
    protected float mColorDuration;
    protected int mNumItems;
    protected UiItem mParentItem;

    protected UiItemUserData mUserData;

    protected bool mShowHotSpot;
    public bool mAttachToCursor;
    public bool mForceButton;
    public bool mForceTexture;
    public bool mForceUpdate;
    public Vector2 mToolTipPos = Vector2.zero;
    public float mToolTipWidth = 100;
    public float mToolTipHeight = 50;
    public Color mBlendColor = Color.white;

    protected Vector2 mSScale = Constant.Vector2One;    // scale start
    protected Vector2 mEScale = Constant.Vector2One;    // scale end

    protected Vector2 mSPos = Constant.Vector2One;  // move start
    protected Vector2 mEPos = Constant.Vector2One;  // move end

    protected Color mSColor = Color.white;    // colorBlend start
    protected Color mEColor = Color.white;    // colorBlend end

    protected List<UiItem> mItems = new List<UiItem>();
    private UiItemComparer mItemComparer = new UiItemComparer();

    protected Vector2 mScaleInPixel = Vector2.zero;   // scale to value in pixel


    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UiItem"/> class.
    /// </summary>
    public UiItem()
    {
    }

    /// <summary>
    /// Constructor with rectangle and priority
    /// </summary>
    /// <param name="irect">Irect.</param>
    /// <param name="priority">Priority.</param>
    public UiItem(Rect irect, int priority)
    {
        if (mItemInfo == null) { mItemInfo = new UiItemInfoC(); }
        Initialize(irect, priority);
        mItemInfo._Type = UiItemType.BITMAP;
    }
    /// <summary>
    /// Constructor with position and priority
    /// </summary>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="priority">Priority.</param>
    public UiItem(float px, float py, int priority)
    {
        if (mItemInfo == null) { mItemInfo = new UiItemInfoC(); }
        Initialize(px, py, priority);
        mItemInfo._Type = UiItemType.BITMAP;
    }
    /// <summary>
    /// Constructor with texture, position and priority
    /// </summary>
    /// <param name="itexture">Itexture.</param>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="priority">Priority.</param>
    public UiItem(Texture itexture, float px, float py, int priority)
    {
        if (mItemInfo == null) { mItemInfo = new UiItemInfoC(); }
        if (itexture != null)
            SetName(itexture.name);
        Initialize(itexture, px, py, priority);
        mItemInfo._Type = UiItemType.BITMAP;
    }
    /// <summary>
    /// Constructor with item data
    /// </summary>
    /// <param name="uidata">Uidata.</param>
    public UiItem(UiItemInfoC uidata)
    {
        mItemInfo = uidata;
        Initialize(uidata._Bitmap, uidata._Pos.x, uidata._Pos.y, uidata._Priority);
        // Items whose info carries children are treated as the list form so their sub-items are
        // created too.
        if (uidata.mHasChild)
            SetData((UiItemInfo)uidata);
        else
            SetData(uidata);

        mItemInfo._Type = UiItemType.BITMAP;
    }
    /// <summary>
    /// Constructor with interface, texture, position and priority
    /// </summary>
    /// <param name="iface">Iface.</param>
    /// <param name="itexture">Itexture.</param>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="priority">Priority.</param>
    public UiItem(UiInterface iface, Texture itexture, float px, float py, int priority)
    {
        if (mItemInfo == null) { mItemInfo = new UiItemInfoC(); }
        Initialize(itexture, px, py, priority);
        mItemInfo._Type = UiItemType.BITMAP;
    }

    public float pPosTimer { get { return mPosTimer; } }

    public float pScaleTimer { get { return mScaleTimer; } }
    #endregion

    #region initializations defaults
    /// <summary>
    /// Initializes with bounding rectangle
    /// </summary>
    /// <param name="irect">Irect.</param>
    /// <param name="priority">Priority.</param>
    public void Initialize(Rect irect, int priority)
    {
        SetPriority(priority);
        mWidth = irect.width;
        mHeight = irect.height;
        SetPosition(irect.x, irect.y);
        UpdateRect();
    }
    /// <summary>
    /// Initializes with position, and priority
    /// </summary>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="priority">Priority.</param>
    public void Initialize(float px, float py, int priority)
    {
        SetPriority(priority);
        mWidth = 0;
        mHeight = 0;
        SetPosition(px, py);
    }
    /// <summary>
    /// Initializes with texture, position and priority
    /// </summary>
    /// <param name="itexture">Itexture.</param>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="priority">Priority.</param>
    public void Initialize(Texture itexture, float px, float py, int priority)
    {
        Initialize(px, py, priority);
        mItemInfo._Bitmap = itexture;
        if (mItemInfo._Bitmap != null)
        {
            mWidth = mItemInfo._Bitmap.width;
            mHeight = mItemInfo._Bitmap.height;
        }
        else
        {
            mWidth = 0;
            mHeight = 0;
        }
        UpdateRect();
    }
    #endregion


    /// <summary>
    /// Clears the interface's item data
    /// </summary>
    public virtual void ClearData()
    {
        foreach (UiItem child in mItems)
            child.ClearData();
    }
    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>The type.</returns>
    public UiItemType GetType()
    {
        return mItemInfo._Type;
    }
    /// <summary>
    /// Sets and gets the text
    /// </summary>
    /// <param name="txt">Text.</param>
    public virtual void SetText(string txt)
    {
        mItemInfo._Text = txt;
    }
    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <returns>The text.</returns>
    public virtual string GetText()
    {
        return mItemInfo._Text;
    }
    /// <summary>
    /// Sets all child and self's visibility as true or false
    /// </summary>
    /// <param name="t">Visibility.</param>
    public void Set3DItemVisibilityRecursive(bool t, bool save)
    {
        // In save mode, hiding restores the saved visibility and showing saves it first; otherwise
        // visibility is set directly. Every child is visited either way.
        if (GetType() == UiItemType.ITEM3D)
        {
            if (save == true)
            {
                if (t == true)
                    ((UiItem3D)this).SaveAndSetVisibility(t);

                else
                    ((UiItem3D)this).RestoreVisibility();
            }
            else
                ((UiItem3D)this).SetVisibility(t);
        }
        foreach (UiItem child in mItems)
            child.Set3DItemVisibilityRecursive(t, save);
    }
    /// <summary>
    /// Gets the interface.
    /// </summary>
    /// <returns>The interface.</returns>
    public UiInterface GetInterface()
    {
        return mInterface;
    }
    /// <summary>
    /// Sets the interface recursively to this item and its children
    /// </summary>
    /// <param name="iface">Iface.</param>
    public void SetInterfaceRecursive(UiInterface iface)
    {
        mInterface = iface;
        foreach (UiItem child in mItems)
            child.SetInterfaceRecursive(iface);
    }
    /// <summary>
    /// Sets the hot spot visible. (debug purpose)
    /// </summary>
    /// <param name="t">Visible flag.</param>
    public void SetHotSpotVisible(bool t)
    {
        mShowHotSpot = t;
    }
    #region input control related functions
    /// <summary>
    /// Attaches to cursor.
    /// </summary>
    /// <param name="offX">Off x.</param>
    /// <param name="offY">Off y.</param>
    public void AttachToCursor(float offX, float offY)
    {
        mAttachToCursor = true;
        mItemInfo._AttachCursorOffset.x = offX;
        mItemInfo._AttachCursorOffset.y = offY;
    }
    /// <summary>
    /// Sets the attach to cursor offset.
    /// </summary>
    /// <param name="offset">Offset.</param>
    public void SetAttachToCursorOffset(Vector2 offset)
    {
        mItemInfo._AttachCursorOffset = offset;
    }
    /// <summary>
    /// Detaches from cursor.
    /// </summary>
    public void DetachFromCursor()
    {
        mAttachToCursor = false;
        mItemInfo._AttachCursorOffset.y = 0;
        mItemInfo._AttachCursorOffset.x = 0;
    }
    #endregion
    #region user data
    /// <summary>
    /// item specific data, use it build user data and set it with this function
    /// </summary>
    /// <param name="ud">Ud.</param>
    public void SetUserData(UiItemUserData ud)
    {
        // The user data is linked back to this item so handlers can reach it.
        ud._Item = this;
        mUserData = ud;
    }
    /// <summary>
    /// Gets the user data.
    /// </summary>
    /// <returns>The user data.</returns>
    public UiItemUserData GetUserData()
    {
        return mUserData;
    }
    /// <summary>
    /// Sets the user data int.
    /// </summary>
    /// <param name="i">the index.</param>
    public void SetUserDataInt(int i)
    {
        // Replaces any existing user data with a new object holding only the index. GetUserDataInt
        // throws if no user data was ever set.
        mUserData = new UiItemUserData();
        mUserData._Index = i;
    }
    /// <summary>
    /// Gets the user data int.
    /// </summary>
    /// <returns>The user data int.</returns>
    public int GetUserDataInt()
    {
        return mUserData._Index;
    }
    #endregion
    #region color blend
    /// <summary>
    /// Sets the blend color.
    /// </summary>
    /// <param name="c">C.</param>
    public void SetBlendColor(Color c)
    {
        mBlendColor = c;
    }
    /// <summary>
    /// Gets the blend color.
    /// </summary>
    /// <returns>The blend color.</returns>
    public Color GetBlendColor()
    {
        return mBlendColor;
    }
    #endregion
    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns>The name.</returns>
    public string GetName()
    {
        return mItemInfo._Name;
    }
    #region data accessors & mutators
    /// <summary>
    /// Create the UiItem type/class specified by UiItemInfo
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static UiItem CreateItem(UiItemInfoC id)
    {
        UiItem item = null;
        // A scale x of 0 is treated as unset and becomes 1 on every axis before the item is built.
        if (id._Scale.x == 0) { id._Scale.z = 1; id._Scale.y = 1; id._Scale.x = 1; }
        switch (id._Type)
        {
            case UiItemType.BITMAP: item = new UiItem(id); break;
            case UiItemType.BUTTON: item = new UiButton(id); break;
            case UiItemType.TOGGLE: item = new UiToggleButton(id); break;
            case UiItemType.TEXT: item = new UiText(id); break;
            case UiItemType.EDITBOX: item = new UiEditBox(id); break;
            case UiItemType.ANIM2D: item = new UiAnim2D(id); break;
            case UiItemType.MOVIE: item = new UiMovie(id); break;
            case UiItemType.SLIDERBAR: item = new UiSliderBar(id); break;
        }
        // An unknown type returns null and logs an error; NA returns null without logging.
        if (item == null && id._Type != UiItemType.NA)
        {
            Debug.LogError("UiItem [" + id._Name + "] type " + id._Type + " creation failed.");
        }
        return item;
    }
    /// <summary>
    /// Gets and Sets the center registration, determine whether this item (and sub-item) render on center or top-left
    /// </summary>
    /// <param name="centerReg">If set to <c>true</c> center reg.</param>
    public void SetCenterReg(bool centerReg)
    {
        mItemInfo._CenterReg = centerReg;
        UpdateRect();
    }
    /// <summary>
    /// Gets whether the item center reg.
    /// </summary>
    /// <returns>The center reg.</returns>
    public bool GetCenterReg()
    {
        return mItemInfo._CenterReg;
    }

    public Vector2 GetCursorAttachOffset()
    {
        return mItemInfo._AttachCursorOffset;
    }

    public void SetCursorAttachOffset(Vector2 coffset)
    {
        mItemInfo._AttachCursorOffset = coffset;
    }

    public void SetCursorAttachOffset(float ox, float oy)
    {
        mItemInfo._AttachCursorOffset.x = ox;
        mItemInfo._AttachCursorOffset.y = oy;
    }
    /// <summary>
    /// Sets the item data
    /// </summary>
    /// <param name="uidata">Uidata.</param>
    public void SetData(UiItemInfo uidata)
    {
        // Cast to the base form so the plain setter runs first, then the children are added on
        // top.
        SetData((UiItemInfoC)uidata);
        // creating sub-items
        if (uidata._ChildItems != null)
        {
            foreach (UiItemInfoC sui in uidata._ChildItems)
            {
                // Children are built without recursing into their own child lists.
                sui.mHasChild = false;
                AddChildItem(CreateItem(sui));
            }
        }
    }
    /// <summary>
    /// Sets the item data
    /// </summary>
    /// <param name="uidata">Uidata.</param>
    public void SetData(UiItemInfoC uidata)
    {
        mItemInfo = uidata;
        SetPriority(uidata._Priority);
        SetPosition(uidata._Pos.x, uidata._Pos.y);
        // An empty name keeps the current one, usually the texture name set in the constructor. A
        // null name throws here.
        if (uidata._Name.Length > 0)
            SetName(uidata._Name);
        if (uidata._Scale.x != 0)
        {
            if (uidata._ScaleInPixels)
            {
                SetScaleInPixels(uidata._Scale.x, uidata._Scale.y);
                // The flag is cleared after use so the pixel size is not converted again on a
                // later SetData.
                uidata._ScaleInPixels = false;
            }
            else
                SetScale(uidata._Scale.x, uidata._Scale.y);
        }
        SetDisabled(uidata._Disabled);
        SetInteractive(!uidata._NotInteractive);
        SetVisibility(!uidata._Invisible);
        SetText(uidata._Text);
        if (uidata._ClickSound != null)
        {
            Debug.LogError("PLEASE USE CLICK SN SOUND INSTEAD item = " + uidata._Name);
        }
        
        // Center registration needs the rect size to move the rect origin, so the rect is rebuilt
        // here.
        if (uidata._CenterReg)
            UpdateRect();

        SetRotation(uidata._RotateAngle, uidata._RotationPivot.x, uidata._RotationPivot.y);
        SetRotateSpeed(uidata._RotateSpeed);
    }
    #endregion
    #region ui list management
    /// <summary>
    /// Gets the item at index "idx"
    /// </summary>
    /// <returns>The item at.</returns>
    /// <param name="items">Items.</param>
    /// <param name="idx">Index.</param>
    public static UiItem GetItemAt(List<UiItem> items, int idx)
    {
        int i = 0;
        foreach (UiItem uid in items)
        {
            if (i == idx)
                return uid;
            i++;
        }
        return null;
    }
    /// <summary>
    /// Find and return a priority value to be inserted to item list at index "idx"
    /// </summary>
    /// <returns>The new priority.</returns>
    /// <param name="items">Items.</param>
    /// <param name="idx">Index.</param>
    public static int FindNewPriority(List<UiItem> items, int idx)
    {
        // Lists are kept in descending priority: index 0 gets 10 more than the first item, and an
        // empty list starts at 100.
        if (idx == 0)
        {
            if (items.Count > 0)
                return GetItemAt(items, 0).mItemInfo._Priority + 10;
            else
                return 100;
        }
        else if (idx >= items.Count)
            return GetItemAt(items, items.Count - 1).mItemInfo._Priority - 10;
        else
        {
            int p2 = GetItemAt(items, idx - 1).mItemInfo._Priority,
                p1 = GetItemAt(items, idx).mItemInfo._Priority;
            if (p1 == p2)
                return p1;
            // Inserting between priorities 50 and 40 gives 45. Neighbours one apart give the lower
            // one after integer division, and equal neighbours share their value.
            return (p1 + p2) / 2;
        }
    }
    /// <summary>
    /// Gets the child item list
    /// </summary>
    /// <returns>The children.</returns>
    public List<UiItem> GetChildren()
    {
        return mItems;
    }
    public int GetNumChildren()
    {
        return mItems.Count;
    }
    /// <summary>
    /// Clears the child item list
    /// </summary>
    public void ClearChildItems()
    {
        foreach (UiItem item in mItems)
            item.ClearData();
        mItems.Clear();
    }
    /// <summary>
    /// Finds the child item index.
    /// </summary>
    /// <returns>The child item index.</returns>
    /// <param name="item">Item.</param>
    public int FindChildItemIndex(UiItem item)
    {
        return mItems.IndexOf(item);
    }
    /// <summary>
    /// Finds the child item at idx.
    /// </summary>
    /// <returns>The child item at.</returns>
    /// <param name="idx">Index.</param>
    public UiItem FindChildItemAt(int idx)
    {
        return mItems[idx];
    }
    /// <summary>
    /// Gets the parent.
    /// </summary>
    /// <returns>The parent item.</returns>
    public UiItem GetParentItem()
    {
        return mParentItem;
    }
    /// <summary>
    /// Add the item as a child, automatically resorted
    /// </summary>
    /// <returns>The child item.</returns>
    /// <param name="item">Item.</param>
    public UiItem AddChildItem(UiItem item)
    {
        // The sentinel makes the first child always trigger a sort.
        int p = -99999;
        if (mItems.Count > 0)
            p = mItems[mItems.Count - 1].GetPriority();
        mItems.Add(item);
        // The interface is passed down before the item is used, because hover and removal code
        // reads mInterface.
        item.SetInterfaceRecursive(mInterface);
        item.mParentItem = this;
        /* newly added item will rarely have lower priority (means rendered behind)
         * that's why we compare 'p' (last child's priority) before sorting
         * otherwise it will be sorted every time we add. */
        if (item.GetPriority() > p)
            mItems.Sort(mItemComparer);

        return item;
    }
    /// <summary>
    /// Appends the child item.
    /// </summary>
    /// <returns>The child item.</returns>
    /// <param name="item">Item.</param>
    public UiItem AppendChildItem(UiItem item)
    {
        item.SetInterfaceRecursive(mInterface);
        // Appending takes a priority 10 below the current last child, keeping the list in
        // descending priority without sorting. This path also sets mParentItem.
        item.mParentItem = this;
        item.mItemInfo._Priority = FindNewPriority(mItems, mItems.Count);
        mItems.Add(item);
        return item;
    }
    /// <summary>
    /// Inserts the child item at a specific index
    /// </summary>
    /// <returns>The child item at.</returns>
    /// <param name="item">Item.</param>
    /// <param name="idx">Index.</param>
    public UiItem InsertChildItemAt(UiItem item, int idx)
    {
        if (idx == mItems.Count)
        {
            return AppendChildItem(item);
        }
        item.SetInterfaceRecursive(mInterface);
        item.mItemInfo._Priority = FindNewPriority(mItems, idx);
        // The priority is worked out before the insert so it is taken from the item's future
        // neighbours.
        mItems.Insert(idx, item);
        item.mParentItem = this;
        return item;
    }
    /// <summary>
    /// Finds the child item using a name, return null if not found
    /// </summary>
    /// <returns>The child item.</returns>
    /// <param name="iname">Iname.</param>
    public UiItem FindChildItem(string iname)
    {
        foreach (UiItem child in mItems)
        {
            if (child.GetName() == iname)
                return child;
        }
        return null;
    }

    virtual public bool RemoveChildItem(UiItem item)
    {
        // The hover pointer is cleared first so the interface does not keep a reference to a
        // removed item.
        if (item == mInterface.GetMouseOverItem())
            mInterface.SetMouseOverItem(null);

        if (mItems.Remove(item))
        {
            item.mParentItem = null;
            return true;
        }
        return false;
    }

    virtual public void SetTexture(Texture tex)
    {
        if (mItemInfo._Bitmap != tex)
        {
            mItemInfo._Bitmap = tex;
            if (tex)
            {
                mWidth = mItemInfo._Bitmap.width;
                mHeight = mItemInfo._Bitmap.height;
                // A pixel-size target set earlier takes priority over the new texture's natural
                // size.
                if (mScaleInPixel.x > 0)
                    SetScaleInPixels(mScaleInPixel.x, mScaleInPixel.y);
                 else
                    UpdateRect();
            }
            else
            {
                // With no texture the item has zero size, so it draws nothing and cannot be hit.
                mHeight = mWidth = 0 ;
                mRect.height = 0;
                mRect.width = 0;
                UpdateRect();
            }
            
        }
    }

    virtual public void SetTextureNoResizing(Texture tex)
    {
        if (mItemInfo._Bitmap != tex)
        {
            mItemInfo._Bitmap = tex;
        }
    }

    public Texture GetTexture()
    {
        return mItemInfo._Bitmap;
    }

    public AudioClip GetClickSoundClip()
    {
        return mItemInfo._ClickSnSound._AudioClip;
    }

    public void SetClickSoundClip(AudioClip sc)
    {
        mItemInfo._ClickSnSound._AudioClip = sc;
    }

    public void SetClickSound(AudioClip sc, SnSettings ssettings)
    {
        mItemInfo._ClickSnSound._AudioClip = sc;
        mItemInfo._ClickSnSound._Settings = ssettings;
    }

    public string GetToolTipText()
    {
        return mItemInfo._ToolTip._Text;
    }

    public AudioClip GetToolTipSoundClip()
    {
        if (mItemInfo == null)
        {
          Debug.LogError(GetName());
        }
        if (mItemInfo._ToolTip._SnSound == null)
            return null;

        return mItemInfo._ToolTip._SnSound._AudioClip;
    }

    public void SetToolTipSound(AudioClip snd)
    {
      
      if (mItemInfo == null)
      {
        Debug.LogError(GetName());
      }

      if (mItemInfo._ToolTip._SnSound == null)
        {
            // A new tooltip sound follows the listener by default. An existing sound keeps its
            // settings and only swaps the clip.
            mItemInfo._ToolTip._SnSound = new SnSound(snd, new SnSettings());
            mItemInfo._ToolTip._SnSound._Settings._FollowListener = true;
        }
        else
            mItemInfo._ToolTip._SnSound._AudioClip = snd;


    }

    public void SetToolTipSound(AudioClip inClip, string inPool, int inPriority)
    {
        SetToolTipSound(inClip);
        if (mItemInfo == null)
        {
            Debug.LogError("ItemInfo bad");
        }
        else if (mItemInfo._ToolTip == null)
        {
            Debug.LogError("ItemInfo ToolTip bad");
        }
        else if (mItemInfo._ToolTip._SnSound == null)
        {
            Debug.LogError("ItemInfo ToolTip snSOund bad");
        }
        else if (mItemInfo._ToolTip._SnSound._Settings == null)
        {
            Debug.LogError("ItemInfo ToolTip snSOund settings bad");
        }
        // These writes run even when the checks above log a null, and then throw.
        mItemInfo._ToolTip._SnSound._Settings._Pool = inPool;
        mItemInfo._ToolTip._SnSound._Settings._Priority = inPriority;
    }

    public void SetToolTipSound(SnSound snd)
    {
        mItemInfo._ToolTip._SnSound = snd;
        if (snd != null && snd._AudioClip != null)
        {
            // A tooltip sound with a clip but no pool is logged as an error yet still stored.
            if (snd._Settings._Pool == null || snd._Settings._Pool.Length == 0)
            {
                Debug.LogError("Tooltip sound pool is not set. clip = " + snd._AudioClip.name);
            }
        }
    }

    public SnSound GetToolTipSound()
    {
        return mItemInfo._ToolTip._SnSound;
    }

    public void SetToolTip(string toolTip, GUISkin ttskin, float offx, float offy, AudioClip snd)
    {
        mItemInfo._ToolTip._Text = toolTip;
        SetToolTipSound(snd);
        mItemInfo._ToolTip._Skin = ttskin;
        mItemInfo._ToolTip._Offset.x = offx;
        mItemInfo._ToolTip._Offset.y = offy;
        // The tooltip size is taken from the skin's Label style; without a skin the earlier size
        // stays.
        if (ttskin)
        {
            GUIStyle labelStyle = ttskin.GetStyle("Label");
            mToolTipWidth = labelStyle.fixedWidth;
            mToolTipHeight = labelStyle.fixedHeight;
        }
    }

    public void SetToolTip(string toolTip, GUISkin ttskin, float offx, float offy, SnSound snSnd)
    {
        mItemInfo._ToolTip._Text = toolTip;

        SetToolTipSound(snSnd);
        mItemInfo._ToolTip._Skin = ttskin;
        mItemInfo._ToolTip._Offset.x = offx;
        mItemInfo._ToolTip._Offset.y = offy;
        if (ttskin)
        {
            GUIStyle labelStyle = ttskin.GetStyle("Label");
            mToolTipWidth = labelStyle.fixedWidth;
            mToolTipHeight = labelStyle.fixedHeight;
        }
    }
    #endregion

    /// <summary>
    /// Project point from mInterface._MatrixIdentityZ (for renderer) to item plan space
    /// </summary>
    /// <returns>The to local point.</returns>
    /// <param name="pos">Position.</param>
    public Vector2 RootToLocalPoint(Vector2 pos)
    {
        Vector3 v3 = new Vector3(pos.x, pos.y);
        v3 = mMatrixFull.inverse.MultiplyPoint3x4(v3);
        return new Vector2(v3.x, v3.y);
    }
    /// <summary>
    /// Project point from item plan space to mInterface._MatrixIdentityZ space
    /// </summary>
    /// <returns>The to root point.</returns>
    /// <param name="pos">Position.</param>
    public Vector2 LocalToRootPoint(Vector2 pos)
    {
        Vector3 v3 = new Vector3(pos.x, pos.y);
        v3 = mMatrixFull.MultiplyPoint3x4(v3);
        return new Vector2(v3.x, v3.y);
    }

    public virtual Vector2 ScreenToBitMapPos(Vector2 pos)
    {
        pos = mInterface.ScreenToGUIPoint(pos);
        pos = RootToLocalPoint(pos);

        // Converts a screen point into texel coordinates: it removes the rect and clip offsets,
        // divides by scale, then flips y so 0 is the bottom row of the bitmap.
        pos.x -= (mRect.x + mOuterRect.x);
        pos.y -= (mRect.y + mOuterRect.y);
        pos.x /= mItemInfo._Scale.x;
        pos.y /= mItemInfo._Scale.y;
        pos.y = mHeight - pos.y;

        return pos;
    }

    /// <summary>
    /// project the display to a position on screen by changing its root position
    /// </summary>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    public virtual void SetToScreenPosition(float px, float py)
    {
        Vector2 p = new Vector2(px, py);
        p = mInterface.ScreenToGUIPoint(p);
        SetPosition(p.x, p.y);
    }
    /// <summary>
    /// Gets the render rect on screen.
    /// </summary>
    /// <returns>The render rect on screen.</returns>
    public virtual Rect GetRenderRectOnScreen()
    {
        // The matrix is refreshed first because this may be called outside Update.
        UpdateMatrix();
        Vector2 wp1 = new Vector2(mRect.x, mRect.y);
        wp1 = LocalToRootPoint(wp1);

        // When rotated, the screen rect is the axis-aligned bounds of all four transformed
        // corners; unrotated, the width and height are returned unscaled by any parent.
        if (mItemInfo._RotateAngle != 0f)
        {
            Vector2 wp2 = new Vector2(mRect.x + mRect.width, mRect.y),
                wp3 = new Vector2(mRect.x, mRect.y + mRect.height),
                wp4 = new Vector2(mRect.x + mRect.width, mRect.y + mRect.height);
            wp2 = LocalToRootPoint(wp2);
            wp3 = LocalToRootPoint(wp3);
            wp4 = LocalToRootPoint(wp4);
            float x1 = Mathf.Min(Mathf.Min(Mathf.Min(wp1.x, wp2.x), wp3.x), wp4.x),
                x2 = Mathf.Max(Mathf.Max(Mathf.Max(wp1.x, wp2.x), wp3.x), wp4.x),
                y1 = Mathf.Min(Mathf.Min(Mathf.Min(wp1.y, wp2.y), wp3.y), wp4.y),
                y2 = Mathf.Max(Mathf.Max(Mathf.Max(wp1.y, wp2.y), wp3.y), wp4.y);
            return new Rect(x1, y1, x2 - x1, y2 - y1);
        }
        else
        {
            return new Rect(wp1.x, wp1.y, mRect.width, mRect.height);
        }
    }
    /// <summary>
    /// Gets the screen position.
    /// </summary>
    /// <returns>The screen position.</returns>
    public virtual Vector2 GetScreenPosition()
    {
        Vector2 p = LocalToRootPoint(Vector2.zero);
        return mInterface.GUIToScreenPoint(p, true);
    }
    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>The position.</returns>
    public virtual Vector2 GetPosition()
    {
        return mItemInfo._Pos;
    }

    /// <summary>
    /// Sets the rotation.
    /// </summary>
    /// <param name="rAngle">Angle degree.</param>
    /// <param name="pivotX">X of rotate pivot.</param>
    /// <param name="pivotY">Y of rotate pivot.</param>
    public virtual void SetRotation(float rAngle, float pivotX, float pivotY)
    {
        mItemInfo._RotateAngle = rAngle;
        mItemInfo._RotationPivot.x = pivotX;
        mItemInfo._RotationPivot.y = pivotY;
    }

    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    /// <param name="isGlobal">If set to <c>true</c> is global.</param>
    public virtual void SetPosition(float px, float py, bool isGlobal)
    {
        if (isGlobal)
        {
            SetToScreenPosition(px, py);
            return;
        }

        mItemInfo._Pos.x = px;
        mItemInfo._Pos.y = py;
        // Without center registration or cursor attachment the rect sits at the local origin, and
        // the position lives only in the matrix.
        if (mItemInfo._CenterReg || mAttachToCursor)
        {
            UpdateRectPos();
        }
        else
        {
            mRect.x = 0;
            mRect.y = 0;
        }

    }
    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="px">Px.</param>
    /// <param name="py">Py.</param>
    public virtual void SetPosition(float px, float py)
    {
        SetPosition(px, py, false);
    }

    /// <summary>
    /// The pixel target is kept so that SetTexture can reapply it when the texture size changes.
    /// Nothing is scaled while the item has zero size and no clip.
    /// </summary>
    public virtual void SetScaleInPixels(float sx, float sy)
    {
        mScaleInPixel.x = sx;
        mScaleInPixel.y = sy;

        if (mClip)
        {
            // With a clip, the pixel size is measured against the sub-rect: 64 pixels over a
            // 32-wide clip gives scale 2.
            SetScale(sx / mClipRect.width, sy / mClipRect.height);
        }
        else if (mWidth > 0 && mHeight > 0)
        {
            SetScale(sx / mWidth, sy / mHeight);
        }
    }

    public void SetScale()
    {
        if (mItemInfo._ScaleInPixels)
        {
            if (mItemInfo._TextRect.width != 0 && mItemInfo._TextRect.height != 0)
            {
                // A scale given in pixels is turned into a factor of the text rect: 200 pixels
                // over a 100-wide rect gives 2. Without a usable rect it falls back to 1.
                mItemInfo._Scale.x = mItemInfo._Scale.x / mItemInfo._TextRect.width;
                mItemInfo._Scale.y = mItemInfo._Scale.y / mItemInfo._TextRect.height;
                mItemInfo._ScaleInPixels = false;
            }
            else
            {
                mItemInfo._Scale.x = 1;
                mItemInfo._Scale.y = 1;
                mItemInfo._ScaleInPixels = false;
            }
        }

        // Records the base scale that SetUniformScale adds offsets to, for this item and all
        // children.
        mItemInfo._OrgScale = mItemInfo._Scale;

      for (int i = 0, ni = mItems.Count; i < ni; ++i)
      {
        mItems[i].SetScale();
      }
    }

    public virtual void SetUniformScale(float sx, float sy)
    {
        if (mItemInfo._EnableScale == true)
        {
            // The scale is the saved _OrgScale plus the offset, so repeated calls do not
            // accumulate; the parameterless SetScale must have saved _OrgScale first.
            mItemInfo._Scale.x = mItemInfo._OrgScale.x + sx;
            mItemInfo._Scale.y = mItemInfo._OrgScale.y + sy;
            mScaleInPixel.x = 0;
            mScaleInPixel.y = 0;

            float x = mItemInfo._Scale.x * mWidth;
            float y = mItemInfo._Scale.y * mHeight;

            float dx = x - mRect.width;
            float dy = y - mRect.height;

            // The rect is re-centred so the size change spreads equally on both sides: growing
            // from 100 to 120 wide moves x left by 10.
            mRect.x -= dx / 2.0f;
            mRect.y -= dy / 2.0f;
            mRect.width = x;
            mRect.height = y;
        }

        for (int i = 0, ni = mItems.Count; i < ni; ++i)
        {
            mItems[i].SetUniformScale(sx, sy);
        }
    }


    /// <summary>
    /// Sets the scale, always scale with respect to center (CenterReg should be true for this effect to work properly)
    /// </summary>
    /// <param name="sx">Sx.</param>
    /// <param name="sy">Sy.</param>
    public virtual void SetScale(float sx, float sy)
    {
        mItemInfo._Scale.x = sx;
        mItemInfo._Scale.y = sy;
        mScaleInPixel.x = 0;
        mScaleInPixel.y = 0;
        // A clipped item recomputes its outer rect too, because that depends on the scale.
        if (mClip)
            SetSubRect(mClipRect);
        else
            UpdateRect();
    }
    /// <summary>
    /// Gets the scale.
    /// </summary>
    /// <returns>The scale.</returns>
    public Vector2 GetScale()
    {
        return mItemInfo._Scale;
    }
    /// <summary>
    /// Removes the sub rect.
    /// </summary>
    public void RemoveSubRect()
    {
        mClip = false;
    }
    /// <summary>
    /// 'SubRect' is a sub-rect of this image, use this to control a portion of a texture (sprite) only
    /// </summary>
    /// <param name="r">The sub-rect.</param>
    public virtual void SetSubRect(Rect r)
    {
        mClip = true;
        mClipRect = r;
        // The outer rect offsets the whole scaled texture by the sub-rect origin; a clip starting
        // at x=16 at scale 2 shifts the texture 32 to the left.
        mOuterRect.x = -r.x * mItemInfo._Scale.x;
        mOuterRect.y = -r.y * mItemInfo._Scale.y;
        mOuterRect.width = mWidth * mItemInfo._Scale.x;
        mOuterRect.height = mHeight * mItemInfo._Scale.y;
        UpdateRect();
    }
    /// <summary>
    /// Sets the priority.
    /// </summary>
    /// <param name="p">P.</param>
    public void SetPriority(int p)
    {
        mItemInfo._Priority = p;
    }
    /// <summary>
    /// Gets the priority.
    /// </summary>
    /// <returns>The priority.</returns>
    public int GetPriority()
    {
        return mItemInfo._Priority;
    }

    /// <summary>
    /// Sets the disabled.
    /// </summary>
    /// <param name="t">Disabled flag.</param>
    public void SetDisabled(bool t)
    {
        mItemInfo._Disabled = t;
    }
    /// <summary>
    /// Disable this item. it will not respond and render
    /// </summary>
    public void Disable()
    {
        SetDisabled(true);
    }
    /// <summary>
    /// enables this item so it will respond and render
    /// </summary>
    public void Enable()
    {
        SetDisabled(false);
    }
    /// <summary>
    /// Determines whether this instance is disabled.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is disabled; otherwise, <c>false</c>.
    /// </returns>
    public bool IsDisabled()
    {
        return mItemInfo._Disabled;
    }

    /// <summary>
    /// Determines whether this instance responds to input.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is interactive; otherwise, <c>false</c>.
    /// </returns>
    public bool IsInteractive()
    {
        return !mItemInfo._NotInteractive;
    }

    /// <summary>
    /// Sets the interactive.
    /// </summary>
    /// <param name="t">Interactive flag.</param>
    public void SetInteractive(bool t)
    {
        mItemInfo._NotInteractive = !t;
    }

    /// <summary>
    /// this item will not render when invisible
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
    /// </returns>
    public bool IsVisible()
    {
        return !mItemInfo._Invisible;
    }
    /// <summary>
    /// Sets the visibility.
    /// </summary>
    /// <param name="t">Visible flag.</param>
    public virtual void SetVisibility(bool t)
    {
        mItemInfo._Invisible = !t;
    }
    /// <summary>
    /// Sets the name.
    /// </summary>
    /// <param name="iname">Iname.</param>
    public void SetName(string iname)
    {
        mItemInfo._Name = iname;
    }
    #region some special functions
    /// <summary>
    /// Move item to a specific position at a const speed, then call EndMoveTo() function on interface
    /// </summary>
    /// <param name="end">End position.</param>
    /// <param name="speed">Speed.</param>
    public void MoveToConstSpeed(Vector3 end, float speed)
    {
        mEPos = end;
        mSPos = mItemInfo._Pos;
        // mEPos and mSPos are Vector2, so this distance only covers x and y, and the z of the end
        // argument is dropped.
        float dist = Vector3.Distance(mEPos, mSPos);
        // Duration is distance over speed; a distance of 200 at speed 100 takes 2 seconds. A speed
        // of zero yields an infinite or NaN duration.
        mPosDuration = dist / speed;
        mPosTimer = mPosDuration;
    }
    /// <summary>
    /// Move to the spefified position over the amount of duration, then call EndMoveTo() function on interface
    /// </summary>
    /// <param name="end">End position.</param>
    /// <param name="duration">Duration.</param>
    public void MoveTo(Vector3 end, float duration)
    {
        mEPos = end;
        mSPos = mItemInfo._Pos;
        mPosDuration = duration;
        mPosTimer = mPosDuration;
    }
    /// <summary>
    /// Move the specified start and end over the amount of duration, then call EndMoveTo() function on interface
    /// </summary>
    /// <param name="start">Start position.</param>
    /// <param name="end">End position.</param>
    /// <param name="duration">Duration.</param>
    public void MoveTo(Vector3 start, Vector3 end, float duration)
    {
        mEPos = end;
        mSPos = start;
        mPosDuration = duration;
        mPosTimer = duration;
    }
    /// <summary>
    /// Stop moving until new command executed again
    /// </summary>
    public void StopMoveTo()
    {
        mPosTimer = 0;
    }

    public void SetRotateSpeed(float rSpeed)
    {
        mItemInfo._RotateSpeed = rSpeed;
    }
    /// <summary>
    /// Scale from the specified start and end scale over the amount of duration, then call EndScaleTo() function on interface
    /// </summary>
    /// <param name="start">Start scale.</param>
    /// <param name="end">End scale.</param>
    /// <param name="duration">Duration.</param>
    public void ScaleTo(Vector3 start, Vector3 end, float duration)
    {
        mEScale = end;
        mSScale = start;
        mScaleDuration = duration;
        // Every animation starts at its full duration; a duration of zero or less starts nothing,
        // because Update runs the animation only while the timer is above zero.
        mScaleTimer = duration;
    }
    /// <summary>
    /// Stop scaling until new command executed again
    /// </summary>
    public void StopScaleTo()
    {
        mScaleTimer = 0;
    }
    /// <summary>
    /// Color changing from the specifed start and end color over the amoun of duration, then call EndColorBlendTo() function on interface
    /// </summary>
    /// <param name="start">Start color.</param>
    /// <param name="end">End color.</param>
    /// <param name="duration">Duration.</param>
    public void ColorBlendTo(Color start, Color end, float duration)
    {
        mEColor = end;
        mSColor = start;
        mColorDuration = duration;
        mColorTimer = duration;
    }
    /// <summary>
    /// Stop blending colo until new command executed again
    /// </summary>
    public void StopColorBlendTo()
    {
        mColorTimer = 0;
    }
    /// <summary>
    /// Functions/methods invoked at the end of the "ScaleTo"
    /// </summary>
    public virtual void EndScaleTo()
    {
        mInterface.EndScaleTo(this);
    }
    /// <summary>
    /// Functions/methods invoked at the end of the "MoveTo"
    /// </summary>
    public virtual void EndMoveTo()
    {
        mInterface.EndMoveTo(this);
    }
    /// <summary>
    /// Functions/methods invoked at the end of the "ColorBlendTo"
    /// </summary>
    public virtual void EndColorBlendTo()
    {
        mInterface.EndColorBlendTo(this);
    }
    #endregion

    // overridables
    /// <summary>
    /// Automatically invoked when mouse hover this item and mouse pressing the button
    /// </summary>
    public virtual void ProcessClicked()
    {
    }

    public void PlayAnim2D()
    {
        if (GetType() == UiItemType.ANIM2D)
        {
            ((UiAnim2D)this).Play(0, -1, 1);
        }

        for (int i = 0, ni = mItems.Count; i < ni; ++i)
        {
            mItems[i].PlayAnim2D();
        }

    }

    public void StopAnim2D()
    {
        if (GetType() == UiItemType.ANIM2D)
        {
            ((UiAnim2D)this).Stop();
        }

        for (int i = 0, ni = mItems.Count; i < ni; ++i)
        {
            mItems[i].StopAnim2D();
        }

    }

    /// <summary>
    /// Functions/methods invoked when mouse hover start hover over this item
    /// </summary>
    public virtual void ProcessHoverEnter()
    {
        PlayAnim2D();
    }
    /// <summary>
    /// Functions/methods invoked when mouse hover stop hover
    /// </summary>
    public virtual void ProcessHoverExit()
    {
        StopAnim2D();
    }

    public void UpdateMatrix()
    {
        // Items with no width that do not follow the cursor draw at their position plus the attach
        // offset; UpdateRectPos applies the same offset to mRect in that case.
        Vector2 pos = mItemInfo._Pos;
        if (mWidth == 0 && !mAttachToCursor)
        {
            pos += mItemInfo._AttachCursorOffset;
        }

        mMatrix = Matrix4x4.TRS(new Vector3(pos.x, pos.y, 0), Quaternion.identity, Vector3.one);
        // Rotation is applied around the pivot by translating to the pivot, rotating, then
        // translating back, all in the item's local space after its position translation.
        if (mItemInfo._RotateAngle != 0)
        {
            pos = mItemInfo._RotationPivot;

            Matrix4x4 mr1 = Matrix4x4.TRS(new Vector3(pos.x, pos.y, 0), Quaternion.Euler(0, 0, mItemInfo._RotateAngle), Vector3.one);
			// The multiply order matters: mMatrix = T(pos) * T(pivot) * R * T(-pivot), so the
			// pivot is measured from the item's own position.
			mMatrix*=mr1;
            Matrix4x4 mr2 = Matrix4x4.TRS(new Vector3(-pos.x, -pos.y, 0), Quaternion.identity, Vector3.one);
			mMatrix*=mr2;
        }

        // mMatrixFull chains parent transforms, so a parent must update its matrix before its
        // children do; Update and OnGUI both update the parent first, then recurse.
        if (mParentItem != null)
            mMatrixFull = mParentItem.mMatrixFull* mMatrix;
        else
            mMatrixFull = mMatrix;
    }
    public void UpdateWithCursorPosition()
    {

        // Input.mousePosition has its origin at the bottom-left, so y is flipped to match GUI
        // coordinates with the origin at the top-left.
        Vector2 tmp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        tmp = mInterface.ScreenToGUIPoint(tmp);

        tmp += mItemInfo._AttachCursorOffset;
        SetPosition(tmp.x, tmp.y);
    }


	/// <summary>
	/// Invisible or disabled items skip rotation, animations, cursor following, input and their
	/// children unless mForceUpdate is set.
	/// </summary>
	public virtual void Update()
	{
        if (!mForceUpdate)
            if (!IsVisible() || IsDisabled())
                return;

        if (mItemInfo._RotateSpeed != 0)
        {
            mItemInfo._RotateAngle += mItemInfo._RotateSpeed * Time.deltaTime;
        }
		// The matrix is rebuilt before input checks so hit tests this frame use the current
		// rotation and position.
		UpdateMatrix();

        // scale
        if (mScaleTimer > 0)
        {
            mScaleTimer -= Time.deltaTime;

            // On the frame the timer crosses zero the end value is set exactly, not lerped, so any
            // overshoot from a large deltaTime cannot leave the item short of its target; the End
            // callback fires only once because the timer is clamped to 0.
            if (mScaleTimer <= 0)
            {
                mScaleTimer = 0;
                SetScale(mEScale.x, mEScale.y);
                EndScaleTo();
            }
            else
            {
                // Timer counts down from duration to zero, so the lerp runs from end to start with
                // t = timer/duration: t=1 gives the start scale and t=0 the end scale. With a
                // duration of 2 and 0.5s left, t=0.25 gives 75% of the way to the end.
                SetScale(Mathf.Lerp(mEScale.x,
                    mSScale.x,
                    mScaleTimer / mScaleDuration),
                         Mathf.Lerp(mEScale.y,
                    mSScale.y,
                    mScaleTimer / mScaleDuration));
            }
        }
        // position
        if (mPosTimer > 0)
        {
            mPosTimer -= Time.deltaTime;

            if (mPosTimer <= 0)
            {
                mPosTimer = 0;
                SetPosition(mEPos.x, mEPos.y);
                EndMoveTo();
            }
            else
            {
                // Same countdown lerp as the scale: with 1s of a 4s move left, t=0.25 and the item
                // sits three quarters of the way from mSPos to mEPos.
                SetPosition(Mathf.Lerp(mEPos.x,
                                       mSPos.x,
                                       mPosTimer / mPosDuration),
                            Mathf.Lerp(mEPos.y,
                                       mSPos.y,
                                       mPosTimer / mPosDuration));
            }
        }
        // color blend
        if (mColorTimer > 0)
        {
            mColorTimer -= Time.deltaTime;

            if (mColorTimer <= 0)
            {
                mColorTimer = 0;
                mBlendColor = mEColor;
                EndColorBlendTo();
            }
            else
            {
                // Colour fades use the same reversed lerp, so mBlendColor equals mSColor when the
                // fade starts and mEColor when it ends.
                mBlendColor = Color.Lerp(mEColor,
                                         mSColor,
                                         mColorTimer / mColorDuration);
            }
        }

        if (mAttachToCursor)
            UpdateWithCursorPosition();

        // Input is checked before children update, so a parent registers as the mouse-over item
        // before its children, and a later child that is also hit can take over that slot.
        CheckMouseState();
        UpdateChildren();
    }


    public void RenderChildren()
    {
        foreach (UiItem child in mItems)
        {
            child.OnGUI();
        }
    }


    public void UpdateChildren()
    {
        foreach (UiItem child in mItems)
        {
            child.Update();
        }
    }

    public virtual void OnGUI()
    {
        if (mItemInfo._Invisible)
            return;

        UpdateMatrix();

        // Resetting the skin makes GUI.Box use the per-item style built below instead of whatever
        // skin an earlier item left set.
        UnityEngine.GUI.skin = null;

        Matrix4x4 mt = UnityEngine.GUI.matrix;

        // Only the local matrix is multiplied in because GUI.matrix already holds the parents'
        // transforms during the recursive draw; the saved matrix is restored after the children
        // render.
        UnityEngine.GUI.matrix *= mMatrix;

        if (mItemInfo._Bitmap != null)
        {
            GUI.contentColor = mBlendColor;
            GUI.backgroundColor = mBlendColor;

            // An item draws greyed out when either it or its whole interface is disabled.
            bool enableState = !mItemInfo._Disabled && !mInterface._Disabled;
            GUI.enabled = enableState;

            Rect renderRect;
            if (mClip)
            {
                // With a sub-rect, mRect becomes a clipping group and the full scaled texture is
                // drawn at mOuterRect, offset negatively so only the sub-rect area shows.
                GUI.BeginGroup(mRect);
                renderRect = mOuterRect;
            }
            else
            {
                renderRect = mRect;
            }

            // The && binds tighter than ||, so this is mForceTexture, or attached to the cursor
            // without mForceButton.
            if (mForceTexture || mAttachToCursor && !mForceButton)
            {
                // DrawTexture inside a clip group is logged as a failure with the item name.
                if (mClip)
					Debug.LogError(GetName()+" Clipping failed");
                GUI.DrawTexture(renderRect, mItemInfo._Bitmap);
            }
            else
            {
                // A fresh style is built per draw so the box shows the bitmap as its background in
                // both normal and pressed states; the cast assumes the texture is a Texture2D.
                GUIStyle tmpStyle = new GUIStyle();
                tmpStyle.normal.background = (Texture2D)mItemInfo._Bitmap;
                tmpStyle.active.background = (Texture2D)mItemInfo._Bitmap;

                GUI.Box(renderRect, mItemInfo._Text, tmpStyle);
            }

            if (mClip)
                GUI.EndGroup();

            // GUI state is restored to defaults so following items do not inherit this item's tint
            // or disabled state.
            GUI.enabled = true;
            GUI.contentColor = Color.white;
            GUI.backgroundColor = Color.white;
        }

        RenderChildren();
        // Restores the matrix saved before this item's transform so siblings drawn afterward are
        // unaffected.
        UnityEngine.GUI.matrix = mt;
    }

    public void UpdateToolTipPos()
    {
        mToolTipPos = LocalToRootPoint(mItemInfo._ToolTip._Offset);
        mToolTipPos = mInterface.GUIToScreenPoint(mToolTipPos, false);

        if (mToolTipPos.x < 0)
            mToolTipPos.x = 0;
        // The tooltip is only clamped horizontally, keeping its full width on screen; y is left as
        // is.
        if (mToolTipPos.x > mInterface._ScreenHorRes - mToolTipWidth)
            mToolTipPos.x = mInterface._ScreenHorRes - mToolTipWidth;
    }

    public virtual bool CheckMouseState()
    {
        bool mouseHover = false;
        // When an interface holds global exclusivity, items in any other interface ignore input.
        UiInterface exclusiveInterface = UiInterface._GlobalExclusiveInt;

        if (mInterface == null)
        {
            Debug.LogError("!!! item belongs to no interface " + GetName());
        }

        if (exclusiveInterface != null && mInterface != exclusiveInterface)
        {
            return false;
        }
        
        if (mItemInfo._Disabled || mItemInfo._NotInteractive || mItemInfo._Invisible ||
            mInterface._Disabled || mInterface._NotInteractive)
            return false;

        // Every controller pointer is tested unless pMultiMouse is off, in which case the loop
        // breaks after one pass.
        for (int i = 0; i < WiiInputControl.pNbControllers; ++i)
        {
            Vector2 mp;
            mp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (!Application.isEditor)
            {
                                
                if (WiiInputControl.pRemote[i].deviceType == WiiDevType.Classic)
                    continue;
                // In single-pointer mode the index jumps to the active controller, so only that
                // controller's cursor is tested.
                if (mInterface.pMultiMouse == false)
                    i = mInterface.pActiveController;
                mp = WiiCursorManager.pCursorPos[i];
            }

            // In the editor, the first disabled controller ends the scan entirely, while outside
            // the editor disabled controllers are skipped.
            if (Application.isEditor && mInterface.pControllerDisable[i])
                break;


            if (mInterface.pControllerDisable[i])
                continue;
            mp = mInterface.ScreenToGUIPoint(mp);

            // convert root coordinates to local coordinates
            Vector3 vr = new Vector3(mp.x, mp.y);
            // The pointer is mapped into item space with the inverse of the full matrix, so mRect
            // can be tested unrotated and unscaled by parents.
            vr = mMatrixFull.inverse.MultiplyPoint3x4(vr);
            mp.x = vr.x;
            mp.y = vr.y;


            if (mRect.Contains(mp))
            {
                mouseHover = true;
                if (mItemInfo._ToolTip._Text.Length > 0)
                {
                    UpdateToolTipPos();
                }
                mInterface.SetMouseOverItem(this);
                mInterface.AddMouseOverItem(this, true);
                if (mInterface.pMultiMouse == false)
                {
                    // Clicks are ignored if a click has already been processed this frame, so one
                    // press does not trigger several overlapping items.
                    if (Application.isEditor && Input.GetMouseButtonUp(0)
                        && UiInterface.mClickProcessedFrame != Time.frameCount)
                    {
                        
                        mInterface.pActiveController = WiiInput.mouseController;
                        mInterface.SetClickedItem(this);
                    }
                    if (WiiInputControl.pRemote[i].GetButtonDown(WiiButton.A) && UiInterface.mClickProcessedFrame != Time.frameCount)
                    {
                        Debug.Log("over: " + GetName() + " idx: " + i + " @ contler: " + mInterface.pActiveController + " parent: " + mInterface.GetName() + " frame: " + Time.frameCount);
                        mInterface.pActiveController = i;
                        mInterface.SetClickedItem(this);
                    }
                }
                else
                {
                    // A missing, unsupported or unknown controller is skipped outside the editor in
                    // multi-pointer mode.
                    if (!Application.isEditor && ( WiiInputControl.pRemote[i].deviceType == WiiDevType.NOCONTROLLER || WiiInputControl.pRemote[i].deviceType == WiiDevType.NotSupported || WiiInputControl.pRemote[i].deviceType == WiiDevType.UNKNOWN))
                        continue;

                    if (Application.isEditor && Input.GetMouseButtonUp(0))
                    {
                        mInterface.SetClickedItem(this);
                    }

                    if (WiiInputControl.pRemote[i].deviceType == WiiDevType.Classic)
                    {
                        if (WiiInputControl.pRemote[i].classic.GetButtonDown(WiiButton.ClassicA) && UiInterface.mClickProcessedFrame != Time.frameCount)
                        {
                            mInterface.pActiveController = i;
                            mInterface.SetClickedItem(this);
                        }
                    }
                    else if (WiiInputControl.pRemote[i].GetButtonDown(WiiButton.A) 
                             && UiInterface.mClickProcessedFrame != Time.frameCount)
                    {

                        mInterface.pActiveController = i;
                        mInterface.SetClickedItem(this);
                    }
                }
            }
            if (!mInterface.pMultiMouse)
                break;
        }

        // In multi-pointer mode a miss is also reported so the interface can clear this item's
        // hover state.
        if (!mouseHover && mInterface.pMultiMouse)
        {
            mInterface.AddMouseOverItem(this, false);
        }
        return mouseHover;
    }
    public void UpdateRectPos()
    {
        // A zero-width item that does not follow the cursor is placed at the attach offset,
        // mirroring UpdateMatrix.
        if (mRect.width == 0 && !mAttachToCursor)
        {
            mRect.x = mItemInfo._AttachCursorOffset.x;
            mRect.y = mItemInfo._AttachCursorOffset.y;
        }
        else
        {
            if (mItemInfo._CenterReg)
            {
                // Center registration puts the rect's centre on the item position; a 100x40 rect
                // gets x=-50, y=-20.
                mRect.x = -mRect.width * 0.5f;
                mRect.y = -mRect.height * 0.5f;
            }
            else
            {
                mRect.y = 0;
                mRect.x = 0;
            }
        }
    }

    /// <summary>
    /// Updates the rect.
    /// </summary>
    public virtual void UpdateRect()
    {
        // With a sub-rect the on-screen size comes from the clip size, not the full texture: a
        // 32-pixel-wide clip at scale 2 is 64 wide.
        if (mClip)
        {
            mRect.width = mItemInfo._Scale.x * mClipRect.width;
            mRect.height = mItemInfo._Scale.y * mClipRect.height;
        }
        else
        {
            mRect.width = mItemInfo._Scale.x * mWidth;
            mRect.height = mItemInfo._Scale.y * mHeight;
        }
        UpdateRectPos();
    }

    public virtual void SetState(UiItemState st, bool forceChange)
    {
        mState = st;
    }

    public virtual UiItemState GetState()
    {
        return mState;
    }

    /// <summary>
    /// used in the multi-tab interface design
    /// </summary>
    /// <returns>The tab.</returns>
    public int GetTab()
    {
        return mItemInfo._Tab;
    }

    public void SetGUISkin(GUISkin skin)
    {
        mItemInfo._Skin = skin;
    }

    /// <summary>
    /// Unlike CheckMouseState, this ignores disabled state and exclusivity, and uses the matrix
    /// from the last update.
    /// </summary>
    public bool IsMouseHover(int inControllerNum)
    {
        Vector2 mp;
        mp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (!Application.isEditor)
        {
            mp = WiiCursorManager.pCursorPos[inControllerNum];
        }
        mp = mInterface.ScreenToGUIPoint(mp);
        // convert root coordinates to local coordinates
        Vector3 vr = new Vector3(mp.x, mp.y);
        vr = mMatrixFull.inverse.MultiplyPoint3x4(vr);
        mp.x = vr.x;
        mp.y = vr.y;
        return mRect.Contains(mp);
    }
}
