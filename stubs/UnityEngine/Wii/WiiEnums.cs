// Stand-in for the Wii platform API: its enums, with the console's values (remote and classic button bits, device codes, pad errors) and every alias the scripts spell.
namespace UnityEngine
{
	// One bit space per device: the remote's bits for the remote's GetButton*, the classic's bits for WiiClassic.GetButton*.
	public enum WiiButton : uint
	{
		NONE = 0,
		// Remote (and nunchuk C/Z).
		Left = 0x1, DPadLeft = Left, WiiButtonLeft = Left, Button_Left = Left,
		Right = 0x2, DPadRight = Right, WiiButtonRight = Right, Button_Right = Right,
		Down = 0x4, DPadDown = Down, WiiButtonDown = Down,
		Up = 0x8, DPadUp = Up, WiiButtonUp = Up,
		Plus = 0x10, PLUS = Plus, WiiButtonPlus = Plus,
		Two = 0x100, Button2 = Two, WiiButtonTwo = Two, ClickII = Two,
		One = 0x200, Button1 = One, WiiButtonOne = One, RemoteButton1 = One, ClickI = One,
		B = 0x400, B_Wait = B, Button_B = B, WiiButtonB = B,
		A = 0x800, A_Wait = A, Button_A = A, WiiButtonA = A,
		Minus = 0x1000, WiiButtonMinus = Minus, RemoteButtonMinus = Minus,
		Z = 0x2000,
		C = 0x4000, WiiButtonC = C,
		Home = 0x8000, HOME = Home, WiiButtonHome = Home, HomeFc = Home,
		// Classic controller.
		ClassicUp = 0x1,
		ClassicLeft = 0x2,
		ClassicA = 0x10, ClassicButtonA = ClassicA, APro = ClassicA,
		ClassicB = 0x40, Classic_B = ClassicB, BPro = ClassicB,
		ClassicR = 0x200,
		PlusClassic = 0x400,
		CLASSIC_HOME = 0x800,
		ClassicMinus = 0x1000,
		ClassicL = 0x2000,
		ClassicDown = 0x4000,
		ClassicRight = 0x8000, ARight = ClassicRight,
	}

	public enum WiiDevType
	{
		REMOTE = 0, Remote = 0, WII_REMOTE = 0, WiiMote = 0, Wand = 0,
		NUNCHUK = 1, Nunchuk = 1, WII_NUNCHUK = 1,
		CLASSIC = 2, Classic = 2, WII_CLASSIC = 2, classic = 2,
		WIIBOARD = 3, BalanceBoard = 3,
		// No console code of their own here: distinct values the scripts can tell apart.
		GuitarHero = 17, LeadDrum = 18, BonusBar = 19, JLAP_7INCH = 20, JLAP_10INCH = 21, NonWii = 248, GameCube = 249,
		Extension = 251,
		NotSupported = 252, NONFUNCTIONINGREMOTE = 252,
		None = 253, NoDevice = 253, NOCONTROLLER = 253,
		NULLCONTROLLER = 254, UnInitialize = 254,
		UNKNOWN = 255, Unknown = 255, WaitForInitialization = 255,
	}

	public enum InputDevType { Classic = 2 }

	public enum WiiControllerTypes { WII_REMOTE_WITH_EXT = 2 }

	public enum WiiDataFormat { Core = 0 }

	public enum WiiErrorStatus
	{
		OK = 0, NONE = 0, Fine = 0, WIIERR_OK = 0,
		NOT_READY = -1, NoRemote = -1, WIIERR_NOT_READY = -1,
		WIIERR_OBJECT_DELETED = -2,
		WIIERR_OBJECT_UNABLE_TO_CONTROL = -3,
		NOT_INITIALIZED = -4,
	}

	// CONT_nn = nn; every value below 64 (the game shifts a long by it); DISC_02..05 a range of their own.
	public enum WiiMessageType
	{
		NONE = 0, None = 0, eNone = 0,
		CONT_10 = 10, CONT_11 = 11, CONT_18 = 18, CONT_19 = 19, CONT_20 = 20, CONT_21 = 21, CONT_22 = 22, CONT_23 = 23,
		CONT_27 = 27, CONT_28 = 28, CONT_31 = 31, CONT_32 = 32, CONT_34 = 34, CONT_35 = 35,
		DISC_02 = 42, DISC_03 = 43, DISC_04 = 44, DISC_05 = 45,
		WIIMES_ERR_COM = 50,
		WII_BUTTON_PRESSED = 51,
	}
}
